/*
 * Sets up each level scene. Start resets static state shared with HeroController, CarController
 * and other classes, hides the HUD, and picks an intro coroutine by the loaded build index. Each
 * intro waits briefly, may play a scripted fight, sends a message to mainCamera2 and shows MD.
 * Btn_Play then turns on the spawners that level needs, hides MD, shows the HUD and minimap, and
 * enables TimeController. LevelFailed and LevelFailed2 run the two failure endings: each hides the
 * HUD and minimap, plays its effects, shows the failed dialog and sets timeScale to 0.
 */
using UnityEngine;
using System.Collections;

public class lvlStart : MonoBehaviour
{
	public Material[] newtexs;
	public GameObject hero;
	public GameObject buttons;
	public GameObject joyssticks;
	public GameObject MD;
	public GameObject timebg;
	public GameObject target;
	public GameObject paused;
	public GameObject lifebg;
	public GameObject pause;
	public GameObject map;
	public GameObject mainCamera2;
	public GameObject maincamera;
	public GameObject enemyFake;
	public GameObject gunParticlesPos;
	public GameObject gunparticles;
	public GameObject gunParticlesPos2;
	public GameObject gunparticles2;
	public GameObject gunParticlesPos3;
	public GameObject gunparticles3;
	public GameObject blastparticlespos;
	public GameObject blastparticles;
	public GameObject newposition;
	public GameObject newposition2;
	public GameObject fixpos;

	public GameObject gunman;
	public GameObject carcontrols;
	public GameObject carcamera;

	GameObject clone;
	GameObject clone2;
	GameObject clone3;
	GameObject blastclone;

	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject citizen;

	public AudioClip hitsound;
	public AudioClip punchsound;

	/// <summary>
	/// This flag is static and is reset in Start, because static values carry over when a scene is
	/// reloaded.
	/// </summary>
	public static bool istimecomplete;

	public UnityEngine.UI.Text lvlfailmessage;

	static bool particlesstart=false;

