/*
 * In the Windows standalone player only, hides Joystick and feeds it the Horizontal and Vertical
 * input axes each frame through On_Manual.
 */
using UnityEngine;

public class ManualControl : MonoBehaviour {
	
                    public EasyJoystick Joystick;

	void Update () {
		if(Application.platform == RuntimePlatform.WindowsPlayer)//for windows version
		{
			if(Joystick!=null){
				Joystick.visible=false;
				Joystick.On_Manual( new Vector2(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical")) );
			}
		}
	}
}
