/*
 * Runs one round of a throw-into-the-bucket scene. Start reads the theme, difficulty, ball name
 * and sound setting from PlayerPrefs, activates the matching level object, spawns the chosen ball
 * prefab and links it to its target. The public methods LevelSuccess, LevelFail, sescal,
 * firliyorSesical and createRagdoll take the outcome of each throw. A success extends the streak
 * score, may save a new best and unlock a level, and schedules a ball reset; a failure zeroes the
 * streak. The shared flags scoreUpdated and isSuccess make each throw count once, until resetBall
 * or createRagdoll clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControllerGame : MonoBehaviour {
	/// <summary>
	/// When true, OnClickListener ignores the sound button.
	/// </summary>
	public bool timeatackmode = false;
	/// <summary>
	/// Length of the current run of successes: LevelSuccess adds one per throw and LevelFail sets
	/// it to 0.
	/// </summary>
	public int score;
	/// <summary>
	/// Loaded by getHighScore; LevelSuccess raises it and saves it through setHighScore whenever
	/// score goes past it.
	/// </summary>
	public int bestScore;
	public BallController ballController;
	public GameObject ball;
	public UILabel scoreLabel;
	public UILabel bestScoreLabel;
	public GameObject scorePanel;
	public AudioClip ses1;
	public AudioClip ses2;
	public GameObject ballStartP;
	public GameObject triggerBase;
	public GameObject levelUp;
	public GameObject scoreAnimLabel;
	public bool customGameScene = false;
	public GameObject highScorePane;
	public AudioClip sound_stamp;
	public AudioClip sound_office;
	public AudioClip sound_bathroom_1;
	public AudioClip sound_bathroom_2;
	public AudioClip sound_gym;
	public AudioClip sound_hospital_1;
	public bool tutorialmode = false;
	public List <AudioClip> bebek_firlama_sesi;
	public List <AudioClip> kenar_sesler_ragdollar = new List<AudioClip>();
	public List <AudioClip> kenar_sesler_metal;
	public List <AudioClip> kenar_sesler_plastik;
	public List <AudioClip> kenar_sesler_kagit_metal;
	public List <AudioClip> sert_top_disariya;
	public List <AudioClip> kagit_top_disariya;
	public List <AudioClip> ezik_top_disariya;
	public List <AudioClip> ordek_disariya;
	public List <AudioClip> ayi_disari = new List<AudioClip>();
	public List <AudioClip> ordek_iceriye;
	public List <AudioClip> bezbebek_iceri;
	public List <AudioClip> bezbebek_disari;
	public List <AudioClip> ayi_iceri;
	public List <AudioClip> sert_top_iceriye_metal;
	public List <AudioClip> ezik_top_iceriye;
	public List <AudioClip> kagit_iceriye;
	public AudioClip alkis;
	public AudioClip uuuh;
	public AudioClip islik;
	public List <AudioClip> sert_top_iceriye_plastik =new List<AudioClip>();
	public AudioClip levelunlockedsound;
	List<string> themes = new List<string>(new string[] { "office", "bathroom", "gym", "hospital"});
	int IndexTheme=0;
	/// <summary>
	/// The numeric values 0, 1 and 2 match the stored "levelDificulty" int that Start casts, and
	/// ToString() gives the child names ("easy", "medium", "hard") used in the theme container
	/// paths.
	/// </summary>
	public enum eDifficulty {easy, medium, hard};
	public eDifficulty levelDificulty = eDifficulty.easy;
	public eDifficulty prevlevelDificulty;
	int difficultyIndex = 0;
	public List<Material> backgroundImages= new List<Material>();
	int bgIndex = 2;
	public List<Transform> Balls = new List<Transform>();
	int IndexBall = 1;
	bool startPass = true;
	public bool firlayabilir=true;
	public bool bucketPillowStatus=true;
	
	/// <summary>
	/// Serves as the first delay, in seconds, before the bathroom fan sound, and divided by 100 as
	/// the fan's volume (17 gives 0.17).
	/// </summary>
	List<float> invokeDelays = new List<float>(new float[] {15f,18f,13f,17f});
	
	//wind
	public GameObject ruzgar_sol;
	public GameObject ruzgar_sag;
	public GameObject sag;
	public GameObject sol;
	public GameObject atis_yon_aci;
	public UILabel ruzgar_hiz;
	public float hPosY = 0.02f;
	/// <summary>
	/// Cleared after the whistle clip plays and never set again, so the whistle plays at most once
	/// per lifetime of this component.
	/// </summary>
	bool skorasildiefekticalmali =true;
	
	
	/// <summary>
	/// Lets the high-score stamp show once per streak; LevelSuccess clears it and LevelFail sets it
	/// again.
	/// </summary>
	bool StampEffect = true;
	public GameObject themeContainer;
	public GameObject wall;
	public GameObject ballTarget;
	public GameObject ballStartPoint;
	/// <summary>
	/// Set once a throw's result has been counted, so repeated success or fail calls for that throw
	/// do nothing until resetBall or createRagdoll clears it.
	/// </summary>
	private bool scoreUpdated;
	
	private GameObject activeCam;
	private Vector3 onceCamPos;
	public int ld;
	public GameObject header;
	public GameObject footersound;
	public bool highscoreanimpermit;
	/// <summary>
	/// Makes receivedAdEvent move the footer only for the first ad received.
	/// </summary>
	public bool reklamgelmisti;
	
	/// <summary>
	/// Runs only while isLocked reports the current level's unlock key as unset. For medium gym,
	/// levelIndex is 9, so the unlock fires on the throw where score equals
	/// Settings.basicActionsList[9]. It writes "M_9_status", the same key isLocked reads.
	/// </summary>
	void nextLevelStatusCheck(){
		if(isLocked()){
			int difficulty=PlayerPrefs.GetInt("levelDificulty");
			string theme =PlayerPrefs.GetString("theme");
			int levelIndex=0;
			int requiredScore=0;
			
			if(difficulty==0 && theme =="office")
				levelIndex=2;
			if(difficulty==1 && theme =="office")
				levelIndex=3;
			if(difficulty==2 && theme =="office")
				levelIndex=4;
			if(difficulty==0 && theme =="bathroom")
				levelIndex=5;
			if(difficulty==1 && theme =="bathroom")
				levelIndex=6;
			if(difficulty==2 && theme =="bathroom")
				levelIndex=7;			
			if(difficulty==0 && theme =="gym")
				levelIndex=8;
			if(difficulty==1 && theme =="gym")
				levelIndex=9;
			if(difficulty==2 && theme =="gym")
				levelIndex=10;
			if(difficulty==0 && theme =="hospital")
				levelIndex=11;
			if(difficulty==1 && theme =="hospital")
				levelIndex=12;
			
			// levelIndex picks the Settings.basicActionsList entry for this theme and difficulty; it
			// stays 0 when no pair matches, as for hard hospital, which has no branch here.
			requiredScore=Settings.basicActionsList[levelIndex];
			// Equality rather than >= works because score rises by one per success and so hits the
			// value exactly once per streak. After the key is written, isLocked turns false and
			// this check stops.
			if(requiredScore==score){
				levelUp.transform.animation.Play("LevelUnlocked_in");
				if(PlayerPrefs.GetInt("sound")==1)		
					audio.PlayOneShot(levelunlockedsound);
				PlayerPrefs.SetInt("M_"+levelIndex.ToString()+"_status",1);
			}
		}
	}

	/// <summary>
	/// Subscribed here and removed in OnDisable, so a disabled controller gets no ad callbacks.
	/// </summary>
	void OnEnable(){
		AdMob.receivedAdEvent += receivedAdEvent;
	}
	void OnDisable(){
		AdMob.receivedAdEvent -= receivedAdEvent;
		AdMob.destroyBanner();
	}
	void receivedAdEvent(){
		if(!reklamgelmisti){
			// Moves the footer up 50 local units to make room once an ad has arrived.
			footersound.transform.localPosition = new Vector3(footersound.transform.localPosition.x,footersound.transform.localPosition.y+50.0f,footersound.transform.localPosition.z);
			reklamgelmisti = true;
		}
	}
	
	/// <summary>
	/// Adds a new AudioSource on every call and starts it at once; one that does not loop is removed
	/// once its clip has played.
	/// </summary>
	void AddAudio( AudioClip clip, bool loop, bool playAwake, float vol ) {
		transform.gameObject.AddComponent< AudioSource >();
		// The source just added is taken as the last element that GetComponents returns.
		AudioSource[] sources = GetComponents< AudioSource >();
		AudioSource newAudio = sources[sources.Length - 1];
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		newAudio.Play();
		// Looping sources stay until OnClickListener destroys them when sound is turned off.
		if(!loop) Destroy(newAudio, clip.length);
	}
	/// <summary>
	/// Reschedules itself every 22 seconds while sound is on. It stops when sound is off at call
	/// time or when OnClickListener cancels it; each play picks a random volume from invokeDelays.
	/// </summary>
	void _invokeBathroomFanSound(){
		if(PlayerPrefs.GetInt("sound")==1){
			
			AddAudio(sound_bathroom_1,false,true,invokeDelays[Random.Range(0,invokeDelays.Count)]/100f);
			Invoke("_invokeBathroomFanSound",22.0f);
		}
	}
	/// <summary>
	/// Starts one looping ambience source for the stored theme; an unmatched theme adds nothing.
	/// Bathroom also schedules the first fan sound after 13 to 18 seconds.
	/// </summary>
	void prepareAudio(){
		if(PlayerPrefs.GetInt("sound")==1){
			switch(PlayerPrefs.GetString("theme")){
				case "office":
					AddAudio(sound_office,true,true,0.4f);
				break;
				case "bathroom":
					AddAudio(sound_bathroom_2,true,true,0.2f);
					Invoke("_invokeBathroomFanSound",invokeDelays[Random.Range(0,invokeDelays.Count)]);
				break;
				case "gym":
					AddAudio(sound_gym,true,true,0.4f);
				break;
				case "hospital":
					AddAudio(sound_hospital_1,true,true,0.4f);
				break;
			}
		}
	}
	
	public void admobShow(){
		AdMob.createBanner(AdMobBanner.SmartBannerPortrait,AdMobLocation.BottomCenter);
		
	}
	public GameObject tutorialContainer;
	
	/// <summary>
	/// Runs 2.4 seconds after playTutorial has activated the container; moves it to the world
	/// origin and starts the first phase animation.
	/// </summary>
	void _playTutorial(){
		tutorialContainer.transform.position = new Vector3(0f,0f,0f);
		tutorialContainer.GetComponent<TutorialController>().phase_1.transform.animation.Play("tutorial_a_1");
	}
	void playTutorial(){
		tutorialContainer.transform.gameObject.SetActiveRecursively(true);
		Invoke("_playTutorial",2.4f);
	}
	
	/// <summary>
	/// A missing key is stored as 0, so a first run shows the tutorial. This method only ever
	/// writes 0, so the tutorial keeps showing until another value is stored under that key.
	/// </summary>
	void Tutorialmode(){
		if(!PlayerPrefs.HasKey("tutorialmode"))
			{
			PlayerPrefs.SetInt("tutorialmode",0);
			}
		if(PlayerPrefs.GetInt("tutorialmode") == 0 )
			{
			tutorialmode = true;
			if(tutorialmode)
				{
				playTutorial();
				}
			}
	}
	
	public bool haveRagdoll;
	public GameObject ScoreTextLabel;
	public GameObject BestTextScoreLabel;
	public Localization locali;
	
	/// <summary>
	/// Order matters here: locali must be set before the Get calls, and tutorialmode is decided
	/// before admobShow and PrepareLevel. levelDificulty and themeString are assigned before
	/// PrepareLevel, which reads them and sets the start points and ballTarget before the ball is
	/// spawned.
	/// </summary>
	void Start () {
		// These four ball names are handled as ragdolls: they get no BallController wiring, and a
		// new one is spawned through createRagdoll instead of being reset.
		if(PlayerPrefs.GetString("ball")=="top6" || PlayerPrefs.GetString("ball")=="top8" || PlayerPrefs.GetString("ball")=="top9" || PlayerPrefs.GetString("ball")=="top10" )
			haveRagdoll=true;
		
		
		if(Localization.instance!=null)
			{
				locali = Localization.instance;
			}
		string scoreTxt = locali.Get("score");
		// Both checks set the same label scales when the localized text equals one of these two
		// strings; any other text keeps the scene's scale.
		if(scoreTxt == "Contagem")
			{
				ScoreTextLabel.transform.localScale = new Vector3(28.10294f,28.10294f,0.484f);
				BestTextScoreLabel.transform.localScale = new Vector3(28.77322f,28.10294f,0.484f);
			}
		string bestScoreTxt = locali.Get("best");
		if(bestScoreTxt == "Le mieux")
			{
				ScoreTextLabel.transform.localScale = new Vector3(28.10294f,28.10294f,0.484f);
				BestTextScoreLabel.transform.localScale = new Vector3(28.77322f,28.10294f,0.484f);
			}
	
		ScoreTextLabel.GetComponent<UILabel>().text = locali.Get("score");
		BestTextScoreLabel.GetComponent<UILabel>().text = locali.Get("best");

		
		
		AdMob.init(Settings.admob_android_publisgherId, Settings.admob_ios_publisgherId);
		
		Tutorialmode();
		if(!tutorialmode)
			admobShow();
		
		ld=PlayerPrefs.GetInt("levelDificulty");
		
		
		getHighScore();
		refreshscorelist();
		GameObject.Find("ScoreLabel").transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		GameObject.Find("BestScoreLabel").transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		scoreLabel.transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		bestScoreLabel.transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		// Without a stored "sound" key the sprite keeps its scene default.
		if(PlayerPrefs.HasKey("sound")){
			if(PlayerPrefs.GetInt("sound")==1)
				soundButtonSprite.spriteName="ses_var";
			else
				soundButtonSprite.spriteName="ses_yok";
		}
		prepareAudio();
		levelDificulty = ((eDifficulty) PlayerPrefs.GetInt("levelDificulty"));
		themeString = PlayerPrefs.GetString("theme");
		// The tutorial passes 1.15, which turns specialWind on with that value; passing 0 leaves
		// specialWind at its default.
		if(tutorialmode)
			PrepareLevel(true,1.15f);
		else
			PrepareLevel(true,0f);
		
		
		// Instantiate appends "(Clone)" to the name, so the name is set back to the stored ball
		// name that sescal and others compare against.
		ball = (GameObject)Instantiate(Resources.Load(PlayerPrefs.GetString("ball")),ballStartP.transform.position,Quaternion.identity);
		ball.transform.name = PlayerPrefs.GetString("ball");		
		ball.transform.position = ballStartPoint.transform.position;
		
		triggerBase = themeContainer.transform.Find(levelDificulty.ToString()+"/bucket/Base").transform.gameObject;
		
		// Non-ragdoll balls get their startup scale and their target, start point and controller
		// links. The controller is handed this component so it can report back.
		if(!haveRagdoll){
			float ballScale = Settings.ballStartupScale[PlayerPrefs.GetString("ball")];
			ball.transform.localScale = new Vector3(ballScale,ballScale,ballScale);
			
			float ballrotz = Settings.oranlar[themeString][(int)levelDificulty];
			ballTarget = themeContainer.transform.Find(levelDificulty.ToString()+"/bucket/ballTarget").transform.gameObject;
			
			ballStartPoint = themeContainer.transform.Find(levelDificulty.ToString()+"/ballStartPoint").transform.gameObject;
			ballStartP = themeContainer.transform.Find(levelDificulty.ToString()+"/ballStartPoint").transform.gameObject;
			ballController = ball.transform.GetComponent<BallController>();
			ballController.ballTarget = ballTarget;
			ballController.gameController = 	transform.GetComponent<ControllerGame>();
			// Only top7 in hard bathroom overrides the startup scale, to 2.
			if((themeString == "bathroom") && (levelDificulty == eDifficulty.hard) && (PlayerPrefs.GetString("ball")=="top7" ))
				ball.transform.localScale = new Vector3(2f,2f,2f) ;
		}else{
			
			// The 360° turn about forward leaves the orientation as it was; the 180° turn about up
			// reverses the ball's facing.
			ball.transform.Rotate(ball.transform.forward,360f);
			ball.transform.Rotate(ball.transform.up,180f);
			float ballScale = Settings.ballStartupScale[PlayerPrefs.GetString("ball")];
			ball.transform.localScale = new Vector3(ballScale,ballScale,ballScale);
		}
		
		
		
		// The bucket base starts solid; LevelSuccess makes it a trigger and createRagdoll makes it
		// solid again.
		triggerBase.GetComponent<BoxCollider>().isTrigger=false;
	}
	
	
	/// <summary>
	/// Replaces ballTarget's local position with fixed coordinates for each theme and difficulty,
	/// but only for ragdoll balls and for top7. top7 is not in the ragdoll set, so at most one
	/// block runs. If no theme matches inside a block, x, y and z stay 0 and the target moves to
	/// its local origin.
	/// </summary>
	void setBallTargetPosSpecial(){
		float x=0f;
		float y=0f;
		float z=0f;
		
		if(haveRagdoll){
			if(themeString == "office" && levelDificulty == eDifficulty.easy){
				x= 0.1891354f; y= 32.62557f;  z=-3.580492f;
			}
			
			if(themeString=="office"&& levelDificulty==eDifficulty.medium){
				x=-0.3275412f;y=31.44646f;z=-4.696526f;
			}
			
			if(themeString=="office"&& levelDificulty==eDifficulty.hard){
				x=0.1891354f;y=37.44173f;z=-21.13905f;
			}	
			
			if(themeString == "bathroom" && levelDificulty == eDifficulty.easy){
				x=  0.5907574f; y= 54.74703f;   z= 16.55269f;
			}	
			
			if(themeString=="bathroom"&& levelDificulty==eDifficulty.medium){
				x=1.222378f;y=64.2549f;z=26.98513f;
			}
			
			if(themeString=="bathroom"&& levelDificulty==eDifficulty.hard){
				x=0.7990317f;y=58.26907f;z=20.10372f;
			}	
			
			if(themeString == "gym" && levelDificulty == eDifficulty.easy){
				x= -0.967446f; y= 69.04456f;  z=-15.8021f;
			}
			
			if(themeString=="gym"&& levelDificulty==eDifficulty.medium){
				x=-0.9674468f;y=64.99074f;z=-27.36602f;
			}
			
			if(themeString=="gym"&& levelDificulty==eDifficulty.hard){
				x=0.7542651f;y=67.35204f;z=-40.03019f;
			}
			
			if(themeString == "hospital" && levelDificulty == eDifficulty.easy){
				x= -0.1763627f; y= 39.63496f; z= 3.478989f;
			}	
			
			if(themeString=="hospital"&& levelDificulty==eDifficulty.medium){
				x=-0.1763609f;y=36.79234f;z=8.366036f;
			}
			
			if(themeString=="hospital"&& levelDificulty==eDifficulty.hard){
				x=-0.1763652f; y=33.6244f;z=5.823212f;
			}
			
			ballTarget.transform.localPosition = new Vector3(x,y,z);
			
		}
		
		//ball7 -> VANİSHİNG VICK	
		
		if(PlayerPrefs.GetString("ball")=="top7"){
			if(themeString == "office" && levelDificulty == eDifficulty.easy){
				x= -0.3689044f; y= 33.65982f; z= -7.122413f;
			}
			
			if(themeString=="office"&& levelDificulty==eDifficulty.medium){
				x=-0.3275412f;y=31.44646f;z=-4.696526f;
			}
			
			if(themeString=="office"&& levelDificulty==eDifficulty.hard){
				x=0.1891354f;y=31.39511f;z=-7.175806f;
			}	
			
			if(themeString == "bathroom" && levelDificulty == eDifficulty.easy){
				x=  0.3935523f; y= 58.10617f; z= 10.43712f;
			}	
			
			if(themeString=="bathroom"&& levelDificulty==eDifficulty.medium){
				x=2.900617f;y=58.46318f;z=12.07949f;
			}
			
			if(themeString=="bathroom"&& levelDificulty==eDifficulty.hard){
				x=0.4898663f;y=57.75133f;z=11.62536f;
			}	
			
			if(themeString == "gym" && levelDificulty == eDifficulty.easy){
				x= -0.967446f; y= 69.04456f;  z=-15.8021f;
			}
			
			if(themeString=="gym"&& levelDificulty==eDifficulty.medium){
				x=-0.9674468f;y=64.99074f;z=-27.36602f;
			}
			
			if(themeString=="gym"&& levelDificulty==eDifficulty.hard){
				x=-0.9674457f;y=64.14614f;z=-19.09887f;
			}
			
			if(themeString == "hospital" && levelDificulty == eDifficulty.easy){
				x= -0.1763627f; y= 39.63496f; z= 3.478989f;
			}	
			
			if(themeString=="hospital"&& levelDificulty==eDifficulty.medium){
				x=-0.1763609f;y=36.79234f;z=8.366036f;
			}
			
			if(themeString=="hospital"&& levelDificulty==eDifficulty.hard){
				x=-0.1763652f; y=33.6244f;z=5.823212f;
			}
			
			ballTarget.transform.localPosition = new Vector3(x,y,z);
			Debug.Log(ballTarget.transform.localPosition);
		}
			
	}
	
	
	/// <summary>
	/// Starts a fresh ragdoll throw: it makes the base solid and clears scoreUpdated and isSuccess
	/// so the next outcome is counted. It then spawns a new ball at the start point with the same
	/// turns Start applies.
	/// </summary>
	public void createRagdoll(){
		
		triggerBase.GetComponent<BoxCollider>().isTrigger=false;
		
		scoreUpdated = false;
		isSuccess = false;
		
		print ("createRagdoll");
		ball = (GameObject)Instantiate(Resources.Load(PlayerPrefs.GetString("ball")),ballStartP.transform.position,Quaternion.identity);
		ball.transform.name = PlayerPrefs.GetString("ball");		
		ball.transform.position = ballStartPoint.transform.position;
		ball.transform.Rotate(ball.transform.forward,360f);
		ball.transform.Rotate(ball.transform.up,180f);
		
		
	}
	/// <summary>
	/// Finds "theme_" plus themeString, activates the child for the current difficulty and caches
	/// its wall, bucket, camera, target and start points under "&lt;difficulty&gt;/...". A special
	/// value above 0 turns on specialWind. When inStart is false, the existing ball goes back to
	/// the start point and its controller is reset.
	/// </summary>
	void PrepareLevel(bool inStart,float special){
		startPass=false;
		
		themeContainer =  GameObject.Find("theme_"+themeString).transform.gameObject;
		themeContainer.transform.Find(levelDificulty.ToString()).transform.gameObject.SetActiveRecursively(true);
		wall = themeContainer.transform.Find(levelDificulty.ToString()+"/cam/wall").transform.gameObject;
		bucket = themeContainer.transform.Find(levelDificulty.ToString()+"/bucket").transform.gameObject;
		
		// The camera is found as the "Main Camera" sibling of the wall, under the "cam" object.
		activeCam = wall.transform.parent.transform.Find("Main Camera").transform.gameObject;
		
		ballTarget = themeContainer.transform.Find(levelDificulty.ToString()+"/bucket/ballTarget").transform.gameObject;
		ballStartPoint = themeContainer.transform.Find(levelDificulty.ToString()+"/ballStartPoint").transform.gameObject;
		ballStartP = themeContainer.transform.Find(levelDificulty.ToString()+"/ballStartPoint").transform.gameObject;
		
		
		setBallTargetPosSpecial();
		
		if(special>0.0){
			specialWind = true;
			specialWindValue = special;
		}
		if(!inStart){
			ball.transform.position = ballStartPoint.transform.position;
			ball.transform.GetComponent<BallController>().resetBall();
		}
	}
	
	void refreshscorelist(){
		scoreLabel.text = score.ToString();
		bestScoreLabel.text = bestScore.ToString();
		
	}

	void highscoreanimhide(){
		highScorePane.transform.gameObject.SetActiveRecursively(false);
	
	}
	
	/// <summary>
	/// The key joins theme and difficulty; gym hard gives "hi_level_gym_2". A missing key reads as
	/// 0.
	/// </summary>
	void getHighScore(){
		bestScore = PlayerPrefs.GetInt("hi_level_"+PlayerPrefs.GetString("theme")+ "_"+ PlayerPrefs.GetInt("levelDificulty"));
	}
	void setHighScore(){
			PlayerPrefs.SetInt("hi_level_"+PlayerPrefs.GetString("theme")+ "_"+ PlayerPrefs.GetInt("levelDificulty"),bestScore);
			print("new best score "+bestScore.ToString());
		
	}

	void bestScoreAnimTrigger(){
	}
	
	/// <summary>
	/// Maps the stored theme and difficulty to an "M_n" key and reports locked unless
	/// "&lt;key&gt;_status" is 1. Hard hospital shares M_12 with medium hospital. With an unmatched
	/// theme mapstring stays null and the key read is just "_status".
	/// </summary>
	bool isLocked(){
		int difficulty=PlayerPrefs.GetInt("levelDificulty");
		
		string theme =PlayerPrefs.GetString("theme");
		string mapstring=null;
		if(difficulty==0 && theme =="office")
			mapstring="M_2";
		if(difficulty==1 && theme =="office")
			mapstring="M_3";
		if(difficulty==2 && theme =="office")
			mapstring="M_4";
		if(difficulty==0 && theme =="bathroom")
			mapstring="M_5";
		if(difficulty==1 && theme =="bathroom")
			mapstring="M_6";
		if(difficulty==2 && theme =="bathroom")
			mapstring="M_7";			
		if(difficulty==0 && theme =="gym")
			mapstring="M_8";
		if(difficulty==1 && theme =="gym")
			mapstring="M_9";
		if(difficulty==2 && theme =="gym")
			mapstring="M_10";
		if(difficulty==0 && theme =="hospital")
			mapstring="M_11";
		if(difficulty==1 && theme =="hospital")
			mapstring="M_12";
		if(difficulty==2 && theme =="hospital")
			mapstring="M_12";
		if(PlayerPrefs.GetInt(mapstring+"_status")==1)
			return false;
		else
			return true;
		
	}
	
	/// <summary>
	/// Acts only on the SoundButton and only once a "sound" key exists. Turning sound off pauses
	/// the listener, destroys the looping ambience sources and cancels the fan schedule.
	/// Non-looping clips are left to remove themselves.
	/// </summary>
	void OnClickListener (GameObject g)
	{ 				
		if (   !timeatackmode && g.transform.name.Equals("SoundButton"))
		{	
			if(PlayerPrefs.HasKey("sound")){
				if(PlayerPrefs.GetInt("sound")==1){
					PlayerPrefs.SetInt("sound",0);
					soundButtonSprite.spriteName="ses_yok";
					AudioListener.pause = true;
					foreach(AudioSource a in GetComponents<AudioSource>()) if(a.loop) Destroy(a);
					CancelInvoke("_invokeBathroomFanSound");
				}
				else{
					PlayerPrefs.SetInt("sound",1);
					soundButtonSprite.spriteName="ses_var";
					AudioListener.pause = false;
					// Turning sound back on calls prepareAudio again, which starts the ambience and
					// fan that turning it off released.
					prepareAudio();
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Button names hiz_1 to hiz_10 give speeds 1 to 10, and any other name gives 0. hiz_3 sets spd
	/// to 3 and the constant force to (3,0,0), a push along world x.
	/// </summary>
	public void secHiz(GameObject ga){
		float hiz=0f;
		if(ga.transform.name=="hiz_1")
			hiz = 1f;
		if(ga.transform.name=="hiz_2")
			hiz = 2f;
		if(ga.transform.name=="hiz_3")
			hiz = 3f;
		if(ga.transform.name=="hiz_4")
			hiz = 4f;
		if(ga.transform.name=="hiz_5")
			hiz = 5f;
		if(ga.transform.name=="hiz_6")
			hiz = 6f;	
		if(ga.transform.name=="hiz_7")
			hiz = 7f;
		if(ga.transform.name=="hiz_8")
			hiz = 8f;
		if(ga.transform.name=="hiz_9")
			hiz = 9f;
		if(ga.transform.name=="hiz_10")
			hiz = 10f;
		
		ballController.spd = hiz;	
		 
		ballController.GetComponent<ConstantForce>().force = new Vector3(hiz,0f,0f);
	}
	public bool isSuccess;
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so select is 0 to 3 and the clip plays on
	/// half of the calls.
	/// </summary>
	public void firliyorSesical(string kim){
		if((PlayerPrefs.GetInt("sound")==1)&&kim=="top10"){
			int select=Random.Range(0,4);
			if(select==2 || select==3)
			audio.PlayOneShot(randSesVer(bebek_firlama_sesi));
			
		}
	}
	
	/// <summary>
	/// isSuccess makes LevelFail ignore the rest of this throw. The base turns into a trigger, and
	/// scoreUpdated makes the score go up only once per throw. If score 3 beats best 2, best
	/// becomes 3, the score panel animates and the value is saved.
	/// </summary>
	public void LevelSuccess(){
			isSuccess = true;
			print ("Success");
			triggerBase.GetComponent<BoxCollider>().isTrigger=true;
			if(!scoreUpdated){
				score++;
				if(score>bestScore){
					bestScore=score;
					scorePanel.animation.Play("skoruyari");
					
					// score != 1 keeps the stamp from showing when the new best is only a streak's
					// first point. StampEffect then blocks further stamps until a failure.
					if(StampEffect && (bestScore!=0) && score != 1){
						StampEffect =false;
						highScorePane.transform.gameObject.SetActiveRecursively(true);
						highScorePane.transform.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(locali.Get("high_score_anim"),0);
						firlayabilir=true;
						Invoke("highscoreanimhide",6f);
						if(PlayerPrefs.GetInt("sound") == 1){
							Invoke("_sound_stamp",0.4f);
							AddAudio(alkis,false,true,0.5f);
						}
						// skorasildi is set on the first stamp; the whistle then plays once, on a
						// stamped best above 5, if sound is on.
						if(!skorasildi && skorasildiefekticalmali){
							skorasildi =true;
						}
						if(skorasildi && skorasildiefekticalmali && score>5 && PlayerPrefs.GetInt("sound") == 1){
							AddAudio(islik,false,true,0.2f);
							skorasildiefekticalmali=false;
						}
					}
					
					setHighScore();
				}
					// The unlock check runs on every counted success, not only on new bests.
					nextLevelStatusCheck();
					scoreAnimLabel.GetComponent<UILabel>().text= score.ToString();
					sescal("success");
				// Ragdolls get no timed reset here; a new throw comes through createRagdoll.
				if(!haveRagdoll)	
					Invoke("resetBall",2.0f);
					
				refreshscorelist();
				scoreUpdated = true;
			}
			
			
			
			
			
		}
		
		void _sound_stamp(){
			audio.PlayOneShot(sound_stamp);
		}
		
		/// <summary>
		/// Picks a uniform random clip; an empty list makes the index 0 out of range and the call
		/// throws.
		/// </summary>
		AudioClip randSesVer(List<AudioClip> ses){
			return ses[Random.Range(0,ses.Count)];
		}
   		float seszamanesigi;
		public float sonseszamani;
		/// <summary>
		/// At most one call per second plays anything, because seszamanesigi moves one second ahead
		/// even when sound is off. The condition reduces to the sound setting being 1, and the clip
		/// list is chosen by event and ball name.
		/// </summary>
		public void sescal(string ne){
				if(Time.time > seszamanesigi){
					if((PlayerPrefs.GetInt("sound") == 1) || (PlayerPrefs.GetInt("sound") == 1)&&(haveRagdoll)&&!ballController.ragdollSoundPlayedPatch){
						
						// top8 and top9 have no fail clips, so they fail silently.
						if(ne=="fail"){
							if((ball.transform.name == "top2") || (ball.transform.name == "top3") || (ball.transform.name == "top5"))
								audio.PlayOneShot(randSesVer(sert_top_disariya));
							if(ball.transform.name == "top1")
								audio.PlayOneShot(randSesVer(kagit_top_disariya));
							if(ball.transform.name == "top4")
								audio.PlayOneShot(randSesVer(ezik_top_disariya));
							if(ball.transform.name == "top7")
								audio.PlayOneShot(randSesVer(ordek_disariya));
							if(ball.transform.name == "top6")
								audio.PlayOneShot(randSesVer(ayi_disari));
							if(ball.transform.name == "top10")
								audio.PlayOneShot( randSesVer(bezbebek_disari));
						}
						if(ne== "success"){	
							// Every theme except office, bathroom and hospital (so gym) uses the
							// plastic list for hard balls; the other three use the metal list.
							if((PlayerPrefs.GetString("theme")!="office")&&(PlayerPrefs.GetString("theme")!="bathroom") &&(PlayerPrefs.GetString("theme")!="hospital")){
								
								if((ball.transform.name == "top2") || (ball.transform.name == "top3") || (ball.transform.name == "top5"))
								audio.PlayOneShot(randSesVer(sert_top_iceriye_plastik));
							if(ball.transform.name == "top1")
								audio.PlayOneShot(randSesVer(kagit_iceriye));
							if(ball.transform.name == "top4")
								audio.PlayOneShot(randSesVer(ezik_top_iceriye));	
							if(ball.transform.name == "top7")
								audio.PlayOneShot(randSesVer(ordek_iceriye));
							if(ball.transform.name == "top6")
								audio.PlayOneShot(randSesVer(ayi_iceri));
							if(ball.transform.name == "top10")
								audio.PlayOneShot(randSesVer(bezbebek_iceri));							
							}else{
						if((ball.transform.name == "top2") || (ball.transform.name == "top3") || (ball.transform.name == "top5"))
								audio.PlayOneShot(randSesVer(sert_top_iceriye_metal));
							if(ball.transform.name == "top1")
								audio.PlayOneShot(randSesVer(kagit_iceriye));
							if(ball.transform.name == "top4")
								audio.PlayOneShot(randSesVer(ezik_top_iceriye));	
							if(ball.transform.name == "top7")
								audio.PlayOneShot(randSesVer(ordek_iceriye));
							if(ball.transform.name == "top6")
								audio.PlayOneShot(randSesVer(ayi_iceri));
							if(ball.transform.name == "top10")
								audio.PlayOneShot(randSesVer(bezbebek_iceri));
							}
						}
						// The ragdolls top10 and top6 play two clips, their own edge sound plus a
						// metal or plastic one by theme. top7 plays its in-sound and also the edge
						// sound.
						if(ne== "pillow"){
							if((ball.transform.name == "top10")||(ball.transform.name == "top6")){
									audio.PlayOneShot(randSesVer (kenar_sesler_ragdollar));
									
									if((PlayerPrefs.GetString("theme")=="office")||(PlayerPrefs.GetString("theme")=="bathroom")  ||(PlayerPrefs.GetString("theme")=="hospital")  )
									audio.PlayOneShot(randSesVer ( kenar_sesler_metal));
									else	
									audio.PlayOneShot(randSesVer (kenar_sesler_plastik));

							}else{
							if(ball.transform.name == "top7")
								audio.PlayOneShot(randSesVer(ordek_iceriye));
							if((PlayerPrefs.GetString("theme")=="office")||(PlayerPrefs.GetString("theme")=="bathroom")||(PlayerPrefs.GetString("theme")=="hospital"))
									{
											if(ball.transform.name=="top1")	{
												audio.PlayOneShot(randSesVer (kenar_sesler_kagit_metal));
											}else
												audio.PlayOneShot(randSesVer (kenar_sesler_metal));	
									}
								else	
									audio.PlayOneShot(randSesVer( kenar_sesler_plastik));
							}
						}
						
					}
					seszamanesigi = Time.time + 1;
				}
		}
	
	/// <summary>
	/// Ignored once the same throw has succeeded. scoreUpdated makes the streak reset and the reset
	/// schedule happen once, and ses false fails without sound. StampEffect is set again so the
	/// next new best can stamp.
	/// </summary>
	public void LevelFail(bool ses){
		if(!isSuccess){
			print ("level fail");
			if(!scoreUpdated){
				scoreUpdated= true;
				if(score>bestScore)
					bestScore = score;
				score = 0;
				if(ses){
					sescal("fail");
				}
				refreshscorelist();
				Invoke("resetBall",2.0f);
			}
			highscoreanimpermit =true;
			StampEffect=true;
		}
	}
	
	/// <summary>
	/// Clears scoreUpdated so the next throw counts. Only non-ragdoll balls are sent the
	/// controller's resetBall.
	/// </summary>
	void resetBall(){
		if(!haveRagdoll)
	ballController.SendMessage("resetBall");
		scoreUpdated= false;
	}
	
	AsyncOperation async;
	/// <summary>
	/// Shows the loading screen, sets a PlayerPrefs flag and loads the menu one second later;
	/// Update does the same on Escape.
	/// </summary>
	void ToMainMenu (GameObject buObject){
		Loading.goster();
		PlayerPrefs.SetInt("showChartboost",1);
		Invoke("_toMainMenu",1.0f);
	}
	void _toMainMenu(){
		StartCoroutine("toMainMenu");
	}
	/// <summary>
	/// Loads MainMenu asynchronously, and the coroutine resumes once loading completes.
	/// </summary>
	IEnumerator toMainMenu(){
 		async = Application.LoadLevelAsync("MainMenu");
		yield return async;
		Debug.Log("Loading complete"); 
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Loading.goster();
			PlayerPrefs.SetInt("showChartboost",1);
			Invoke("_toMainMenu",1.0f);
		}

	}
	
	/// <summary>
	/// Theme name from PlayerPrefs; it selects the "theme_" object, target coordinates and scale
	/// entries.
	/// </summary>
	public string themeString;
	/// <summary>
	/// Set by PrepareLevel when a positive special value is passed, along with specialWindValue.
	/// </summary>
	public bool specialWind;
	public float specialWindValue;
	bool highscoremode;
	bool skorasildi;
	public UISprite soundButtonSprite;
	bool ddebug =false;
	public GameObject bucket;
	public AudioClip ses = new AudioClip();
	
}
