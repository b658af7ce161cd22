/*
 * Spawns a missile at MissilePos whenever static chunkschk is true; BulletsFake sets the flag
 * again every 2.5 seconds, so one outside trigger starts a repeating shot.
 */
using UnityEngine;
using System.Collections;

public class chunks2 : MonoBehaviour {

	public GameObject Missile;
	public GameObject MissilePos;
	public static bool chunkschk;


	
	GameObject bullet;

	// Use this for initialization
	void Start () {
		chunkschk = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (chunkschk)
		{
			chunkschk = false;
			bullet = Instantiate(Missile, MissilePos.transform.position, MissilePos.transform.rotation);
			StartCoroutine("BulletsFake");
		}
		if (bullet) 
		{	
			// Speed is one unit per frame, so distance covered in 0.1 seconds depends on frame
			// rate.
			bullet.transform.Translate(Vector3.forward * 1f);
			Destroy(bullet,0.1f);
		}
	}
	IEnumerator BulletsFake()
	{
		yield return new WaitForSeconds(2.5f);
		chunkschk = true;
	}
	

}
