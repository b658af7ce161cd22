using UnityEngine;

/// <summary>
/// The game's scripts only switch this on and off.
/// </summary>
public class TargetDefiner1 : MonoBehaviour
{
}
