using UnityEngine;

public class mainscenehero : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		if (hit.collider.tag == "things") {


			// A "things" object lacking a Rigidbody throws here; the push follows the hero's
			// facing.
			hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 100.0f);
		}
	}
}
