/*
 * Reports a level result from collisions, checking only the first contact's collider on this side:
 * on "Sphere" a "top" collider means success; on ground or wall objects a "top"-prefixed collider
 * means failure.
 */
using UnityEngine;

public class GroundTrigger : MonoBehaviour {

	public ControllerGame gameController;
		
	void OnCollisionEnter(Collision collision) {
			if (transform.name == "Sphere"){
		
				if (collision.contacts[0].thisCollider.transform.name == "top"){
					gameController.LevelSuccess();
				}
			}
		
		
			if ( transform.name == "ground_base" || transform.name == "wall" || transform.name == "wall_left" || transform.name == "wall_right"|| transform.name == "ground_others"  ){
				
				if (collision.contacts[0].thisCollider.transform.name.StartsWith("top")){
					gameController.LevelFail(true);					
				}
				
			}
		
	}
}
