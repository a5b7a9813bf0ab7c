/*
 * Drives one theme button in the scrolling theme selector. Each frame it scales, lifts and
 * highlights itself by its horizontal distance from world x = 0, and resizes its collider. Start
 * fetches the child labels, sprite and lock image by name and shows the best score stored for this
 * button's theme and difficulty. When the button settles at the centre it has ControllerMainMenu
 * store the theme and show or hide the locked message, and both read playButtonIsDisabled so the
 * in and out animations play only on a change.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class ControllerMainMenuThemeSelection : MonoBehaviour
{
	public enum menuItemType
	{
		themeSelector = 0,
		ballSelector = 1
	}

	public Transform sol;

	public Transform orta;

	public Transform sag;

	private float solX;

	private float sagX;

	private float ortaX;

	private float posX;

	private float maxScale = 1.8f;

	private float minScale = 0.8761901f;

	private float minRotate = 300f;

	private float maxRotate = 359f;

	private float rotfark = 59f;

	private float scaleDist;

	public ControllerMainMenu mainController;

	public bool lockable;

	private UITexture lockImage;

	public bool delayforInstantiate = true;

	private float dist;

	public bool hede = true;

	public menuItemType buttonItemType;

	public UILabel debug;

	private GameObject icCerceve;

	private GameObject ip;

	public UISprite bg;

	public UILabel top_text;

	public UILabel bottom_text;

	public GameObject hiScoreContainer;

	private UILabel high_score_value;

	public bool byPassRotate;

	private bool canSetTheme = true;

	private float scaled;

	private float scale;

	private float f1;

	private float f2;

	public string ItemText;

	private float lift;

	private float YyYy;

	private float oran;

	private float fark;

	private float ZZ;

	private int kac;

	private Localization locali;

	/// <summary>
	/// Maps M_1 to M_12 onto the same theme and difficulty pairs as setTheme and reads
	/// hi_level_&lt;theme&gt;_&lt;difficulty&gt;; any other name gives an empty string, and a
	/// missing key gives "0".
	/// </summary>
	private string getBestScore()
	{
		string result = string.Empty;
		if (transform.name == "M_1")
		{
			result = PlayerPrefs.GetInt("hi_level_office_0").ToString();
		}
		if (transform.name == "M_2")
		{
			result = PlayerPrefs.GetInt("hi_level_office_1").ToString();
		}
		if (transform.name == "M_3")
		{
			result = PlayerPrefs.GetInt("hi_level_office_2").ToString();
		}
		if (transform.name == "M_4")
		{
			result = PlayerPrefs.GetInt("hi_level_bathroom_0").ToString();
		}
		if (transform.name == "M_5")
		{
			result = PlayerPrefs.GetInt("hi_level_bathroom_1").ToString();
		}
		if (transform.name == "M_6")
		{
			result = PlayerPrefs.GetInt("hi_level_bathroom_2").ToString();
		}
		if (transform.name == "M_7")
		{
			result = PlayerPrefs.GetInt("hi_level_gym_0").ToString();
		}
		if (transform.name == "M_8")
		{
			result = PlayerPrefs.GetInt("hi_level_gym_1").ToString();
		}
		if (transform.name == "M_9")
		{
			result = PlayerPrefs.GetInt("hi_level_gym_2").ToString();
		}
		if (transform.name == "M_10")
		{
			result = PlayerPrefs.GetInt("hi_level_hospital_0").ToString();
		}
		if (transform.name == "M_11")
		{
			result = PlayerPrefs.GetInt("hi_level_hospital_1").ToString();
		}
		if (transform.name == "M_12")
		{
			result = PlayerPrefs.GetInt("hi_level_hospital_2").ToString();
		}
		return result;
	}

	private void Start()
	{
		icCerceve = transform.Find("icCerceve").transform.gameObject;
		if (Localization.instance != null)
		{
			locali = Localization.instance;
		}
		high_score_value = icCerceve.transform.Find("hiScore/high_score_value").transform.GetComponent<UILabel>();
		ip = GameObject.Find("Rope").transform.gameObject;
		bg = icCerceve.transform.Find("bg").transform.gameObject.GetComponent<UISprite>();
		top_text = icCerceve.transform.Find("top_text").transform.gameObject.GetComponent<UILabel>();
		bottom_text = icCerceve.transform.Find("bottom_text").transform.gameObject.GetComponent<UILabel>();
		scaleDist = maxScale - minScale;
		string bestScore = getBestScore();
		// For a lockable button the lock image stays visible only while isLocked is true.
		if (lockable)
		{
			print(transform.name);
			lockImage = transform.Find("lock").transform.GetComponent<UITexture>();
			if (!isLocked(transform.name))
			{
				lockImage.enabled = false;
			}
		}
		sol = GameObject.Find("LeftReference").transform;
		orta = GameObject.Find("MiddleReference").transform;
		sag = GameObject.Find("RightReference").transform;
		// The high-score container is activated only for a score other than "0".
		if (bestScore != "0")
		{
			hiScoreContainer.transform.gameObject.SetActiveRecursively(true);
			high_score_value.text = bestScore;
		}
	}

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

	private void Update()
	{
		solX = sol.transform.position.x;
		ortaX = orta.transform.position.x;
		sagX = sag.transform.position.x;
		posX = transform.position.x;
		f1 = ortaX - solX;
		// Uses the absolute world x, so buttons left and right of the centre behave alike.
		posX = Mathf.Abs(transform.position.x);
		// Depths are reapplied every frame so both texts draw over the frame sprite.
		top_text.depth = 3;
		bottom_text.depth = 3;
		bg.depth = 2;
		if (Input.GetMouseButtonDown(0) && posX < 0.6)
		{
			mainController.checkThemeState = true;
		}
		// Three zones by distance: under 0.06 the button is centred at full size, up to 0.6 it
		// shrinks, and beyond that it stays at the minimum.
		if (posX < 0.6f)
		{
			if (posX > -0.06f && posX < 0.06f)
			{
				// The centred button gets a shorter collider (height 199.3, centre -19.8) and the
				// others a taller one (410, -90); each is written only when it differs, so it is
				// not reset every frame.
				if (transform.GetComponent<BoxCollider>().size.y != 199.3f)
				{
					Vector3 size = transform.GetComponent<BoxCollider>().size;
					transform.GetComponent<BoxCollider>().size = new Vector3(size.x, 199.3f, size.z);
					Vector3 center = transform.GetComponent<BoxCollider>().center;
					transform.GetComponent<BoxCollider>().center = new Vector3(center.x, -19.8f, center.z);
				}
				scale = 1.1f;
				lift = 0f;
				if (bg.spriteName != "cerceve_isikli")
				{
					bg.spriteName = "cerceve_isikli";
				}
				string buttonName = transform.name;
				// canSetTheme makes setTheme run once each time the button enters the centre band;
				// leaving the band sets it again.
				if (canSetTheme)
				{
					mainController.setTheme(transform.gameObject);
					if (buttonName != "M_1")
					{
						// A locked theme disables play only if it is not disabled yet, then fills
						// the message: for M_7 the level number 7 selects basicActionsList[7] and
						// levelTextures[5].
						if (isLocked(buttonName))
						{
							if (!mainController.playButtonIsDisabled)
							{
								mainController.toogleStartButton(isLocked(buttonName), transform.name);
							}
							string[] nameParts = buttonName.Split('_');
							int levelNumber = 0;
							int.TryParse(nameParts[nameParts.Length - 1], out levelNumber);
							if (levelNumber != 0)
							{
								mainController.lockedMessageText.text = locali.Get("reach").Replace("%1", Settings.basicActionsList[levelNumber].ToString());
								mainController.lockedMessageTexture.mainTexture = mainController.levelTextures[levelNumber - 2];
								mainController.lockedMessageLevelDificulty.text = locali.Get(Settings.themePrevStrings[buttonName]);
							}
						}
						else if (mainController.playButtonIsDisabled)
						{
							// An unlocked theme re-enables play only if it was disabled.
							mainController.toogleStartButton(isLocked(transform.name), transform.name);
						}
					}
					else
					{
						// M_1 is never locked, so this always requests the unlocked state.
						mainController.toogleStartButton(isLocked(buttonName), transform.name);
					}
					canSetTheme = false;
				}
			}
			else
			{
				// Scale falls linearly with distance: at 0.3 it is 1.1 - 0.5 = 0.6 and lift = 94 -
				// 94 * 0.6 / 1.1 ≈ 42.7; at 0.06 scale is 1.0 and lift ≈ 8.5.
				scale = 1.1f - posX / 0.6f;
				if (bg.spriteName != "cerceve_isiksiz")
				{
					bg.spriteName = "cerceve_isiksiz";
				}
				lift = 94f - 94f * scale / 1.1f;
				canSetTheme = true;
				if (transform.GetComponent<BoxCollider>().bounds.size.y < 410f)
				{
					Vector3 size = transform.GetComponent<BoxCollider>().size;
					transform.GetComponent<BoxCollider>().size = new Vector3(size.x, 410f, size.z);
					Vector3 center = transform.GetComponent<BoxCollider>().center;
					transform.GetComponent<BoxCollider>().center = new Vector3(center.x, -90f, center.z);
				}
			}
			// Scale is clamped at 0.6 with lift fixed at 44, matching the far zone.
			if (scale < 0.6f)
			{
				scale = 0.6f;
				lift = 44f;
			}
		}
		else
		{
			scale = 0.6f;
			lift = 44f;
		}
		// Lift is capped at 44 in every zone.
		if (lift > 44f)
		{
			lift = 44f;
		}
		transform.localScale = new Vector3(scale, scale, scale);
		transform.localPosition = new Vector3(transform.localPosition.x, lift, transform.localPosition.z);
	}
}
