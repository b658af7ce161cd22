/*
 * Turns this element in 72-degree steps. currentvalue gains rotateSpeed each second, and its whole
 * part sets how many steps have been taken, so at 200 that is about 200 steps a second.
 */
using UnityEngine;

public class simplerotate : MonoBehaviour
{
	private RectTransform rectComponent;
	private UnityEngine.UI.Image imageComp;
	float currentvalue;
	public float rotateSpeed = 200f;
	
	
	// Use this for initialization
	void Start ()
	{
		rectComponent = GetComponent<RectTransform>();
		imageComp = rectComponent.GetComponent<UnityEngine.UI.Image>();
	}

	void Update ()
	{
		currentvalue += Time.deltaTime * rotateSpeed;
		rectComponent.transform.rotation = Quaternion.Euler (0, 0, -72f * (int)currentvalue);
		
	}
}
