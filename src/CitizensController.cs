/*
 * When a collider tagged Bullet hits this citizen, it disables CharterScript, cross-fades to the
 * death animation, lowers citizenslife and shows the kill message.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;





public class CitizensController : MonoBehaviour {
	public Text killmessage;
	/// <summary>
	/// Static, so every citizen shares it; each Start sets it back to 1 and each bullet hit
	/// subtracts 1.
	/// </summary>
	public static int citizenslife;
 

	// Use this for initialization
	void Start () {
		citizenslife=1;

		
	}
	
	// Update is called once per frame
	void Update () {


	}

    void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Bullet")
        {
            transform.GetComponent<CharterScript>().enabled = false;
            transform.GetComponent<Animation>().CrossFade("death");
            citizenslife--;
            killmessage.gameObject.SetActive(true);
            killmessage.text = "You Shot on Citizen !";
        }

    }
}
