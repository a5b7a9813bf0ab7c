/*
 * Switches ragdoll physics on or off and pushes bodies with impulses. Its Rigidbody and
 * ConstantForce loops reach every such component in the scene, not only those under root. root
 * supplies the skinned mesh to hide or show, and the ConstantForce whose y and z values are
 * copied.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour {
	public GameObject root;
	public bool ragdollStartupStatus = false;

	// Use this for initialization
	void Start () {
	
		if(!ragdollStartupStatus){
			DeactivateRagdoll();
		}
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	public void setConstantForce(float force){
		object[] objs = FindObjectsOfType(typeof(ConstantForce));
		foreach(ConstantForce c in objs){
			// For example, force 70 gives an x of 10, while the torque x is fixed at 5 for every
			// ConstantForce.
			c.force = new Vector3(force/7f,root.GetComponent<ConstantForce>().force.y,root.GetComponent<ConstantForce>().force.z);
			c.torque = new Vector3(5,root.GetComponent<ConstantForce>().torque.y,root.GetComponent<ConstantForce>().torque.z);
				
		}
	}

	public void _deactivate(){
		DeactivateRagdoll();
	
	}
	
	public void ActivateRagdoll(){
		object[] objs = FindObjectsOfType(typeof(Rigidbody));
		foreach(Rigidbody r in objs){
			r.useGravity=true;
			r.isKinematic=false;
		}


	}


	public void hideRagdoll(){
		root.GetComponent<SkinnedMeshRenderer>().enabled = false;

	}

	public void showRagdoll(){
		root.GetComponent<SkinnedMeshRenderer>().enabled = true;
	}
	
	
	public void rFirlat(Vector3 pes,Vector3 startPos,float verticalDistance,float speed,float speed2,float shootSecond){
		Collider[] colliders = Physics.OverlapSphere(transform.position, 90);
		foreach (Collider collider in colliders)
		{
			if(collider.rigidbody){
				// The impulse is (target - startPos) / shootSecond, with target (pes.x+speed2,
				// verticalDistance+speed, pes.z). For example, pes (1,0,2), startPos at the
				// origin, speed2 1, verticalDistance 3, speed 1 and shootSecond 2 give (1,2,1).
				collider.rigidbody.AddForce(((new Vector3(pes.x+speed2,verticalDistance+speed,pes.z))-startPos)/shootSecond,ForceMode.Impulse);

			}
		}
	}
	
	public void DeactivateRagdoll()
	{
		object[] objs = FindObjectsOfType(typeof(Rigidbody));
		foreach(Rigidbody r in objs){
			r.useGravity=false;
			r.isKinematic=true;
		}

	}
}
