using UnityEngine;

public class bar2 : MonoBehaviour
{
    /// <summary>
    /// True while an enemy of the punch fight winds up a strike on the player.
    /// </summary>
    public static bool playerHealth;
}
