/*
 * Freezes the Rigidbodies of the GameObjects in objeler at Start by making them kinematic;
 * enableAll hands them back to the physics simulation.
 */
using UnityEngine;
using System.Collections.Generic;

public class teddy : MonoBehaviour {
	public List<GameObject> objeler = new List<GameObject>();

	// Use this for initialization
	void Start () {
		disableAll();
	}
	
	public void enableAll(){
	 foreach(GameObject o in objeler){
			o.rigidbody.isKinematic=false;
		}
	}

	public void disableAll(){
		foreach(GameObject o in objeler){
			o.rigidbody.isKinematic=true;
			
		}
	}
}
