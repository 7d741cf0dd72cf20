/*
 * Moves any collider tagged Player onto the destination object's position, falling back to a scene
 * object found by name when none is assigned.
 */
using UnityEngine;

public class Portal : MonoBehaviour {
	
	private const string DEFAULT_DROP_ZONE_NAME = "dz_Default";
	public GameObject destination; //El player anirà a aquest gameobject
	
	void Start () 
	{
		if (destination == null) 
		{
			destination = GameObject.Find (DEFAULT_DROP_ZONE_NAME);
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.transform.CompareTag ("Player"))
		{
			other.transform.position = destination.transform.position;
		}
	}
}
