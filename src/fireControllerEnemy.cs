/*
 * Makes an enemy shoot once per attack loop: while the Animator bool isAttack1 is on and the game
 * is not paused, shoot spawns a chunks clone at bulletPos for 0.5 seconds and holds isBulletFired
 * for fireRate seconds.
 */
using UnityEngine;
using System.Collections;

public class fireControllerEnemy : MonoBehaviour {
    public bool isBulletFired;
    public GameObject chunks;
    public GameObject chunksclone;
    public Transform bulletPos;
    public int fireRate;

    // Use this for initialization
    void Start()
    {
        isBulletFired = false;
        fireRate = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.GetComponent<Animator>().GetBool("isAttack1"))
        {
            // Modulo 1 keeps the fraction of a looping state, so a normalizedTime of 2.97 gives
            // 0.97, which fires.
            if (transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime % 1 >= (0.95f) && !isBulletFired && !(TimeController.isGamePaused))
            {
                StartCoroutine(shoot());
            }
        }
    }

    IEnumerator shoot()
    {
        print("isBulletFired = " + isBulletFired);
        isBulletFired = true;
            chunksclone = Instantiate(chunks, bulletPos.transform.position, bulletPos.transform.rotation);
            Destroy(chunksclone, 0.5f);
        yield return new WaitForSeconds(fireRate);
        isBulletFired = false;
    }
}
