/*
 * Moves the object forward at 0.8 units per second and destroys it once two real-time seconds have
 * passed since Start.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float startTime;

    void Start()
    {
        startTime=Time.realtimeSinceStartup;    
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.realtimeSinceStartup - startTime < 2.0f)
        {
            transform.Translate(Vector3.forward * 0.8f * Time.deltaTime);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
