/*
 * Each frame, casts a ray from the mouse through the main camera. On a left click over a collider
 * named story1, story2 or story3, it loads scene index 2, 18 or 19.
 */
using UnityEngine;

public class lvlslct0 : MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;
	public GameObject story1;
	public GameObject story2;
	public GameObject story3;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		if (Physics.Raycast (ray, out hit)) {
			if (Input.GetMouseButtonDown(0)) {
				Debug.Log (hit.collider.name);
				if (hit.collider.name == "story1") {
					Application.LoadLevel(2);
				}
				if (hit.collider.name == "story2") {
					Application.LoadLevel(18);
				}
				if (hit.collider.name == "story3") {
					Application.LoadLevel(19);
				}

			}
		}
	}
}
