using UnityEngine;

/// <summary>
/// Holds two scene references; its Start and Update do nothing.
/// </summary>
public class levelStart1 : MonoBehaviour
{
	public GameObject police1;
	public GameObject fakerebots;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
