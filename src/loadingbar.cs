/*
 * Loads the scene named "level" plus LevelSelection.lnumber in the background, so lnumber 3 loads
 * "level3". Each frame, the load progress is copied into this Image's fill amount.
 */
using UnityEngine;
using System.Collections;

public class loadingbar : MonoBehaviour
{
	AsyncOperation loadOperation;
	private RectTransform rectComponent;
	private UnityEngine.UI.Image imageComp;
	public float speed;
	// Use this for initialization
	IEnumerator Start ()
	{
		loadOperation = Application.LoadLevelAsync ("level"+LevelSelection.lnumber);
		rectComponent = GetComponent<RectTransform>();
		imageComp = rectComponent.GetComponent<UnityEngine.UI.Image>();
		imageComp.fillAmount = 0;
		yield return loadOperation; 
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (imageComp.fillAmount != 1) {
			imageComp.fillAmount = loadOperation.progress;
		} else {
			// A full bar is reset to empty, and the next frame copies the progress in again.
			imageComp.fillAmount = 0;
		}
	
	}
}
