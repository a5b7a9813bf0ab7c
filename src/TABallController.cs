/*
 * Controls one thrown ball: each reset sets a random sideways wind, a mouse swipe launches the
 * ball toward a target, and collisions decide the level. Start takes scene references from the
 * GameController object and calls resetBall, which parks the ball kinematic above the start point.
 * Firlat launches only while the controller allows throwing. Collisions arm a four-second timeout
 * that Update turns into LevelFail(false), and resetBall disarms it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class TABallController : MonoBehaviour {
	
	public GameObject ballTarget;
	GameObject ball;
	Vector3 mouseStart;
	public ControllerGame gameController;
	
	public GameObject ruzgar_sol;
	public GameObject ruzgar_sag;
	public bool specialWind=false;
	GameObject kova;
	
	public GameObject atis_yon_aci;

	public UILabel ruzgar_hiz;
	
	public GameObject sag;
	public GameObject sol;

	List<float> speeds = new List<float> {0,0};
	
	public GameObject themeContainer;
	
	Vector3 topStart;
	public GameObject duvar;
	
	private bool firliyor = false;
	
	public float spd=0;
	
	/// <summary>
	/// Armed by every collision, so the deadline counts four seconds from the latest contact.
	/// </summary>
	bool gerisayim = false;
	float timeoutzaman = 0;
	

	
	// Use this for initialization
	void Start () {
		
		gameController = GameObject.Find("GameController").transform.GetComponent<ControllerGame>();
		
		ball = gameObject;
		duvar = gameController.wall;
		kova = gameController.bucket;
		ballTarget = gameController.ballTarget;
		sol = gameController.sol;
		sag = gameController.sag;
		ruzgar_sag = gameController.ruzgar_sag;
		ruzgar_sol = gameController.ruzgar_sol;
		atis_yon_aci = gameController.atis_yon_aci;		
		
		resetBall();
		topStart = ball.transform.position;
		
		gameController.ballController = transform.GetComponent<BallController>();
		

		
	}
	
	void Update () {
		// The flag stays set, so LevelFail(false) repeats each frame past the deadline until
		// resetBall runs.
		if (gerisayim && timeoutzaman < Time.time){
			gameController.LevelFail(false);
		}

		if (!gameController.tutorialmode){
			if (!firliyor){
				if(Input.GetMouseButtonDown(0)) {
					mouseStart = Input.mousePosition;
				}
				
				
				if(Input.GetMouseButtonUp(0)) {
					Vector3 mouseEnd = Input.mousePosition;
					Vector3 mouseDrag = mouseEnd - mouseStart;
					// The angle runs 0 to 180 degrees from straight up and is negated for leftward
					// drags: a (-30, 60) pixel drag is about 67 long and throws at about -26.6
					// degrees; drags of 50 pixels or less, or downward ones, are ignored.
					float angle = Vector3.Angle(Vector3.up,mouseDrag);
					if (mouseDrag.magnitude > 50 && mouseDrag.y > 0){
						if (mouseDrag.x < 0){
							angle = -angle;
						}
						Firlat(angle);
					}
				}			
			}
			
			
		}
		

		
	}
	
	
	public void resetBall(){
		gerisayim = false;
		atis_yon_aci.active=false;
		if (PlayerPrefs.GetString("ball") != "top6"){
			transform.renderer.enabled = true;
		}
		
		gameController.highscoreanimpermit=true;
		gameController.bucketPillowStatus=true;
		float speed =  Settings.speeds[PlayerPrefs.GetString("ball")][UnityEngine.Random.Range(0,Settings.speeds[PlayerPrefs.GetString("ball")].Count)] 
		+ UnityEngine.Random.Range(0f,100f)/100f;




		firliyor = false;
		

		float bf = Settings.ballForceDetailedConstants[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")][PlayerPrefs.GetString("ball")];		
		
		// The base wind is 1 to 5 times bf (the constant for theme, difficulty and ball), plus 0
		// to 1; a pending special wind replaces it.
		List<float> winds = new List<float> {5*bf,4*bf,3*bf,2*bf,1*bf};
			speed = winds[UnityEngine.Random.Range(0,winds.Count)];
		
		speed += (UnityEngine.Random.Range(0f,10f))/10f;

		if (gameController.specialWind){
			speed = bf * gameController.specialWindValue;
		}
		float.TryParse(String.Format("{0:##.00}",speed),out spd);
		
		
		if (gameController.specialWind == false){
			// Values 0 to 4 out of 0 to 9 flip the wind, a one-in-two chance; a special wind keeps
			// its sign and is cleared below, so it lasts one reset.
			int random = UnityEngine.Random.Range(0,10);
			
			if (random<5){
				spd *= -1;
			}
		}
		
		if (gameController.specialWind == true){
			gameController.specialWind=false;
		}
		
		// Clamps to ±5.5 bf: with bf 0.1, a pick of 0.5 plus 0.9 gives 1.4, which is 14 bf and
		// becomes 0.55.
		if (spd / bf > 5.5f){
			spd = 5.5f * bf;
		}
		
		
		if (spd / bf < -5.5f){
			spd = -5.5f * bf;
		}
		
		
		// Only x changes, and the body stays kinematic until Firlat releases it.
		transform.GetComponent<ConstantForce>().force = new Vector3(spd,transform.GetComponent<ConstantForce>().force.y,transform.GetComponent<ConstantForce>().force.z);
		transform.rigidbody.isKinematic=true;
		transform.rigidbody.mass=Settings.ballStartupMass[PlayerPrefs.GetString("ball")];
		Vector3 topYeni = new Vector3(gameController.ballStartPoint.transform.position.x,13.5f,gameController.ballStartPoint.transform.position.z);

		ball.transform.position = topYeni;
		ball.transform.localRotation = Quaternion.identity;
		
		if (transform.GetComponent<ConstantForce>().force.x < 0){
			ruzgar_sol.transform.gameObject.SetActiveRecursively(true);
			ruzgar_sag.transform.gameObject.SetActiveRecursively(false);					
			ruzgar_sol.transform.Find("ok").transform.GetComponent<UISprite>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
			ruzgar_sol.transform.Find("text").transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
			ruzgar_hiz = ruzgar_sol.transform.Find("text").transform.GetComponent<UILabel>();
			
		}
		else{
			ruzgar_sol.transform.gameObject.SetActiveRecursively(false);
			ruzgar_sag.transform.gameObject.SetActiveRecursively(true);
			ruzgar_hiz = ruzgar_sag.transform.Find("text").transform.GetComponent<UILabel>();
			ruzgar_sag.transform.Find("text").transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
			ruzgar_sag.transform.Find("ok").transform.GetComponent<UISprite>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];		
		}
		
		// The readout is the wind in multiples of bf: spd -10.7 with bf 2 shows 5.35 by the left
		// arrow.
		float forceAbs = Mathf.Abs(transform.GetComponent<ConstantForce>().force.x)/bf;
		
		
		float roundedWind;
		float.TryParse(String.Format("{0:##.00}",forceAbs),out roundedWind);
		
		
		
		
		ruzgar_hiz.text = roundedWind.ToString();	
		
		
	}
	
	void _enablerag(){
		ball.transform.GetComponent<teddy>().enableAll();  
	}
	
	void Firlat(float derece){
		if (gameController.firlayabilir){
			
			if (ball.transform.name == "top6"){
				Invoke("_enablerag",0.6f);
			}
			
			firliyor = true;
			derece*=-1;
			
			Vector3 distanceToTarget;
			
			
			if (gameController.customGameScene){
				ballTarget = GameObject.Find("ballTarget");
				distanceToTarget = ballTarget.transform.position - ball.transform.position;
			}
			else{
				distanceToTarget = ballTarget.transform.position - ball.transform.position;
			}
			
			
			
			Vector3 ballXZPosition = new Vector3(ball.transform.position.x, 0.0f, ball.transform.position.z);
			float targetYDisplacement = ballTarget.transform.position.y - ball.transform.position.y;
			float time;
			// A table entry of 0 derives the flight time from distance: 0.8 s at 2 units plus 0.4
			// s per 6 more, so 8 units gives 1.2 s.
			if (Settings.speedTable[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")] == 0){
				time = 0.8f + (distanceToTarget.magnitude-2)/6 * 0.4f;
			}
			else{
				time = Settings.speedTable[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")];	
			}
			
			
			
			// The launch velocity is displacement over time, so gravity would leave the ball
			// ½·g·t² low; this height makes up for it, about 7.06 at t = 1.2 under default
			// gravity.
			float original_y_force = 0.5f * -Physics.gravity.y * time*time;
			
			
			// This is the swipe offset: at 26.6 degrees and t = 1.2 it is about -2.73, and the
			// next term does the same with the wind force.
			float original_x_force = -0.5f*derece/7*time*time;
			float original_x_force2 = -0.5f*transform.GetComponent<ConstantForce>().force.x*time*time;			
			
			
			// Except for top2 and top4, which use the swipe term alone, the wind term is divided
			// by bf when bf exceeds 4, then both terms are weighted by d1 and d2 for
			// gameController.ld and divided by 100.
			if (transform.name != "top2" && transform.name != "top4"){
				original_x_force2 = -0.5f*transform.GetComponent<ConstantForce>().force.x*time*time;
				if (Settings.ballForceDetailedConstants[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")][PlayerPrefs.GetString("ball")] > 4){
					original_x_force2/=Settings.ballForceDetailedConstants[PlayerPrefs.GetString("theme")][PlayerPrefs.GetInt("levelDificulty")][PlayerPrefs.GetString("ball")];
				}
			
				
				
				original_x_force = ((original_x_force * Settings.destek[gameController.ld]["d1"]) + (original_x_force2*Settings.destek[gameController.ld]["d2"])) / 100.0f;
			}

			
			ball.transform.parent = null;
			ball.rigidbody.isKinematic=false;
			ball.rigidbody.velocity = Vector3.zero;
			// VelocityChange ignores mass, and velocity was zeroed first, so the result is exactly
			// the computed velocity.
			ball.rigidbody.AddForce((new Vector3(ballTarget.transform.position.x+original_x_force, targetYDisplacement+original_y_force, ballTarget.transform.position.z) - ballXZPosition)/time,ForceMode.VelocityChange);
			
			ball.rigidbody.constraints = RigidbodyConstraints.None;
			
			
			atis_yon_aci.transform.parent.transform.position = ball.transform.position;
			atis_yon_aci.transform.eulerAngles = new Vector3(0,0,0);
			atis_yon_aci.transform.Rotate(atis_yon_aci.transform.forward,derece);
			
			
			atis_yon_aci.active=true;
			
		}
		
		// This sits outside the firlayabilir check, so the top1 trail turns on even when no launch
		// happens.
		if (transform.name == "top1"){
			transform.GetComponent<TrailRenderer>().enabled=true;
		}
		
	}
	
	void OnCollisionEnter(Collision collision) {	
		gerisayim = true;
		timeoutzaman = Time.time+4;
		
		
		// Only the first contact point's collider name decides success or failure.
		if (collision.contacts[0].otherCollider.transform.name == "Base" ){
			transform.renderer.enabled = false;
			gameController.LevelSuccess();
			if (transform.name == "top1"){
				transform.GetComponent<TrailRenderer>().enabled=false;
			}
		}
		
		
		if (collision.contacts[0].otherCollider.transform.name == "wall" || collision.contacts[0].otherCollider.transform.name == "wall_left" ||collision.contacts[0].otherCollider.transform.name =="ground_base"){
			gameController.LevelFail(true);
			if (transform.name == "top1"){
				transform.GetComponent<TrailRenderer>().enabled=false;
			}
		}
		
	}
	

	

	
}
