/*
 * On the first collision only, after which patla turns false, the body quadruples its mass, stops,
 * and takes an upward impulse plus one toward hedef.
 */
using UnityEngine;

public class testSphere : MonoBehaviour {

	public GameObject hedef;
	public bool patla=true;
	// Use this for initialization
    void Start () { }
	
	void OnCollisionEnter(Collision collision) {
		if(patla){
		transform.gameObject.rigidbody.mass*=4;
		transform.gameObject.rigidbody.velocity=Vector3.zero;
		transform.gameObject.transform.rigidbody.AddForce(transform.up*8,ForceMode.Impulse);
	
	Vector3 dir = hedef.transform.position-transform.position;
	// dir is not normalized, so a farther hedef gets a proportionally larger push.
	transform.gameObject.transform.rigidbody.AddForce(dir*3,ForceMode.Impulse);
		patla = false;
		}
	}
}
