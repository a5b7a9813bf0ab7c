/*
 * Checks the TimeAttack scene: its setup, scoring through the shared controllers, the tutorial,
 * streak rewards, buttons, and a TABallController added by hand. Tests save prefs, open the scene,
 * then drive it with swipes, hits and direct calls on TimeAttackControllerGame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeAttackJobs : Play
{
	[Fact]
	public void TimeAttackPlaysTheSavedBallOnOfficeMediumWithoutWindScoredByControllerGame()
	{
		PlayerPrefs.SetInt("hi_level_gym_2", 4);
		var ball = Open("TimeAttack", "top3", "gym", 2, 1);

		Assert.True(Said("ad: banner shown") && Said("sound: sound_gym (loop)"));
		Assert.Equal("4", Get<UILabel>("BestScoreLabel").text);
		Assert.Equal(Settings.arrowColors["gym"], Get<UILabel>("ScoreLabel").color);
		Assert.Equal("ses_var", Get<UISprite>("soundSprite").spriteName);
		// The geometry under theme_office/medium is loaded even though the saved theme is gym and
		// the difficulty is 2.
		Assert.NotNull(GameObject.Find("theme_office/medium"));
		Assert.Equal(Vector3.one * Settings.ballStartupScale["top3"], ball.transform.localScale);
		Assert.Same(Get<ControllerGame>("GameController"), ball.GetComponent<BallController>().gameController);
		Assert.Equal(0f, ball.GetComponent<ConstantForce>().force.x);

		Swipe();
		Assert.NotEqual(Vector3.zero, ball.rigidbody.velocity);
		Engine.Hit(ball, Find("Base"));
		Assert.Equal("1", Score());
		// Scoring 1 leaves the saved best of 4 untouched.
		Assert.Equal(4, PlayerPrefs.GetInt("hi_level_gym_2"));
		Assert.True(Said("sound: sert_top_iceriye_plastik"));

		Engine.Wait(2.1f);
		Swipe();
		Engine.Hit(ball, Find("wall"));
		Assert.Equal("0", Score());
		Assert.True(Said("sound: sert_top_disariya"));
	}

	[Fact]
	public void ATimeAttackToyScoresFailsAndComesBackAtTheStart()
	{
		var toy = Open("TimeAttack", "top6", "office", 1, 1);
		Swipe();
		Engine.Enter(Find("pillow"), Find("Head"));
		Assert.Equal(1f, Find("Head").rigidbody.mass);
		Engine.Hit(Find("Head"), Find("Base"));
		Assert.Equal("1", Score());
		Engine.Wait(2.6f);
		// Unity's overloaded == reports the destroyed toy as null.
		Assert.True(toy == null);
		Assert.Equal(new Vector3(0f, 13.5f, 0f), Find("top6").transform.position);

		Swipe();
		Engine.Hit(Find("Head"), Find("wall"));
		Assert.Equal("0", Score());
	}

	[Fact]
	public void AFirstVisitShowsTheTutorialTakingNoThrowNoBannerAndPlaysSilentlyWithSoundOff()
	{
		// No tutorialmode pref is saved, so the scene treats this as a first visit.
		PlayerPrefs.SetString("ball", "top1");
		PlayerPrefs.SetString("theme", "office");
		PlayerPrefs.SetInt("sound", 0);
		Engine.Load("TimeAttack");
		Engine.Wait(2.5f);
		var ball = Find("top1");

		Assert.True(Said("animation: phase_1 tutorial_a_1"));
		Assert.False(Said("ad: banner shown"));
		Swipe();
		// While the tutorial runs, a swipe leaves the ball kinematic. After skip and 0.52 s it
		// throws.
		Assert.True(ball.rigidbody.isKinematic);
		Send("tutorial", "skip");
		Engine.Wait(0.52f);
		Swipe();
		Assert.False(ball.rigidbody.isKinematic);
		Engine.Hit(ball, Find("Base"));
		Engine.Wait(2.1f);
		Swipe();
		Engine.Hit(ball, Find("Base"));
		Assert.Equal("2", Score());
		// With sound 0, no sound line is logged at all.
		Assert.DoesNotContain(Engine.lines, l => l.StartsWith("sound:"));
	}

	[Fact]
	public void ItsOwnStreakStampsOnceAfterAFailWhistlesPastFiveAndUnlocks()
	{
		PlayerPrefs.SetInt("hi_level_office_0", 1);
		Open("TimeAttack", "top1", "office", 0, 1);
		var ta = Get<TimeAttackControllerGame>("GameController");

		ta.LevelFail(true);
		// Each round calls LevelSuccess twice, yet the score rises by one. Six rounds from a best
		// of 1 raise the best to 6, stamp once, whistle once and set M_2_status.
		for (int i = 0; i < 6; i++)
		{
			Engine.Wait(2.1f);
			ta.LevelSuccess();
			ta.LevelSuccess();
		}
		Engine.Wait(2.1f);
		Assert.Equal("6", Score());
		Assert.Equal(6, PlayerPrefs.GetInt("hi_level_office_0"));
		Assert.Equal(1, Count("sound: sound_stamp"));
		Assert.Equal(1, Count("sound: islik"));
		Assert.Equal(1, Count("sound: levelunlockedsound"));
		Assert.Equal(1, PlayerPrefs.GetInt("M_2_status"));
		Assert.Equal(6, Count("sound: kagit_iceriye"));

		// A plain fail resets the streak to 0 and plays its miss sound once.
		ta.LevelFail(false);
		Assert.Equal("0", Score());
		Assert.Equal(1, Count("sound: kagit_top_disariya"));
	}

	[Fact]
	public void ItsButtonsSetWindPlayPillowToggleSoundAndEscapeLeaves()
	{
		var ball = Open("TimeAttack", "top1", "office", 0, 1);
		var ta = Get<TimeAttackControllerGame>("GameController");

		ta.secHiz(Find("hiz_7"));
		Assert.Equal(new Vector3(7f, 0f, 0f), ball.GetComponent<ConstantForce>().force);
		Assert.Equal(7f, ball.GetComponent<BallController>().spd);
		ta.sescal("pillow");
		Assert.True(Said("sound: kenar_sesler_kagit_metal"));

		Send("GameController", "OnClickListener", Find("SoundButton"));
		Assert.True(PlayerPrefs.GetInt("sound") == 0 && AudioListener.pause);
		Assert.Equal("ses_yok", Get<UISprite>("soundSprite").spriteName);
		Engine.Wait(1f);
		Send("GameController", "OnClickListener", Find("SoundButton"));
		Assert.Equal("ses_var", Get<UISprite>("soundSprite").spriteName);
		Assert.True(PlayerPrefs.GetInt("sound") == 1 && !AudioListener.pause);
		// Turning sound back on plays the office loop a second time, while the controller keeps
		// only one looping AudioSource.
		Assert.Equal(2, Count("sound: sound_office (loop)"));
		Assert.Single(Find("GameController").GetComponents<AudioSource>(), a => a.loop);

		// Escape shows the screen, sets showChartboost and returns to MainMenu within 1.1 s.
		Engine.Key(KeyCode.Escape);
		Assert.True(Find("screen").active);
		Assert.Equal(1, PlayerPrefs.GetInt("showChartboost"));
		Engine.Wait(1.1f);
		Assert.Equal("scene: MainMenu", Engine.lines.Last(l => l.StartsWith("scene:")));
	}

	[Fact]
	public void TABallControllerBlowsItsOwnWindThrowsByVelocityChangeAndFreesTheTeddy()
	{
		var toy = Open("TimeAttack", "top6", "office", 1, 0);
		var ta = toy.AddComponent<TABallController>();
		Engine.Wait(Engine.step);

		float wind = toy.GetComponent<ConstantForce>().force.x;
		Assert.Equal(ta.spd, wind);
		// TABallController picks its own wind: the magnitude over 32 lies between 1 and 5.5.
		// ruzgar_sol shows only for negative wind, and ruzgar_hiz prints the magnitude, compared
		// to two decimals.
		Assert.InRange(Mathf.Abs(wind) / 32f, 1f, 5.5f);
		Assert.Equal(wind < 0f, Find("ruzgar_sol").active);
		Assert.Equal(Mathf.Abs(wind) / 32f, float.Parse(ta.ruzgar_hiz.text), 2);
		Assert.True(Find("Head").rigidbody.isKinematic);

		Swipe();
		float t = Settings.speedTable["office"][1], x = -0.5f * wind * t * t / 32f * 45f / 100f;
		Vector3 target = Find("ballTarget").transform.position;
		// This is the same launch formula as in the Game scene, applied here to the toy's own
		// rigidbody.
		Assert.Equal(new Vector3(target.x + x, target.y - 13.5f + 0.5f * 9.81f * t * t, target.z) / t, toy.rigidbody.velocity);
		Engine.Wait(0.62f);
		// By 0.62 s after the throw, no teddy limb is still kinematic.
		Assert.All(toy.GetComponent<teddy>().objeler, o => Assert.False(o.rigidbody.isKinematic));

		Send("GameController", "secHiz", Find("hiz_3"));
		Assert.Equal(new Vector3(3f, 0f, 0f), toy.GetComponent<ConstantForce>().force);
	}

	[Fact]
	public void TABallControllerScoresTheBinTakesTheNextThrowAndFailsFourSecondsAfterAContact()
	{
		var ball = Open("TimeAttack", "top3", "office", 0, 1);
		ball.AddComponent<TABallController>();
		Engine.Wait(Engine.step);

		Swipe();
		float up = ball.rigidbody.velocity.y;
		Engine.Hit(ball, Find("Base"));
		Assert.Equal("1", Score());
		// After a scoring hit, 4.2 s pass with the score kept and no fail logged.
		Engine.Wait(4.2f);
		Assert.Equal("1", Score());
		Assert.False(Said("level fail"));

		// BallController alone throws by impulse, a tenth of that speed for top3.
		Swipe();
		Assert.Equal(up, ball.rigidbody.velocity.y);
		var shelf = new GameObject("shelf");
		shelf.AddComponent<BoxCollider>();
		Engine.Hit(ball, shelf);
		// Any other contact fails the throw between 3.9 and 4.1 s later, resetting the score to 0.
		Engine.Wait(3.9f);
		Assert.Equal("1", Score());
		Engine.Wait(0.2f);
		Assert.Equal("0", Score());
	}
}
