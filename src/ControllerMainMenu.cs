/*
 * Runs the main menu. On Start it seeds first-run PlayerPrefs, picks a quality level from screen
 * height, counts launches to choose between the rate prompt and the advertise popup, restores the
 * sound state and slides the theme grid to the saved theme. PlayerPrefs is the shared state:
 * setTheme and setBall write the theme, difficulty and ball keys, and isLocked reads the
 * M_n_status unlock flags. ControllerMainMenuThemeSelection instances call setTheme and
 * toogleStartButton as their buttons pass the centre, and ControllerMainMenuBallSelector calls
 * setBall and ballselectedsound. Play and photo selection reach their scene loads through delayed
 * Invoke calls that show the loading screen first.
 */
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

	/// <summary>
	/// Name of the last button passed to setTheme, Custom buttons included.
	/// </summary>
	private string lastSelectedTheme;

	public List<GameObject> themeButtons = new List<GameObject>();

	/// <summary>
	/// True while the locked message is shown; toogleStartButton and
	/// MainMenuPlayButtonLockedAnimation change it, and ControllerMainMenuThemeSelection reads it
	/// so the in or out animation is not replayed.
	/// </summary>
	public bool playButtonIsDisabled;

	public bool ss = false;

	public string stss;

	private bool _s;

	private string _sts;

	public UILabel debug;

	public GameObject lockedMessageContainer;

	public bool perdegizli = true;

	/// <summary>
	/// Indexed by level number minus two, so M_2 uses entry 0.
	/// </summary>
	public List<Texture> levelTextures = new List<Texture>();

	/// <summary>
	/// Set to true by ControllerMainMenuThemeSelection when a click happens while a theme button is
	/// near the centre; nothing in this class clears it.
	/// </summary>
	public bool checkThemeState;

	public OtherGamesAdController otherAppsButton;

	public GameObject rateMenu;

	public GameObject advertisePopup;

	public GameObject label_yeni_top_7;

	public GameObject label_yeni_top_6;

	public GameObject label_yeni_top_10;

	private Localization locali;

	private bool disableAnimationRunnable = true;

	/// <summary>
	/// Debounce flag for sesButton: cleared on a press and set again by _sba half a second later,
	/// so rapid taps toggle at most once per 0.5 s.
	/// </summary>
	private bool sesbuttonaktif = true;

	private string _vendorID = string.Empty;

	public bool vendorIdReceived;

	private void reklamciksin()
	{
		Interstitials.showAd();
	}

	public void ballselectedsound()
	{
		// Sound counts as on only when the stored value is exactly 1; a missing key reads as 0.
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			transform.audio.PlayOneShot(ballselected);
		}
	}

	public void getThemeButton(GameObject g)
	{
		if (g.transform.name.StartsWith("M"))
		{
			string[] nameParts = g.transform.name.Split('_');
		}
	}

	public void sesButton()
	{
		if (sesbuttonaktif)
		{
			sesbuttonaktif = false;
			// With no key yet the value is only set to 1; the sprite and the listener are left as
			// they are.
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
			// Invoke takes the method name as a string, so _sba must keep its name for the button
			// to re-enable.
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
			// Loading starts one second later through _OpenLevel.
			Invoke("_OpenLevel", 1f);
		}
	}

	/// <summary>
	/// Creates four custom theme buttons, Custom0 to Custom3: the break comes after index reaches 3,
	/// before the increment.
	/// </summary>
	private void prepareCustomScenes()
	{
		int index = 0;
		GameObject button;
		while (true)
		{
			button = Instantiate(Resources.Load("themeButton")) as GameObject;
			button.transform.parent = themeSelectorGrid.transform;
			button.transform.localPosition = new Vector3(0f, 0f, 0f);
			button.transform.localScale = new Vector3(0f, 0f, 0f);
			button.transform.name = "Custom" + index;
			// Custom buttons never show the lock.
			button.transform.Find("lock").transform.gameObject.active = false;
			if (index > 2)
			{
				break;
			}
			index++;
		}
	}

	private void fotoGeldi(string name, Texture2D tex)
	{
		// Copies the chosen image file into persistent storage under a fixed name, overwriting any
		// earlier copy, and stores that path under "fname" before the Capture scene is opened
		// three seconds later.
		string path = Application.persistentDataPath + "/toss.png";
		print("bu dosya:" + name + " buraya yazildi " + path);
		byte[] bytes = System.IO.File.ReadAllBytes(name);
		System.IO.File.WriteAllBytes(path, bytes);
		PlayerPrefs.SetString("fname", path);
		Loading.goster();
		Invoke("_OpenCustomLevel", 3f);
	}

	private void BtnRateCancel()
	{
		rateMenu.SetActiveRecursively(false);
	}

	private void BtnRate()
	{
		// Once AlreadyRated is 1, Start no longer shows the rate prompt.
		PlayerPrefs.SetInt("AlreadyRated", 1);
		rateMenu.SetActiveRecursively(false);
		Application.OpenURL("market://details?id=net.solnozo.realtoss");
	}

	private void _invoke_refresh_otherad()
	{
		otherAppsButton.refresh();
	}

	private void yenitoplarinyenilabelleri()
	{
		// Runs only while the key is absent, so later launches leave the three flags and labels
		// alone; ballNewLabel hides a label whose flag is not 1.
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

	private void Start()
	{
		// Overwritten on every launch with the device language.
		PlayerPrefs.SetString("Language", Application.systemLanguage.ToString());
		yenitoplarinyenilabelleri();
		if (Localization.instance != null)
		{
			locali = Localization.instance;
		}
		// The flag lives on the Settings type, so the ad object is created only while it is still
		// false, not on every menu load.
		if (!Settings.adsLoaded)
		{
			GameObject adObject = new GameObject();
			adObject.transform.name = "adNetworks";
			adObject.AddComponent("Interstitials");
			Settings.adsLoaded = true;
		}
		if (Setting.iconAdshowed)
		{
			Invoke("_invoke_refresh_otherad", 0.5f);
		}
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("net.solnozo.tools.Main");
		androidJavaClass.CallStatic("register");
		androidJavaClass.CallStatic("publishInstall", "YOUR_FACEBOOK_APP_ID");
		// Height 320 or less gives quality index 2 and up to 480 gives 1, so a 400-pixel screen
		// uses 1 and a 720-pixel screen uses 0.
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
		// firstRun must come before the sound check below, since it writes sound = 1 on the first
		// launch.
		firstRun();
		// The counter is incremented before the test, so the first launch counts as 1; the rate
		// prompt appears on launches 7, 17, 23, 33 and 50 until BtnRate sets AlreadyRated, and
		// every other launch shows the advertise popup.
		int playCount = PlayerPrefs.GetInt("PlayCount", 0);
		int alreadyRated = PlayerPrefs.GetInt("AlreadyRated", 0);
		playCount++;
		PlayerPrefs.SetInt("PlayCount", playCount);
		if (alreadyRated == 0)
		{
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
		// Each theme button is 160 units wide, so saved index 3 places the grid at x = -480, the
		// same step themeClicked uses.
		themeSelectorGrid.transform.localPosition = new Vector3(-160f * PlayerPrefs.GetInt("themeButtonIndex"), themeSelectorGrid.transform.localPosition.y, themeSelectorGrid.transform.localPosition.z);
		int themeNumber = PlayerPrefs.GetInt("themeButtonIndex") + 1;
		string themeName = "M_" + themeNumber;
		// Restores the locked message for the saved theme: saved index 4 gives M_5, whose level
		// number 5 selects basicActionsList[5] and levelTextures[3].
		if (themeName != "M_1" && isLocked(themeName))
		{
			string[] nameParts = themeName.Split('_');
			int levelNumber = 0;
			int.TryParse(nameParts[1], out levelNumber);
			if (levelNumber != 0)
			{
				lockedMessageText.text = locali.Get("reach").Replace("%1", Settings.basicActionsList[levelNumber].ToString());
				lockedMessageTexture.mainTexture = levelTextures[levelNumber - 2];
				lockedMessageLevelDificulty.text = locali.Get(Settings.themePrevStrings[themeName]);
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
	/// Seeds defaults only when themeButtonIndex is missing: office theme, difficulty 0, ball top6,
	/// statuses M_1 to M_11 cleared and then M_1 unlocked.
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
	/// M_1 is never locked; any other name is locked unless its "&lt;name&gt;_status" key holds 1.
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
	/// Slides the grid so the clicked button is centred. With current button 2 and clicked 5, offset
	/// is -3 and the grid moves 480 units left.
	/// </summary>
	public void themeClicked(GameObject go)
	{
		if (go.transform.name.StartsWith("M"))
		{
			string[] nameParts = go.transform.name.Split('_');
			int clicked;
			int.TryParse(nameParts[1], out clicked);
			// The stored index is zero-based while button names start at M_1, hence the +1.
			int current = PlayerPrefs.GetInt("themeButtonIndex") + 1;
			int offset = 0;
			if (current > clicked)
			{
				offset = current - clicked;
			}
			else
			{
				offset = clicked - current;
				offset *= -1;
			}
			// The target is relative to the current x, so a click during a running tween offsets
			// from the mid-tween position.
			HOTween.To(themeSelectorGrid.transform, 1f, "localPosition", new Vector3(themeSelectorGrid.transform.localPosition.x + offset * 160f, themeSelectorGrid.transform.localPosition.y, themeSelectorGrid.transform.localPosition.z));
		}
	}

	/// <summary>
	/// Plays the in animation only on a change to locked and the out animation only on a change to
	/// unlocked; a repeated call with the same state only stores the arguments.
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
		if (!ga.transform.name.StartsWith("Custom"))
		{
			// Non-Custom names must contain '_'; a failed number parse leaves buttonNumber 0 and
			// stores index -1, and names past M_12 only update themeButtonIndex.
			string[] nameParts = ga.transform.name.Split('_');
			int buttonNumber = 0;
			int.TryParse(nameParts[1], out buttonNumber);
			PlayerPrefs.SetInt("themeButtonIndex", buttonNumber - 1);
			// Each theme has difficulties 0 to 2, labelled Easy, Medium and Hard; PrevThemeString
			// holds the previous button's label, so M_4 (bathroom, 0) stores Hard from M_3 and M_1
			// stores an empty string.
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
		lastSelectedTheme = ga.transform.name;
	}

	public void setBall(GameObject ga)
	{
		// The ball number is the text before the first '_'; BallIndex is stored for any number,
		// but "ball" changes only for 1 to 5, so other numbers keep the previous ball.
		string[] nameParts = ga.transform.name.Split('_');
		int ballNumber = 0;
		int.TryParse(nameParts[0], out ballNumber);
		PlayerPrefs.SetInt("BallIndex", ballNumber - 1);
		switch (ballNumber)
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

	/// <summary>
	/// Called through Invoke; the coroutine is started by name, so OpenLevel must keep its name.
	/// </summary>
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
		// Yielding the AsyncOperation resumes the coroutine only once the Capture scene has
		// loaded.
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
