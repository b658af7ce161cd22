/*
 * Draws CrosshairImg at native size and 80% opacity, centred on the screen point 53% across and
 * 18% down.
 */
using UnityEngine;

public class Crosshair1 : MonoBehaviour {
	public Texture2D CrosshairImg;
	void Start () {
	
	}
	
	void OnGUI(){
		if(CrosshairImg){
			
			GUI.color = new Color(1f,1f,1f,0.8f);
			GUI.DrawTexture(new Rect((Screen.width*0.53f)-CrosshairImg.width*0.5f,(Screen.height*0.18f)-CrosshairImg.height*0.5f,CrosshairImg.width,CrosshairImg.height),CrosshairImg);
			GUI.color = Color.white;
		}
	}
}
