/*
 * Raising the static isfired flag fires one shot: Update spawns a bullet from the prefab, reuses
 * at most one inactive pooled bullet at this object's pose, then clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletFire : MonoBehaviour
{
    public GameObject bullet;

    /// <summary>
    /// Static, so any script can request a shot; each request fires once and is then reset.
    /// </summary>
    public static bool isfired = false;
    public float fireTime = .05f;
    public int pooledamount = 1;
    List<GameObject> bullets = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        // Clears any request left in the static field when this object starts, so it doesn't fire
        // at once.
        isfired = false;
    }

    // Update is called once per frame
    void Update()
    {       
       if(isfired)
       {
            var clone = Instantiate(bullet);
            clone.transform.Translate(Vector3.forward * 1);
            Fire();
            isfired = false;
       }
    }

    void Fire()
    {
        for(int i = 0; i < bullets.Count; i++)
        {
            // Only an inactive bullet is reused, and break stops after the first one found.
            if(!bullets[i].activeInHierarchy)
            {
                bullets[i].transform.Translate(Vector3.forward*1);
                bullets[i].transform.position = transform.position;
                bullets[i].transform.rotation = transform.rotation;
                bullets[i].SetActive(true);
                break;
            }
        }
    }
}
