/*
 * Holds only a static flag that scripts share; there is no behaviour.
 */
using UnityEngine;

public class NewBulletsPooling : MonoBehaviour
{
    public static bool isBulletFired;
}
