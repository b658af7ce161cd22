using UnityEngine;

public class destroyOnCollision : MonoBehaviour {


	public static Vector3 targetPoint;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// targetPoint is static, so every instance heads for the same point.
		transform.position = Vector3.MoveTowards (transform.position, targetPoint, 7f);
	}
	void OnCollisionEnter(Collision col)
	{
		Destroy (this.gameObject);
		
	}

}
