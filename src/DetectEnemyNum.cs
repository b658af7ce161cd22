/*
 * Each frame, casts a one-unit ray along the object's forward direction, starting from its
 * position plus frontoffSets. If it hits a collider tagged Enemy while the loaded level index is
 * 3, 8 or 13, it copies that enemy's PlayerDetector tag into enemyTag and disables the enemy's
 * CharterScript. On the first such hit it also sets enemyDetector.canPunch and cross-fades the
 * enemy to idle2. A hit on anything else clears bar2.playerHealth.
 */
using UnityEngine;

public class DetectEnemyNum : MonoBehaviour
{
    RaycastHit hit;
    RaycastHit lefthit;
    RaycastHit ritehit;
    RaycastHit backhit;
    Ray ray;

    public Vector3 frontoffSets;
    public Vector3 leftoffSets;
    public Vector3 riteoffSets;
    public Vector3 backoffSets;

    /// <summary>
    /// Static and reset to true in Start; cleared after the first enemy hit, so canPunch and idle2
    /// are set only once until it is set true again.
    /// </summary>
    public static bool anicontroller = true;
    public static int enemyTag;
    public static int enemyTag2;
    public static bool enemyDetected;
 

    // Use this for initialization
    void Start()
    {
        enemyTag = 1;
        enemyTag2 = 1;
        anicontroller = true;
       
    }


    // Update is called once per frame
    void Update()
    {

        // fwd has length one, so the debug ray drawn below matches the one-unit cast length.
        Vector3 fwd = transform.TransformDirection(Vector3.forward * 1);
        Debug.DrawRay(transform.position + frontoffSets, fwd, Color.red);

        ///////RAYCASTING FROM FRONT/////////
        if (Physics.Raycast(transform.position + frontoffSets, fwd, out hit, 1))
        {
            {

                if (hit.collider.tag == "Enemy")
                {

                    // Build indices of the scenes where an enemy hit triggers the reaction; in
                    // other scenes an Enemy hit does nothing.
                    if (Application.loadedLevel == 3 || Application.loadedLevel == 8 || Application.loadedLevel == 13)
                    {
                        enemyTag = hit.collider.gameObject.GetComponent<PlayerDetector>().tag;
                        hit.collider.gameObject.GetComponent<CharterScript>().enabled = false;

                        if (anicontroller)
                        {
                            enemyDetector.canPunch = true;
                            hit.collider.gameObject.GetComponent<Animation>().CrossFade("idle2");
                            anicontroller = false;
                        }

                    }
                }
                else
                {
                    // A miss leaves playerHealth unchanged; only a non-Enemy collider within one
                    // unit clears it.
                    bar2.playerHealth = false;
                }

            }

        }

       
    }


}
