using UnityEngine;

/// <summary>
/// Only logs the name of each collider that enters this trigger; it changes nothing.
/// </summary>
public class DestoryPassenger : MonoBehaviour {

	private GameObject passenger;	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col) 
	{
		print ("collided with : " + col.transform.name);

	}
}
