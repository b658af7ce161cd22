using UnityEngine;

/// <summary>
/// On the eye lasers; switched on while they fire.
/// </summary>
public class TargetDefiner : MonoBehaviour
{
    public static bool islaserhitroommate;
}
