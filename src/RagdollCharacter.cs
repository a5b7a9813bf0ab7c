/*
 * On a left click, makes every Rigidbody in the scene physics-driven, and five seconds later makes
 * them kinematic again, while the camera trails the first child each frame. wasHit and hitTime
 * form the timer shared by Update, ActivateRagdoll and DeactivateRagdoll. Start begins in the
 * frozen state.
 */
using UnityEngine;

public class RagdollCharacter : MonoBehaviour
{
	public Camera cam;
	public GameObject cube2;
	
	float hitTime;
	bool wasHit;
	public float range = 90;
	public float force = 2000;
	
	void Start()
	{
		DeactivateRagdoll();
	}
	
	void Update()
	{
		Vector3 tr = transform.GetChild(0).transform.position;
		// The camera keeps an offset of (-4, 0, +1), so a child at (10,2,5) puts it at (6,2,6);
		// this needs at least one child.
		cam.transform.position = new Vector3(tr.x-4f,tr.y,tr.z+1f);

		if(Input.GetMouseButtonDown(0))
			ActivateRagdoll();

		
		// A further click resets hitTime, so the 5 s count restarts from the latest activation.
		if (wasHit && Time.time >= hitTime + 5.00f)
			DeactivateRagdoll();
	}
	
	public void _deactivate(){
		DeactivateRagdoll();
	
	}
	
	public void ActivateRagdoll(){
		print ("ActivateRagdoll");
		object[] objs = FindObjectsOfType(typeof(Rigidbody));
		foreach(Rigidbody r in objs){
			r.useGravity=true;
			r.isKinematic=false;
		}

		float vSpeed = 0f;

		Vector3 dist = (cube2.transform.position - transform.position);

		// Maps the distance linearly from 2..8 onto 0.8..1.2, so a distance of 5 gives 1.0.
		float x =0.8f+((dist.magnitude-2f)/( 8f-2f))* 0.4f;
		float discriminantRoot = 0.5f*-Physics.gravity.y * x * x ;
		float speed2 = -0.5f * vSpeed/7f * x * x ;


		Vector3 startPos = new Vector3(transform.position.x,0,transform.position.z);
		float verticalDistance = cube2.transform.position.y - transform.position.y;
		Vector3 pes = transform.position;

		    Collider[] colliders = Physics.OverlapSphere(pes, range);
		    foreach (Collider collider in colliders)
		    {
		      if(collider.rigidbody){
		    }}
		hitTime = Time.time;
		wasHit = true;
	}
	
	
	public void rFirlat(Vector3 pes,Vector3 startPos,float verticalDistance,float speed,float speed2,float shootSecond){
		Collider[] colliders = Physics.OverlapSphere(transform.position, range);
		foreach (Collider collider in colliders)
		{
			if(collider.rigidbody){
				collider.rigidbody.AddForce(((new Vector3(pes.x+speed2,verticalDistance+speed,pes.z))-startPos)/shootSecond,ForceMode.Impulse);
			}
		}
	}
	
	public void DeactivateRagdoll()
	{
		print ("DeactivateRagdoll");
		// Clearing wasHit stops Update from calling this again on every later frame.
		wasHit = false;
		object[] objs = FindObjectsOfType(typeof(Rigidbody));
		foreach(Rigidbody r in objs){
			r.useGravity=false;
			r.isKinematic=true;
		}

	}
}
