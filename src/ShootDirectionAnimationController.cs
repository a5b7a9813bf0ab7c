/*
 * Shows a three-step direction indicator: Start hides the three assigned objects, and each
 * animPhase_N call shows the first N of them and hides the rest, so phases can step up or down.
 */
using UnityEngine;

public class ShootDirectionAnimationController : MonoBehaviour {
		
	public GameObject yon_1;
	public GameObject yon_2;
	public GameObject yon_3;
	// Use this for initialization
	void Start () {
		// Nothing shows until animPhase_1 is called.
		yon_1.transform.gameObject.active=false;
		yon_2.transform.gameObject.active=false;
		yon_3.transform.gameObject.active=false;
	}
	
	public void animPhase_1(){
		yon_1.transform.gameObject.active=true;
		yon_2.transform.gameObject.active=false;
		yon_3.transform.gameObject.active=false;

	}
	
	public void animPhase_2(){
		yon_1.transform.gameObject.active=true;
		yon_2.transform.gameObject.active=true;
		yon_3.transform.gameObject.active=false;
	}
	
	public void animPhase_3(){
		yon_1.transform.gameObject.active=true;
		yon_2.transform.gameObject.active=true;
		yon_3.transform.gameObject.active=true;
	}
	
	private void reset(){
		yon_1.transform.gameObject.active=false;
		yon_2.transform.gameObject.active=false;
		yon_3.transform.gameObject.active=false;
	}

}
