/*
 * Spawns a missile at MissilePos each time static chunkschk is true and removes it 0.1 seconds
 * later; after an outside set, BulletsFake raises the flag again every 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class chunks39 : MonoBehaviour {

    public GameObject Missile;
    public GameObject MissilePos;
    /// <summary>
    /// Static, so every instance shares it and only the first to see it true spawns.
    /// </summary>
    public static bool chunkschk;



    GameObject bullet;

    // Use this for initialization
    void Start()
    {
        chunkschk = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (chunkschk)
        {
            chunkschk = false;
            bullet = Instantiate(Missile, MissilePos.transform.position, MissilePos.transform.rotation);
            StartCoroutine("BulletsFake");
        }
        if (bullet)
        {
            Destroy(bullet, 0.1f);
        }
    }
    IEnumerator BulletsFake()
    {
        yield return new WaitForSeconds(3f);
        chunkschk = true;
    }


}
