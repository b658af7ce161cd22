/*
 * Fills this Image by speed per second and starts again from empty once it is full. With speed
 * 0.5, each loop takes two seconds.
 */
using UnityEngine;

public class loadingcolorful : MonoBehaviour
{
	private RectTransform rectComponent;
	private UnityEngine.UI.Image imageComp;
	public float speed;
	
	// Use this for initialization
	void Start ()
	{
		rectComponent = GetComponent<RectTransform>();
		imageComp = rectComponent.GetComponent<UnityEngine.UI.Image>();
		imageComp.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// fillAmount is clamped to 1, so this equality check is eventually reached.
		if (imageComp.fillAmount != 1) {
			imageComp.fillAmount += Time.deltaTime * speed;
		} else {
			imageComp.fillAmount = 0;
		}

	}
}
