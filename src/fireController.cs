/*
 * Fires the player's gun from a static trigger: when other code sets isBulletFired, Update spawns
 * a brief chunks effect at this object, plays shotSound, launches a bullet clone from bulletPos
 * and clears the flag, so one set gives one shot. The clone moves 6 units per frame and is removed
 * after 0.5 seconds. OnCollisionEnter lowers the life count of enemies that this object touches.
 */
using UnityEngine;

public class fireController : MonoBehaviour {
    public Material newMaterial;
    public static bool isBulletFired;
    public GameObject bulletclones;
    public GameObject bullets;
    public GameObject chunks;
    public GameObject chunksclone;
    public GameObject bullethit;
    public GameObject bullethitclone;
    public Transform bulletPos;
    public AudioClip shotSound;
    public AudioClip deadSound;





    // Use this for initialization
    void Start()
    {
        isBulletFired = false;
    }

    // Update is called once per frame
    void Update()
    {
        print("isBulletFired = " + isBulletFired);
        if (isBulletFired)
        {
            chunksclone = Instantiate(chunks, this.transform.position, this.transform.rotation);
            Destroy(chunksclone, 0.1f);
            GetComponent<AudioSource>().PlayOneShot(shotSound);
            bulletclones = Instantiate(bullets, bulletPos.position, bulletPos.rotation);
            isBulletFired = false;
        }
        // Only the latest clone is moved, because each new shot replaces this reference.
        if (bulletclones)
        {
            if (!HeroController.isMachineGun)
            {
                bulletclones.transform.Translate(Vector3.forward * 6f);
            }
            else
            {
                bulletclones.transform.Translate(Vector3.forward * 6f);
            }
            Destroy(bulletclones, 0.5f);
        }
    }


    public void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Enemy")
        {
            print("Enemy is Fired................");
            col.gameObject.GetComponent<EnemyController>().enemylifecount--;
            col.collider.gameObject.GetComponent<Animator>().Play("hit");

            // The hit effect appears one unit above the struck object's origin, with its rotation,
            // for 0.5 seconds.
            bullethitclone = Instantiate(bullethit, new Vector3(col.transform.position.x, col.transform.position.y + 1.0f, col.transform.position.z), col.transform.rotation);
            Destroy(bullethitclone, 0.5f);
        }
        // Policemen take damage only while the machine gun is active.
        if (col.collider.tag == "PoliceMan" && HeroController.isMachineGun)
        {
            print("Enemy is Fired................");
            col.gameObject.GetComponent<EnemyController>().enemylifecount--;
            col.collider.gameObject.GetComponent<Animator>().Play("hit");

            bullethitclone = Instantiate(bullethit, new Vector3(col.transform.position.x, col.transform.position.y + 1.0f, col.transform.position.z), col.transform.rotation);
            Destroy(bullethitclone, 0.5f);
        }
    }
}
