using UnityEngine;

public class ragdollforce : MonoBehaviour {

	public GameObject ball;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		// Each left click reactivates the ragdoll and restarts its timer.
		if(Input.GetMouseButtonDown(0))
			ball.transform.GetComponent<RagdollCharacter>().ActivateRagdoll();
	}
}
