using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// The level chosen to load; loadingbar loads scene "level" + lnumber.
    /// </summary>
    public static int lnumber;
}
