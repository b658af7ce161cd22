/*
 * Runs an enemy each frame in two stages: first it turns its life count into visible damage and
 * death, then it steers its NavMeshAgent and Animator toward the nearer of the Player-tagged and
 * CPlayer-tagged objects. Life starts at 6. As it falls, more sub-parts of the first child take
 * newmaterial. At 0 the enemy spawns deadcharacter, destroys itself and bumps
 * HeroController.KilledEnemyCount. Targeting also reads HeroController.isFlying: while it is true
 * a nearer Player is not chased. Within the agent's stopping distance the enemy attacks, within
 * the chase range it runs, and otherwise it halts and idles.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Found once in Start by tag and may stay null, in which case only the Player is ever
    /// targeted.
    /// </summary>
    GameObject cplayer;
    /// <summary>
    /// Distances to the Player and to cplayer, recomputed every frame; being public, they show in
    /// the Inspector.
    /// </summary>
    public float edistance;
    public float cpdistance;
    public bool reactioncheck;
    /// <summary>
    /// Set once the death steps have run, so the spawn, the destroy and the kill count each happen
    /// at most once per enemy.
    /// </summary>
    public bool deathcheck;
    public AudioClip reactsound;
    public GameObject deadcharacter;
    private UnityEngine.AI.NavMeshAgent newagent;
    private Animator eanimator;
    public Material newmaterial;
    /// <summary>
    /// Start sets this to 6, overriding any Inspector value; each step down to 0 repaints one more
    /// body part.
    /// </summary>
    public float enemylifecount;
    public GameObject bloodparticles;

    public bool attackbool;
    public bool runcheck;
    public bool playercheck;
    // Use this for initialization
    void Start()
    {
        enemylifecount = 6;
        playercheck = false;
        cpdistance = 0;
        edistance = 0;
        attackbool = false;
        runcheck = false;
        cplayer = GameObject.FindWithTag("CPlayer");
        reactioncheck = false;
        deathcheck = false;
        eanimator = GetComponent<Animator>();
        newagent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Both branches of this tag test run the same life and death steps, so the tag does not
        // change behavior here.
        if (transform.tag == "Enemy")
        {

        // The thresholds are cumulative, so lower life paints more parts. At life 3 the checks for
        // 5, 4 and 3 all pass, and children 0, 1 and 2 of the first child get newmaterial again
        // every frame. The first child needs at least six children with Renderers.
        if (enemylifecount <= 5)
        {
            transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material = newmaterial;
        }
        if (enemylifecount <= 4)
        {
            transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().material = newmaterial;
        }
        if (enemylifecount <= 3)
        {
            transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().material = newmaterial;
        }
        if (enemylifecount <= 2)
        {
            transform.GetChild(0).GetChild(3).gameObject.GetComponent<Renderer>().material = newmaterial;
        }
        if (enemylifecount <= 1)
        {
            transform.GetChild(0).GetChild(4).gameObject.GetComponent<Renderer>().material = newmaterial;
        }
        if (enemylifecount <= 0)
        {
            // Jumping to 15 lifts life above every threshold, so later frames skip these checks,
            // and 15 is the marker the block below tests.
            enemylifecount = 15;

            if (!deathcheck)
            {
                transform.GetChild(0).GetChild(5).gameObject.GetComponent<Renderer>().material = newmaterial;
                Instantiate(deadcharacter, transform.position, transform.rotation);
                // Destroy takes effect at the end of the frame, so the rest of Update, including
                // the steering below, still runs this frame.
                Destroy(gameObject);
                HeroController.KilledEnemyCount++;
                deathcheck = true;
            }

        }

        // Worked case: life reaches 0, becomes 15 and deathcheck turns true above, so this passes
        // in the same frame and returns the Player's Animator to idle from react.
        if ((deathcheck) && (enemylifecount == 15))
        {
            print("Enemy Life is " + enemylifecount);
            print("Enemy Dead " + deathcheck);

            GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("isReact", false);
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("isidle", true);
        }
        }
        else
        {


            if (enemylifecount <= 5)
            {
                transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material = newmaterial;
            }
            if (enemylifecount <= 4)
            {
                transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().material = newmaterial;
            }
            if (enemylifecount <= 3)
            {
                transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().material = newmaterial;
            }
            if (enemylifecount <= 2)
            {
                transform.GetChild(0).GetChild(3).gameObject.GetComponent<Renderer>().material = newmaterial;
            }
            if (enemylifecount <= 1)
            {
                transform.GetChild(0).GetChild(4).gameObject.GetComponent<Renderer>().material = newmaterial;
            }
            if (enemylifecount <= 0)
            {
                enemylifecount = 15;

                if (!deathcheck)
                {
                    transform.GetChild(0).GetChild(5).gameObject.GetComponent<Renderer>().material = newmaterial;
                    Instantiate(deadcharacter, transform.position, transform.rotation);
                    
                    Destroy(gameObject);
                    HeroController.KilledEnemyCount++;
                    deathcheck = true;
                }

            }

            if ((deathcheck) && (enemylifecount == 15))
            {
                print("Enemy Life is " + enemylifecount);
                print("Enemy Dead " + deathcheck);

                GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("isReact", false);
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("isidle", true);
            }
        }

    // This assumes an object tagged Player exists; FindWithTag runs again for each use below.
    edistance = Vector3.Distance(transform.position, GameObject.FindWithTag("Player").transform.position);
        if (cplayer != null)
        {
            cpdistance = Vector3.Distance(transform.position, cplayer.transform.position);
        }
        else
        {
            // Infinity makes the comparison below choose the Player whenever there is no cplayer;
            // Unity's null check also treats a destroyed cplayer as null.
            cpdistance = Mathf.Infinity;
        }

        // Ties go to cplayer, since equal distances fail this strict test.
        if (edistance < cpdistance)
        {
            // Build indices 13 through 17 widen the chase range from 15 to 55 units; every other
            // level uses 15.
            if ((Application.loadedLevel == 13) || (Application.loadedLevel == 14) || (Application.loadedLevel == 15) || (Application.loadedLevel == 16) || (Application.loadedLevel == 17))
            {
                // While HeroController.isFlying is true the Player is neither chased nor attacked,
                // and the enemy falls through to idle.
                if ((edistance <= 55.0f) && (!HeroController.isFlying))
                {
                    // At or inside stoppingDistance the enemy attacks and sets no new destination,
                    // so the agent keeps the last one. Example: with stoppingDistance 2, an
                    // edistance of 1.8 attacks and 2.5 runs.
                    if (edistance <= GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
                    {
                        transform.GetComponent<Animator>().SetBool("isidle", false);
                        transform.GetComponent<Animator>().SetBool("isRunning", false);
                        transform.GetComponent<Animator>().SetBool("isWalking", false);
                        transform.GetComponent<Animator>().SetBool("isReact", false);
                        // This turns the enemy to face the Player on every frame that it attacks.
                        transform.LookAt(GameObject.FindWithTag("Player").transform.position);
                        transform.GetComponent<Animator>().SetBool("isAttack1", true);
                    }
                    else
                    {
                        // The destination is refreshed every frame so the chase follows a moving
                        // Player. Every state sets all five bools, so only one of idle, run and
                        // attack is true at a time.
                        newagent.SetDestination(GameObject.FindWithTag("Player").transform.position);
                        transform.GetComponent<Animator>().SetBool("isidle", false);
                        transform.GetComponent<Animator>().SetBool("isRunning", true);
                        transform.GetComponent<Animator>().SetBool("isAttack1", false);
                        transform.GetComponent<Animator>().SetBool("isWalking", false);
                        transform.GetComponent<Animator>().SetBool("isReact", false);
                        // The AudioSource on the second child is switched off when running or
                        // idling, while the attack branches leave it as it is.
                        transform.GetChild(1).GetComponent<AudioSource>().enabled = false;
                    }
                }
                else
                {
                    // Making its own position the destination stops the agent in place.
                    newagent.SetDestination(transform.position);
                    transform.GetComponent<Animator>().SetBool("isidle", true);
                    transform.GetComponent<Animator>().SetBool("isRunning", false);
                    transform.GetComponent<Animator>().SetBool("isAttack1", false);
                    transform.GetComponent<Animator>().SetBool("isWalking", false);
                    transform.GetComponent<Animator>().SetBool("isReact", false);
                    transform.GetChild(1).GetComponent<AudioSource>().enabled = false;
                }
            }
            else
            {

                // Outside the listed levels the same attack, run and idle choice runs with a
                // 15-unit range.
                if ((edistance <= 15.0f) && (!HeroController.isFlying))
                {
                    if (edistance <= GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
                    {
                        transform.GetComponent<Animator>().SetBool("isidle", false);
                        transform.GetComponent<Animator>().SetBool("isRunning", false);
                        transform.GetComponent<Animator>().SetBool("isWalking", false);
                        transform.GetComponent<Animator>().SetBool("isReact", false);
                        transform.LookAt(GameObject.FindWithTag("Player").transform.position);
                        transform.GetComponent<Animator>().SetBool("isAttack1", true);
                    }
                    else
                    {
                        newagent.SetDestination(GameObject.FindWithTag("Player").transform.position);
                        transform.GetComponent<Animator>().SetBool("isidle", false);
                        transform.GetComponent<Animator>().SetBool("isRunning", true);
                        transform.GetComponent<Animator>().SetBool("isAttack1", false);
                        transform.GetComponent<Animator>().SetBool("isWalking", false);
                        transform.GetComponent<Animator>().SetBool("isReact", false);
                        transform.GetChild(1).GetComponent<AudioSource>().enabled = false;
                    }
                }
                else
                {
                    newagent.SetDestination(transform.position);
                    transform.GetComponent<Animator>().SetBool("isidle", true);
                    transform.GetComponent<Animator>().SetBool("isRunning", false);
                    transform.GetComponent<Animator>().SetBool("isAttack1", false);
                    transform.GetComponent<Animator>().SetBool("isWalking", false);
                    transform.GetComponent<Animator>().SetBool("isReact", false);
                    transform.GetChild(1).GetComponent<AudioSource>().enabled = false;
                }
            }
        }
        else
        {
            // The cplayer branch has the same three states with a fixed 15-unit range, ignoring
            // both the level and isFlying.
            if ((cpdistance <= 15.0f) && (cplayer != null))
            {
                if (cpdistance <= GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
                {
                    transform.GetComponent<Animator>().SetBool("isidle", false);
                    transform.GetComponent<Animator>().SetBool("isRunning", false);
                    transform.GetComponent<Animator>().SetBool("isWalking", false);
                    transform.GetComponent<Animator>().SetBool("isReact", false);
                    transform.LookAt(cplayer.transform.position);
                    // Attacking also clears isReact on cplayer's Animator, so cplayer must have
                    // one.
                    cplayer.GetComponent<Animator>().SetBool("isReact", false);
                    transform.GetComponent<Animator>().SetBool("isAttack1", true);

                }
                else
                {
                    newagent.SetDestination(cplayer.transform.position);
                    transform.GetComponent<Animator>().SetBool("isidle", false);
                    transform.GetComponent<Animator>().SetBool("isRunning", true);
                    transform.GetComponent<Animator>().SetBool("isAttack1", false);
                    transform.GetComponent<Animator>().SetBool("isWalking", false);
                    transform.GetComponent<Animator>().SetBool("isReact", false);
                    transform.GetChild(1).GetComponent<AudioSource>().enabled = false;
                }
            }
            else
            {
                // Out of range of cplayer, the enemy halts and idles.
                newagent.SetDestination(transform.position);
                transform.GetComponent<Animator>().SetBool("isidle", true);
                transform.GetComponent<Animator>().SetBool("isRunning", false);
                transform.GetComponent<Animator>().SetBool("isAttack1", false);
                transform.GetComponent<Animator>().SetBool("isWalking", false);
                transform.GetComponent<Animator>().SetBool("isReact", false);
                transform.GetChild(1).GetComponent<AudioSource>().enabled = false;
            }

        }
    }

}
