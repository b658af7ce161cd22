using UnityEngine;

/// <summary>
/// Spins the loading icon at rotateSpeed degrees per second. The minus sign turns it clockwise.
/// </summary>
public class SimpleLoading : MonoBehaviour
{
	private RectTransform rectComponent;
	private UnityEngine.UI.Image imageComp;
	public float rotateSpeed = 200f;

	// Use this for initialization
	void Start ()
	{
		rectComponent = GetComponent<RectTransform>();
		imageComp = rectComponent.GetComponent<UnityEngine.UI.Image>();

	
	}
	
	// Update is called once per frame
	void Update ()
	{
		rectComponent.Rotate(0f, 0f, - (rotateSpeed * Time.deltaTime));
	}
}
