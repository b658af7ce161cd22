using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class DoorRotate : MonoBehaviour
{
	
	public bool isdooropen ;
	// Use this for initialization
	void Start () {
		
		isdooropen = false;
}
	
	// Update is called once per frame
	void Update () {
		// Turns 80 degrees about Y once; resetting isdooropen turns it again.
		if (!isdooropen) {
			isdooropen = true;
			transform.Rotate (0, -80, 0);
		} 
	}
}
