/*
 * Sets isKinematic on the Rigidbody of each GameObject in objeler: false lets physics move them,
 * and true freezes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ragdollballScript : MonoBehaviour {
	public List<GameObject> objeler = new List<GameObject>();
	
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
