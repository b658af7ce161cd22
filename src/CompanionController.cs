/*
 * Each frame, stores the companion's distance to the player in companiondistance and scans every
 * object tagged Enemy. For each enemy within that enemy's own NavMeshAgent stopping distance, the
 * companion turns toward it and switches its Animator to punching, and the enemy gets isReact set
 * and plays hitsound on its AudioSource.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using DG.Tweening;

public class CompanionController : MonoBehaviour
{
   
    public Transform player;
    public float companiondistance;

    NavMeshAgent CompanionAgent;
    Animator CompanionAnimator;
    GameObject[] enemies;
    public GameObject bloodparticles;
    public bool isfollow;
    public AudioClip hitsound;

    // Use this for initialization
    void Start()
    {
       isfollow = false;
       companiondistance = 0.0f;
       CompanionAgent = GetComponent<NavMeshAgent>();
       CompanionAnimator = GetComponent<Animator>();

   }

    // Update is called once per frame
    void Update()
    {
        companiondistance = Vector3.Distance(transform.position,player.transform.position);
        // Looked up anew every frame, so enemies added or destroyed since the last frame are
        // included.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Cleared each frame, so the companion punches only while an enemy is in reach.
        CompanionAnimator.SetBool("isPunch", false);
        foreach (GameObject enemy in enemies)
        {
            // Reach is measured against each enemy's own stopping distance, not a value set on the
            // companion.
            if (Vector3.Distance(enemy.transform.position, transform.position) <= enemy.GetComponent<NavMeshAgent>().stoppingDistance)
            {
                if (enemy != null)
                {
                    this.transform.LookAt(enemy.transform.position);
                    print("Print Companion Attacking...");
                    CompanionAnimator.SetBool("isPunch", true);
                    // Running and idle are cleared together so the punch flag is the only state
                    // left on.
                    CompanionAnimator.SetBool("isRuning", false);
                    CompanionAnimator.SetBool("isidle", false);
                    enemy.GetComponent<Animator>().SetBool("isReact", true);
                    // Runs for every enemy in reach on every frame, so the sound repeats for as
                    // long as an enemy stays that close.
                    enemy.GetComponent<AudioSource>().PlayOneShot(hitsound);

                }



            }
        }

    }

    
}
