/*
 * Owns the tutorial's phase objects: Start shows phase_1 and hides phase_2 and parmak, and
 * phase_2_baslar swaps the two phases. Both exits store tutorialmode=1 in PlayerPrefs, clear
 * gamecontroller.tutorialmode and call admobShow.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {
	public GameObject phase_1;
	public GameObject phase_2;
	public GameObject phase_3;
	public GameObject parmak;
	public ControllerGame gamecontroller; 
	private Localization locali;
	
	// Use this for initialization
	void Start () {
		if(Localization.instance!=null)
			locali = Localization.instance;
		// SetActiveRecursively also applies to every child.
		phase_1.transform.gameObject.SetActiveRecursively(true);
		parmak.transform.gameObject.SetActiveRecursively(false);
		phase_2.transform.gameObject.SetActiveRecursively(false);
	}
	public void phase_2_baslar(){
		phase_1.transform.gameObject.SetActiveRecursively(false);
		phase_2.transform.gameObject.SetActiveRecursively(true);
	}
	public void parmakGoster(){
		parmak.transform.gameObject.SetActiveRecursively(true);
	}

	public void tutorial_biter(){
		transform.gameObject.SetActiveRecursively(false);
		gamecontroller.tutorialmode = false;
		PlayerPrefs.SetInt("tutorialmode",1);
		gamecontroller.admobShow();
	}
	public void skip(){
		print ("skip");
		transform.gameObject.SetActiveRecursively(false);
		// tutorial_biter clears tutorialmode at once, whereas skip clears it through
		// finalizeTutorial 0.5 s later.
		Invoke("finalizeTutorial", 0.5f);
		PlayerPrefs.SetInt("tutorialmode",1);
		gamecontroller.admobShow();
	}

	void finalizeTutorial(){

		gamecontroller.tutorialmode = false;
	}
}
