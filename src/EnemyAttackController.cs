/*
 * Each frame casts a ray up to 1.5 units from raycube's position plus frontoffSets along raycube's
 * forward direction, storing any hit in hit.
 */
using UnityEngine;

public class EnemyAttackController : MonoBehaviour {
	private RaycastHit hit;
    private Vector3 frontoffSets;
	private Ray ray;
    public GameObject raycube;
    private static float distanceplayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        // The local forward is scaled to 1.5 before it becomes world space, so the red debug ray
        // is drawn as long as the cast reaches.
        Vector3 forward = raycube.transform.TransformDirection(Vector3.forward * 1.5f);
        Debug.DrawRay(raycube.transform.position + frontoffSets, forward, Color.red);

        if (Physics.Raycast(raycube.transform.position + frontoffSets, forward, out hit, 1.5f))
        {
        }

    }
}
