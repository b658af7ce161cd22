/*
 * Drives the hero's health bar from lifecount. Once lifecount drops below zero, it runs a one-time
 * failure sequence that hides the controls, shows the failed dialog from GameDialogs on this
 * object and then freezes time. The static lifeEnd flag records that this sequence has started.
 */
using UnityEngine;
using System.Collections;

public class herohealth : MonoBehaviour
{
	public Material theNewMaterial;
	/// <summary>
	/// This flag is static, so other code can read it and it keeps its value across a scene reload,
	/// which is why Start clears it.
	/// </summary>
	public static bool lifeEnd = false;
	public GameObject life1;
	public GameObject life2;
	public GameObject life3;
	public GameObject life4;
	public GameObject life5;
	public GameObject life6;
	public GameObject life7;
	public GameObject bloodparticles;
	public GameObject bloodclone;
	public GameObject buttons;
	public GameObject pausebtn;
	public GameObject carcontrols;
	public GameObject MainCamera;
	public GameObject joystick;
	/// <summary>
	/// Read as a 0 to 1 fill fraction, so 0.4 shows a bar that is 40% full.
	/// </summary>
	public float lifecount = 1f;
	
	public GameObject healthbar;
	public TextMesh killmessage;


	// Use this for initialization
	void Start ()
	{
		lifecount = 1f;
		lifeEnd = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Zero still counts as alive. At -0.1 the bar keeps the last value it was given, and the
		// failure branch runs instead.
		if (lifecount >= 0f) {
			healthbar.GetComponent<UnityEngine.UI.Image>().fillAmount = lifecount;
		} 
		else if (!lifeEnd) {
			// Set before the coroutine starts so that later frames skip this branch and lvlfailed
			// runs only once.
			lifeEnd = true;
			buttons.SetActive (false);
			joystick.SetActive(false);
			StartCoroutine( lvlfailed());

			}
	
		}


	 IEnumerator lvlfailed() {
		yield return new WaitForSeconds (0.01f);
		buttons.SetActive (false);
		joystick.SetActive (false);
		pausebtn.SetActive (false);
		carcontrols.SetActive (false);
		// WaitForSeconds counts scaled time, so timeScale is set to 0 only after both waits have
		// finished.
		yield return new WaitForSeconds (3);
		transform.gameObject.GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;

	}


	 IEnumerator lvlfailed1() {
		yield return new WaitForSeconds (0.01f);
		buttons.SetActive (false);
		joystick.SetActive (false);
		pausebtn.SetActive (false);
		carcontrols.SetActive (false);
		yield return new WaitForSeconds (3);
		transform.gameObject.GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
		
	}


	IEnumerator lvlfailed2() {
		yield return new WaitForSeconds (0.01f);
		buttons.SetActive (false);
		joystick.SetActive (false);
		pausebtn.SetActive (false);
		carcontrols.SetActive (false);
		yield return new WaitForSeconds (3);
		transform.gameObject.GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
		
	}
		

}
