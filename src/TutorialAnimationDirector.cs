/*
 * Drives the tutorial's on-screen steps. Each sekans_ method sets ortalabel from Localization and
 * toggles ok1 and ok2. sekans_3 hands over to the controller's phase two, and sekans_5 ends the
 * tutorial through the controller after a 3 s delay.
 */
using UnityEngine;

public class TutorialAnimationDirector : MonoBehaviour {
	public UILabel ortalabel;
	public GameObject ok1,ok2,ok3,ok4;
	public GameObject parmak;
	public TutorialController controller;
	private Localization locali;
	// Use this for initialization
	void Start () {
		// Requires Localization.instance at Start; otherwise locali stays null and each later Get
		// call throws NullReferenceException.
		if(Localization.instance!=null)
			locali = Localization.instance;
		if(transform.name=="phase_2")
			ortalabel.text = locali.Get("tutorial_wind_direction");
	}
	public void sekans_0(){
		// Appends with += rather than replacing, so the previous label text is kept.
		ortalabel.text+=locali.Get("toss_the_ball");
		ok1.transform.gameObject.SetActiveRecursively(false);
		ok2.transform.gameObject.SetActiveRecursively(false);
	}
	public void sekans_1(){
		ortalabel.text = locali.Get("from_here");
		ok1.transform.gameObject.SetActiveRecursively(true);
	}
	public void sekans_2(){
		ortalabel.text = locali.Get("to_the_bin");
		controller.parmakGoster();
		ok1.transform.gameObject.SetActiveRecursively(false);
		ok2.transform.gameObject.SetActiveRecursively(true);
	}
	public void sekans_3(){
		controller.phase_2_baslar();
	}

	public void sekans_4(){
		ortalabel.text = locali.Get("be_careful");
	}
	public void sekans_5(){
		ortalabel.text = locali.Get("have_fun");
		Invoke("_bitsin",3f);
	}
	void parmakGizle(){
		transform.gameObject.SetActiveRecursively(false);
	}
	void _bitsin(){
		controller.tutorial_biter();
	}
}
