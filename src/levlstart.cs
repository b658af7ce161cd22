/*
 * Plays a timed intro. A gangster plays an attack animation, the camera scripts are swapped, and
 * the camera cube jumps to a new pose while it and the clone glide toward heroCube3. Control then
 * passes to the player: the joystick and buttons appear, the intro actors are hidden and Enemy1 is
 * activated. The steps run 2, 3, 10, 10 and 5 seconds apart, 30 seconds in all.
 */
using UnityEngine;
using System.Collections;

public class levlstart : MonoBehaviour
{
	public GameObject mainCamera1;
	public GameObject mainCamera2;
	public GameObject hero;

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

	public GameObject clone;
	public GameObject chunks;

	private float step;

	/// <summary>
	/// This flag is static, so it survives a scene reload; Start clears it before the coroutine can
	/// set it again.
	/// </summary>
	static bool cameramove = false;

	private float speed = 10.0f;

	// Use this for initialization
	void Start ()
	{
		cameramove = false;
		// The coroutine is started by name, so this string must match the method name lvlstart.
		StartCoroutine("lvlstart");
	

	}
	
	// Update is called once per frame
	void Update ()
	{
		// At 10 units per second and 60 frames per second this is about 0.17 units per frame.
		// MoveTowards stops at the target instead of overshooting it.
		float step = speed * Time.deltaTime;
		if(cameramove)
		{
		clone.transform.position = Vector3.MoveTowards (clone.transform.position, heroCube3.transform.position, step);
		cameraCube.transform.position = Vector3.MoveTowards (cameraCube.transform.position, heroCube3.transform.position, step);
		}
	}

	 IEnumerator lvlstart ()
	{

		yield return new WaitForSeconds (2);
		Gangster1.gameObject.GetComponent<Animation> ().enabled = true;
		Gangster1.GetComponent<Animation> ().CrossFade ("attack2");
		yield return new WaitForSeconds (3);
		cameraCube.gameObject.GetComponent<rotationCam> ().enabled = false;
		cameraCube.gameObject.GetComponent<chartercam> ().enabled = true;
		yield return new WaitForSeconds (10); 
		cameraCube.transform.position = cameracube2.transform.position; 
		cameraCube.transform.rotation = cameracube2.transform.rotation;
		// rotationCam stays off while the cube glides, and it is switched back on ten seconds
		// later.
		cameraCube.gameObject.GetComponent<rotationCam> ().enabled = false;
		cameramove = true;
		hero.SetActive (true);
		yield return new WaitForSeconds (10);
		print ("camON");
		cameraCube.gameObject.GetComponent<rotationCam> ().enabled = true;

		yield return new WaitForSeconds (5);
		mainCamera2.SendMessageUpwards ("f_herostart");
		hero.gameObject.GetComponent<RadarSystem> ().enabled = true;
		joystick.SetActive(true);
		punchbtn.SetActive(true);
		kickbtn.SetActive(true);
		Gangster1.SetActive (false);
		InnocentMurga.SetActive (false);
		innocentmurga2.SetActive (false);
		fake5.SetActive (false);
		fake6.SetActive (false);
		Enemy1.SetActive (true);
		
	
	}

}
