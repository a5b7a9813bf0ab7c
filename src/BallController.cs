/*
 * Drives one thrown object in a flick-to-throw level. Each reset picks a random sideways wind,
 * parks the object at the start point and shows a wind arrow with its strength, and an upward
 * mouse swipe launches it toward a shared target. Start reads its scene references from the
 * ControllerGame found in Awake, so Awake must run before Start and resetBall. Collisions report
 * success on "Base" or failure on walls and ground, and arm a countdown that Update turns into a
 * fail or, for ragdoll objects, a respawn. Ragdoll objects hand wind, reset and launch to their
 * Ragdoll component instead of their own rigidbody.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallController : MonoBehaviour {
	public List<GameObject> joints = new List<GameObject>();

	/// <summary>
	/// Clears isKinematic on the rigidbody of every object in joints so physics moves them;
	/// disableJoints sets it back to freeze them.
	/// </summary>
	public void  enableJoints () {
		GameObject[] t_children = joints.ToArray();
		foreach	(GameObject child in t_children) child.transform.rigidbody.isKinematic = false;
	}
	public void  disableJoints () {
		GameObject[] t_children = joints.ToArray();
		foreach	(GameObject child in t_children) child.transform.rigidbody.isKinematic = true;
	}

	public GameObject ballTarget;
	GameObject ball;
	Vector3 mouseStart;
	public ControllerGame gameController;
	
	List<float> speeds = new List<float>(){0,0};
	public GameObject ruzgar_sol;
	public GameObject ruzgar_sag;
	public bool specialWind=false;
	GameObject kova;
	
	private void  Awake () {
	    // Only these four clone names count as ragdolls, and this flag decides in every later
	    // method whether wind, reset and launch go through Ragdoll.
	    if (transform.name=="top6(Clone)" ||transform.name=="top8(Clone)" || transform.name=="top9(Clone)" || transform.name=="top10(Clone)") haveRagdoll=true;
	    // Found by the object name "GameController"; Start and resetBall read all their shared
	    // scene references and flags from it.
	    gameController =  GameObject.Find("GameController").transform.GetComponent<ControllerGame>();
	    print("Awake " + transform.name);
	}
	public GameObject atis_yon_aci;
	public UILabel ruzgar_hiz;

	public GameObject sag;
	public GameObject sol;
	Vector3 topStart;
	public GameObject duvar;	
	public GameObject themeContainer;	
	public bool ragdollSoundPlayedPatch;
	public bool haveRagdoll;
	bool firliyor = false;
	public float spd;

	/// <summary>
	/// Copies the shared references before calling resetBall, so topStart records the start-point
	/// position that resetBall has just set.
	/// </summary>
	private void  Start () {
		ball = gameObject;
        duvar = gameController.wall;
        kova = gameController.bucket;
        ballTarget = gameController.ballTarget;        
		print("Started");
		sol = gameController.sol;
		sag = gameController.sag;
		ruzgar_sag = gameController.ruzgar_sag;
		ruzgar_sol = gameController.ruzgar_sol;
		atis_yon_aci = gameController.atis_yon_aci;
				
		resetBall();
		topStart = ball.transform.position;
		gameController.ballController = transform.GetComponent<BallController>();
		// A stored flag of 1 under this object's name plus "_new_goster" is cleared to 0 once the
		// object has started.
		if (PlayerPrefs.GetInt( transform.name+"_new_goster" ) == 1){
			PlayerPrefs.SetInt( transform.name+"_new_goster" , 0);
		}
	}

	/// <summary>
	/// Prepares a new throw: clears success and the countdown, hides the direction marker, re-arms
	/// the trigger base and the pillow, picks the wind, freezes the object at the start point and
	/// updates the wind display.
	/// </summary>
	public void  resetBall () {
		gameController.isSuccess = false;
		gerisayim = false;
		atis_yon_aci.active = false;
		if (!haveRagdoll) transform.renderer.enabled = true;
		gameController.triggerBase.GetComponent<BoxCollider>().isTrigger = false;
		gameController.highscoreanimpermit = true;
		gameController.bucketPillowStatus = true;

		float firlatmaGucu = Settings.speeds[PlayerPrefs.GetString("ball")][Random.Range(0,Settings.speeds[PlayerPrefs.GetString("ball")].Count)] + Random.Range(0f,100f) / 100f;
		firliyor = false;
		// Looked up by theme, difficulty and ball; it scales every wind value, the cap below and
		// the label.
		float forceConstant = Settings.ballForceDetailedConstants[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")][PlayerPrefs.GetString("ball")];
		

		List<float> winds = new List<float>();
		winds.Add(5*forceConstant);
		winds.Add(4*forceConstant);
		winds.Add(3*forceConstant);
		winds.Add(2*forceConstant);
		winds.Add(1*forceConstant);


		// Wind is a random whole multiple (1 to 5) of forceConstant plus up to 1.0. With forceConstant
		// 2 the list is {10,8,6,4,2}; picking 6 and adding 0.4 gives 6.4.
		firlatmaGucu = winds[Random.Range(0,winds.Count)];		
		firlatmaGucu += Random.Range(0f,10f) / 10f;

		if (gameController.specialWind){
			// A special wind replaces the random value outright and skips the random sign flip
			// below; it is cleared so it applies to one throw only.
			firlatmaGucu =  forceConstant * gameController.specialWindValue;
		}

		// Rounds to two decimals by formatting and parsing back, so 6.437 becomes "6.44" and then
		// 6.44.
		float.TryParse (string.Format ("{0:##.00}", firlatmaGucu), out spd);
		
		if (gameController.timeatackmode) spd=0;
		if (!gameController.specialWind){
		 	// r runs from 0 to 9, so values 0 to 4 flip the sign, giving an even chance of wind
		 	// toward negative x.
		 	int r = Random.Range(0,10);
		 	if (r < 5) spd *= -1;
		}
		if (gameController.specialWind) gameController.specialWind=false;
		// Caps wind at 5.5 times forceConstant either way. Only a special wind value can go past 5.5,
		// since random picks stay at or below about 5.5 × forceConstant.
		if (spd / forceConstant > 5.5f) spd = 5.5f*forceConstant; 
		if (spd / forceConstant < -5.5f) spd = -5.5f*forceConstant; 
		

		// Non-ragdoll objects change only the x part of their ConstantForce and keep y and z.
		if (haveRagdoll){
			GetComponent<Ragdoll>().setConstantForce(spd);
		}else{
			
			GetComponent<ConstantForce>().force = new Vector3(spd,GetComponent<ConstantForce>().force.y,GetComponent<ConstantForce>().force.z);
		}
		// The exact name "top7" also gets a spin whose sign follows the wind, so spd -3 with a
		// picked torque of 4 gives -4.
		if (transform.name=="top7"){
			List<float> torques = new List<float>(){5,4,3,-7};
			float torque = torques[Random.Range(0,torques.Count)];
			if (spd<0) torque *= -1;
			GetComponent<ConstantForce>().torque = new Vector3(torque,GetComponent<ConstantForce>().torque.y,GetComponent<ConstantForce>().torque.z);
		}

		// Freezes the object so it waits at the start point until thrown, and restores the
		// per-ball startup mass.
		if (haveRagdoll) {
			ball.GetComponent<Ragdoll>().DeactivateRagdoll();
		}else{
			transform.rigidbody.isKinematic = true;
			transform.rigidbody.mass=Settings.ballStartupMass[PlayerPrefs.GetString("ball")];
		}

		// Uses the start point's x and z with a fixed height of 13.5.
		Vector3 startPosition = new Vector3(gameController.ballStartPoint.transform.position.x,13.5f,gameController.ballStartPoint.transform.position.z);
		ball.transform.position = startPosition;
		if (!haveRagdoll) ball.transform.localRotation = Quaternion.identity;
		
		if (transform.name == "top7"){
			transform.Rotate(ball.transform.up,180);
		}
		
		// Negative wind shows ruzgar_sol and hides ruzgar_sag; zero or positive does the reverse.
		// The shown side's "ok" sprite and "text" label take the theme's arrow colour, and
		// ruzgar_hiz is pointed at that label for the value below.
		if (spd < 0) {
			 	ruzgar_sol.transform.gameObject.SetActiveRecursively(true);
			 	ruzgar_sag.transform.gameObject.SetActiveRecursively(false);
			ruzgar_sol.transform.Find("ok").transform.GetComponent<UISprite>().color =  Settings.arrowColors[PlayerPrefs.GetString("theme")];
			ruzgar_sol.transform.Find("text").transform.GetComponent<UILabel>().color =  Settings.arrowColors[PlayerPrefs.GetString("theme")];
			ruzgar_hiz =  ruzgar_sol.transform.Find("text").transform.GetComponent<UILabel>();
			
		}else{
			 	ruzgar_sol.transform.gameObject.SetActiveRecursively(false);
			 	ruzgar_sag.transform.gameObject.SetActiveRecursively(true);
			 ruzgar_hiz =  ruzgar_sag.transform.Find("text").transform.GetComponent<UILabel>();
			ruzgar_sag.transform.Find("text").transform.GetComponent<UILabel>().color =  Settings.arrowColors[PlayerPrefs.GetString("theme")];
			ruzgar_sag.transform.Find("ok").transform.GetComponent<UISprite>().color =  Settings.arrowColors[PlayerPrefs.GetString("theme")];
		}

		// The label gives wind in units of forceConstant. For example, spd -6.4 with forceConstant 2
		// shows 3.2.
		float windInUnits =  Mathf.Abs(spd) / forceConstant;
		float roundedWind  ;
		float.TryParse (string.Format ("{0:##.00}", windInUnits), out roundedWind);
		ruzgar_hiz.text = roundedWind.ToString();
	}
	private void  _enablerag () {
		ball.transform.GetChild(0).transform.GetComponent<ragdollballScript>().enableAll();
	}

	private void  activate_r () {
		transform.GetComponent<RagdollCharacter>().ActivateRagdoll();
	}

    private void  Update () {
		// The countdown is armed by a collision or a ragdoll throw; once its deadline passes,
		// ragdoll objects destroy themselves and ask the controller for a new one, and others
		// report a fail.
		if (gerisayim && timeoutzaman < Time.time){
			if (haveRagdoll){
				Destroy(transform.gameObject);
				gameController.createRagdoll();
			}else{
				gameController.LevelFail(false);
			}
		}
		
		// Swipes are read only outside tutorial mode and before this throw; Firlat sets firliyor
		// and resetBall clears it.
		if (!gameController.tutorialmode && !firliyor ) {			
			if (Input.GetMouseButtonDown(0)) {
				mouseStart = Input.mousePosition;
			}
		    if (Input.GetMouseButtonUp(0)) {
		        Vector3 mouseEnd = Input.mousePosition;
		        Vector3 mouseDiff = mouseEnd - mouseStart;              		       
		        // Vector3.Angle is unsigned from 0 to 180, so a leftward swipe is made negative; a
		        // swipe of (-30, 60) pixels gives about -26.6 degrees. Swipes of 50 pixels or
		        // less, or ones that do not go upward, are ignored.
		        float angle = Vector3.Angle(Vector3.up,mouseDiff);
		        
		        if (mouseDiff.magnitude > 50 && mouseDiff.y > 0){
		            if (mouseDiff.x < 0) {                
					    angle = -angle;                
		            }
		            Firlat(angle);
		        }
		    }
		}
    }
	
	/// <summary>
	/// Every contact restarts a 4-second countdown; only the first contact point's other collider
	/// name decides success or fail.
	/// </summary>
	void OnCollisionEnter ( Collision collision ){
		gerisayim = true;
		timeoutzaman = Time.time + 4;

        if (collision.contacts[0].otherCollider.transform.name =="Base"){
			transform.renderer.enabled = false;
			gameController.LevelSuccess();
			if (transform.name=="top1"){
				transform.GetComponent<TrailRenderer>().enabled = false;
			}
        }
        if (collision.contacts[0].otherCollider.transform.name =="wall" || collision.contacts[0].otherCollider.transform.name =="wall_left" || collision.contacts[0].otherCollider.transform.name =="ground_base"){
			gameController.LevelFail(true);
			if (transform.name=="top1"){
				
				transform.GetComponent<TrailRenderer>().enabled = false;
				
			}

        }
		
    }	
	
	/// <summary>
	/// gerisayim arms the countdown, and timeoutzaman holds its deadline in Time.time seconds.
	/// </summary>
	bool gerisayim = false;
	float timeoutzaman;
	/// <summary>
	/// Ragdoll activation and its 6-second countdown happen before the firlayabilir check, so they
	/// run even when the launch itself is refused.
	/// </summary>
	void Firlat ( float derece  ){
		if (haveRagdoll){
			transform.GetComponent<Ragdoll>().ActivateRagdoll();
		}
		if (haveRagdoll){
			gerisayim = true;
			timeoutzaman = Time.time + 6;
		}

		if (transform.name=="top10"){
			gameController.firliyorSesical(transform.name);
		}

		if (gameController.firlayabilir){
			
			firliyor = true;
			// The sign flip makes a leftward swipe give a negative sideways offset: -14 degrees
			// becomes 14, and with a time of 1 the offset x is -0.5 × 14 / 7 = -1.
			derece *= -1;
			Vector3 deger;
			// In a custom game scene the target is found again by name on each throw.
			if (gameController.customGameScene){
				this.ballTarget= GameObject.Find("ballTarget");
					deger = this.ballTarget.transform.position - this.ball.transform.position;
			}else{
				deger = this.ballTarget.transform.position - this.ball.transform.position;
			}
			Vector3 groundPosition = new Vector3(ball.transform.position.x,0,ball.transform.position.z);

			
			//YUKSEKLIK
			float heightToTarget = this.ballTarget.transform.position.y - this.ball.transform.position.y;
			float time;
			// A table value of 0 means the flight time comes from the distance, so a distance of 8
			// gives 0.8 + (6 / 6) × 0.4 = 1.2 seconds.
			if (Settings.speedTable[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")] ==0){
				 time =  0.8f + ((deger.magnitude -2) / 6) * 0.4f;
			}else{
				 time =  Settings.speedTable[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")];
			}

			// y is how far gravity pulls the object down over the flight time; aiming that much
			// higher offsets it, about 4.9 for a gravity of -9.81 and a time of 1.
			float y = 0.5f * -Physics.gravity.y * time * time;
			float x = -0.5f * derece / 7 * time * time;

			//BALLFORCE X
			float windCorrection;
			if (haveRagdoll){
				windCorrection = -0.5f * transform.GetComponent<Ragdoll>().root.GetComponent<ConstantForce>().force.x * time * time;
			}else{
				windCorrection = -0.5f * GetComponent<ConstantForce>().force.x * time * time;
			}
			// For all objects but top2 and top4, a forceConstant above 4 also divides the
			// correction, then the aim and the correction are blended with percentage weights d1
			// and d2 for gameController.ld. top2 and top4 keep the plain aim offset with no wind
			// correction.
			if (this.transform.name!="top2" && this.transform.name!="top4"){
				if (Settings.ballForceDetailedConstants[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")][PlayerPrefs.GetString("ball")] > 4){
				 windCorrection = windCorrection / Settings.ballForceDetailedConstants[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")][PlayerPrefs.GetString("ball")];
				}
				x = (x*Settings.destek[gameController.ld]["d1"]+windCorrection*Settings.destek[gameController.ld]["d2"])/100;
			}

			if (haveRagdoll){
				print("firlayis");
				ball.transform.GetComponent<Ragdoll>().rFirlat(ballTarget.transform.position,groundPosition,heightToTarget,y,x,time);
			}else{
				ball.transform.parent = null;
				ball.rigidbody.isKinematic = false;
				ball.rigidbody.velocity = Vector3.zero;
				// The impulse is the offset from the ground point under the object to the raised,
				// shifted target, divided by the flight time.
				ball.rigidbody.AddForce((new Vector3(ballTarget.transform.position.x + x,heightToTarget+y,ballTarget.transform.position.z) - groundPosition)/time,ForceMode.Impulse);			
				ball.rigidbody.constraints = RigidbodyConstraints.None;
				// The direction marker moves to the object, is reset and turned by the swipe
				// angle, then shown.
				atis_yon_aci.transform.parent.transform.position = ball.transform.position;
				atis_yon_aci.transform.eulerAngles = new Vector3(0,0,0);
				atis_yon_aci.transform.Rotate(atis_yon_aci.transform.forward,derece);	
				atis_yon_aci.active = true;
			}

		}
		// The trail of top1 is turned on for the flight, and the success and fail collisions turn
		// it off again.
		if (transform.name=="top1"){
			transform.GetComponent<TrailRenderer>().enabled = true;
		}
		
	}
}
