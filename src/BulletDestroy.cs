/*
 * Destroys this object two seconds after enabling, unless it is disabled first.
 */
using UnityEngine;

public class BulletDestroy : MonoBehaviour
{
    void OnEnable()
    {
        Invoke("Destroy", 2f);
    }

    private void Destroy()
    {
        Destroy(gameObject);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }
}
