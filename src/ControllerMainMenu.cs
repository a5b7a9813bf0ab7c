using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class ControllerMainMenu : MonoBehaviour
{
	public UILabel themeLabel;

	public GameObject themeSelectorGrid;

	public GameObject ballSelectorGrid;

	public UILabel lockedMessageText;

	public UILabel lockedMessageLevelDificulty;

	public UITexture lockedMessageTexture;

	public AudioClip ballselected;

	public UITexture uText;

	private UISprite soundButtonSprite;

	private bool curtainVisible;

	private string lastSelectedTheme;

	public List<GameObject> themeButtons = new List<GameObject>();

	public bool playButtonIsDisabled;

	public bool ss = false;

	public string stss;

	private bool _s;

	private string _sts;

	public UILabel debug;

	public GameObject lockedMessageContainer;

	public bool perdegizli = true;

	public List<Texture> levelTextures = new List<Texture>();

	public bool checkThemeState;

	public OtherGamesAdController otherAppsButton;

	public GameObject rateMenu;

	public GameObject advertisePopup;

	public GameObject label_yeni_top_7;

	public GameObject label_yeni_top_6;

	public GameObject label_yeni_top_10;

	private Localization locali;

	private bool disableAnimationRunnable = true;

	private bool sesbuttonaktif = true;

	private string _vendorID = string.Empty;

	public bool vendorIdReceived;

	private void reklamciksin()
	{
		Interstitials.showAd();
	}

	public void ballselectedsound()
	{
		// A missing "sound" key reads as 0, so nothing plays until firstRun or the toggle has
		// stored 1.
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			transform.audio.PlayOneShot(ballselected);
		}
	}

	public void getThemeButton(GameObject g)
	{
		if (g.transform.name.StartsWith("M"))
		{
			string[] array = g.transform.name.Split('_');
		}
	}

	/// <summary>
	/// Flips the stored sound setting and pauses or resumes every AudioListener; a missing key is
	/// only set to 1, with no sprite or pause change.
	/// </summary>
	public void sesButton()
	{
		if (sesbuttonaktif)
		{
			// Ignores further taps until _sba runs 0.5 seconds later, so a double tap cannot flip
			// the setting back.
			sesbuttonaktif = false;
			if (PlayerPrefs.HasKey("sound"))
			{
				if (PlayerPrefs.GetInt("sound") == 1)
				{
					PlayerPrefs.SetInt("sound", 0);
					soundButtonSprite.spriteName = "ses_yok";
					AudioListener.pause = true;
				}
				else
				{
					PlayerPrefs.SetInt("sound", 1);
					soundButtonSprite.spriteName = "ses_var";
					AudioListener.pause = false;
					if (!transform.audio.isPlaying)
					{
						transform.audio.Play();
					}
				}
			}
			else
			{
				PlayerPrefs.SetInt("sound", 1);
			}
			Invoke("_sba", 0.5f);
		}
	}

	private void _sba()
	{
		sesbuttonaktif = true;
	}

	private void OnClickListener(GameObject g)
	{
		if (g.transform.name.Equals("SoundButton"))
		{
		}
		if (g.transform.name == "playButton")
		{
			// The one second delay lets the press feedback show before the loading screen and
			// scene load begin.
			Invoke("_OpenLevel", 1f);
		}
	}

	/// <summary>
	/// Creates four custom theme buttons, Custom0 to Custom3: the break comes after num reaches 3,
	/// before the increment.
	/// </summary>
	private void prepareCustomScenes()
	{
		int num = 0;
		GameObject gameObject;
		while (true)
		{
			gameObject = (UnityEngine.Object.Instantiate(Resources.Load("themeButton")) as GameObject);
			gameObject.transform.parent = themeSelectorGrid.transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			// Scale starts at zero, so the button stays invisible until something scales it up.
			gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
			gameObject.transform.name = "Custom" + num;
			gameObject.transform.Find("lock").transform.gameObject.active = false;
			if (num > 2)
			{
				break;
			}
			num++;
		}
	}

	/// <summary>
	/// Copies the picked image file to toss.png in persistent storage and stores that path under
	/// "fname" for the Capture scene.
	/// </summary>
	private void fotoGeldi(string name, Texture2D tex)
	{
		string text = string.Empty;
		text = Application.persistentDataPath + "/toss.png";
		print("bu dosya:" + name + " buraya yazildi " + text);
		// ReadAllBytes throws if the path is missing or unreadable, and then no level opens.
		byte[] bytes = System.IO.File.ReadAllBytes(name);
		System.IO.File.WriteAllBytes(text, bytes);
		PlayerPrefs.SetString("fname", text);
		Loading.goster();
		Invoke("_OpenCustomLevel", 3f);
	}

	private void BtnRateCancel()
	{
		rateMenu.SetActiveRecursively(false);
	}

	private void BtnRate()
	{
		PlayerPrefs.SetInt("AlreadyRated", 1);
		rateMenu.SetActiveRecursively(false);
		Application.OpenURL("market://details?id=net.solnozo.realtoss");
	}

	private void _invoke_refresh_otherad()
	{
		otherAppsButton.refresh();
	}

	/// <summary>
	/// Runs once per install: the first run sets the "_goster" flags that ballNewLabel checks in
	/// Awake.
	/// </summary>
	private void yenitoplarinyenilabelleri()
	{
		if (!PlayerPrefs.HasKey("top6_new_goster"))
		{
			PlayerPrefs.SetInt("top6_new_goster", 1);
			label_yeni_top_6.SetActiveRecursively(true);
			PlayerPrefs.SetInt("top7_new_goster", 1);
			label_yeni_top_7.SetActiveRecursively(true);
			PlayerPrefs.SetInt("top10_new_goster", 1);
			label_yeni_top_10.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Order matters: firstRun must write the default prefs before PlayCount, sound and
	/// themeButtonIndex are read below.
	/// </summary>
	private void Start()
	{
		PlayerPrefs.SetString("Language", Application.systemLanguage.ToString());
		yenitoplarinyenilabelleri();
		if (Localization.instance != null)
		{
			locali = Localization.instance;
		}
		// Settings.adsLoaded is static, so the ad object is created only once even when the menu
		// scene loads again.
		if (!Settings.adsLoaded)
		{
			GameObject gameObject = new GameObject();
			gameObject.transform.name = "adNetworks";
			gameObject.AddComponent("Interstitials");
			Settings.adsLoaded = true;
		}
		if (Setting.iconAdshowed)
		{
			Invoke("_invoke_refresh_otherad", 0.5f);
		}
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("net.solnozo.tools.Main");
		androidJavaClass.CallStatic("register");
		androidJavaClass.CallStatic("publishInstall", "YOUR_FACEBOOK_APP_ID");
		// Smaller screens get higher quality indices: 320 px or less uses 2, 321 to 480 uses 1,
		// taller uses 0.
		if (Screen.height <= 320)
		{
			QualitySettings.SetQualityLevel(2);
			print(" QL:::2 - " + Screen.height);
		}
		else if (Screen.height <= 480)
		{
			QualitySettings.SetQualityLevel(1);
			print(" QL:::1 - " + Screen.height);
		}
		else
		{
			QualitySettings.SetQualityLevel(0);
			print(" QL:::0 - " + Screen.height);
		}
		HOTween.Init(true, true, true);
		firstRun();
		int playCount = PlayerPrefs.GetInt("PlayCount", 0);
		int alreadyRated = PlayerPrefs.GetInt("AlreadyRated", 0);
		// The counter is raised before the check, so the first launch counts as 1.
		playCount++;
		PlayerPrefs.SetInt("PlayCount", playCount);
		if (alreadyRated == 0)
		{
			// Until the player rates, the rating prompt replaces the ad popup only on launches 7,
			// 17, 23, 33 and 50.
			if (playCount == 7 || playCount == 17 || playCount == 23 || playCount == 33 || playCount == 50)
			{
				rateMenu.SetActiveRecursively(true);
			}
			else
			{
				advertisePopup.SetActiveRecursively(true);
			}
		}
		else
		{
			advertisePopup.SetActiveRecursively(true);
		}
		// Requires an object named "soundSprite" in the scene; Find returns null otherwise and
		// this line throws.
		soundButtonSprite = GameObject.Find("soundSprite").transform.GetComponent<UISprite>();
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			soundButtonSprite.spriteName = "ses_var";
			AudioListener.pause = false;
			transform.GetComponent<AudioSource>().Play();
		}
		else
		{
			soundButtonSprite.spriteName = "ses_yok";
			AudioListener.pause = true;
		}
		// Each theme button is 160 units wide, so index 3 moves the grid to x = -480 and centres
		// the fourth button.
		themeSelectorGrid.transform.localPosition = new Vector3(-160f * PlayerPrefs.GetInt("themeButtonIndex"), themeSelectorGrid.transform.localPosition.y, themeSelectorGrid.transform.localPosition.z);
		// Stored index is zero-based while button names start at M_1, so index 3 maps to "M_4".
		int num = PlayerPrefs.GetInt("themeButtonIndex") + 1;
		string text = "M_" + num;
		if (text != "M_1" && isLocked(text))
		{
			string[] array = text.Split('_');
			int result = 0;
			int.TryParse(array[1], out result);
			if (result != 0)
			{
				lockedMessageText.text = locali.Get("reach").Replace("%1", Settings.basicActionsList[result].ToString());
				// levelTextures starts at level 2: M_2 uses element 0 and M_5 uses element 3.
				lockedMessageTexture.mainTexture = levelTextures[result - 2];
				lockedMessageLevelDificulty.text = locali.Get(Settings.themePrevStrings[text]);
			}
		}
		if (PlayerPrefs.GetInt("showChartboost") == 1)
		{
			reklamciksin();
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Fills defaults only when "themeButtonIndex" is missing, so a first install unlocks only M_1.
	/// </summary>
	private void firstRun()
	{
		if (!PlayerPrefs.HasKey("themeButtonIndex"))
		{
			PlayerPrefs.SetInt("themeButtonIndex", 0);
			PlayerPrefs.SetString("theme", "office");
			PlayerPrefs.SetInt("levelDificulty", 0);
			PlayerPrefs.SetString("ball", "top6");
			PlayerPrefs.SetInt("yeni_uyari", 1);
			// Resets statuses for M_1 to M_11; M_1 is then set to 1 below.
			for (int i = 1; i < 12; i++)
			{
				PlayerPrefs.SetInt("M_" + i + "_status", 0);
			}
			PlayerPrefs.SetInt("M_1_status", 1);
		}
		if (!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound", 1);
			transform.audio.Play();
		}
	}

	/// <summary>
	/// M_1 is always unlocked; other themes unlock only when their "_status" pref is exactly 1.
	/// </summary>
	private bool isLocked(string s)
	{
		if (s == "M_1")
		{
			return false;
		}
		if (PlayerPrefs.GetInt(s + "_status") == 1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Slides the grid so the clicked button is centred. With current button 2 and clicked 5, num2
	/// is -3 and the grid moves 480 units left.
	/// </summary>
	public void themeClicked(GameObject go)
	{
		if (go.transform.name.StartsWith("M"))
		{
			string[] array = go.transform.name.Split('_');
			int result;
			int.TryParse(array[1], out result);
			int num = PlayerPrefs.GetInt("themeButtonIndex") + 1;
			int num2 = 0;
			if (num > result)
			{
				num2 = num - result;
			}
			else
			{
				num2 = result - num;
				num2 *= -1;
			}
			HOTween.To(themeSelectorGrid.transform, 1f, "localPosition", new Vector3(themeSelectorGrid.transform.localPosition.x + (float)num2 * 160f, themeSelectorGrid.transform.localPosition.y, themeSelectorGrid.transform.localPosition.z));
		}
	}

	/// <summary>
	/// Plays the in or out animation only on a state change, so repeated calls with the same value
	/// do nothing.
	/// </summary>
	public void toogleStartButton(bool s, string sts)
	{
		_s = s;
		_sts = sts;
		if (s && !playButtonIsDisabled)
		{
			playButtonIsDisabled = true;
			lockedMessageContainer.transform.animation.Play("LockedAnimation_in");
		}
		if (!s && playButtonIsDisabled)
		{
			playButtonIsDisabled = false;
			lockedMessageContainer.transform.animation.Play("LockedAnimation_out");
		}
	}

	/// <summary>
	/// Stores the theme, difficulty and previous difficulty label for buttons M_1 to M_12; a Custom
	/// button, whose name holds no '_', is only kept as the last selected theme.
	/// </summary>
	public void setTheme(GameObject ga)
	{
		disableAnimationRunnable = true;
		string[] array = ga.transform.name.Split('_');
		int result = 0;
		int.TryParse(array[array.Length - 1], out result);
		if (!ga.transform.name.StartsWith("Custom"))
		{
			string[] array2 = ga.transform.name.Split('_');
			int result2 = 0;
			int.TryParse(array2[1], out result2);
			// Saved zero-based so that Start can rebuild the grid position from it.
			PlayerPrefs.SetInt("themeButtonIndex", result2 - 1);
			if (ga.transform.name == "M_1")
			{
				PlayerPrefs.SetString("theme", "office");
				PlayerPrefs.SetInt("levelDificulty", 0);
				PlayerPrefs.SetString("PrevThemeString", string.Empty);
			}
			if (ga.transform.name == "M_2")
			{
				PlayerPrefs.SetString("theme", "office");
				PlayerPrefs.SetInt("levelDificulty", 1);
				PlayerPrefs.SetString("PrevThemeString", "Easy");
			}
			if (ga.transform.name == "M_3")
			{
				PlayerPrefs.SetString("theme", "office");
				PlayerPrefs.SetInt("levelDificulty", 2);
				PlayerPrefs.SetString("PrevThemeString", "Medium");
			}
			if (ga.transform.name == "M_4")
			{
				PlayerPrefs.SetString("theme", "bathroom");
				PlayerPrefs.SetInt("levelDificulty", 0);
				PlayerPrefs.SetString("PrevThemeString", "Hard");
			}
			if (ga.transform.name == "M_5")
			{
				PlayerPrefs.SetString("theme", "bathroom");
				PlayerPrefs.SetInt("levelDificulty", 1);
				PlayerPrefs.SetString("PrevThemeString", "Easy");
			}
			if (ga.transform.name == "M_6")
			{
				PlayerPrefs.SetString("theme", "bathroom");
				PlayerPrefs.SetInt("levelDificulty", 2);
				PlayerPrefs.SetString("PrevThemeString", "Medium");
			}
			if (ga.transform.name == "M_7")
			{
				PlayerPrefs.SetString("theme", "gym");
				PlayerPrefs.SetInt("levelDificulty", 0);
				PlayerPrefs.SetString("PrevThemeString", "Hard");
			}
			if (ga.transform.name == "M_8")
			{
				PlayerPrefs.SetString("theme", "gym");
				PlayerPrefs.SetInt("levelDificulty", 1);
				PlayerPrefs.SetString("PrevThemeString", "Easy");
			}
			if (ga.transform.name == "M_9")
			{
				PlayerPrefs.SetString("theme", "gym");
				PlayerPrefs.SetInt("levelDificulty", 2);
				PlayerPrefs.SetString("PrevThemeString", "Medium");
			}
			if (ga.transform.name == "M_10")
			{
				PlayerPrefs.SetString("theme", "hospital");
				PlayerPrefs.SetInt("levelDificulty", 0);
				PlayerPrefs.SetString("PrevThemeString", "Hard");
			}
			if (ga.transform.name == "M_11")
			{
				PlayerPrefs.SetString("theme", "hospital");
				PlayerPrefs.SetInt("levelDificulty", 1);
				PlayerPrefs.SetString("PrevThemeString", "Easy");
			}
			if (ga.transform.name == "M_12")
			{
				PlayerPrefs.SetString("theme", "hospital");
				PlayerPrefs.SetInt("levelDificulty", 2);
				PlayerPrefs.SetString("PrevThemeString", "Medium");
			}
		}
		// Kept for every button, Custom ones too, even though they change no prefs.
		lastSelectedTheme = ga.transform.name;
	}

	/// <summary>
	/// The parent name must begin with the ball number before '_'; number n is saved as BallIndex
	/// n-1. Numbers outside 1 to 5 set only BallIndex.
	/// </summary>
	public void setBall(GameObject ga)
	{
		string[] array = ga.transform.name.Split('_');
		int result = 0;
		int.TryParse(array[0], out result);
		PlayerPrefs.SetInt("BallIndex", result - 1);
		switch (result)
		{
		case 1:
			PlayerPrefs.SetString("ball", "top1");
			break;
		case 2:
			PlayerPrefs.SetString("ball", "top2");
			break;
		case 3:
			PlayerPrefs.SetString("ball", "top3");
			break;
		case 4:
			PlayerPrefs.SetString("ball", "top4");
			break;
		case 5:
			PlayerPrefs.SetString("ball", "top5");
			break;
		}
	}

	public void didReceiveVendorId(string vendorID)
	{
		Debug.Log("vendor id : " + vendorID);
		_vendorID = vendorID;
		vendorIdReceived = true;
	}

	private void _OpenLevel()
	{
		Loading.goster();
		StartCoroutine("OpenLevel");
	}

	private void _OpenCustomLevel()
	{
		Loading.goster();
		StartCoroutine("OpenCustomLevel");
	}

	private IEnumerator OpenCustomLevel()
	{
		AsyncOperation async = Application.LoadLevelAsync("Capture");
		yield return async;
		Debug.Log("Loading complete");
	}

	private IEnumerator OpenLevel()
	{
		AsyncOperation async = Application.LoadLevelAsync("Game");
		yield return async;
		Debug.Log("Loading complete");
	}
}
