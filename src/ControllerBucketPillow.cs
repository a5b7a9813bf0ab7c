/*
 * Handles the first body entering the bucket pillow after resetBall re-arms bucketPillowStatus: it
 * plays the "pillow" sound and removes the current object's wind, through Ragdoll for ragdolls or
 * on the force x of top7. For other objects, a body not named "Sphere" becomes four times heavier,
 * is stopped, and gets a small upward impulse and then an impulse toward hedef. The added mass
 * makes both impulses move it less.
 */
using UnityEngine;
using System.Collections.Generic;
public class ControllerBucketPillow : MonoBehaviour {
	public GameObject hedef;
	private ControllerGame mainScript;
	private List<float> yAxRand = new List<float>(){10,7,2};
	
	void Start () {
		mainScript = GameObject.Find("GameController").transform.GetComponent<ControllerGame>();
		hedef = GameObject.Find("ballTarget").transform.gameObject;
	}
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		if(mainScript.bucketPillowStatus == true){
				mainScript.sescal("pillow");
			mainScript.bucketPillowStatus = false;
			if (mainScript.haveRagdoll){
				mainScript.ball.GetComponent<Ragdoll>().setConstantForce(0);
			}else if (mainScript.ball.transform.name =="top7"){
				mainScript.ball.GetComponent<ConstantForce>().force = new Vector3(0,mainScript.ball.GetComponent<ConstantForce>().force.y,mainScript.ball.GetComponent<ConstantForce>().force.z);
			}else{
				if (other.transform.gameObject.name != "Sphere"){
						other.transform.gameObject.rigidbody.mass= other.transform.gameObject.rigidbody.mass*4;
						other.transform.gameObject.rigidbody.velocity = Vector3.zero;
						other.transform.gameObject.transform.rigidbody.AddForce(transform.up*2,ForceMode.Impulse);
					}
				if (other.transform.gameObject.name != "Sphere"){
						Vector3 toTarget = hedef.transform.position - other.transform.position;
						other.transform.gameObject.transform.rigidbody.AddForce(toTarget*1,ForceMode.Impulse);
					}
			}

		}
	}

}
