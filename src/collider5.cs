/*
 * Destroys objects that touch it. A collision destroys the first contact's object when it is named
 * top8, and every trigger entry destroys that collider's GameObject 0.5 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class collider5 : MonoBehaviour {

	public  Queue<Collider> _other = new Queue<Collider>();
	// Use this for initialization
	void Start () {
	
	}
	

	void OnCollisionEnter(Collision collision) {

		ContactPoint	contact = collision.contacts[0];

		print (contact.otherCollider.transform.name);
		if(contact.otherCollider.transform.name=="top8")
				Destroy(contact.otherCollider.transform.gameObject);
	}

	void destroyFirstEntered(){
		Destroy(_other.Dequeue().gameObject);
	}

	void OnTriggerEnter(Collider other) {
		_other.Enqueue(other);
		// Invokes fire in entry order, so each dequeue removes its own collider.
		Invoke("destroyFirstEntered",0.5f);

	}

}
