/*
 * Draws CrosshairImg at 80% opacity and double size, its top-left half a texture up-left of the
 * point at 48.5% width and 32.5% height.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour {
	public Texture2D CrosshairImg;
	void Start () {
	
	}

	void OnGUI(){
		if(CrosshairImg){
			
			GUI.color = new Color(1f,1f,1f,0.8f);
			GUI.DrawTexture(new Rect((Screen.width*0.485f)-CrosshairImg.width*0.5f,(Screen.height*0.325f)-CrosshairImg.height*0.5f,CrosshairImg.width*2,CrosshairImg.height*2),CrosshairImg);
			// Resets the tint so later GUI drawing is not faded.
			GUI.color = Color.white;
		}
	}
}
