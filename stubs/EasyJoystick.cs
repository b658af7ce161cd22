// Stand-in for the third-party EasyJoystick on-screen joystick: ManualControl hides it and feeds
// it the keyboard axes on the Windows player.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public bool visible = true;
    // The joystick's current axis.
    public Vector2 axis;

    public void On_Manual(Vector2 movement)
    {
        axis = movement;
    }
}
