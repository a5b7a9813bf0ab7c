/*
 * Runs the MainMenu scene through the test host and checks what it saves and shows. It covers
 * first-start defaults and the launch count, quality by screen height, the rate prompt, the sound
 * button, the theme grid with best scores, locks and sliding, both ball choosers, play, escape and
 * the messages that build custom buttons. Each test loads the scene and usually waits briefly for
 * it to start. It then sends messages, presses or keys and reads PlayerPrefs, component fields and
 * logged lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobs : Play
{
	/// <summary>
	/// Shortcut to the menu controller, read for its locked-message and state fields.
	/// </summary>
	ControllerMainMenu Menu() { return Get<ControllerMainMenu>("MenuController"); }

	[Fact]
	public void AFirstStartSavesTheDefaultsAndShowsTheMenu()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);

		// A first start saves the defaults: theme index 0, office, ball top6 and the system
		// language, with level 1 open and level 11 locked.
		Assert.Equal(0, PlayerPrefs.GetInt("themeButtonIndex"));
		Assert.Equal("office", PlayerPrefs.GetString("theme"));
		Assert.Equal("top6", PlayerPrefs.GetString("ball"));
		Assert.Equal(1, PlayerPrefs.GetInt("yeni_uyari"));
		Assert.Equal(1, PlayerPrefs.GetInt("M_1_status"));
		Assert.Equal(0, PlayerPrefs.GetInt("M_11_status"));
		Assert.Equal(Application.systemLanguage.ToString(), PlayerPrefs.GetString("Language"));
		Assert.All(new[] { "top6_new", "top7_new", "top10_new" }, l => Assert.True(Find(l).active));
		Assert.Equal(1, PlayerPrefs.GetInt("top10_new_goster"));
		// One Interstitials object is made, and a second load must not add another.
		Assert.Single(Object.FindObjectsOfType(typeof(Interstitials)));
		// At the default screen height of 800 the quality line reads 0.
		Assert.Contains(" QL:::0 - 800", Engine.lines);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));
		Assert.True(Find("advertisePopup").active);
		Assert.False(Find("rateMenu").active);
		Assert.Equal("ses_var", Get<UISprite>("soundSprite").spriteName);
		Assert.True(Get<AudioSource>("MenuController").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void ASecondStartKeepsWhatTheFirstSavedAndMakesNoSecondAdObject()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		// A value saved between loads survives the second start.
		PlayerPrefs.SetString("ball", "top3");
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);

		Assert.Equal("top3", PlayerPrefs.GetString("ball"));
		// Each load adds one to PlayCount.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayCount"));
		Assert.Single(Object.FindObjectsOfType(typeof(Interstitials)));
	}

	[Theory]
	[InlineData(320, 6, 0, " QL:::2 - 320", true)]
	[InlineData(480, 6, 1, " QL:::1 - 480", false)]
	public void QualityFollowsTheScreenAndTheRatePromptComesOnTheSeventhLaunchUntilRated(int height, int launches, int rated, string quality, bool prompt)
	{
		// Screen.height is static, so it is put back to 800 right after the load.
		Screen.height = height;
		// Loading turns 6 launches into 7, which brings the prompt unless AlreadyRated is 1, and
		// the advertise popup shows only when there is no prompt; height 320 gives quality 2 and
		// 480 gives 1.
		PlayerPrefs.SetInt("PlayCount", launches);
		PlayerPrefs.SetInt("AlreadyRated", rated);
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Screen.height = 800;

		Assert.Contains(quality, Engine.lines);
		Assert.Equal(prompt, Find("rateMenu").active);
		Assert.Equal(!prompt, Find("advertisePopup").active);
	}

	[Fact]
	public void AStoredLockedLevelOpensTheGridThereWithItsLockedMessageAndSoundOff()
	{
		PlayerPrefs.SetInt("themeButtonIndex", 4);
		PlayerPrefs.SetInt("sound", 0);
		Engine.Load("MainMenu");
		Engine.Wait(0.02f);

		// Theme index 4 puts the grid at -640, 160 per button; the same step gives -320 for index
		// 2 further down.
		Assert.Equal(-640f, Find("themeSelectorGrid").transform.localPosition.x);
		// Level 5 is locked at start, so its message reads "Score 9 on" with the level_5 image and
		// Easy; sound stored as 0 pauses the listener.
		Assert.Equal("Score 9 on", Menu().lockedMessageText.text);
		Assert.Equal("level_5", Menu().lockedMessageTexture.mainTexture.name);
		Assert.Equal("Easy", Menu().lockedMessageLevelDificulty.text);
		Assert.Equal("ses_yok", Get<UISprite>("soundSprite").spriteName);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void TheSoundButtonFlipsTheSoundAndIgnoresASecondTapWithinHalfASecond()
	{
		PlayerPrefs.SetInt("sound", 0);
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Assert.False(Get<AudioSource>("MenuController").isPlaying);
		// Two taps in a row: only the first counts, turning sound on and the music playing.
		Send("MenuController", "sesButton");
		Send("MenuController", "sesButton");

		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("ses_var", Get<UISprite>("soundSprite").spriteName);
		Assert.False(AudioListener.pause);
		Assert.True(Get<AudioSource>("MenuController").isPlaying);

		// Past half a second a tap counts again and turns sound off.
		Engine.Wait(0.52f);
		Send("MenuController", "sesButton");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("ses_yok", Get<UISprite>("soundSprite").spriteName);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void TheSoundButtonOnlyStoresOneWhereNoSoundIsSaved()
	{
		Engine.Load("MainMenu");
		// With no Wait after Load and no sound key saved, the tap stores 1 and the sprite name
		// stays empty.
		Send("MenuController", "sesButton");

		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(string.Empty, Get<UISprite>("soundSprite").spriteName);
	}

	[Fact]
	public void ThemeButtonsShowTheirBestScoresAndLocksAndTheCentredOneIsLitAndChosen()
	{
		PlayerPrefs.SetInt("themeButtonIndex", 0);
		// Best 4 on office difficulty 1 shows on M_2, which its status unlocks; M_3 shows no best
		// and keeps its lock.
		PlayerPrefs.SetInt("hi_level_office_1", 4);
		PlayerPrefs.SetInt("M_2_status", 1);
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);

		Assert.True(Find("M_2").transform.Find("icCerceve/hiScore").gameObject.active);
		Assert.Equal("4", Find("M_2").transform.Find("icCerceve/hiScore/high_score_value").GetComponent<UILabel>().text);
		Assert.False(Find("M_3").transform.Find("icCerceve/hiScore").gameObject.active);
		Assert.False(Find("M_2").transform.Find("lock").GetComponent<UITexture>().enabled);
		Assert.True(Find("M_3").transform.Find("lock").GetComponent<UITexture>().enabled);
		// The centred M_1 is scaled to 1.1 and lit; the others shrink to 0.6, sit at y 44 and stay
		// unlit.
		Assert.Equal(Vector3.one * 1.1f, Find("M_1").transform.localScale);
		Assert.Equal("cerceve_isikli", Get<UISprite>("bg").spriteName);
		Assert.Equal(Vector3.one * 0.6f, Find("M_2").transform.localScale);
		Assert.Equal(44f, Find("M_2").transform.localPosition.y);
		Assert.Equal("cerceve_isiksiz", Find("M_2").transform.Find("icCerceve/bg").GetComponent<UISprite>().spriteName);
		Assert.Equal(199.3f, Get<BoxCollider>("M_1").size.y);

		// A press sets checkThemeState.
		Engine.Press(new Vector3(10f, 10f, 0f), true, true);
		Assert.True(Menu().checkThemeState);
	}

	[Fact]
	public void AClickedThemeSlidesToTheCentreAndIsChosenLockedOrNot()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		// Clicking M_3 slides the grid over about a second, about -160 at 0.5 s and -320 by 1.1 s,
		// then chooses index 2 though it is locked.
		Send("MenuController", "themeClicked", Find("M_3"));
		Engine.Wait(0.5f);
		Assert.Equal(-160f, Find("themeSelectorGrid").transform.localPosition.x, 0);
		Engine.Wait(0.6f);

		Assert.Equal(-320f, Find("themeSelectorGrid").transform.localPosition.x);
		Assert.Equal(2, PlayerPrefs.GetInt("themeButtonIndex"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelDificulty"));
		Assert.Equal("Medium", PlayerPrefs.GetString("PrevThemeString"));
		// A locked choice disables play and brings in the locked message: "Score 5 on" with
		// level_3.
		Assert.True(Menu().playButtonIsDisabled);
		Assert.Contains("animation: lockedMessage LockedAnimation_in", Engine.lines);
		Assert.Equal("Score 5 on", Menu().lockedMessageText.text);
		Assert.Equal("level_3", Menu().lockedMessageTexture.mainTexture.name);

		// Going back to M_1 enables play and plays the message out.
		Send("MenuController", "themeClicked", Find("M_1"));
		Engine.Wait(1.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("levelDificulty"));
		Assert.False(Menu().playButtonIsDisabled);
		Assert.Contains("animation: lockedMessage LockedAnimation_out", Engine.lines);
	}

	[Fact]
	public void TheLockedAnimationsEventsSetThePlayButtonState()
	{
		Engine.Load("MainMenu");
		// The animation events alone set and clear the disabled flag.
		Send("lockedMessage", "Setplaybuttondisabled");
		Assert.True(Menu().playButtonIsDisabled);
		Send("lockedMessage", "Setplaybuttonenabled");
		Assert.False(Menu().playButtonIsDisabled);
	}

	[Fact]
	public void TheNewChooserOpensOnTheSavedBallsPageAndPagesWithASlide()
	{
		PlayerPrefs.SetInt("themeButtonIndex", 0);
		PlayerPrefs.SetString("ball", "top4");
		// The saved page is 0, yet the chooser opens on top4's page at -500, with only top4
		// marked.
		PlayerPrefs.SetInt("menuPageNum", 0);
		Engine.Load("MainMenu");
		Engine.Wait(0.02f);
		var pages = Find("pageContainer").transform;
		Assert.Equal(-500f, pages.localPosition.x);
		Assert.Equal(new[] { "top4" }, Get<NewBallSelectController>("BallPages").gList.Where(m => m.active).Select(m => m.transform.parent.name));

		// A second Left sent mid-slide is ignored: after 1.1 s the pages moved one 250-wide step
		// to -250 and the page number to -1.
		Send("BallPages", "ButtonClick", Find("ButtonLeft"));
		Engine.Wait(0.5f);
		Send("BallPages", "ButtonClick", Find("ButtonLeft"));
		Engine.Wait(0.6f);
		Assert.Equal(-250f, pages.localPosition.x);
		Assert.Equal(-1, PlayerPrefs.GetInt("menuPageNum"));

		// Two Rights at once move one step to -500; a third Right after the slide goes no further,
		// and the page stays -2.
		Send("BallPages", "ButtonClick", Find("ButtonRight"));
		Send("BallPages", "ButtonClick", Find("ButtonRight"));
		Engine.Wait(1.1f);
		Send("BallPages", "ButtonClick", Find("ButtonRight"));
		Assert.Equal(-500f, pages.localPosition.x);
		Assert.Equal(-2, PlayerPrefs.GetInt("menuPageNum"));
	}

	[Fact]
	public void TheNewChooserSavesTheSelectedBallAndMarksOnlyIt()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.02f);
		Assert.Equal("top6", PlayerPrefs.GetString("ball"));
		// Selecting top10 saves it, marks only it and plays its animation.
		Send("BallPages", "Selected", Find("top10"));

		Assert.Equal("top10", PlayerPrefs.GetString("ball"));
		Assert.Equal(new[] { "top10" }, Get<NewBallSelectController>("BallPages").gList.Where(m => m.active).Select(m => m.transform.parent.name));
		Assert.Contains("animation: sub_top10 anamenutopanim", Engine.lines);
	}

	[Fact]
	public void TheFirstChooserTakesTheBallPressedThroughItsCamera()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.02f);
		Assert.Equal(new[] { "6_secildi" }, Get<ControllerMainMenuBallSelector>("BallSelector").aprovedikonlari.Where(i => i.active).Select(i => i.name));
		Assert.Contains("animation: top6 anamenutopanim", Engine.lines);

		// A press at (340, 60) goes through the chooser's camera onto top4, index 3; the press at
		// (10, 790) meets no ball and changes nothing, not even the last logged line.
		Engine.Press(new Vector3(340f, 60f, 0f), true, true);
		Assert.Equal("top4", PlayerPrefs.GetString("ball"));
		Assert.Equal(3, PlayerPrefs.GetInt("BallIndex"));
		Assert.Equal(new[] { "4_secildi" }, Get<ControllerMainMenuBallSelector>("BallSelector").aprovedikonlari.Where(i => i.active).Select(i => i.name));
		Assert.Contains("sound: ballselected", Engine.lines);
		Assert.Equal("animation: top4 anamenutopanim", Engine.lines.Last());

		Engine.Press(new Vector3(10f, 790f, 0f), true, true);
		Assert.Equal("top4", PlayerPrefs.GetString("ball"));
		Assert.Equal("animation: top4 anamenutopanim", Engine.lines.Last());
	}

	[Fact]
	public void PlayShowsTheLoadingScreenAfterASecondAndPlaysTheChoice()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Send("BallPages", "Selected", Find("top2"));
		// Play loads Game between 0.9 and 1.1 seconds after the click, with the chosen ball and
		// office's easy level.
		Send("MenuController", "OnClickListener", Find("playButton"));
		Engine.Wait(0.9f);
		Assert.DoesNotContain("scene: Game", Engine.lines);

		Engine.Wait(0.2f);
		Assert.Contains("scene: Game", Engine.lines);
		Engine.Wait(0.1f);
		Assert.True(Find("theme_office").transform.Find("easy").gameObject.active);
		Assert.Equal("top2", Get<ControllerGame>("GameController").ball.name);
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		Engine.Load("MainMenu");
		// Escape on the menu sets the host's quit flag.
		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SceneMessagesMakeCustomButtonsAndKeepTheVendorId()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.02f);
		// getThemeButton on M_3 and setTheme on Custom0 leave the saved theme index at 0.
		Send("MenuController", "getThemeButton", Find("M_3"));
		Send("MenuController", "didReceiveVendorId", "vendor-1");
		// prepareCustomScenes adds four buttons, Custom0 to Custom3, under the grid at zero scale
		// with their locks off.
		Send("MenuController", "prepareCustomScenes");
		Send("MenuController", "setTheme", Find("Custom0"));
		Assert.Equal(0, PlayerPrefs.GetInt("themeButtonIndex"));

		Assert.True(Menu().vendorIdReceived);
		Assert.Equal(new[] { "Custom0", "Custom1", "Custom2", "Custom3" }, Enumerable.Range(0, 4).Select(i => Find("Custom" + i).name));
		Assert.All(Enumerable.Range(0, 4).Select(i => Find("Custom" + i).transform), t =>
		{
			Assert.Equal(Find("themeSelectorGrid").transform, t.parent);
			Assert.Equal(Vector3.zero, t.localScale);
			Assert.False(t.Find("lock").gameObject.active);
		});
	}
}
