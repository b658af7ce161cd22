/*
 * Runs a melee fight between the player and the enemy picked by DetectEnemyNum.enemyTag,
 * coordinated through shared static flags rather than direct calls. Update resets the fight once
 * PlayerDetector.distance reaches 1.5; otherwise it starts enemyAction on some levels and applies
 * damage according to enemyLifeCount. btn_Punch raises that count through enemyReact, and the
 * third hit stops the fight coroutines and runs enemyDeath. enemyCanAct and bar2.playerHealth
 * decide who may attack next.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class enemyDetector : MonoBehaviour {
    private AudioSource audio;
    public AudioClip reactSound;
    public AudioClip punchSound;
    public AudioClip deathSound;

    /// <summary>
    /// Indexed by enemyTag minus one, so tag 1 reads Enemies[0].
    /// </summary>
    public GameObject[] Enemies = new GameObject[0];
    public static bool canPunch = true;
    public static bool canPunch2 = true;
    public GameObject dummyCar1;
    public GameObject dummyCar2;
    public GameObject car1;
    public GameObject car2;
    public GameObject carCam;
    public GameObject carControlls;
    public GameObject gas;
    public GameObject back;
    public GameObject left;
    public GameObject right;
    public GameObject handBrake;
    public GameObject mainCam;
    public GameObject joyStick;
    public GameObject playerCube1;
    public GameObject playerCube2;
    public GameObject policeMan;
    public GameObject punchBtn;
    public TextMesh eneCounter;
    public GameObject player;
    public GameObject enemy;
    public static int enemyCounter;
    public static bool enemyCanAct;
    public static bool isPoliceActivated;
    public static bool isPoliceDead;
    public static int enemyLifeCount;

    // Use this for initialization
    void Start () {
        audio = GetComponent<AudioSource>();
        // Statics keep their values across scene loads, so each fight starts from a reset here.
        enemyCounter = 0;
        isPoliceDead = false;
        isPoliceActivated = false;
        canPunch = true;
        canPunch2 = false;
        enemyCanAct = false;
        enemyLifeCount = 0;
        bar2.playerHealth = false;
    }
	
	// Update is called once per frame
	void Update () {

        // Beyond 1.5 units the fight resets: enemy hits on the player stop, the punch count
        // returns to zero, and the fight's coroutines are stopped; enemyDeath runs on.
        if (PlayerDetector.distance >= 1.5f)
        {
            bar2.playerHealth = false;
            enemyCanAct = false;
            transform.GetComponent<LookAtTarget2>().enabled = false;
            enemyLifeCount = 0;
            // Stopped by name; this only matches coroutines that were started with the same
            // string.
            StopCoroutine("enemyAction");
            StopCoroutine("enemyReact");
            StopCoroutine("playerReact");
            DetectEnemyNum.anicontroller = true;
        }

            // enemyAction sets bar2.playerHealth before its first wait, so it is not restarted on
            // the next frame; at exactly 1.5 the reset above and this start both run in the same
            // frame.
            if (!enemyCanAct && !bar2.playerHealth && PlayerDetector.distance <= 1.5f)
            {
                // Enemy attacks run only in scenes with build index 3, 8 or 13.
                if (Application.loadedLevel == 3 || Application.loadedLevel == 8 || Application.loadedLevel == 13)
                {
                    StartCoroutine("enemyAction");
                }
            }
            else if (enemyCanAct)
            {
                StopCoroutine("enemyAction");
                bar2.playerHealth = false;
            }
            if (Enemies[DetectEnemyNum.enemyTag - 1])
            {
                if (enemyLifeCount == 1)
                {
                    // After the first landed punch, hides the second child under the enemy's first
                    // child.
                    if (Enemies[DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(1).gameObject)
                    {

                        Enemies[DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        enemyLifeCount = 2;
                    }
                }
                if (enemyLifeCount == 2)
                {
                    // After the second punch, hides the third child the same way.
                    if (Enemies[DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(2).gameObject)
                    {
                        Enemies[DetectEnemyNum.enemyTag - 1].transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else
                    {
                        enemyLifeCount = 3;
                    }

                }
                if (enemyLifeCount == 3)
                {
                    // After the third punch, setting distance to 5 makes the next frame take the
                    // reset branch, which also disables the look-at component.
                    PlayerDetector.distance = 5f;
                    enemyLifeCount = 0;
                    StopCoroutine("enemyReact");
                    enemyCanAct = true;
                    Enemies[DetectEnemyNum.enemyTag - 1].transform.GetChild(0).gameObject.SetActive(false);
                    StopCoroutine("enemyReact");
                    StopCoroutine("enemyAction");
                    StopCoroutine("playerReact");
                    StartCoroutine("enemyDeath");

                }
            }
                
                }
    /// <summary>
    /// Always plays the attack and sets enemyCanAct, which makes Update stop a pending enemyAction;
    /// the hit only counts within 1.5 units while canPunch is true, and enemyReact restores
    /// canPunch 2.15 seconds later.
    /// </summary>
    public void btn_Punch()
    {

        player.GetComponent<Animation>().CrossFade("attack2");
        enemyCanAct = true;
        if (PlayerDetector.distance <= 1.5f && canPunch)
            {
            canPunch = false;

            audio.PlayOneShot(punchSound);
            player.GetComponent<Animation>().CrossFade("attack2");
            StartCoroutine("enemyReact");
            print("distance = " + PlayerDetector.distance);
        }
        print("Punch working....");

        
    }
    IEnumerator enemyReact()
    {
        // Counted before the first wait, so Update applies the damage step on the next frame,
        // ahead of the hit sound.
        enemyLifeCount++;

        yield return new WaitForSeconds(0.15f);
        audio.PlayOneShot(reactSound);
        Enemies[DetectEnemyNum.enemyTag - 1].GetComponent<Animation>().CrossFade("hit");
        yield return new WaitForSeconds(2f);
        enemyCanAct = false;
        canPunch = true;
    }
    IEnumerator enemyAction()
    {
        bar2.playerHealth = true;
        yield return new WaitForSeconds(1f);
        audio.PlayOneShot(punchSound);
        Enemies[DetectEnemyNum.enemyTag - 1].GetComponent<Animation>().CrossFade("attack1");

        yield return new WaitForSeconds(0.1f);
        // The player is hit only if no punch set enemyCanAct during the 1.1 second wind-up.
        if (!enemyCanAct)
        {
            StartCoroutine("playerReact");


        }
        // Blocks Update from starting another attack until playerReact or enemyReact clears the
        // flag about two seconds later.
        enemyCanAct = true;
        bar2.playerHealth = false;

    }
    IEnumerator playerReact()
    {
        yield return new WaitForSeconds(0.1f);
        player.GetComponent<Animation>().CrossFade("hit");
        yield return new WaitForSeconds(0.1f);

        audio.PlayOneShot(reactSound);

        yield return new WaitForSeconds(2f);
        enemyCanAct = false;

    }
    IEnumerator enemyDeath()
    {
        enemyCounter++;
        // Retags the enemy as "Done" before the death animation; the object itself is destroyed 2
        // seconds later.
        Enemies[DetectEnemyNum.enemyTag - 1].tag = "Done";

        yield return new WaitForSeconds(0f);
        audio.PlayOneShot(deathSound);
        Enemies[DetectEnemyNum.enemyTag - 1].GetComponent<Animation>().CrossFade("death");
        yield return new WaitForSeconds(2f);
        Destroy(Enemies[DetectEnemyNum.enemyTag - 1].gameObject);
        bar2.playerHealth = false;

    }
    IEnumerator delay()
    {
        yield return new WaitForSeconds(3f);
    }
    IEnumerator levelComplete()
    {
        yield return new WaitForSeconds(1f);

        
        // Pauses scaled time; the 1 second wait above has already finished, so it is not affected.
        Time.timeScale = 0;
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();

    }
}
