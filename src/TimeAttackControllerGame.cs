/*
 * Runs one play scene. Start reads the stored theme, difficulty, ball and sound settings from
 * PlayerPrefs, activates a theme subtree, spawns the chosen ball prefab and wires it to the
 * ControllerGame component on the same object. LevelSuccess and LevelFail update the score, keep a
 * best score per theme and difficulty in PlayerPrefs, play sounds and schedule resetBall two
 * seconds later. Reaching a stored target score unlocks the next level through an M_n_status key.
 * An AdMob banner and looping ambient audio run alongside the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class TimeAttackControllerGame : MonoBehaviour
{
	private enum eDifficulty
	{
		easy,
		medium,
		hard
	}

	public int score;

	public int bestScore;

	public BallController ballController;

	private GameObject ball;

	public UILabel scoreLabel;

	public UILabel bestScoreLabel;

	public GameObject scorePanel;

	public AudioClip ses1;

	public AudioClip ses2;

	public GameObject ballStartP;

	public GameObject levelUp;

	public GameObject scoreAnimLabel;

	public List<AudioClip> kenar_sesler_metal;

	public List<AudioClip> kenar_sesler_kagit_metal = new List<AudioClip>();

	public List<AudioClip> kenar_sesler_plastik;

	public List<AudioClip> sert_top_disariya;

	public List<AudioClip> ezik_top_disariya = new List<AudioClip>();

	public List<AudioClip> kagit_top_disariya;

	public List<AudioClip> sert_top_iceriye_metal;

	public List<AudioClip> sert_top_iceriye_plastik = new List<AudioClip>();

	public List<AudioClip> ezik_top_iceriye;

	public List<AudioClip> kagit_iceriye;

	public AudioClip alkis;

	public AudioClip uuuh;

	public AudioClip islik;

	public AudioClip levelunlockedsound;

	public bool customGameScene;

	public GameObject highScorePane;

	public bool tutorialmode;

	private int IndexTheme;

	private eDifficulty levelDificulty;

	private eDifficulty prevlevelDificulty;

	private int difficultyIndex;

	public GameObject ruzgar_sol;

	public GameObject ruzgar_sag;

	public GameObject sag;

	public GameObject sol;

	public GameObject atis_yon_aci;

	public UILabel ruzgar_hiz;

	private List<string> themes = new List<string>
	{
		"office",
		"bathroom",
		"gym",
		"hospital"
	};

	public List<Material> backgroundImages = new List<Material>();

	private int bgIndex = 2;

	public GameObject themeContainer;

	public GameObject wall;

	public GameObject ballTarget;

	public GameObject ballStartPoint;

	public AudioClip sound_stamp;

	public AudioClip sound_office;

	public AudioClip sound_bathroom_1;

	public AudioClip sound_bathroom_2;

	public AudioClip sound_gym;

	public AudioClip sound_hospital_1;

	private GameObject activeCam;

	private Vector3 onceCamPos;

	public int ld;

	public GameObject header;

	public GameObject footersound;

	/// <summary>
	/// Set by LevelFail and cleared by any new best in LevelSuccess, so the high-score stamp needs
	/// a fail first.
	/// </summary>
	public bool highscoreanimpermit;

	public bool reklamgelmisti;

	/// <summary>
	/// Set once the stamp has played, or when a best score is first raised from zero; LevelFail
	/// clears it.
	/// </summary>
	private bool hiscoreanimplayed;

	public GameObject tutorialContainer;

	public List<Transform> Balls = new List<Transform>();

	private int IndexBall = 1;

	public bool specialWind;

	public float specialWindValue;

	public GameObject bucket;

	private bool startPass = true;

	public bool firlayabilir = true;

	public bool bucketPillowStatus = true;

	/// <summary>
	/// True from a scored or failed throw until resetBall runs, so each throw counts once.
	/// </summary>
	private bool scoreUpdated;

	/// <summary>
	/// Seconds before the first bathroom fan sound; divided by 100, the same values give its
	/// volume.
	/// </summary>
	private List<float> invokeDelays = new List<float>
	{
		15f,
		18f,
		13f,
		17f
	};

	public string themeString = "office";

	public float hPosY = 0.02f;

	private bool highscoremode;

	/// <summary>
	/// Becomes true at the first new best. The whistle needs it already set, so the first new best
	/// never whistles.
	/// </summary>
	private bool skorasildi;

	private bool skorasildiefekticalmali = true;

	private AsyncOperation async;

	public UISprite soundButtonSprite;

	public AudioClip ses = new AudioClip();

	/// <summary>
	/// While the next level is locked, maps the stored difficulty and theme to a level index, from
	/// 2 for office easy up to 12 for hospital medium. It reads that level's target from
	/// Settings.basicActionsList and unlocks it when the score equals the target. Combinations
	/// without a case keep index 0. Example: bathroom medium gives 6, and reaching its target
	/// writes M_6_status = 1.
	/// </summary>
	private void nextLevelStatusCheck()
	{
		if (isLocked())
		{
			int difficulty = PlayerPrefs.GetInt("levelDificulty");
			string theme = PlayerPrefs.GetString("theme");
			int levelIndex = 0;
			int requiredScore = 0;
			if (difficulty == 0 && theme.Equals("office"))
			{
				levelIndex = 2;
			}
			if (difficulty == 1 && theme.Equals("office"))
			{
				levelIndex = 3;
			}
			if (difficulty == 2 && theme.Equals("office"))
			{
				levelIndex = 4;
			}
			if (difficulty == 0 && theme.Equals("bathroom"))
			{
				levelIndex = 5;
			}
			if (difficulty == 1 && theme.Equals("bathroom"))
			{
				levelIndex = 6;
			}
			if (difficulty == 2 && theme.Equals("bathroom"))
			{
				levelIndex = 7;
			}
			if (difficulty == 0 && theme.Equals("gym"))
			{
				levelIndex = 8;
			}
			if (difficulty == 1 && theme.Equals("gym"))
			{
				levelIndex = 9;
			}
			if (difficulty == 2 && theme.Equals("gym"))
			{
				levelIndex = 10;
			}
			if (difficulty == 0 && theme.Equals("hospital"))
			{
				levelIndex = 11;
			}
			if (difficulty == 1 && theme.Equals("hospital"))
			{
				levelIndex = 12;
			}
			requiredScore = Settings.basicActionsList[levelIndex];
			// Score only rises by one per success, so equality fires on the throw that reaches the
			// target.
			if (requiredScore == score)
			{
				levelUp.transform.animation.Play("LevelUnlocked_in");
				if (PlayerPrefs.GetInt("sound") == 1)
				{
					transform.audio.PlayOneShot(levelunlockedsound);
				}
				PlayerPrefs.SetInt("M_" + levelIndex + "_status", 1);
			}
		}
	}

	private void OnEnable()
	{
		AdMob.receivedAdEvent += receivedAdEvent;
	}

	private void OnDisable()
	{
		AdMob.receivedAdEvent -= receivedAdEvent;
		AdMob.destroyBanner();
	}

	private void receivedAdEvent()
	{
		if (!reklamgelmisti)
		{
			print("reklam geldi");
			// Moves the footer up 50 local units once; admobShow puts the banner at the bottom
			// centre.
			footersound.transform.localPosition = new Vector3(footersound.transform.localPosition.x, footersound.transform.localPosition.y + 50f, footersound.transform.localPosition.z);
			reklamgelmisti = true;
		}
	}

	/// <summary>
	/// Each call adds a new AudioSource to this object and plays it; one that does not loop is
	/// removed once its clip has played.
	/// </summary>
	private void AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
	{
		transform.gameObject.AddComponent<AudioSource>();
		AudioSource[] components = GetComponents<AudioSource>();
		// The new source is taken as the last entry GetComponents returns; the result of
		// AddComponent is not used.
		AudioSource audioSource = components[components.Length - 1];
		audioSource.clip = clip;
		audioSource.loop = loop;
		audioSource.playOnAwake = playAwake;
		audioSource.volume = vol;
		audioSource.Play();
		if (!loop)
		{
			// Only one-shot sources are removed after their clip length. Looping ones stay until
			// OnClickListener destroys them.
			Destroy(audioSource, clip.length);
		}
	}

	/// <summary>
	/// Plays the fan clip at a random volume from 0.13 to 0.18 (for example 15 / 100 = 0.15) and
	/// reschedules itself every 22 seconds. The chain stops when sound is off or the invoke is
	/// cancelled.
	/// </summary>
	private void _invokeBathroomFanSound()
	{
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			AddAudio(sound_bathroom_1, false, true, invokeDelays[Random.Range(0, invokeDelays.Count)] / 100f);
			Invoke("_invokeBathroomFanSound", 22f);
		}
	}

	private void prepareAudio()
	{
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			// Each theme gets one looping ambient clip. Bathroom also starts the fan chain after
			// 13, 15, 17 or 18 seconds.
			switch (PlayerPrefs.GetString("theme"))
			{
			case "office":
				AddAudio(sound_office, true, true, 0.4f);
				break;
			case "bathroom":
				AddAudio(sound_bathroom_2, true, true, 0.2f);
				Invoke("_invokeBathroomFanSound", invokeDelays[Random.Range(0, invokeDelays.Count)]);
				break;
			case "gym":
				AddAudio(sound_gym, true, true, 0.4f);
				break;
			case "hospital":
				AddAudio(sound_hospital_1, true, true, 0.4f);
				break;
			}
		}
	}

	public void admobShow()
	{
		AdMob.createBanner(AdMobBanner.SmartBannerPortrait, AdMobLocation.BottomCenter);
	}

	private void _playTutorial()
	{
		tutorialContainer.transform.position = new Vector3(0f, 0f, 0f);
		tutorialContainer.GetComponent<TutorialController>().phase_1.transform.animation.Play("tutorial_a_1");
	}

	private void playTutorial()
	{
		tutorialContainer.transform.gameObject.SetActiveRecursively(true);
		Invoke("_playTutorial", 2.4f);
	}

	/// <summary>
	/// A missing tutorialmode key is stored as 0, so a first run plays the tutorial; nothing in
	/// this class stores another value.
	/// </summary>
	private void Tutorialmode()
	{
		if (!PlayerPrefs.HasKey("tutorialmode"))
		{
			PlayerPrefs.SetInt("tutorialmode", 0);
		}
		if (PlayerPrefs.GetInt("tutorialmode") == 0)
		{
			tutorialmode = true;
			if (tutorialmode)
			{
				playTutorial();
			}
		}
	}

	/// <summary>
	/// AdMob is initialised before Tutorialmode runs, and the banner is only created outside
	/// tutorial mode.
	/// </summary>
	private void Start()
	{
		AdMob.init(Settings.admob_android_publisgherId, Settings.admob_ios_publisgherId);
		Tutorialmode();
		if (!tutorialmode)
		{
			admobShow();
		}
		ld = PlayerPrefs.GetInt("levelDificulty");
		getHighScore();
		refreshscorelist();
		GameObject.Find("ScoreLabel").transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		GameObject.Find("BestScoreLabel").transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		scoreLabel.transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		bestScoreLabel.transform.GetComponent<UILabel>().color = Settings.arrowColors[PlayerPrefs.GetString("theme")];
		// Without a stored sound key the sprite keeps its scene default, and OnClickListener
		// ignores the sound button.
		if (PlayerPrefs.HasKey("sound"))
		{
			if (PlayerPrefs.GetInt("sound") == 1)
			{
				soundButtonSprite.spriteName = "ses_var";
			}
			else
			{
				soundButtonSprite.spriteName = "ses_yok";
			}
		}
		prepareAudio();
		// The level subtree is fixed to office and medium here, while scores, sounds and colours
		// follow the stored theme and difficulty.
		levelDificulty = eDifficulty.medium;
		themeString = "office";
		// Tutorial mode passes 1.15 as special wind; 0 leaves specialWind unset.
		if (tutorialmode)
		{
			PrepareLevel(true, 1.15f);
		}
		else
		{
			PrepareLevel(true, 0f);
		}
		// The ball prefab is loaded from Resources by the stored ball name and scaled by
		// Settings.ballStartupScale for that name. Its object name is then set to the same string,
		// dropping the clone suffix, so the top1 to top5 checks in sescal can match.
		ball = (GameObject)Instantiate(Resources.Load(PlayerPrefs.GetString("ball")), ballStartP.transform.position, Quaternion.identity);
		float scale = Settings.ballStartupScale[PlayerPrefs.GetString("ball")];
		ball.transform.localScale = new Vector3(scale, scale, scale);
		float ratio = Settings.oranlar[themeString][(int)levelDificulty];
		ballTarget = themeContainer.transform.Find(levelDificulty + "/bucket/ballTarget").transform.gameObject;
		ballStartPoint = themeContainer.transform.Find(levelDificulty + "/ballStartPoint").transform.gameObject;
		ballStartP = themeContainer.transform.Find(levelDificulty + "/ballStartPoint").transform.gameObject;
		ball.transform.name = PlayerPrefs.GetString("ball");
		ball.transform.position = ballStartPoint.transform.position;
		ballController = ball.transform.GetComponent<BallController>();
		ballController.ballTarget = ballTarget;
		ballController.gameController = transform.GetComponent<ControllerGame>();
		// The ball reports to the disabled ControllerGame beside this one; it gets what its own Start would set.
		ControllerGame game = ballController.gameController;
		game.ball = ball;
		game.ballTarget = ballTarget;
		game.ballStartPoint = ballStartPoint;
		game.ballStartP = ballStartP;
		game.haveRagdoll = ballController.haveRagdoll;
		game.tutorialmode = tutorialmode;
		game.triggerBase = bucket.transform.Find("Base").gameObject;
		game.bestScore = bestScore;
		game.ld = ld;
		game.locali = Localization.instance;
	}

	/// <summary>
	/// Finds theme_&lt;theme&gt;, activates its child named after the difficulty enum and resolves
	/// paths under it. For example, medium gives medium/cam/wall and medium/bucket/ballTarget, and
	/// the camera is the Main Camera beside the wall. Outside Start the ball is moved back to the
	/// start point and reset.
	/// </summary>
	private void PrepareLevel(bool inStart, float special)
	{
		startPass = false;
		print("theme_" + themeString);
		themeContainer = GameObject.Find("theme_" + themeString).transform.gameObject;
		themeContainer.transform.Find(levelDificulty.ToString()).transform.gameObject.SetActiveRecursively(true);
		wall = themeContainer.transform.Find(levelDificulty + "/cam/wall").transform.gameObject;
		bucket = themeContainer.transform.Find(levelDificulty + "/bucket").transform.gameObject;
		activeCam = wall.transform.parent.transform.Find("Main Camera").transform.gameObject;
		ballTarget = themeContainer.transform.Find(levelDificulty + "/bucket/ballTarget").transform.gameObject;
		ballStartPoint = themeContainer.transform.Find(levelDificulty + "/ballStartPoint").transform.gameObject;
		ballStartP = themeContainer.transform.Find(levelDificulty + "/ballStartPoint").transform.gameObject;
		if (special > 0f)
		{
			specialWind = true;
			specialWindValue = special;
		}
		if (!inStart)
		{
			ball.transform.position = ballStartPoint.transform.position;
			ball.transform.GetComponent<BallController>().resetBall();
		}
	}

	private void refreshscorelist()
	{
		scoreLabel.text = score.ToString();
		bestScoreLabel.text = bestScore.ToString();
	}

	private void highscoreanimhide()
	{
		highScorePane.transform.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// The key is hi_level_&lt;theme&gt;_&lt;difficulty&gt;, for example hi_level_office_1; a
	/// missing key reads as 0.
	/// </summary>
	private void getHighScore()
	{
		bestScore = PlayerPrefs.GetInt("hi_level_" + PlayerPrefs.GetString("theme") + "_" + PlayerPrefs.GetInt("levelDificulty"));
	}

	private void setHighScore()
	{
		PlayerPrefs.SetInt("hi_level_" + PlayerPrefs.GetString("theme") + "_" + PlayerPrefs.GetInt("levelDificulty"), bestScore);
	}

	private void bestScoreAnimTrigger()
	{
	}

	/// <summary>
	/// Maps the stored difficulty and theme to an M_n key and reports locked unless M_n_status is
	/// 1. Hospital hard shares M_12 with hospital medium.
	/// </summary>
	private bool isLocked()
	{
		int difficulty = PlayerPrefs.GetInt("levelDificulty");
		string theme = PlayerPrefs.GetString("theme");
		string key = null;
		if (difficulty == 0 && theme.Equals("office"))
		{
			key = "M_2";
		}
		if (difficulty == 1 && theme.Equals("office"))
		{
			key = "M_3";
		}
		if (difficulty == 2 && theme.Equals("office"))
		{
			key = "M_4";
		}
		if (difficulty == 0 && theme.Equals("bathroom"))
		{
			key = "M_5";
		}
		if (difficulty == 1 && theme.Equals("bathroom"))
		{
			key = "M_6";
		}
		if (difficulty == 2 && theme.Equals("bathroom"))
		{
			key = "M_7";
		}
		if (difficulty == 0 && theme.Equals("gym"))
		{
			key = "M_8";
		}
		if (difficulty == 1 && theme.Equals("gym"))
		{
			key = "M_9";
		}
		if (difficulty == 2 && theme.Equals("gym"))
		{
			key = "M_10";
		}
		if (difficulty == 0 && theme.Equals("hospital"))
		{
			key = "M_11";
		}
		if (difficulty == 1 && theme.Equals("hospital"))
		{
			key = "M_12";
		}
		if (difficulty == 2 && theme.Equals("hospital"))
		{
			key = "M_12";
		}
		if (PlayerPrefs.GetInt(key + "_status") == 1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Turns a button named hiz_1 to hiz_10 into a speed of 1 to 10 and applies it as spd and as
	/// the x force of the ball's ConstantForce; for example, hiz_3 gives force (3, 0, 0). Any other
	/// name gives 0.
	/// </summary>
	public void secHiz(GameObject ga)
	{
		float speed = 0f;
		if (ga.transform.name.Equals("hiz_1"))
		{
			speed = 1f;
		}
		if (ga.transform.name.Equals("hiz_2"))
		{
			speed = 2f;
		}
		if (ga.transform.name.Equals("hiz_3"))
		{
			speed = 3f;
		}
		if (ga.transform.name.Equals("hiz_4"))
		{
			speed = 4f;
		}
		if (ga.transform.name.Equals("hiz_5"))
		{
			speed = 5f;
		}
		if (ga.transform.name.Equals("hiz_6"))
		{
			speed = 6f;
		}
		if (ga.transform.name.Equals("hiz_7"))
		{
			speed = 7f;
		}
		if (ga.transform.name.Equals("hiz_8"))
		{
			speed = 8f;
		}
		if (ga.transform.name.Equals("hiz_9"))
		{
			speed = 9f;
		}
		if (ga.transform.name.Equals("hiz_10"))
		{
			speed = 10f;
		}
		ballController.spd = speed;
		ballController.GetComponent<ConstantForce>().force = new Vector3(speed, 0f, 0f);
	}

	/// <summary>
	/// Counts a throw at most once per reset. It increments the score, and on a new best it saves
	/// bestScore, animates the score panel and, when allowed, plays the stamp with applause. It
	/// then checks the unlock, shows the score and schedules resetBall after 2 seconds, which
	/// clears scoreUpdated.
	/// </summary>
	public void LevelSuccess()
	{
		if (!scoreUpdated)
		{
			score++;
			if (score > bestScore)
			{
				// A best raised from zero marks the stamp as played, so the first record shows no
				// stamp.
				if (bestScore == 0)
				{
					hiscoreanimplayed = true;
				}
				// Example: the best is 4 and score climbs after a fail. At 5 skorasildi is set,
				// and at 6 the whistle plays once, if sound is on.
				if (skorasildi && skorasildiefekticalmali && score > 5 && PlayerPrefs.GetInt("sound") == 1)
				{
					AddAudio(islik, false, true, 0.2f);
					skorasildiefekticalmali = false;
				}
				if (!skorasildi && skorasildiefekticalmali)
				{
					skorasildi = true;
				}
				bestScore = score;
				scorePanel.animation.Play("skoruyari");
				Invoke("bestScoreAnimTrigger", 0.8f);
				// The stamp needs a prior fail to set highscoreanimpermit and skips a score of 1.
				// Clearing the permit means a run shows the stamp at most once.
				if (highscoreanimpermit && bestScore != 0 && score != 1)
				{
					firlayabilir = false;
					hPosY = highScorePane.transform.localPosition.y;
					highScorePane.transform.localPosition = new Vector3(highScorePane.transform.localPosition.x, hPosY, highScorePane.transform.localPosition.z);
					if (!hiscoreanimplayed)
					{
						hiscoreanimplayed = true;
						highScorePane.transform.gameObject.SetActiveRecursively(true);
						highScorePane.transform.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("highscore", 0);
						if (PlayerPrefs.GetInt("sound") == 1)
						{
							Invoke("_sound_stamp", 0.4f);
							AddAudio(alkis, false, true, 0.5f);
						}
					}
					highscoreanimpermit = false;
					firlayabilir = true;
					Invoke("highscoreanimhide", 6f);
				}
				setHighScore();
				highscoreanimpermit = false;
			}
			nextLevelStatusCheck();
			scoreAnimLabel.GetComponent<UILabel>().text = score.ToString();
			sescal("success");
			Invoke("resetBall", 2f);
			refreshscorelist();
			scoreUpdated = true;
		}
	}

	private void _sound_stamp()
	{
		transform.audio.PlayOneShot(sound_stamp);
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so every index is valid; an empty list
	/// makes the lookup throw.
	/// </summary>
	private AudioClip randSesVer(List<AudioClip> ses)
	{
		return ses[Random.Range(0, ses.Count)];
	}

	/// <summary>
	/// Plays a random clip for fail, success or pillow, chosen by ball name: top2, top3 and top5
	/// use the sert lists, top1 the kagit lists and top4 the ezik lists. Office, bathroom and
	/// hospital take the metal lists for success and pillow, other themes the plastic ones. Nothing
	/// plays when sound is off.
	/// </summary>
	public void sescal(string ne)
	{
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			if (ne.Equals("fail"))
			{
				if (ball.transform.name.Equals("top2") || ball.transform.name.Equals("top3") || ball.transform.name.Equals("top5"))
				{
					transform.audio.PlayOneShot(randSesVer(sert_top_disariya));
				}
				if (ball.transform.name.Equals("top1"))
				{
					transform.audio.PlayOneShot(randSesVer(kagit_top_disariya));
				}
				if (ball.transform.name.Equals("top4"))
				{
					transform.audio.PlayOneShot(randSesVer(ezik_top_disariya));
				}
			}
			if (ne.Equals("success"))
			{
				if (PlayerPrefs.GetString("theme").Equals("office") || PlayerPrefs.GetString("theme").Equals("bathroom") || PlayerPrefs.GetString("theme").Equals("hospital"))
				{
					if (ball.transform.name.Equals("top2") || ball.transform.name.Equals("top3") || ball.transform.name.Equals("top5"))
					{
						transform.audio.PlayOneShot(randSesVer(sert_top_iceriye_metal));
					}
					if (ball.transform.name.Equals("top1"))
					{
						transform.audio.PlayOneShot(randSesVer(kagit_iceriye));
					}
					if (ball.transform.name.Equals("top4"))
					{
						transform.audio.PlayOneShot(randSesVer(ezik_top_iceriye));
					}
				}
				else
				{
					if (ball.transform.name.Equals("top2") || ball.transform.name.Equals("top3") || ball.transform.name.Equals("top5"))
					{
						transform.audio.PlayOneShot(randSesVer(sert_top_iceriye_plastik));
					}
					if (ball.transform.name.Equals("top1"))
					{
						transform.audio.PlayOneShot(randSesVer(kagit_iceriye));
					}
					if (ball.transform.name.Equals("top4"))
					{
						transform.audio.PlayOneShot(randSesVer(ezik_top_iceriye));
					}
				}
			}
			if (ne.Equals("pillow"))
			{
				if (PlayerPrefs.GetString("theme").Equals("office") || PlayerPrefs.GetString("theme").Equals("bathroom") || PlayerPrefs.GetString("theme").Equals("hospital"))
				{
					if (ball.transform.name.Equals("top1"))
					{
						transform.audio.PlayOneShot(randSesVer(kenar_sesler_kagit_metal));
					}
					else
					{
						transform.audio.PlayOneShot(randSesVer(kenar_sesler_metal));
					}
				}
				else
				{
					transform.audio.PlayOneShot(randSesVer(kenar_sesler_plastik));
				}
			}
		}
	}

	/// <summary>
	/// Resets the score once per throw and keeps bestScore as the larger value without saving it,
	/// since LevelSuccess already saved any rise. The high-score flags reset on every call, even a
	/// repeated one, so the next new best may show the stamp.
	/// </summary>
	public void LevelFail(bool ses)
	{
		if (!scoreUpdated)
		{
			scoreUpdated = true;
			if (score > bestScore)
			{
				bestScore = score;
			}
			score = 0;
			if (ses)
			{
				sescal("fail");
			}
			refreshscorelist();
			Invoke("resetBall", 2f);
		}
		highscoreanimpermit = true;
		hiscoreanimplayed = false;
	}

	/// <summary>
	/// Runs two seconds after a result; clearing scoreUpdated here lets the next throw count.
	/// </summary>
	private void resetBall()
	{
		ballController.resetBall();
		scoreUpdated = false;
	}

	/// <summary>
	/// Shows the loading screen, stores showChartboost = 1 and starts the MainMenu load one second
	/// later, the same steps Escape takes in Update.
	/// </summary>
	private void ToMainMenu(GameObject buObject)
	{
		Loading.goster();
		PlayerPrefs.SetInt("showChartboost", 1);
		Invoke("_toMainMenu", 1f);
	}

	private void _toMainMenu()
	{
		StartCoroutine("toMainMenu");
	}

	private IEnumerator toMainMenu()
	{
		async = Application.LoadLevelAsync("MainMenu");
		yield return async;
		Debug.Log("Loading complete");
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Loading.goster();
			PlayerPrefs.SetInt("showChartboost", 1);
			Invoke("_toMainMenu", 1f);
		}
	}

	/// <summary>
	/// Only the SoundButton toggles, and only once a sound key exists. Turning sound off pauses the
	/// listener, destroys the looping ambient sources and cancels the fan chain, while one-shot
	/// sources end on their own timers. Turning it on unpauses the listener and rebuilds the
	/// ambient sources through prepareAudio.
	/// </summary>
	private void OnClickListener(GameObject g)
	{
		if (g.transform.name.Equals("SoundButton") && PlayerPrefs.HasKey("sound"))
		{
			if (PlayerPrefs.GetInt("sound") == 1)
			{
				PlayerPrefs.SetInt("sound", 0);
				soundButtonSprite.spriteName = "ses_yok";
				AudioListener.pause = true;
				foreach (AudioSource a in GetComponents<AudioSource>())
				{
					if (a.loop)
					{
						Destroy(a);
					}
				}
				CancelInvoke("_invokeBathroomFanSound");
			}
			else
			{
				PlayerPrefs.SetInt("sound", 1);
				soundButtonSprite.spriteName = "ses_var";
				AudioListener.pause = false;
				prepareAudio();
			}
		}
	}
}
