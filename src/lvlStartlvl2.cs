/*
 * Plays a level's opening sequence. Start launches the lvlstart coroutine, which snaps cameraCube
 * to cameracube2's position and rotation, disables its rotationCam and sets cameramove, so Update
 * then slides cameraCube toward heroCube3 every frame. After time seconds it notifies mainCamera2,
 * enables the hero's RadarSystem, joystick, punch and kick buttons, hides five scene objects, and
 * activates Enemy1 unless the loaded level index is 7, 12 or 17.
 */
using UnityEngine;
using System.Collections;

public class lvlStartlvl2 : MonoBehaviour
{

	public float speed = 10.0F;

	public GameObject mainCamera1;
	public GameObject mainCamera2;
	public GameObject hero;
	/// <summary>
	/// Static, so its value is shared by all instances and survives scene loads; Start resets it
	/// before the coroutine sets it again.
	/// </summary>
	private static bool cameramove=false;
	public GameObject joystick;
	public GameObject punchbtn;
	public GameObject kickbtn;
	public GameObject cameraCube;
	public GameObject cameracube2;
	public GameObject heroCube3;
	public GameObject Gangster1;
	public GameObject InnocentMurga;
	public GameObject innocentmurga2;
	public GameObject fake5;
	public GameObject fake6;

	public GameObject Enemy1;
	public GameObject Enemy2;
	public GameObject Enemy3;
	public GameObject Enemy4;
	public GameObject Enemy5;
	public GameObject Enemy6;
	public GameObject Enemy7;

	public float time;
	private float step;
	public GameObject particlesPos;
	public GameObject chunks2;
	private static bool particles;
	public GameObject clone2;

	// Use this for initialization
	void Start ()
	{
		cameramove=false;
		StartCoroutine ("lvlstart");
		particles = false;

	}

	// Update is called once per frame
	void Update ()
	{
		// This local shadows the step field. For example, speed 10 at a 0.02 second frame moves
		// the camera 0.2 units without overshooting the target.
		float step = speed * Time.deltaTime;
		if (cameramove) {
			if (particles == false) {
				particles = true;
			}
			cameraCube.transform.position = Vector3.MoveTowards (cameraCube.transform.position, heroCube3.transform.position, step);
		}
	}

	IEnumerator lvlstart()
	{
		yield return new WaitForSeconds (0);
		yield return new WaitForSeconds (0f);
		cameraCube.transform.position = cameracube2.transform.position;
		cameraCube.transform.rotation = cameracube2.transform.rotation;

		cameraCube.gameObject.GetComponent<rotationCam> ().enabled = false;
		cameramove=true;


		hero.SetActive(true);
		yield return new WaitForSeconds (0);

		print ("camON");
		yield return new WaitForSeconds (time);

		// Calls f_herostart on mainCamera2's components and on those of its parents.
		mainCamera2.SendMessageUpwards("f_herostart");

		hero.gameObject.GetComponent<RadarSystem>().enabled=true;
		joystick.SetActive(true);
		punchbtn.SetActive(true);
		kickbtn.SetActive(true);


		Gangster1.SetActive (false);
		InnocentMurga.SetActive (false);
		innocentmurga2.SetActive (false);
		fake5.SetActive (false);
		fake6.SetActive (false);
		if (Application.loadedLevel == 7 || Application.loadedLevel == 12 || Application.loadedLevel == 17) {
		} else {
			Enemy1.SetActive (true);	
		}

	}
}
