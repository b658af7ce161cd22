/*
 * Drives the player character across numbered scenes, branching almost everywhere on
 * Application.loadedLevel. Each frame, Update compares the static kill count against per-scene
 * thresholds to finish the level or reveal pickups. It also scans enemies found by tag, drains the
 * herohealth component on the main camera while they attack, and switches the player to a dead
 * state. UI handlers, called by name from buttons, play an attack or tool animation, turn the
 * character toward nearby targets and switch on the hit colliders for that move. The collision and
 * trigger callbacks then use those colliders to damage enemies, break walls, open doors and
 * collect pickups. Static flags and counters are shared with other scripts and reset in Start, and
 * coroutines started by string name drive the timed UI changes, level success and level failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HeroController : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Cached once in Start; the methods below still call GetComponent&lt;Animator&gt;() directly
    /// each time rather than reading this field.
    /// </summary>
    Animator animator;

    /// <summary>
    /// Refilled every frame in Update from the "Enemy" tag, so the button handlers always act on
    /// the list from the most recent frame rather than on anything assigned in the inspector.
    /// </summary>
    [Header("Collider to tag Enemy Collider")]
    GameObject[] enemies;
    /// <summary>
    /// Same per-frame refill as enemies but for the "BEnemy" tag; these enemies use a fixed damage
    /// rate and a fixed 2-unit facing range.
    /// </summary>
    GameObject[] benemies;
    /// <summary>
    /// Although public, Update overwrites this array every frame from the "PoliceMan" tag, so any
    /// inspector assignment is replaced on the first frame.
    /// </summary>
    public GameObject[] policemen;
    /// <summary>
    /// The four limb objects carry the CapsuleColliders that act as hit volumes; each attack
    /// handler enables the collider for its own move and disables the others before the animation
    /// lands.
    /// </summary>
    public GameObject rightpunch;
    public GameObject leftpunch;
    public GameObject rightkick;
    public GameObject leftkick;
    /// <summary>
    /// Set true by the attack and action handlers and cleared only in Start; other scripts can read
    /// it to tell that the player has started an action.
    /// </summary>
    public static bool aniControl;
    /// <summary>
    /// Held-item objects whose CapsuleColliders serve as hit volumes for key, hammer, rod and
    /// cutter actions; the Bar* methods show and hide them as the equipped item changes.
    /// </summary>
    public GameObject keyused;
    /// <summary>
    /// Used in scene 17 as the anchor that the machine gun is snapped to every frame once a wall
    /// has been broken.
    /// </summary>
    public GameObject keyused1;
    public GameObject hammerused;
    public GameObject rodused;
    public GameObject cutterused;

    [SerializeField]
    public List<GameObject> cars = new List<GameObject>();
    /// <summary>
    /// Rewritten every frame in Update with KilledEnemyCount.
    /// </summary>
    public Text KilledEnemies;
    public Text CashEarned;
    public Text BombMessage;
    /// <summary>
    /// Incremented in OnCollisionEnter when the scene 3 enemy dies and compared against per-scene
    /// thresholds in Update. Start does not reset it, so it keeps whatever value other code last
    /// gave it.
    /// </summary>
    public static int KilledEnemyCount;
    /// <summary>
    /// Grows by 100 for each object tagged "Cash" the CharacterController touches; Start sets it
    /// back to 0.
    /// </summary>
    public static int TotalCash;

    [Header("Sounds")]
    public AudioClip punchsound;
    public AudioClip hitsound;
    public AudioClip cashcollection;
    public AudioClip dooropensound;
    public AudioClip wallbreaksound;
    /// <summary>
    /// Its child buttons are addressed by index throughout this class (0–3 attack buttons, 9–19
    /// tool and laser buttons). Reordering children in the hierarchy changes which button every
    /// call toggles.
    /// </summary>
    public GameObject btns;
    public GameObject pasuebtn;
    public GameObject joysticks;
    public GameObject cashbar;
    /// <summary>
    /// Shown for one second by Update in scenes 13–17 when an enemy attacks; bloodscreenoff hides
    /// it again.
    /// </summary>
    public GameObject bloodscreen;
    public GameObject helijoy1;
    public GameObject helijoy2;
    public GameObject helibtn;
    /// <summary>
    /// Instantiated one unit above the struck enemy on scene 3 hits and destroyed after one second.
    /// </summary>
    public GameObject bloodparticles;
    public GameObject particlepositionpunch1;
    public GameObject particlepositionpunch2;
    public GameObject particlepositionkick1;
    public GameObject particlepositionkick2;
    public GameObject currentparticles;
    public GameObject currentparticles2;
    public GameObject raycube;
    public GameObject gunpick;
    public GameObject gunleft;
    public GameObject gundestination;
    public GameObject gunposition;
    public GameObject cashdestination;
    /// <summary>
    /// True while the gun is picked up; GunLeft and every Bar* method except the first gun press
    /// set it back to false.
    /// </summary>
    public static bool gunwalk;
    public static bool helionground;
    public GameObject deadgunman;
    public GameObject destinationpoint;
    public GameObject destinationpoint2;
    public GameObject destinationpoint3;
    public GameObject newhummer;
    public GameObject newperson;

    Ray ray;
    public string carname;
    Vector3 frontoffSets;
    RaycastHit hit;

    [Header("Cars List")]
    public GameObject redcar;
    public GameObject greencar;
    public GameObject redracercar;
    public GameObject yellowcar;
    public GameObject hummercar;
    public GameObject whitecar;
    public GameObject ambulance;
    public GameObject policecar1;
    public GameObject keycollect;

    [Space]

    [System.NonSerialized]
    public GameObject vehicle;
    public GameObject carcamera;
    public GameObject carcontrols;

    [Space]
    public GameObject secondplayerdummy;
    public GameObject dummycarnew;
    public GameObject dummyredcar;
    public GameObject dummyredcarlvlcomplete;

    /// <summary>
    /// Reset to 0 in Start along with vehicletaken.
    /// </summary>
    public static int carcount;
    public static int vehicletaken;

    public int gunmanlife;
    /// <summary>
    /// Start sets this to true.
    /// </summary>
    public static bool ispointing;
    public static bool iseyeslaser;

    public static bool isHoldWalk;
    public static bool isBomb;
    public static bool isBombmessage;
    public GameObject newhelicopterdummy;
    /// <summary>
    /// Guard for LevelComplete: Update can start that coroutine on every frame after a kill target
    /// is reached, and only the first run past this flag shows the success dialog.
    /// </summary>
    public static bool islevelcomplete;
    public GameObject[] gunenemy;
    public GameObject EyeLasers;
    public GameObject plane;

    /// <summary>
    /// Cycles 0 → 1 → 2 → 0 through CamChange, alternating which camera message is sent.
    /// </summary>
    public static int camchangecount;
    /// <summary>
    /// Form selector: 0 after PersonConv, 1 after HulkConv. It picks the damage rate taken in
    /// Update and the range within which attacks turn toward an "Enemy" (2 units for 0, 6 units for
    /// 1). Start does not reset it.
    /// </summary>
    public static int convcount;

    public static bool isFlying;

    public bool isHulk;
    public bool isPrisoner;
    public Material newmaterial;
    public static bool isRoommateHit;
    /// <summary>
    /// Hits remaining on the scene 3 enemy, shared by every "Enemy" collider in that scene: 3 to
    /// start, with a material swap at 2 and at 1 and death at 0.
    /// </summary>
    public static int lifeenemylevel4 = 3;
    public GameObject door;
    public GameObject spotlightred;

    [Header("Dialouges")]
    public GameObject arresteddialouge;
    public GameObject deathmessage;
    public GameObject wreckedwall1;
    public GameObject wreckedwall2;

    [Header("Wall Broken Count")]
    public static int wallbreakcount;
    /// <summary>
    /// Total walls broken this scene; scenes 5 and 8 check it against 2 in Update.
    /// </summary>
    public static int BrokenWall;
    public static bool isWallBreaked;
    public GameObject laserbeam;
    public GameObject laserbeam2;
    public GameObject arrows;
    public Text laserisoff;
    public GameObject L1;
    public GameObject L2;
    /// <summary>
    /// Set when the player touches a "Laser" collider, just before LevelFail starts.
    /// </summary>
    public static bool isLaser;
    /// <summary>
    /// Set by lasersbeams; in scenes 7, 10 and 12 it lets the police enemies' EnemyController run.
    /// </summary>
    public static bool isLaseroff;

    /// <summary>
    /// Set by every pickup or goal that ends or advances a level (L1, L2, chair, rod, gun, cutter,
    /// Supplies).
    /// </summary>
    public static bool isDiamondPick;
    public static bool isDoorOpened;
    public static bool isBloodScreen;
    /// <summary>
    /// Recomputed on form changes in scenes 4 and 11 from the kill count; it decides which of btns
    /// children 9 and 10 is visible.
    /// </summary>
    public static bool levl2keybtn;
    /// <summary>
    /// Scene 17 only: set once 20 kills are reached, after which Update retags wreckedwall1 as
    /// "Wall" so the hammer can break it.
    /// </summary>
    public static bool isinnerEnemyKilled;

    [Header("Weapon MainBar")]
    public Sprite mainBarPrison;
    public Sprite mainBarHulk;

    public GameObject mainbar;
    public GameObject barhammer;
    public GameObject barcutter;
    public GameObject barrod;
    public GameObject bargun;
    public GameObject barkey;
    /// <summary>
    /// Press counters for the weapon bar. A value of 1 means the item is equipped and a second
    /// press (2) unequips it and returns the counter to 0. Choosing a different item clears the
    /// other counters.
    /// </summary>
    public static int hammerusage = 0;
    public static int rodusage = 0;
    public static int cutterusage = 0;
    public static int gunusage = 0;
    public static int keyusage = 0;
    /// <summary>
    /// Last chosen bar item: 1 rod, 2 hammer, 3 key, 4 gun, 5 cutter.
    /// </summary>
    public static int weaponnumber = 0;
    /// <summary>
    /// True once a gun has been collected or picked up; the Bar* methods then put the gun back on
    /// show in its holstered spot (gunleft) when another item is chosen.
    /// </summary>
    public static bool isgotgun;

    public GameObject machinegun;

    /// <summary>
    /// Machine gun mode, entered on touching "Supplies" and left in MachineGunLeft. In scenes 14–17
    /// police can be hurt only in this mode, and the bomb warning is shown only outside it.
    /// </summary>
    public static bool isMachineGun;
    /// <summary>
    /// Eye laser charges: Laseroff subtracts one after each use, and at 0 Update swaps btns child
    /// 16 for child 17.
    /// </summary>
    public int lasercount = 3;

    // Use this for initialization
    void Start()
    {
        // Static fields keep their values across scene loads, so the flags and counters used by
        // the level logic are reset here each time the scene starts. KilledEnemyCount and
        // convcount are not in this list.
        isMachineGun = false;
        weaponnumber = 0;
        isgotgun = false;
        keyusage = 0;
        hammerusage = 0;
        rodusage = 0;
        cutterusage = 0;
        gunusage = 0;
        isinnerEnemyKilled = false;
        isBloodScreen = false;
        isDoorOpened = false;
        isLaseroff = false;
        isLaser = false;
        BrokenWall = 0;
        isWallBreaked = false;
        wallbreakcount = 0;
        isRoommateHit = false;
        // Gives the scene 3 enemy its three hits again for the new scene.
        lifeenemylevel4 = 3;
        isBombmessage = false;

        isHoldWalk = false;
        camchangecount = 0;
        iseyeslaser = false;
        ispointing = true;
        helionground = false;
        gunwalk = false;
        TotalCash = 0;
        carcount = 0;
        vehicletaken = 0;
        aniControl = false;
        // Caches the Animator; the rest of the class still looks it up on each call.
        animator = GetComponent<Animator>();
        islevelcomplete = false;
        isBomb = false;
        isFlying = false;
        isDiamondPick = false;
    }

    /// <summary>
    /// Runs every frame and does three jobs in order. First it applies per-scene kill thresholds,
    /// which can complete the level or reveal an item. It then refreshes the three enemy arrays by
    /// tag and, for each attacking enemy in reach, drains health or kills the player. Last, it
    /// enables enemies once a scene's wall, roommate or laser condition is met.
    /// </summary>
    void Update()
    {
        // Once all laser charges are spent, btns child 16 is hidden and child 17 shown in its
        // place. The check repeats every frame with no further effect.
        if (lasercount == 0)
        {
            lasercount = 0;
            btns.transform.GetChild(16).gameObject.SetActive(false);
            btns.transform.GetChild(17).gameObject.SetActive(true);
        }


        print("Total Wall Broken =" + BrokenWall);
        print("Fire " + NewBulletsPooling.isBulletFired);

        // Scene 17: isinnerEnemyKilled is set later in this same method, so the wall retag and the
        // hammer trigger switch take effect from the frame after the 20th kill.
        if (Application.loadedLevel == 17)
        {
            if (isinnerEnemyKilled)
            {
                // Retagging makes OnTriggerEnter's "Wall" branch accept this object, and turning
                // the hammer's collider into a trigger lets that trigger callback fire when it
                // hits.
                wreckedwall1.tag = "Wall";
                hammerused.GetComponent<CapsuleCollider>().isTrigger = true;
            }
        }

        //Levels Completions
        if (Application.loadedLevel == 3)
        {
            // Scene 3 needs 4 kills. From then on, LevelComplete is started again on every frame
            // by string name, so renaming the coroutine breaks it; islevelcomplete stops the
            // repeats from doing anything.
            if (KilledEnemyCount >= 4)
            {
                // Leaving the hit-reaction state and going idle before the success dialog keeps
                // the player from freezing mid-flinch when Time.timeScale drops to 0.
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        // Scene 4 does not end on kills; at 10 kills it reveals the key pickup. The truth test
        // skips the call once the object has been destroyed, since a destroyed Unity object
        // compares false.
        if (Application.loadedLevel == 4)
        {
            if (KilledEnemyCount >= 10)
            {
                if (keycollect)
                {
                    keycollect.SetActive(true);
                }
            }
        }
        // Kill targets that end the level directly: scene 5 needs 15, 6 needs 25, 8 needs 10, 12
        // needs 20, 13 needs 10, 14 needs 5, 15 needs 15, 16 needs 20, 17 needs 30.
        if (Application.loadedLevel == 5)
        {
            if (KilledEnemyCount >= 15)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        if (Application.loadedLevel == 6)
        {
            if (KilledEnemyCount >= 25)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        // Scene 7 reveals L1 and the guiding arrows at 20 kills and L2 at 25. Touching either one
        // in OnControllerColliderHit snaps the player to it and brings up a laser button.
        if (Application.loadedLevel == 7)
        {
            if (KilledEnemyCount >= 20)
            {
                if (L1)
                {
                    L1.SetActive(true);
                    arrows.SetActive(true);
                }

            }
            if (KilledEnemyCount >= 25)
            {
                if (L2)
                {
                    L2.SetActive(true);
                }
            }

        }

        if (Application.loadedLevel == 8)
        {
            if (KilledEnemyCount >= 10)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        // Scenes 9, 10 and 11 reveal the key pickup at 25, 20 and 25 kills; in scenes 9 and 10 the
        // level then ends on a cutter or rod pickup, not on the kills themselves.
        if (Application.loadedLevel == 9)
        {
            if (KilledEnemyCount >= 25)
            {
                if (keycollect)
                {
                    keycollect.SetActive(true);
                }
            }
        }

        if (Application.loadedLevel == 10)
        {
            if (KilledEnemyCount >= 20)
            {
                if (keycollect)
                {
                    keycollect.SetActive(true);
                }
            }
        }

        if (Application.loadedLevel == 11)
        {
            if (KilledEnemyCount >= 25)
            {
                if (keycollect)
                {
                    keycollect.SetActive(true);
                }
            }
        }

        // Scene 12 has two stages: L1 appears at 10 kills and the level completes at 20.
        if (Application.loadedLevel == 12)
        {
            if (KilledEnemyCount >= 10)
            {
                if (L1)
                {
                    L1.SetActive(true);
                }
            }
            if (KilledEnemyCount >= 20)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        if (Application.loadedLevel == 13)
        {
            if (KilledEnemyCount >= 10)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        if (Application.loadedLevel == 14)
        {
            if (KilledEnemyCount >= 5)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        if (Application.loadedLevel == 15)
        {
            if (KilledEnemyCount >= 15)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }

        if (Application.loadedLevel == 16)
        {
            if (KilledEnemyCount >= 20)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }
        // Scene 17 has two stages: at 20 kills it unlocks the inner wall through
        // isinnerEnemyKilled, and at 30 kills the level completes.
        if (Application.loadedLevel == 17)
        {
            if (KilledEnemyCount >= 20)
            {
                if (!isinnerEnemyKilled)
                {
                    isinnerEnemyKilled = true;
                }

            }
            if (KilledEnemyCount >= 30)
            {
                GetComponent<Animator>().SetBool("isReact", false);
                GetComponent<Animator>().SetBool("isidle", true);
                StartCoroutine("LevelComplete");
            }
        }


        KilledEnemies.text = KilledEnemyCount.ToString();

        // FindGameObjectsWithTag returns only active objects, so enemies that have been
        // deactivated drop out of the lists that this loop and the attack handlers use.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        benemies = GameObject.FindGameObjectsWithTag("BEnemy");
        policemen = GameObject.FindGameObjectsWithTag("PoliceMan");

        // An enemy counts as attacking when it is within its own NavMeshAgent stopping distance
        // and its base-layer animator state is named "attack".
        foreach (GameObject a in enemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && a != null)
                {
                    print("Print React");
                    // Because && binds tighter than ||, this reads as "scene 13–17 and
                    // isBloodScreen false". In those scenes the player flashes the blood screen
                    // and stays idle; in other scenes the player plays the hit reaction.
                    if (Application.loadedLevel == 13 && !isBloodScreen || Application.loadedLevel == 14 && !isBloodScreen || Application.loadedLevel == 15 && !isBloodScreen || Application.loadedLevel == 16 && !isBloodScreen || Application.loadedLevel == 17 && !isBloodScreen)
                    {
                        GetComponent<Animator>().SetBool("isReact", false);
                        GetComponent<Animator>().SetBool("isidle", true);
                        bloodscreen.SetActive(true);
                        StartCoroutine("bloodscreenoff");
                    }
                    else
                    {
                        GetComponent<Animator>().SetBool("isReact", true);
                        GetComponent<Animator>().SetBool("isidle", false);
                    }
                    // Health drain per second for each attacking enemy, scaled by Time.deltaTime.
                    // In the normal form it is 0.01 in scenes 3–5, 0.005 in 6–12 and 0.0005 in
                    // 13–17. For example, two attackers in scene 3 remove 0.02 per second, so 0.5
                    // of lifecount lasts 25 seconds.
                    if (convcount == 0)
                    {
                        if (Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.01f * Time.deltaTime;
                        }
                        if (Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 8 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f * Time.deltaTime;
                        }
                        if (Application.loadedLevel == 13 || Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.0005f * Time.deltaTime;
                        }
                    }
                    // In the converted form, scenes 14–17 drain 0.0005 per second and all other
                    // scenes, including 13, drain 0.005.
                    if (convcount == 1)
                    {
                        if (Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.0005f * Time.deltaTime;
                        }
                        else
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f * Time.deltaTime;
                        }
                    }
                    // Child 1 of each enemy holds its attack sound; enabling the AudioSource
                    // starts it, and nothing here disables it again.
                    a.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
                    GetComponent<Animator>().SetBool("isidle", false);
                    a.GetComponent<Animator>().SetBool("isRunning", false);
                }
            }
            // Death check, run for every enemy whatever its distance. The player dies only when
            // lifecount has reached 0, herohealth.lifeEnd is set and this enemy is in its "attack"
            // state.
            if (GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount <= 0)
            {
                if (a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {
                    if (herohealth.lifeEnd)
                    {
                        // The "playerdead" tag lets other scripts tell the player is dead. The
                        // collider and CharacterController are turned off so the body can no
                        // longer be hit or moved.
                        transform.tag = "playerdead";
                        GetComponent<Animator>().SetBool("isDead", true);
                        GetComponent<Animator>().SetBool("isReact", false);
                        GetComponent<Animator>().SetBool("isidle", false);
                        GetComponent<CapsuleCollider>().enabled = false;
                        GetComponent<CharacterController>().enabled = false;
                        // Child 4 of the player holds a LineRenderer that is hidden on death; the
                        // police loop below does not do this step.
                        transform.GetChild(4).gameObject.GetComponent<LineRenderer>().enabled = false;
                        // The attacker is forced back to idle with its movement and attack flags
                        // cleared, so it stops playing its attack on the dead player.
                        a.GetComponent<Animator>().Play("idle");
                        a.GetComponent<Animator>().SetBool("isAttack1", false);
                        a.GetComponent<Animator>().SetBool("isRunning", false);
                        a.GetComponent<Animator>().SetBool("isWalking", false);
                    }
                }
            }
            // Scene 5: after two walls are down (BrokenWall reaches 2 with isWallBreaked set),
            // every "Enemy" gets its EnemyController enabled, and the hammer collider stops being
            // a trigger.
            if (Application.loadedLevel == 5)
            {
                if (BrokenWall >= 2)
                {
                    if (isWallBreaked)
                    {
                        a.GetComponent<EnemyController>().enabled = true;
                        hammerused.GetComponent<CapsuleCollider>().isTrigger = false;
                    }
                }

            }
            if (Application.loadedLevel == 8)
            {
                if (BrokenWall >= 2)
                {
                    if (isWallBreaked)
                    {
                        hammerused.GetComponent<CapsuleCollider>().isTrigger = false;
                    }
                }
            }

            // Scene 17: once any wall breaks, the machine gun is snapped to keyused1's pose every
            // frame, and enemies start moving and firing.
            if (Application.loadedLevel == 17)
            {
                if (isWallBreaked)
                {
                    machinegun.transform.position = keyused1.transform.position;
                    machinegun.transform.rotation = keyused1.transform.rotation;
                    a.GetComponent<EnemyController>().enabled = true;
                    a.GetComponent<fireControllerEnemy>().enabled = true;
                    hammerused.GetComponent<CapsuleCollider>().isTrigger = false;
                }
            }
        }

        // Police use the same reach and attack-state test as "Enemy". One rate differs: in the
        // normal form, scene 14 police drain 0.005 per second instead of 0.0005.
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && a != null)
                {
                    if (Application.loadedLevel == 13 && !isBloodScreen || Application.loadedLevel == 14 && !isBloodScreen || Application.loadedLevel == 15 && !isBloodScreen || Application.loadedLevel == 16 && !isBloodScreen || Application.loadedLevel == 17 && !isBloodScreen)
                    {
                        GetComponent<Animator>().SetBool("isReact", false);
                        GetComponent<Animator>().SetBool("isidle", true);
                        bloodscreen.SetActive(true);
                        StartCoroutine("bloodscreenoff");
                    }
                    else
                    {
                        GetComponent<Animator>().SetBool("isReact", true);
                        GetComponent<Animator>().SetBool("isidle", false);
                    }
                    if (convcount == 0)
                    {
                        if (Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.01f * Time.deltaTime;
                        }
                        if (Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 8 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f * Time.deltaTime;
                        }
                        if (Application.loadedLevel == 13 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.0005f * Time.deltaTime;
                        }
                        if (Application.loadedLevel == 14)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f * Time.deltaTime;
                        }
                    }
                    if (convcount == 1)
                    {
                        if (Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.0005f * Time.deltaTime;
                        }
                        else
                        {
                            GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f * Time.deltaTime;
                        }
                    }
                    a.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
                    // GetComponentInParent checks this object first and then its parents, so it
                    // returns the player's own Animator when one is attached here.
                    GetComponentInParent<Animator>().SetBool("isidle", false);
                    a.GetComponent<Animator>().SetBool("isRunning", false);
                }
            }
            if (GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount <= 0)
            {
                if (a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {
                    if (herohealth.lifeEnd)
                    {
                        transform.tag = "playerdead";
                        GetComponentInParent<Animator>().SetBool("isDead", true);
                        GetComponentInParent<Animator>().SetBool("isReact", false);
                        GetComponentInParent<Animator>().SetBool("isidle", false);
                        GetComponentInParent<CapsuleCollider>().enabled = false;
                        GetComponentInParent<CharacterController>().enabled = false;
                        a.GetComponent<Animator>().Play("idle");
                        a.GetComponent<Animator>().SetBool("isAttack1", false);
                        a.GetComponent<Animator>().SetBool("isRunning", false);
                        a.GetComponent<Animator>().SetBool("isWalking", false);
                    }
                }
            }
            // Scene 3: the first qualifying hit on the roommate (see OnCollisionEnter) wakes the
            // police, enables the door's DoorRotate and turns on the red spotlight.
            if (Application.loadedLevel == 3)
            {
                if (isRoommateHit)
                {
                    a.GetComponent<EnemyController>().enabled = true;
                    door.GetComponent<DoorRotate>().enabled = true;
                    spotlightred.SetActive(true);
                }

            }
            // In scene 7, turning the lasers off activates the police and their map markers;
            // scenes 10 and 12 only activate the police.
            if (Application.loadedLevel == 7)
            {
                if (isLaseroff)
                {
                    a.GetComponent<EnemyController>().enabled = true;
                    a.GetComponent<MapMarker>().isActive = true;
                }
            }
            if (Application.loadedLevel == 10 || Application.loadedLevel == 12)
            {
                if (isLaseroff)
                {
                    a.GetComponent<EnemyController>().enabled = true;
                }
            }

            if (Application.loadedLevel == 17)
            {
                if (isWallBreaked)
                {
                    a.GetComponent<EnemyController>().enabled = true;
                    a.GetComponent<fireControllerEnemy>().enabled = true;
                }
            }
        }

        // "BEnemy" attackers cause the hit reaction in every scene at a fixed 0.005 per second,
        // with no blood screen and no form-dependent rate.
        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack") && a != null)
                {
                    print("Print React");
                    GetComponent<Animator>().SetBool("isReact", true);
                    GetComponent<Animator>().SetBool("isidle", false);
                    GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount -= 0.005f * Time.deltaTime;
                    a.transform.GetChild(1).GetComponent<AudioSource>().enabled = true;
                    GetComponent<Animator>().SetBool("isidle", false);
                    a.GetComponent<Animator>().SetBool("isRunning", false);
                }
            }
            if (GameObject.FindWithTag("MainCamera").GetComponent<herohealth>().lifecount <= 0)
            {
                if (a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {
                    if (herohealth.lifeEnd)
                    {
                        transform.tag = "playerdead";
                        GetComponent<Animator>().SetBool("isDead", true);
                        GetComponent<Animator>().SetBool("isReact", false);
                        GetComponent<Animator>().SetBool("isidle", false);
                        GetComponent<CapsuleCollider>().enabled = false;
                        GetComponent<CharacterController>().enabled = false;
                        transform.GetChild(4).gameObject.GetComponent<LineRenderer>().enabled = false;
                        a.GetComponent<Animator>().Play("idle");
                        a.GetComponent<Animator>().SetBool("isAttack1", false);
                        a.GetComponent<Animator>().SetBool("isRunning", false);
                        a.GetComponent<Animator>().SetBool("isWalking", false);
                    }
                }
            }
        }
    }

    //Player Controls
    //Normal player controls

    void punchBtn() //we are using this to access in the button...... using this function only its not possible using 
                    //anim.SETbool...... thats a problem of unity ui onclick function
    {
        // Right punch. A target in range turns the player to face it: an "Enemy" within 2 units (6
        // in the converted form), a "BEnemy" within 2, or police within their stopping distance.
        // LookAt runs for each match, so the last match in array order decides the facing. Only
        // the right punch collider is left enabled.
        aniControl = true;
        GetComponent<Animator>().Play("punch");
        GetComponent<Animator>().SetBool("isReact", false);
        foreach (GameObject a in enemies)
        {
            // The distance rule is chosen by the current form: convcount 0 uses 2 units and
            // convcount 1 uses 6 units. With any other value no "Enemy" is faced.
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 2)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }
        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    print("My name");
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    // Scene 14 police cannot be hurt without the machine gun (see
                    // OnCollisionEnter), so attacking them shows the bomb message, which
                    // BombMessageoff hides after 2 seconds.
                    if (Application.loadedLevel == 14)
                    {
                        if (isMachineGun == false)
                        {
                            BombMessage.gameObject.SetActive(true);
                            StartCoroutine("BombMessageoff");
                        }

                    }
                }
            }
        }
        // Exactly one limb collider is switched on for this punch. The tool colliders are switched
        // off so that a held hammer, cutter or rod cannot also register the hit.
        rightpunch.GetComponent<CapsuleCollider>().enabled = true;
        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
        hammerused.GetComponent<CapsuleCollider>().enabled = false;
        cutterused.GetComponent<CapsuleCollider>().enabled = false;
        rodused.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Left punch: the same targeting as punchBtn, but it plays "attack1" and arms only the left
    /// punch collider.
    /// </summary>
    void punchBtn2()
    {
        aniControl = true;
        GetComponent<Animator>().Play("attack1");
        GetComponent<Animator>().SetBool("isReact", false);
        foreach (GameObject a in enemies)
        {
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 2)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }

        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    if (Application.loadedLevel == 14)
                    {
                        if (isMachineGun == false)
                        {
                            BombMessage.gameObject.SetActive(true);
                            StartCoroutine("BombMessageoff");
                        }

                    }
                }
            }
        }
        leftpunch.GetComponent<CapsuleCollider>().enabled = true;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        hammerused.GetComponent<CapsuleCollider>().enabled = false;
        cutterused.GetComponent<CapsuleCollider>().enabled = false;
        rodused.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Right kick: the same targeting as punchBtn, but it plays "attack2" and arms only the right
    /// kick collider.
    /// </summary>
    void kickBtn()
    {
        aniControl = true;
        GetComponent<Animator>().Play("attack2");
        GetComponent<Animator>().SetBool("isReact", false);
        foreach (GameObject a in enemies)
        {
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 2)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }
        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    if (Application.loadedLevel == 14)
                    {
                        if (isMachineGun == false)
                        {
                            BombMessage.gameObject.SetActive(true);
                            StartCoroutine("BombMessageoff");
                        }

                    }
                }
            }
        }
        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = true;
        rightkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        hammerused.GetComponent<CapsuleCollider>().enabled = false;
        cutterused.GetComponent<CapsuleCollider>().enabled = false;
        rodused.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Left kick: the same targeting as punchBtn, but it plays "attack4" and arms only the left
    /// kick collider.
    /// </summary>
    void kickBtn2()
    {
        aniControl = true;
        GetComponent<Animator>().Play("attack4");
        GetComponent<Animator>().SetBool("isReact", false);
        foreach (GameObject a in enemies)
        {
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 2)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }
        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    if (Application.loadedLevel == 14)
                    {
                        if (isMachineGun == false)
                        {
                            BombMessage.gameObject.SetActive(true);
                            StartCoroutine("BombMessageoff");
                        }

                    }
                }
            }
        }
        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftkick.GetComponent<CapsuleCollider>().enabled = true;
        leftkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
        hammerused.GetComponent<CapsuleCollider>().enabled = false;
        cutterused.GetComponent<CapsuleCollider>().enabled = false;
        rodused.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Fires the eye lasers for one second. TargetDefiner and both beam LineRenderers are enabled,
    /// and Laseroff turns them off and spends one charge. With lasercount at 3, the fourth use
    /// never comes, because Update hides the button when the count reaches 0.
    /// </summary>
    void B_Fire()
    {
        aniControl = true;
        iseyeslaser = true;
        GetComponent<Animator>().Play("idle");
        EyeLasers.GetComponent<TargetDefiner>().enabled = true;
        EyeLasers.transform.GetChild(0).gameObject.GetComponent<LineRenderer>().enabled = true;
        EyeLasers.transform.GetChild(1).gameObject.GetComponent<LineRenderer>().enabled = true;
        StartCoroutine("Laseroff");
    }
    /// <summary>
    /// Used when no charges are left: shows the "laser is off" text for 2 seconds via
    /// Laseroffmessage.
    /// </summary>
    void B_FireOff()
    {
        aniControl = true;
        laserisoff.gameObject.SetActive(true);
        StartCoroutine("Laseroffmessage");
    }
    /// <summary>
    /// Raises the static fireController.isBulletFired flag for the firing script to act on. In
    /// scene 14 without the machine gun, it also shows the bomb message.
    /// </summary>
    void B_Fire2()
    {
        fireController.isBulletFired = true;
        if (Application.loadedLevel == 14)
        {
            if (isMachineGun == false)
            {
                BombMessage.gameObject.SetActive(true);
                StartCoroutine("BombMessageoff");
            }

        }
    }
    /// <summary>
    /// Flying strike. It sends "SetTar3" to the object tagged maincamera2 and its parents, faces
    /// nearby targets with the same rules as punchBtn, and arms all four limb colliders at once.
    /// After 2 seconds viewchange sends "f_herostart".
    /// </summary>
    void Fly()
    {
        aniControl = true;
        GetComponent<Animator>().Play("Fly");
        GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar3");
        foreach (GameObject a in enemies)
        {
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 2)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }
        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        leftpunch.GetComponent<CapsuleCollider>().enabled = true;
        rightpunch.GetComponent<CapsuleCollider>().enabled = true;
        rightkick.GetComponent<CapsuleCollider>().enabled = true;
        leftkick.GetComponent<CapsuleCollider>().enabled = true;
        leftkick.GetComponent<AudioSource>().PlayOneShot(punchsound);
        // Only scene 5 also disables the hammer collider here; in other scenes it keeps whatever
        // state it had.
        if (Application.loadedLevel == 5)
        {
            hammerused.GetComponent<CapsuleCollider>().enabled = false;
        }
        StartCoroutine("viewchange");
    }

    /// <summary>
    /// Flying mode: lifts the player 10 units straight up, switches the camera with "f_herofly" and
    /// hides buttons 0–8 except child 6.
    /// </summary>
    void Fly_Girl()
    {
        aniControl = true;
        isFlying = true;
        GetComponent<Animator>().Play("Flying Mode");
        GameObject.FindWithTag("maincamera2").SendMessageUpwards("f_herofly");
        transform.position = new Vector3(transform.position.x, transform.position.y + 10, transform.position.z);
        btns.transform.GetChild(0).gameObject.SetActive(false);
        btns.transform.GetChild(1).gameObject.SetActive(false);
        btns.transform.GetChild(2).gameObject.SetActive(false);
        btns.transform.GetChild(3).gameObject.SetActive(false);
        btns.transform.GetChild(4).gameObject.SetActive(false);
        btns.transform.GetChild(5).gameObject.SetActive(false);
        btns.transform.GetChild(6).gameObject.SetActive(true);
        btns.transform.GetChild(7).gameObject.SetActive(false);
        btns.transform.GetChild(8).gameObject.SetActive(false);
        cashbar.SetActive(true);
    }

    /// <summary>
    /// Alternates the camera between two views. The first call sends "f_herostart", the second
    /// sends "f_herofly" and returns the counter to 0, so call 3 behaves like call 1.
    /// </summary>
    void CamChange()
    {
        camchangecount++;
        if (camchangecount == 1)
        {
            GameObject.FindWithTag("maincamera2").SendMessageUpwards("f_herostart");
        }
        if (camchangecount == 2)
        {
            camchangecount = 0;
            GameObject.FindWithTag("maincamera2").SendMessageUpwards("f_herofly");
        }

    }
    /// <summary>
    /// Switches to the converted form at once, so convcount is 1 before the 0.7-second Hulkon
    /// coroutine swaps the UI and hands control to the dummy.
    /// </summary>
    void HulkConv()
    {
        convcount = 1;
        GetComponent<Animator>().Play("Fly");
        StartCoroutine("Hulkon");
    }
    /// <summary>
    /// Returns to the normal form. The UI is swapped to the prison bar and joysticks,
    /// secondplayerdummy is put at this character's pose, and this object is deactivated.
    /// Deactivating it also stops this object's Update and any coroutines it is running.
    /// </summary>
    void PersonConv()
    {
        convcount = 0;
        GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
        mainbar.GetComponent<Image>().sprite = mainBarPrison;
        cashbar.SetActive(false);
        joysticks.SetActive(true);
        secondplayerdummy.SetActive(true);
        secondplayerdummy.transform.position = transform.position;
        secondplayerdummy.transform.rotation = transform.rotation;
        btns.transform.GetChild(5).gameObject.SetActive(true);
        btns.transform.GetChild(0).gameObject.SetActive(false);
        btns.transform.GetChild(1).gameObject.SetActive(false);
        btns.transform.GetChild(2).gameObject.SetActive(false);
        btns.transform.GetChild(3).gameObject.SetActive(false);
        btns.transform.GetChild(4).gameObject.SetActive(false);
        btns.transform.GetChild(6).gameObject.SetActive(false);
        btns.transform.GetChild(7).gameObject.SetActive(true);
        btns.transform.GetChild(8).gameObject.SetActive(true);
        // Key button choice in scenes 4 and 11: once the kill target is met (10 or 25), child 9 is
        // shown and child 10 hidden. Hulkon does the reverse for the other form.
        if (Application.loadedLevel == 4)
        {
            levl2keybtn = KilledEnemyCount >= 10;
            if (levl2keybtn)
            {
                btns.transform.GetChild(10).gameObject.SetActive(false);
                btns.transform.GetChild(9).gameObject.SetActive(true);
            }
        }
        if (Application.loadedLevel == 11)
        {
            levl2keybtn = KilledEnemyCount >= 25;
            if (levl2keybtn)
            {
                btns.transform.GetChild(10).gameObject.SetActive(false);
                btns.transform.GetChild(9).gameObject.SetActive(true);
            }
        }
        // Deactivation must come last, because the statements above still need this object's
        // transform for the dummy's pose.
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Key use: plays "Key", disables all four limb colliders, and enables the key collider as a
    /// trigger so OnTriggerEnter's door branch can fire.
    /// </summary>
    void Key()
    {
        aniControl = true;
        GetComponent<Animator>().Play("Key");
        GetComponent<Animator>().SetBool("isReact", false);
        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        keyused.GetComponent<CapsuleCollider>().enabled = true;
        keyused.GetComponent<CapsuleCollider>().isTrigger = true;
    }
    /// <summary>
    /// First laser panel. The isLaseroff guard makes later calls play only the animation. The first
    /// call removes the beams and button 18, wakes police in scenes 7, 10 and 12 through Update,
    /// and brings the controls back after 0.6 seconds.
    /// </summary>
    void lasersbeams()
    {
        GetComponent<Animator>().Play("MachineOpen");
        if (!isLaseroff)
        {
            isLaseroff = true;
            laserbeam.SetActive(false);
            btns.transform.GetChild(18).gameObject.SetActive(false);
            StartCoroutine("joyon");
        }
    }

    /// <summary>
    /// Second laser panel. It has no guard, so every call hides laserbeam2 and button 19 and starts
    /// joyon again.
    /// </summary>
    void lasersbeams2()
    {
        GetComponent<Animator>().Play("MachineOpen");
        laserbeam2.SetActive(false);
        btns.transform.GetChild(19).gameObject.SetActive(false);
        StartCoroutine("joyon");
    }
    /// <summary>
    /// Starts the gun pickup; PickGun swaps the attack buttons for the gun buttons in timed stages.
    /// </summary>
    void GunPick()
    {
        aniControl = true;
        gunwalk = true;
        GetComponent<Animator>().Play("Gun Pick");
        StartCoroutine("PickGun");
    }
    /// <summary>
    /// Holsters the gun; LeftGun restores the attack buttons after about 0.7 seconds.
    /// </summary>
    void GunLeft()
    {
        gunwalk = false;
        aniControl = true;
        GetComponent<Animator>().Play("Gun Left");
        StartCoroutine("LeftGun");
    }
    /// <summary>
    /// Leaves machine gun mode, undoing the Supplies pickup in OnControllerColliderHit. Tool press
    /// counters are cleared, the joysticks and attack buttons return, the machine gun's targeting
    /// and crosshairs are turned off, and the player's children 0 and 1 are shown again. The key
    /// counter is not cleared here.
    /// </summary>
    void MachineGunLeft()
    {
        cutterusage = 0;
        gunusage = 0;
        hammerusage = 0;
        rodusage = 0;

        isMachineGun = false;
        GameObject.FindWithTag("maincamera2").SendMessageUpwards("SetTar2");
        joysticks.SetActive(true);
        cashbar.SetActive(false);
        helijoy1.SetActive(false);

        btns.transform.GetChild(18).gameObject.SetActive(false);
        btns.transform.GetChild(19).gameObject.SetActive(false);
        btns.transform.GetChild(0).gameObject.SetActive(true);
        btns.transform.GetChild(1).gameObject.SetActive(true);
        btns.transform.GetChild(2).gameObject.SetActive(true);
        btns.transform.GetChild(3).gameObject.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        machinegun.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TargetDefiner1>().enabled = false;
        machinegun.transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("MainCamera").GetComponent<Crosshair>().enabled = false;
        GameObject.FindWithTag("MainCamera").GetComponent<Crosshair1>().enabled = false;
        mainbar.transform.GetChild(4).gameObject.SetActive(true);
        GetComponent<Animator>().Play("idle");
    }

    /// <summary>
    /// Wall-break strike: plays "attack1" with only the hammer collider armed, so OnTriggerEnter's
    /// wall branch is the one that reacts.
    /// </summary>
    void WallBreak()
    {

        aniControl = true;
        GetComponent<Animator>().Play("attack1");
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        hammerused.GetComponent<CapsuleCollider>().enabled = true;
    }

    //Weapon MainBar Methods

    public void BarRod()
    {
        // Rod toggle. The first press equips the rod and shows button 13 with the attack buttons;
        // a second press in a row unequips it. Example: rod, rod leaves it unequipped with
        // rodusage 0, while rod, hammer, rod leaves it equipped, because BarHammer cleared
        // rodusage.
        weaponnumber = 1;
        rodusage++;
        hammerusage = 0;
        keyusage = 0;
        hammerused.SetActive(false);
        btns.transform.GetChild(12).gameObject.SetActive(false);
        keyused.SetActive(false);
        btns.transform.GetChild(15).gameObject.SetActive(false);
        cutterusage = 0;
        cutterused.SetActive(false);
        btns.transform.GetChild(14).gameObject.SetActive(false);
        // A gun the player already has goes back to its holstered model whenever another item is
        // chosen.
        if (isgotgun)
        {
            gunleft.SetActive(true);
        }
        gunwalk = false;
        gunusage = 0;
        btns.transform.GetChild(9).gameObject.SetActive(false);
        btns.transform.GetChild(10).gameObject.SetActive(false);
        btns.transform.GetChild(11).gameObject.SetActive(false);
        GetComponent<Animator>().Play("idle");
        if (rodusage == 1)
        {
            btns.transform.GetChild(13).gameObject.SetActive(true);
            btns.transform.GetChild(0).gameObject.SetActive(true);
            btns.transform.GetChild(1).gameObject.SetActive(true);
            btns.transform.GetChild(2).gameObject.SetActive(true);
            btns.transform.GetChild(3).gameObject.SetActive(true);
            rodused.SetActive(true);

        }
        if (rodusage == 2)
        {
            rodusage = 0;
            btns.transform.GetChild(13).gameObject.SetActive(false);
            rodused.SetActive(false);
        }
    }

    /// <summary>
    /// Hammer toggle with the same 1-equips, 2-unequips counting as BarRod. In scene 5, equipping
    /// it hides the bomb message that the hammer pickup showed.
    /// </summary>
    public void BarHammer()
    {
        weaponnumber = 2;
        rodusage = 0;
        keyusage = 0;
        hammerusage++;
        rodused.SetActive(false);
        btns.transform.GetChild(13).gameObject.SetActive(false);
        keyused.SetActive(false);
        btns.transform.GetChild(15).gameObject.SetActive(false);
        cutterusage = 0;
        cutterused.SetActive(false);
        btns.transform.GetChild(14).gameObject.SetActive(false);
        if (isgotgun)
        {
            print("Gun");
            gunleft.SetActive(true);
        }
        gunwalk = false;
        gunusage = 0;
        btns.transform.GetChild(9).gameObject.SetActive(false);
        btns.transform.GetChild(10).gameObject.SetActive(false);
        GetComponent<Animator>().Play("idle");
        btns.transform.GetChild(11).gameObject.SetActive(false);
        if (hammerusage == 1)
        {
            btns.transform.GetChild(12).gameObject.SetActive(true);
            btns.transform.GetChild(0).gameObject.SetActive(true);
            btns.transform.GetChild(1).gameObject.SetActive(true);
            btns.transform.GetChild(2).gameObject.SetActive(true);
            btns.transform.GetChild(3).gameObject.SetActive(true);
            hammerused.SetActive(true);
            if (Application.loadedLevel == 5)
            {
                BombMessage.gameObject.SetActive(false);
            }
        }
        if (hammerusage == 2)
        {
            hammerusage = 0;
            btns.transform.GetChild(12).gameObject.SetActive(false);
            hammerused.SetActive(false);
        }
    }

    /// <summary>
    /// Key toggle with the same counting as BarRod. In scene 4, choosing it hides the bomb message
    /// that the key pickup showed.
    /// </summary>
    public void BarKey()
    {
        weaponnumber = 3;
        rodusage = 0;
        hammerusage = 0;
        keyusage++;
        rodused.SetActive(false);
        btns.transform.GetChild(13).gameObject.SetActive(false);
        hammerused.SetActive(false);
        btns.transform.GetChild(12).gameObject.SetActive(false);
        cutterusage = 0;
        cutterused.SetActive(false);
        btns.transform.GetChild(14).gameObject.SetActive(false);
        if (isgotgun)
        {
            gunleft.SetActive(true);
        }

        if (Application.loadedLevel == 4)
        {
            BombMessage.gameObject.SetActive(false);
        }
        gunusage = 0;
        gunwalk = false;
        btns.transform.GetChild(9).gameObject.SetActive(false);
        btns.transform.GetChild(10).gameObject.SetActive(false);
        GetComponent<Animator>().Play("idle");
        btns.transform.GetChild(11).gameObject.SetActive(false);
        if (keyusage == 1)
        {
            btns.transform.GetChild(15).gameObject.SetActive(true);
            btns.transform.GetChild(0).gameObject.SetActive(true);
            btns.transform.GetChild(1).gameObject.SetActive(true);
            btns.transform.GetChild(2).gameObject.SetActive(true);
            btns.transform.GetChild(3).gameObject.SetActive(true);
            keyused.SetActive(true);
        }
        if (keyusage == 2)
        {
            keyusage = 0;
            btns.transform.GetChild(15).gameObject.SetActive(false);
            keyused.SetActive(false);
        }
    }

    /// <summary>
    /// Gun toggle. The first press shows button 10 and the holstered gun; the second drops any
    /// drawn gun back to the holster, restores the attack buttons and turns off Crosshair1. This
    /// path does not check isgotgun.
    /// </summary>
    public void BarGun()
    {
        weaponnumber = 4;
        rodusage = 0;
        keyusage = 0;
        hammerusage = 0;
        gunusage++;
        rodused.SetActive(false);
        btns.transform.GetChild(13).gameObject.SetActive(false);
        cutterusage = 0;
        cutterused.SetActive(false);
        btns.transform.GetChild(14).gameObject.SetActive(false);
        hammerused.SetActive(false);
        btns.transform.GetChild(12).gameObject.SetActive(false);
        keyused.SetActive(false);
        btns.transform.GetChild(15).gameObject.SetActive(false);
        if (gunusage == 1)
        {
            btns.transform.GetChild(10).gameObject.SetActive(true);
            gunleft.SetActive(true);
        }
        if (gunusage == 2)
        {
            gunusage = 0;
            gunwalk = false;
            GetComponent<Animator>().Play("idle");
            btns.transform.GetChild(9).gameObject.SetActive(false);
            btns.transform.GetChild(10).gameObject.SetActive(false);
            btns.transform.GetChild(11).gameObject.SetActive(false);
            btns.transform.GetChild(0).gameObject.SetActive(true);
            btns.transform.GetChild(1).gameObject.SetActive(true);
            btns.transform.GetChild(2).gameObject.SetActive(true);
            btns.transform.GetChild(3).gameObject.SetActive(true);
            gunleft.SetActive(true);
            gunpick.SetActive(false);
            GameObject.FindWithTag("MainCamera").GetComponent<Crosshair1>().enabled = false;
        }
    }

    /// <summary>
    /// Cutter toggle with the same counting as BarRod.
    /// </summary>
    public void BarCutter()
    {
        weaponnumber = 5;
        rodusage = 0;
        hammerusage = 0;
        keyusage = 0;
        cutterusage++;
        rodused.SetActive(false);
        btns.transform.GetChild(13).gameObject.SetActive(false);
        keyused.SetActive(false);
        btns.transform.GetChild(15).gameObject.SetActive(false);
        hammerused.SetActive(false);
        btns.transform.GetChild(12).gameObject.SetActive(false);
        if (isgotgun)
        {
            gunleft.SetActive(true);
        }
        gunusage = 0;
        gunwalk = false;
        btns.transform.GetChild(9).gameObject.SetActive(false);
        btns.transform.GetChild(10).gameObject.SetActive(false);
        GetComponent<Animator>().Play("idle");
        btns.transform.GetChild(11).gameObject.SetActive(false);
        if (cutterusage == 1)
        {
            btns.transform.GetChild(14).gameObject.SetActive(true);
            btns.transform.GetChild(0).gameObject.SetActive(true);
            btns.transform.GetChild(1).gameObject.SetActive(true);
            btns.transform.GetChild(2).gameObject.SetActive(true);
            btns.transform.GetChild(3).gameObject.SetActive(true);
            cutterused.SetActive(true);

        }
        if (cutterusage == 2)
        {
            cutterusage = 0;
            btns.transform.GetChild(14).gameObject.SetActive(false);
            cutterused.SetActive(false);
        }
    }

    /// <summary>
    /// Rod swing. Unlike the bare-hand attacks, in the normal form it faces an "Enemy" within that
    /// enemy's NavMeshAgent stopping distance rather than 2 units. It arms the rod collider
    /// together with the left punch collider.
    /// </summary>
    void RodUsage()
    {
        aniControl = true;
        GetComponent<Animator>().Play("attack1");
        GetComponent<Animator>().SetBool("isReact", false);
        foreach (GameObject a in enemies)
        {
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }
        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    if (Application.loadedLevel == 14)
                    {
                        if (isMachineGun == false)
                        {
                            BombMessage.gameObject.SetActive(true);
                            StartCoroutine("BombMessageoff");
                        }

                    }
                }
            }
        }
        rodused.GetComponent<CapsuleCollider>().enabled = true;
        hammerused.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<CapsuleCollider>().enabled = true;
        cutterused.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Hammer swing with the same targeting as RodUsage. Only the hammer collider stays armed, and
    /// every limb collider is turned off.
    /// </summary>
    void HammerUsage()
    {
        aniControl = true;
        GetComponent<Animator>().Play("attack1");
        GetComponent<Animator>().SetBool("isReact", false);
        foreach (GameObject a in enemies)
        {
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }
        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    if (Application.loadedLevel == 14)
                    {
                        if (isMachineGun == false)
                        {
                            BombMessage.gameObject.SetActive(true);
                            StartCoroutine("BombMessageoff");
                        }

                    }
                }
            }
        }
        hammerused.GetComponent<CapsuleCollider>().enabled = true;
        rodused.GetComponent<CapsuleCollider>().enabled = false;
        cutterused.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<CapsuleCollider>().enabled = false;
    }

    /// <summary>
    /// Cutter swing with the same targeting as RodUsage. It arms the cutter collider together with
    /// the left punch collider.
    /// </summary>
    void CutterUsage()
    {
        aniControl = true;
        GetComponent<Animator>().Play("attack1");
        GetComponent<Animator>().SetBool("isReact", false);
        foreach (GameObject a in enemies)
        {
            if (convcount == 0)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
            if (convcount == 1)
            {
                if (Vector3.Distance(a.transform.position, transform.position) <= 6)
                {
                    if (a != null)
                    {
                        transform.LookAt(a.transform.position);
                    }
                }
            }
        }

        foreach (GameObject a in benemies)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= 2)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                }
            }
        }
        foreach (GameObject a in policemen)
        {
            if (Vector3.Distance(a.transform.position, transform.position) <= a.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                if (a != null)
                {
                    transform.LookAt(a.transform.position);
                    if (Application.loadedLevel == 14)
                    {
                        if (isMachineGun == false)
                        {
                            BombMessage.gameObject.SetActive(true);
                            StartCoroutine("BombMessageoff");
                        }

                    }
                }
            }
        }
        cutterused.GetComponent<CapsuleCollider>().enabled = true;
        rodused.GetComponent<CapsuleCollider>().enabled = false;
        hammerused.GetComponent<CapsuleCollider>().enabled = false;
        rightpunch.GetComponent<CapsuleCollider>().enabled = false;
        rightkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<AudioSource>().PlayOneShot(punchsound);
        leftkick.GetComponent<CapsuleCollider>().enabled = false;
        leftpunch.GetComponent<CapsuleCollider>().enabled = true;
    }

    //collider methods
    void OnCollisionEnter(Collision hit)
    {
        // A hit counts only while the player's base-layer state is tagged "Action". In scene 3,
        // every hit on an "Enemy" lowers the shared lifeenemylevel4. For example, 3→2 swaps the
        // first body-part material, 2→1 reapplies it and swaps the second, and 1→0 swaps the
        // third, plays "death" and adds one kill.
        if (Application.loadedLevel == 3)
        {
            print("Life is " + lifeenemylevel4);
            if (hit.collider.tag == "Enemy")
            {
                if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
                {
                    print(isRoommateHit + " Roommate");
                    isRoommateHit = true;
                    lifeenemylevel4--;
                    // The blood effect sits one unit above the struck collider's pivot and lasts
                    // one second.
                    GameObject bloodEffect = Instantiate(bloodparticles, new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y + 1, hit.collider.transform.position.z), hit.collider.transform.rotation);
                    Destroy(bloodEffect, 1);
                    if (lifeenemylevel4 <= 2)
                    {
                        hit.collider.gameObject.GetComponent<Animator>().SetBool("isReact", true);
                        hit.collider.gameObject.GetComponent<Animator>().SetBool("isidle", false);
                        GetComponent<AudioSource>().PlayOneShot(hitsound);
                        hit.collider.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material = newmaterial;
                        // The string form of StartCoroutine passes the Collision as the single
                        // argument; backinidle returns the enemy to idle after 0.5 seconds.
                        StartCoroutine("backinidle", hit);
                    }
                    if (lifeenemylevel4 <= 1)
                    {
                        hit.collider.gameObject.GetComponent<Animator>().SetBool("isReact", true);
                        hit.collider.gameObject.GetComponent<Animator>().SetBool("isidle", false);
                        GetComponent<AudioSource>().PlayOneShot(hitsound);
                        hit.collider.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().material = newmaterial;
                        StartCoroutine("backinidle", hit);
                    }
                    if (lifeenemylevel4 <= 0)
                    {
                        // Disabling the dead enemy's collider and NavMeshAgent stops further hits
                        // and movement, so this death branch does not repeat for that body.
                        hit.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                        hit.collider.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                        hit.collider.gameObject.GetComponent<Animator>().Play("death");
                        GetComponent<AudioSource>().PlayOneShot(hitsound);
                        hit.collider.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().material = newmaterial;
                        KilledEnemyCount++;
                    }

                }
            }
        }
        else
        {
            // In every other scene, damage goes through the enemy's own
            // EnemyController.enemylifecount, one point per qualifying hit, and the blood prefab
            // comes from that controller.
            if (hit.collider.tag == "Enemy")
            {
                if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
                {
                    hit.collider.gameObject.GetComponent<Animator>().Play("hit");
                    GetComponent<AudioSource>().PlayOneShot(hitsound);
                    hit.gameObject.GetComponent<EnemyController>().enemylifecount--;
                    GameObject bloodEffect = Instantiate(hit.gameObject.GetComponent<EnemyController>().bloodparticles, new Vector3(hit.transform.position.x, hit.transform.position.y + 1, hit.transform.position.z), hit.transform.rotation);
                    Destroy(bloodEffect, 1);
                }
            }

        }
        // Police damage depends on the scene: in 14–17 they take a point only in machine gun mode,
        // and elsewhere only outside it.
        if (Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
        {
            if (hit.collider.tag == "PoliceMan")
            {
                if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
                {
                    if (isMachineGun == true)
                    {
                        hit.collider.gameObject.GetComponent<Animator>().Play("hit");
                        GetComponent<AudioSource>().PlayOneShot(hitsound);
                        hit.gameObject.GetComponent<EnemyController>().enemylifecount -= 1;
                    }

                }
            }
        }
        else
        {
            if (hit.collider.tag == "PoliceMan")
            {
                if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
                {
                    if (isMachineGun == false)
                    {
                        hit.collider.gameObject.GetComponent<Animator>().Play("hit");
                        GetComponent<AudioSource>().PlayOneShot(hitsound);
                        hit.gameObject.GetComponent<EnemyController>().enemylifecount -= 1;
                    }

                }
            }
        }
    }

    /// <summary>
    /// When contact with an "Enemy" or "BEnemy" ends, the player's own CapsuleCollider is disabled;
    /// no code in this class turns it back on.
    /// </summary>
    void OnCollisionExit(Collision hit)
    {
        if (hit.collider.tag == "Enemy" || hit.collider.tag == "BEnemy")
        {
            print("Hit with " + hit.collider.name);
            GetComponent<CapsuleCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Runs when the CharacterController's movement touches a collider. Most pickups are matched by
    /// tag, but L1, L2 and Supplies are matched by object name, so renaming those objects breaks
    /// their branches.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.tag == "Cash")
        {
            hit.collider.gameObject.GetComponent<AudioSource>().PlayOneShot(cashcollection);
            Destroy(hit.collider.gameObject);
            TotalCash += 100;
        }
        if (hit.collider.name == "L1")
        {
            hammerusage = 0;
            isDiamondPick = true;
            // The player is snapped to one unit below the L1 marker with its rotation, and the
            // movement and attack controls are hidden. That leaves only button 18 to turn off the
            // lasers through lasersbeams.
            transform.position = new Vector3(L1.transform.position.x, L1.transform.position.y - 1, L1.transform.position.z);
            transform.rotation = L1.transform.rotation;
            Destroy(hit.collider.gameObject);
            btns.transform.GetChild(18).gameObject.SetActive(true);
            btns.transform.GetChild(0).gameObject.SetActive(false);
            btns.transform.GetChild(1).gameObject.SetActive(false);
            btns.transform.GetChild(2).gameObject.SetActive(false);
            btns.transform.GetChild(3).gameObject.SetActive(false);
            btns.transform.GetChild(12).gameObject.SetActive(false);
            btns.transform.GetChild(13).gameObject.SetActive(false);
            btns.transform.GetChild(14).gameObject.SetActive(false);
            joysticks.SetActive(false);
            if (Application.loadedLevel == 12)
            {
                GameObject.FindWithTag("maincamera2").SendMessageUpwards("Level");
            }
        }

        // L2 mirrors L1 for the second laser panel, showing button 19 (lasersbeams2) instead.
        if (hit.collider.name == "L2")
        {
            hammerusage = 0;
            isDiamondPick = true;
            transform.position = new Vector3(L2.transform.position.x, L2.transform.position.y - 1, L2.transform.position.z);
            transform.rotation = L2.transform.rotation;
            Destroy(hit.collider.gameObject);
            btns.transform.GetChild(19).gameObject.SetActive(true);
            btns.transform.GetChild(0).gameObject.SetActive(false);
            btns.transform.GetChild(1).gameObject.SetActive(false);
            btns.transform.GetChild(2).gameObject.SetActive(false);
            btns.transform.GetChild(3).gameObject.SetActive(false);
            btns.transform.GetChild(12).gameObject.SetActive(false);
            joysticks.SetActive(false);
        }

        // Touching a laser is fatal: the "playerdead" tag is applied and LevelFail shows the
        // failure dialog after about 3 seconds.
        if (hit.collider.tag == "Laser")
        {
            transform.tag = "playerdead";
            isLaser = true;
            StartCoroutine("LevelFail");
        }
        // In scenes that have a "chair" goal, the level ends on touching it, whatever the kill
        // count.
        if (hit.collider.tag == "chair")
        {
            Destroy(hit.collider.gameObject);
            isDiamondPick = true;
            StartCoroutine("LevelComplete");
        }

        // Each tool pickup destroys the world object and reveals its weapon-bar icon. In scenes 10
        // (rod), 12 (gun) and 9 (cutter), that pickup also completes the level.
        if (hit.collider.tag == "Rod")
        {
            Destroy(hit.collider.gameObject);
            barrod.SetActive(true);
            if (Application.loadedLevel == 10)
            {
                isDiamondPick = true;
                GameObject.FindWithTag("maincamera2").SendMessageUpwards("Level");
                StartCoroutine("LevelComplete");
            }
        }

        if (hit.collider.tag == "Hammer")
        {
            Destroy(hit.collider.gameObject);
            barhammer.SetActive(true);
            // Scene 5 shows a message on picking up the hammer; BarHammer hides it once the hammer
            // is equipped.
            if (Application.loadedLevel == 5)
            {
                BombMessage.gameObject.SetActive(true);
            }
        }

        if (hit.collider.tag == "Key")
        {
            Destroy(hit.collider.gameObject);
            barkey.SetActive(true);
            if (Application.loadedLevel == 4)
            {
                BombMessage.gameObject.SetActive(true);
            }
        }

        if (hit.collider.tag == "Gun")
        {
            // isgotgun is set before the bar icon appears, so the Bar* methods can show the
            // holstered gun from then on.
            isgotgun = true;
            Destroy(hit.collider.gameObject);
            bargun.SetActive(true);
            gunleft.SetActive(true);
            if (Application.loadedLevel == 12)
            {
                isDiamondPick = true;
                StartCoroutine("LevelComplete");
            }
        }

        if (hit.collider.tag == "Cutter")
        {
            Destroy(hit.collider.gameObject);
            barcutter.SetActive(true);
            if (Application.loadedLevel == 9)
            {
                isDiamondPick = true;
                GameObject.FindWithTag("maincamera2").SendMessageUpwards("Level");
                StartCoroutine("LevelComplete");
            }
        }

        // Supplies start machine gun mode. The camera gets "Machine", helicopter-style controls
        // replace the joysticks and attack buttons, the player's children 0–2 are hidden, and the
        // machine gun's TargetDefiner1 and Crosshair are enabled. The player is placed 2 units
        // along negative x from the gun, facing its direction.
        if (hit.collider.name == "Supplies")
        {
            isMachineGun = true;
            isDiamondPick = true;
            GameObject.FindWithTag("maincamera2").SendMessageUpwards("Machine");
            joysticks.SetActive(false);
            cashbar.SetActive(true);
            helijoy1.SetActive(true);
            btns.transform.GetChild(18).gameObject.SetActive(true);
            btns.transform.GetChild(19).gameObject.SetActive(true);
            btns.transform.GetChild(0).gameObject.SetActive(false);
            btns.transform.GetChild(1).gameObject.SetActive(false);
            btns.transform.GetChild(2).gameObject.SetActive(false);
            btns.transform.GetChild(3).gameObject.SetActive(false);
            btns.transform.GetChild(12).gameObject.SetActive(false);
            btns.transform.GetChild(13).gameObject.SetActive(false);
            btns.transform.GetChild(14).gameObject.SetActive(false);
            btns.transform.GetChild(9).gameObject.SetActive(false);
            btns.transform.GetChild(10).gameObject.SetActive(false);
            btns.transform.GetChild(11).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            machinegun.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TargetDefiner1>().enabled = true;
            machinegun.transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindWithTag("MainCamera").GetComponent<Crosshair1>().enabled = false;
            GameObject.FindWithTag("MainCamera").GetComponent<Crosshair>().enabled = true;
            mainbar.transform.GetChild(4).gameObject.SetActive(false);
            transform.position = new Vector3(machinegun.transform.position.x - 2, machinegun.transform.position.y, machinegun.transform.position.z);
            transform.rotation = machinegun.transform.rotation;
        }
    }

    /// <summary>
    /// Handles hits from tool colliders that are set as triggers. With the player's base-layer
    /// state tagged "Action", a "Door" in scenes 4 and 11 swings open and completes the level. In
    /// scene 8 it opens and enables the EnemySpawner on the main camera.
    /// </summary>
    void OnTriggerEnter(Collider hit)
    {
        if (Application.loadedLevel == 4 || Application.loadedLevel == 11)
        {
            if (hit.tag == "Door")
            {
                if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
                {
                    print("Key is Opening " + hit.name);

                    hit.GetComponent<Rigidbody>().isKinematic = false;
                    hit.GetComponent<DoorRotate>().enabled = true;
                    GetComponent<AudioSource>().PlayOneShot(dooropensound);
                    StartCoroutine("LevelComplete");
                }
            }
        }
        if (Application.loadedLevel == 8)
        {
            if (hit.tag == "Door")
            {
                if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
                {
                    isDoorOpened = true;
                    print("Key is Opening " + hit.name);

                    hit.GetComponent<Rigidbody>().isKinematic = false;
                    hit.GetComponent<DoorRotate>().enabled = true;
                    GetComponent<AudioSource>().PlayOneShot(dooropensound);
                    GameObject.FindWithTag("MainCamera").GetComponent<EnemySpawner>().enabled = true;
                }
            }
        }
        // Walls take two qualifying hits, with a break sound on each. Example: hit 1 sets
        // wallbreakcount to 1; hit 2 makes it 2, so BrokenWall goes up, the counter returns to 0
        // and the wall breaks apart.
        if (hit.tag == "Wall")
        {
            if (GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Action"))
            {
                wallbreakcount++;
                if (wallbreakcount >= 1)
                {
                    GetComponent<AudioSource>().PlayOneShot(wallbreaksound);
                }
                if (wallbreakcount >= 2)
                {
                    BrokenWall++;
                    wallbreakcount = 0;
                    isWallBreaked = true;
                    GetComponent<AudioSource>().PlayOneShot(wallbreaksound);
                    print("Hammer is Hitting " + hit.name);
                    // Breaking adds a Rigidbody to the wall and to its first five children (giving
                    // those children BoxColliders too) and pushes each 50 units of force along the
                    // player's forward. The wall needs at least five children for this to work.
                    hit.gameObject.AddComponent<Rigidbody>();
                    hit.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50f);
                    hit.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
                    hit.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
                    hit.transform.GetChild(0).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50f);
                    hit.transform.GetChild(1).gameObject.AddComponent<BoxCollider>();
                    hit.transform.GetChild(1).gameObject.AddComponent<Rigidbody>();
                    hit.transform.GetChild(1).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50f);
                    hit.transform.GetChild(2).gameObject.AddComponent<BoxCollider>();
                    hit.transform.GetChild(2).gameObject.AddComponent<Rigidbody>();
                    hit.transform.GetChild(2).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50f);
                    hit.transform.GetChild(3).gameObject.AddComponent<BoxCollider>();
                    hit.transform.GetChild(3).gameObject.AddComponent<Rigidbody>();
                    hit.transform.GetChild(3).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50f);
                    hit.transform.GetChild(4).gameObject.AddComponent<BoxCollider>();
                    hit.transform.GetChild(4).gameObject.AddComponent<Rigidbody>();
                    hit.transform.GetChild(4).gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 50f);
                    // Disabling the wall's own BoxCollider keeps the broken wall from triggering
                    // this branch again.
                    hit.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }

    //all functions

    IEnumerator TrafficOn(ControllerColliderHit hit)
    {
        // After 5 seconds, restarts a vehicle: CharterScript is enabled on the touched object, and
        // tyrerotate on its first four children, which are expected to be the wheels.
        yield return new WaitForSeconds(5f);
        hit.transform.GetComponent<CharterScript>().enabled = true;
        hit.transform.GetChild(0).GetComponent<tyrerotate>().enabled = true;
        hit.transform.GetChild(1).GetComponent<tyrerotate>().enabled = true;
        hit.transform.GetChild(2).GetComponent<tyrerotate>().enabled = true;
        hit.transform.GetChild(3).GetComponent<tyrerotate>().enabled = true;
    }
    IEnumerator TrafficOn1(ControllerColliderHit hit)
    {
        // Same as TrafficOn, for vehicles whose wheels use tyrerotate1.
        yield return new WaitForSeconds(5f);
        hit.transform.GetComponent<CharterScript>().enabled = true;
        hit.transform.GetChild(0).GetComponent<tyrerotate1>().enabled = true;
        hit.transform.GetChild(1).GetComponent<tyrerotate1>().enabled = true;
        hit.transform.GetChild(2).GetComponent<tyrerotate1>().enabled = true;
        hit.transform.GetChild(3).GetComponent<tyrerotate1>().enabled = true;
    }

    /// <summary>
    /// Success sequence. After a brief wait the controls, cash bar and pause button are hidden,
    /// along with helijoy1 in scenes 13–17. Two seconds later GameDialogs.Dia_Success runs.
    /// Time.timeScale is set to 0 only at the end, because WaitForSeconds uses scaled time and
    /// would never finish once time stops.
    /// </summary>
    IEnumerator LevelComplete()
    {
        // Update starts this every frame once a kill target is met; only the first run goes on.
        if (islevelcomplete)
        {
            yield break;
        }
        islevelcomplete = true;
        yield return new WaitForSeconds(0.01f);
        btns.SetActive(false);
        joysticks.SetActive(false);
        cashbar.SetActive(false);
        pasuebtn.SetActive(false);
        if (Application.loadedLevel == 13 || Application.loadedLevel == 14 || Application.loadedLevel == 15 || Application.loadedLevel == 16 || Application.loadedLevel == 17)
        {
            helijoy1.SetActive(false);
        }
        yield return new WaitForSeconds(2f);
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
        Time.timeScale = 0;
    }

    /// <summary>
    /// Alternate success sequence: it mutes the plane's AudioSource after 2 seconds and shows the
    /// success dialog 3 seconds later, then pauses time.
    /// </summary>
    IEnumerator LevelComplete2()
    {
        yield return new WaitForSeconds(2f);
        plane.GetComponent<AudioSource>().enabled = false;
        yield return new WaitForSeconds(3);
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
        Time.timeScale = 0;
    }

    /// <summary>
    /// Ends an eye-laser burst one second after B_Fire and spends one charge; when lasercount
    /// reaches 0, Update swaps the laser button.
    /// </summary>
    IEnumerator Laseroff()
    {
        yield return new WaitForSeconds(1);
        iseyeslaser = false;
        EyeLasers.GetComponent<TargetDefiner>().enabled = false;
        EyeLasers.transform.GetChild(0).gameObject.GetComponent<LineRenderer>().enabled = false;
        EyeLasers.transform.GetChild(1).gameObject.GetComponent<LineRenderer>().enabled = false;
        lasercount--;
    }
    IEnumerator Laseroffmessage()
    {
        // Hides the "laser is off" text two seconds after B_FireOff showed it.
        yield return new WaitForSeconds(2);
        laserisoff.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the bomb message after 3 seconds and sets isBombmessage so other code can tell it has
    /// already been shown.
    /// </summary>
    IEnumerator textoffbomb()
    {
        yield return new WaitForSeconds(3f);
        isBombmessage = true;
        BombMessage.gameObject.SetActive(false);
    }

    IEnumerator viewchange()
    {
        // Returns the camera to the hero view two seconds after Fly.
        yield return new WaitForSeconds(2f);
        GameObject.FindWithTag("maincamera2").SendMessageUpwards("f_herostart");
    }
    /// <summary>
    /// Finishes HulkConv after 0.7 seconds. It sends "f_herostart", applies the Hulk main bar,
    /// shows the attack buttons, picks the key button for scenes 4 and 11, and places
    /// secondplayerdummy at this pose before this object is deactivated.
    /// </summary>
    IEnumerator Hulkon()
    {
        yield return new WaitForSeconds(0.7f);
        GameObject.FindWithTag("maincamera2").SendMessageUpwards("f_herostart");
        mainbar.GetComponent<Image>().sprite = mainBarHulk;
        cashbar.SetActive(true);
        joysticks.SetActive(false);
        btns.transform.GetChild(5).gameObject.SetActive(false);
        btns.transform.GetChild(0).gameObject.SetActive(true);
        btns.transform.GetChild(1).gameObject.SetActive(true);
        btns.transform.GetChild(2).gameObject.SetActive(true);
        btns.transform.GetChild(3).gameObject.SetActive(true);
        if (Application.loadedLevel == 4)
        {
            levl2keybtn = KilledEnemyCount >= 10;
            if (levl2keybtn)
            {
                btns.transform.GetChild(10).gameObject.SetActive(true);
                btns.transform.GetChild(9).gameObject.SetActive(false);
            }
        }
        if (Application.loadedLevel == 11)
        {
            levl2keybtn = KilledEnemyCount >= 25;
            if (levl2keybtn)
            {
                btns.transform.GetChild(10).gameObject.SetActive(true);
                btns.transform.GetChild(9).gameObject.SetActive(false);
            }
        }
        // Button child 4 is hidden in scenes 3–12 and shown in every other scene.
        if (Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 8 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12)
        {
            btns.transform.GetChild(4).gameObject.SetActive(false);
        }
        else
        {
            btns.transform.GetChild(4).gameObject.SetActive(true);
        }
        btns.transform.GetChild(6).gameObject.SetActive(true);
        btns.transform.GetChild(7).gameObject.SetActive(false);
        btns.transform.GetChild(8).gameObject.SetActive(false);
        secondplayerdummy.SetActive(true);
        secondplayerdummy.transform.position = transform.position;
        secondplayerdummy.transform.rotation = transform.rotation;
        // Deactivating this object ends this coroutine as well; the dummy has been set in place by
        // then.
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the struck scene 3 enemy to idle 0.5 seconds after its hit reaction; the Collision
    /// comes in as the StartCoroutine argument.
    /// </summary>
    IEnumerator backinidle(Collision hit)
    {
        yield return new WaitForSeconds(0.5f);
        hit.collider.gameObject.GetComponent<Animator>().SetBool("isidle", true);
        hit.collider.gameObject.GetComponent<Animator>().SetBool("isReact", false);
    }
    /// <summary>
    /// Failure sequence. The player's colliders and every control are disabled almost at once, and
    /// 3 seconds later the arrested and death messages appear. GameDialogs.Dia_Failed is called and
    /// time is paused last, after the scaled waits have finished.
    /// </summary>
    IEnumerator LevelFail()
    {
        yield return new WaitForSeconds(0.01f);
        GetComponent<CapsuleCollider>().enabled = false;
        GetComponentInParent<CharacterController>().enabled = false;
        btns.SetActive(false);
        joysticks.SetActive(false);
        cashbar.SetActive(false);
        pasuebtn.SetActive(false);
        yield return new WaitForSeconds(3f);
        arresteddialouge.SetActive(true);
        deathmessage.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
        Time.timeScale = 0;
    }

    IEnumerator bloodscreenoff()
    {
        // The blood flash lasts one second.
        yield return new WaitForSeconds(1f);
        bloodscreen.SetActive(false);
    }

    /// <summary>
    /// Draws the gun in stages, about 0.38 seconds in all. The controls are found by the "mybtns"
    /// tag on each call. Attack buttons 0–3 and button 10 are hidden first, then the drawn gun
    /// replaces the holstered one, and last the gun buttons 9 and 11, TargetDefiner1 in a child and
    /// Crosshair1 are enabled.
    /// </summary>
    IEnumerator PickGun()
    {
       
        yield return new WaitForSeconds(0.1f);
      
        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(10).gameObject.SetActive(false);
        
        yield return new WaitForSeconds(0.08f);
        isgotgun = true;
        gunpick.SetActive(true);
       
        gunleft.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<TargetDefiner1>().enabled = true;
        GameObject.FindWithTag("mybtns").transform.GetChild(9).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(11).gameObject.SetActive(true);
        GameObject.FindWithTag("MainCamera").GetComponent<Crosshair1>().enabled = true;
        
    }

    /// <summary>
    /// Holsters the gun: targeting stops after 0.01 seconds, and about 0.7 seconds later the models
    /// swap back. The attack buttons and button 10 return, and buttons 9 and 11 and Crosshair1 are
    /// turned off.
    /// </summary>
    IEnumerator LeftGun()
    {
      
        yield return new WaitForSeconds(0.01f);
        GetComponentInChildren<TargetDefiner1>().enabled = false;
        yield return new WaitForSeconds(0.7f);
        gunpick.SetActive(false);
        gunleft.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(1).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(2).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(3).gameObject.SetActive(true);
        GameObject.FindWithTag("mybtns").transform.GetChild(10).gameObject.SetActive(true);

        GameObject.FindWithTag("mybtns").transform.GetChild(9).gameObject.SetActive(false);
        GameObject.FindWithTag("mybtns").transform.GetChild(11).gameObject.SetActive(false);
        GameObject.FindWithTag("MainCamera").GetComponent<Crosshair1>().enabled = false;
    }

    /// <summary>
    /// Brings back the joysticks and attack buttons 0–3 0.6 seconds after a laser panel is switched
    /// off, giving the "MachineOpen" animation time to play.
    /// </summary>
    IEnumerator joyon()
    {
        yield return new WaitForSeconds(0.6f);
        joysticks.SetActive(true);
        btns.transform.GetChild(0).gameObject.SetActive(true);
        btns.transform.GetChild(1).gameObject.SetActive(true);
        btns.transform.GetChild(2).gameObject.SetActive(true);
        btns.transform.GetChild(3).gameObject.SetActive(true);
    }
    IEnumerator BombMessageoff()
    {
        // Hides the bomb message two seconds after a blocked attack showed it.
        yield return new WaitForSeconds(2f);
        BombMessage.gameObject.SetActive(false);
    }
}
