/*
 * Holds only a static count that scripts share; there is no behaviour.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public static int destinationcount;
}