	// Use this for initialization
	void Start ()
	{
		// Without these resets the statics would keep the last play's values; for example, a
		// replay would start with the previous kill count.
		TargetDefiner.islaserhitroommate = false;
		NewBulletsPooling.isBulletFired=false;
		HeroController.KilledEnemyCount = 0;
		HeroController.carcount = 0;
		HeroController.isLaser = false;
		HeroController.levl2keybtn = false;
		HeroController.isinnerEnemyKilled = false;
		CarController.destinationcount =0;
		// The HUD stays hidden until Btn_Play shows it.
		timebg.SetActive (false);
		target.SetActive (false);
		lifebg.SetActive (false);
		pause.SetActive (false);
		particlesstart= false;
		istimecomplete = false;
		HeroController.islevelcomplete =false;
		HeroController.isBomb = false;
		
		// Build indexes not listed here, such as 0 to 2, start no intro, so nothing in this class
		// shows MD for them.
		if (Application.loadedLevel == 3) {
			
			StartCoroutine("lvlstart001");
		}

		if (Application.loadedLevel == 6) {
			StartCoroutine ("lvlstart004");
		}
	
		if (Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 8 || Application.loadedLevel == 9 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12) {
			StartCoroutine ("lvlstart002");
		}

		if (Application.loadedLevel == 7) {
			StartCoroutine ("lvlstart005");
		}

		// The index sets in these checks do not overlap, so at most one intro starts for a given
		// build.
		if (Application.loadedLevel == 14 || Application.loadedLevel == 13 || Application.loadedLevel == 15  || Application.loadedLevel == 16 || Application.loadedLevel == 17) {
			StartCoroutine ("lvlstart012");
		}



	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	 /// <summary>
	 /// Plays a scripted fight. enemy2 attacks and enemy1 reacts 0.4 seconds later. Punch and hit
	 /// sounds then play together five times, one second apart. About 4.5 seconds pass in all
	 /// before the spawner starts and MD appears.
	 /// </summary>
	 IEnumerator lvlstart001 ()
	{
		yield return new WaitForSeconds (0.1f);
	
		 enemy2.GetComponent <Animator>().Play("attack");
		yield return new WaitForSeconds (0.4f);

		enemy1.GetComponent <Animator>().Play("react");

			enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
			enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);

		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);

		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);

		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);

		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);
		// SendMessageUpwards calls the named method on mainCamera2 and on its parents. By default
		// it logs an error if no receiver exists.
		mainCamera2.SendMessageUpwards ("SetTar2");
		// For build 3 this enables EnemySpawner, and Btn_Play later adds EnemySpawner3.
		GetComponent<EnemySpawner> ().enabled = true;
		enemyFake.SetActive (false);
		MD.SetActive (true);
		
	}
	 /// <summary>
	 /// Shared by builds 4, 5 and 8 to 12. It only waits 0.1 seconds, sends the camera message and
	 /// shows MD.
	 /// </summary>
	 IEnumerator lvlstart002 ()
	{
		yield return new WaitForSeconds (0.1f);
		mainCamera2.SendMessageUpwards ("SetTar2");
		MD.SetActive (true);
		
	}

	 IEnumerator lvlstart004 ()
	{
		yield return new WaitForSeconds (0.1f);
		mainCamera2.SendMessageUpwards ("Level");
		MD.SetActive (true);
		
	}

	 /// <summary>
	 /// Plays the same fight as lvlstart001, for build 7. It ends by activating enemy3, marking
	 /// enemy1 on the map and returning enemy1 to idle. The spawners start later, in Btn_Play.
	 /// </summary>
	 IEnumerator lvlstart005 ()
	{
		yield return new WaitForSeconds (0.1f);
		enemy2.GetComponent <Animator>().Play("attack");
		yield return new WaitForSeconds (0.4f);
		
		enemy1.GetComponent <Animator>().Play("react");
		
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);
		
		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);
		
		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);
		
		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);
		
		yield return new WaitForSeconds (1);
		enemy2.GetComponent<AudioSource> ().PlayOneShot (punchsound);
		enemy1.GetComponent<AudioSource> ().PlayOneShot (hitsound);
		mainCamera2.SendMessageUpwards ("SetTar2");
		enemy3.SetActive (true);
		enemy1.GetComponent<MapMarker> ().isActive = true;
		enemy1.GetComponent <Animator>().Play("idle");
		enemyFake.SetActive (false);
		MD.SetActive (true);
		
	
	}



	IEnumerator lvlstart012 ()
	{
		yield return new WaitForSeconds (0.1f);
		mainCamera2.SendMessageUpwards ("Level2");
		MD.SetActive (true);
		
	}

	
	
	 /// <summary>
	 /// Failure ending: plays death on enemyFake's first child and sets isDead on its second child,
	 /// then hides the HUD and minimap. After three seconds it shows the failed dialog.
	 /// </summary>
	 IEnumerator LevelFailed ()
	{
		yield return new WaitForSeconds (0.1f);
		enemyFake.transform.GetChild(0).GetComponent<Animator>().SetBool("isidle",false);
		enemyFake.transform.GetChild(0).GetComponent<Animator>().Play("death");
		enemyFake.transform.GetChild(1).GetComponent<Animator>().SetBool("isDead",true);
		enemyFake.transform.GetChild(1).GetComponent<Animator>().SetBool("isAttack1",false);

		pause.SetActive (false);
		joyssticks.SetActive (false);
		buttons.SetActive (false);
		// The minimap is hidden by disabling its Images and MapCanvasController rather than its
		// GameObject. These child index paths must match the ones Btn_Play re-enables.
		map.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = false;
		map.transform.GetChild (0).GetComponent<MapCanvasController> ().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Image> ().enabled = false;
		mainCamera2.SendMessageUpwards ("SetTar");
		yield return new WaitForSeconds (3);
		// Once timeScale is 0, WaitForSeconds and physics stop until something sets timeScale
		// back.
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
	}
	
	 /// <summary>
	 /// Failure ending with an explosion. A blast effect appears at newposition and is removed
	 /// after half a second, and newposition gets a Rigidbody so it falls under physics.
	 /// newposition2 is detached from its parent, its sound is switched on and it plays its death
	 /// animation. The failed dialog appears four seconds later.
	 /// </summary>
	 IEnumerator LevelFailed2 ()
	{
		yield return new WaitForSeconds (0.01f);
		mainCamera2.SendMessageUpwards ("Dead");
		pause.SetActive (false);
		joyssticks.SetActive (false);
		buttons.SetActive (false);
		map.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = false;
		map.transform.GetChild (0).GetComponent<MapCanvasController> ().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Image> ().enabled = false;
		map.transform.GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Image> ().enabled = false;

		GameObject houseblast = Instantiate (blastparticles, newposition.transform.position, newposition.transform.rotation);
		Destroy (houseblast, 0.5f);
		newposition.AddComponent<Rigidbody> ();
		newposition.GetComponent<AudioSource> ().enabled = false;
		// Clearing the parent keeps newposition2's world position, but it no longer follows its
		// old parent.
		newposition2.transform.parent = null;
		newposition2.GetComponent<AudioSource> ().enabled = true;
		newposition2.transform.GetChild (0).GetChild (3).gameObject.SetActive (false);
		newposition2.GetComponent<Animation> ().CrossFade ("death");
		yield return new WaitForSeconds (4);
	
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
	}
	               
	/// <summary>
	/// Each level check is separate rather than an else-if chain, and builds 15 and 16 share one
	/// branch. Build 8 enables no spawner, only the gunman marker and fixpos. A build index outside
	/// 3 to 17 enables nothing here, but the HUD below is still shown.
	/// </summary>
	public void Btn_Play()
	{ 
		if (Application.loadedLevel == 3) {
			GetComponent<EnemySpawner3> ().enabled = true;
		}


		if (Application.loadedLevel == 4) {
			GetComponent<EnemySpawner> ().enabled = true;
		}

		if (Application.loadedLevel == 5) {
			GetComponent<EnemySpawner> ().enabled = true;
		}

		if (Application.loadedLevel == 6) {
			GetComponent<EnemySpawner> ().enabled = true;
		}

		if (Application.loadedLevel == 7) {

			GetComponent<EnemySpawner> ().enabled = true;
			GetComponent<EnemySpawner3> ().enabled = true;
		}

		if (Application.loadedLevel == 8) {
			gunman.GetComponent<MapMarker> ().isActive = true;
			fixpos.SetActive(true);
		}
		if (Application.loadedLevel == 9) {
			fixpos.SetActive(true);
			GetComponent<EnemySpawner> ().enabled = true;
				}

		if (Application.loadedLevel == 10) {
			fixpos.SetActive(true);
			GetComponent<EnemySpawner> ().enabled = true;
		}
		if (Application.loadedLevel == 11) {
			fixpos.SetActive(true);
			GetComponent<EnemySpawner> ().enabled = true;
		}

		if (Application.loadedLevel == 12) {

			GetComponent<EnemySpawner> ().enabled = true;
			GetComponent<EnemySpawner3> ().enabled = true;
		}
		if (Application.loadedLevel == 13) {

			GetComponent<EnemySpawner> ().enabled = true;
		}

		if (Application.loadedLevel == 14) {

			GetComponent<EnemySpawner> ().enabled = true;
			gunman.GetComponent<MapMarker> ().isActive = true;
		}

		if (Application.loadedLevel == 15 || Application.loadedLevel == 16 ) {
			gunman.GetComponent<MapMarker> ().isActive = true;
			GetComponent<EnemySpawner> ().enabled = true;
			GetComponent<EnemySpawner3> ().enabled = true;
		}
		// Build 17 is the only one that enables all four spawners.
		if (Application.loadedLevel == 17) {
			gunman.GetComponent<MapMarker> ().isActive = true;
			GetComponent<EnemySpawner> ().enabled = true;
			GetComponent<EnemySpawner1> ().enabled = true;
			GetComponent<EnemySpawner2> ().enabled = true;
			GetComponent<EnemySpawner3> ().enabled = true;
		}

		// MD is hidden and the HUD is shown here, undoing what Start and the intros set.
		MD.SetActive (false);
		lifebg.SetActive (true);
		pause.SetActive (true);
		hero.SetActive (true);
		target.SetActive(true);
		buttons.SetActive (true);
		joyssticks.SetActive (true);
		map.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = true;
		map.transform.GetChild (0).GetComponent<MapCanvasController> ().enabled = true;
		map.transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.UI.Image> ().enabled = true;
		map.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Image> ().enabled = true;
		map.transform.GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Image> ().enabled = true;
		// Enabled last, after the hero and HUD are active.
		GetComponent<TimeController> ().enabled = true;
	}

}
