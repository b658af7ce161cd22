using UnityEngine;

/// <summary>
/// Spins the image at rotateSpeed degrees per second. Positive z turns it the opposite way from
/// SimpleLoading.
/// </summary>
public class rotatetotate : MonoBehaviour
{
	private RectTransform rectComponent;
	private UnityEngine.UI.Image imageComp;
	bool up;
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
		float currentvalue = rotateSpeed * Time.deltaTime;

		rectComponent.Rotate(0f, 0f, currentvalue );

	}
}
