using UnityEngine;

public class MapMarker : MonoBehaviour
{
    /// <summary>
    /// Whether this object is marked on the map.
    /// </summary>
    public bool isActive;
}
