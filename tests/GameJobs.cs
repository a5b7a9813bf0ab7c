/*
 * Plays the Game scene, and once the Capture scene, through the test host. It covers room and ball
 * setup, ambient sounds, the wind drawn on each reset, swipe throws, scoring, best scores, stamps
 * and unlocks, misses, the tutorial, the banner and the way back to the menu. Start opens a scene
 * with a ball, theme, difficulty and tutorial flag and keeps the ball and its ControllerGame.
 * Tests then feed hits, swipes, sends and waits and read labels, PlayerPrefs and logged lines.
 * ScoreOnce pairs a hit on Base with a 2.1 second wait, because the ball comes back, kinematic and
 * visible, about two seconds after a score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameJobs : Play
{
	ControllerGame game;
	GameObject ball;

	/// <summary>
	/// tutorialDone defaults to 1 so that most tests start without the tutorial; pass 0 to play it.
	/// </summary>
	void Start(string ballName, string theme = "office", int difficulty = 0, string scene = "Game", int tutorialDone = 1)
	{
		ball = Open(scene, ballName, theme, difficulty, 1, tutorialDone);
		game = Get<ControllerGame>("GameController");
	}

	void ScoreOnce()
	{
		// A hit on Base counts a score; the wait lets the ball reset before the next one.
		Engine.Hit(ball, Find("Base"));
		Engine.Wait(2.1f);
	}

	[Fact]
	public void TheGameStartsTheChosenRoomWithTheSavedBallAtItsStart()
	{
		// The key is room, then difficulty: gym at difficulty 1 is the level whose best must show
		// as 7.
		PlayerPrefs.SetInt("hi_level_gym_1", 7);
		Start("top2", "gym", 1);

		Assert.Equal("Score", Get<UILabel>("ScoreText").text);
		Assert.Equal("Best", Get<UILabel>("BestText").text);
		Assert.Contains("ad: admob ready", Engine.lines);
		Assert.Contains("ad: banner shown", Engine.lines);
		Assert.Equal("7", game.bestScoreLabel.text);
		Assert.Equal(Settings.arrowColors["gym"], Get<UILabel>("ScoreLabel").color);
		Assert.Equal(Settings.arrowColors["gym"], Get<UILabel>("BestScoreLabel").color);
		Assert.Equal("ses_var", game.soundButtonSprite.spriteName);
		Assert.Contains("sound: sound_gym (loop)", Engine.lines);
		// Difficulty 1 opens the medium child of the room and leaves easy off; the wall, target
		// and start point are taken from that child.
		var level = Find("theme_gym").transform.Find("medium");
		Assert.True(level.gameObject.active);
		Assert.False(Find("theme_gym").transform.Find("easy").gameObject.active);
		Assert.Equal(level.Find("cam/wall").gameObject, game.wall);
		Assert.Equal(level.Find("bucket/ballTarget").gameObject, game.ballTarget);
		Assert.Equal(level.Find("ballStartPoint").gameObject, game.ballStartPoint);
		Assert.Equal("top2", ball.name);
		Assert.Equal(Vector3.one * Settings.ballStartupScale["top2"], ball.transform.localScale);
		Assert.Equal(ball.GetComponent<BallController>(), game.ballController);
		Assert.Equal(game.ballTarget, game.ballController.ballTarget);
		Assert.False(Find("Base").GetComponent<BoxCollider>().isTrigger);
	}

	[Fact]
	public void TheBathroomFanComesAfterThirteenToEighteenSecondsThenEveryTwentyTwoWhileSoundIsOn()
	{
		Start("top1", "bathroom");
		Assert.Contains("sound: sound_bathroom_2 (loop)", Engine.lines);
		// The first fan sound falls between 12.8 and 18 seconds, and one more comes 22 seconds
		// later.
		Engine.Wait(12.8f);
		Assert.Equal(0, Count("sound: sound_bathroom_1"));
		Engine.Wait(5.2f);
		Assert.Equal(1, Count("sound: sound_bathroom_1"));
		Engine.Wait(22f);
		Assert.Equal(2, Count("sound: sound_bathroom_1"));
		// Sound off and on again: afterwards only one looping source may remain, so the ambience
		// is not doubled, and the fan keeps its 22 second rhythm.
		Send("GameController", "OnClickListener", Find("SoundButton"));
		Send("GameController", "OnClickListener", Find("SoundButton"));
		Engine.Wait(Engine.step);
		Assert.Single(Find("GameController").GetComponents<AudioSource>(), a => a.loop);
		Engine.Wait(22f);
		Assert.Equal(3, Count("sound: sound_bathroom_1"));
		// With sound off the fan stays quiet, so the count holds at 3.
		Send("GameController", "OnClickListener", Find("SoundButton"));
		Engine.Wait(22f);
		Assert.Equal(3, Count("sound: sound_bathroom_1"));
	}

	[Fact]
	public void EachResetDrawsAWindWithItsArrowAndPutsTheBallAtTheStart()
	{
		Start("top1");
		var sides = new System.Collections.Generic.HashSet<bool>();
		// Twelve resets, each drawing a new wind; across them both sides must show up.
		for (int i = 0; i < 12; i++)
		{
			game.ballController.resetBall();
			// The shown size is the wind's magnitude over 1.7, so with sizes from 1 to 5.5 the
			// wind lies between 1.7 and 9.35 either way, rounded to two decimals; a wind of -3.4,
			// for example, shows 2 on the left arrow.
			float wind = ball.GetComponent<ConstantForce>().force.x, size = Mathf.Abs(wind) / 1.7f;
			sides.Add(wind < 0);
			Assert.Equal(game.ballController.spd, wind);
			Assert.InRange(size, 1f, 5.5f);
			Assert.Equal(System.Math.Round(wind, 2), wind, 4);
			Assert.Equal(wind < 0, Find("ruzgar_sol").active);
			Assert.Equal(wind >= 0, Find("ruzgar_sag").active);
			var side = Find(wind < 0 ? "ruzgar_sol" : "ruzgar_sag").transform;
			Assert.Equal(Settings.arrowColors["office"], side.Find("ok").GetComponent<UISprite>().color);
			Assert.True(Mathf.Abs(float.Parse(side.Find("text").GetComponent<UILabel>().text) - size) < 0.01f);
			// Each reset also parks the ball, kinematic, at (0, 13.5, 0).
			Assert.True(ball.rigidbody.isKinematic);
			Assert.Equal(new Vector3(0f, 13.5f, 0f), ball.transform.position);
		}
		Assert.Equal(2, sides.Count);
	}

	[Fact]
	public void TheDuckHasItsOwnTargetAndSpinsWithTheWind()
	{
		Start("top7");
		Assert.Equal(new Vector3(-0.3689044f, 33.65982f, -7.122413f), game.ballTarget.transform.localPosition);
		for (int i = 0; i < 8; i++)
		{
			game.ballController.resetBall();
			var force = ball.GetComponent<ConstantForce>();
			// The torque's sign follows the wind's side, so multiplying by the sign of the force
			// leaves one of four fixed values.
			Assert.Contains(force.torque.x * System.Math.Sign(force.force.x), new[] { 5f, 4f, 3f, -7f });
			Assert.Equal(Settings.ballStartupMass["top7"], ball.rigidbody.mass);
		}
	}

	[Fact]
	public void AnUpwardSwipeThrowsTowardTheTargetWithTheWindCorrection()
	{
		Start("top1", "office", 1);
		// time is the flight time in seconds that the expected velocity is worked out for.
		float wind = ball.GetComponent<ConstantForce>().force.x, time = 3.6f;
		Vector3 target = game.ballTarget.transform.position;
		// This swipe runs 100 across and 300 up, a lean of atan(100/300) = 18.434948 degrees.
		Swipe(240f, 100f, 340f, 400f);

		// The negated lean over 7 enters like an acceleration, and drift undoes the wind over the
		// same time; x mixes them 55 to 45. With time 3.6, t² = 12.96 and swipe = 0.5 × 2.633564 ×
		// 12.96 ≈ 17.07, so x ≈ 9.39 + 0.45 × drift.
		float swipe = -0.5f * -18.434948f / 7f * time * time, drift = -0.5f * wind * time * time;
		float x = (swipe * 55f + drift * 45f) / 100f;
		// The velocity that reaches the target from the start height 13.5 in time seconds: each
		// offset is divided by time, with 0.5 × 9.81 × 12.96 ≈ 63.57 added upward to make up
		// gravity's drop.
		var expected = (new Vector3(target.x + x, target.y - 13.5f + 0.5f * 9.81f * time * time, target.z)) / time;
		Assert.False(ball.rigidbody.isKinematic);
		Assert.Equal(expected.x, ball.rigidbody.velocity.x, 3);
		Assert.Equal(expected.y, ball.rigidbody.velocity.y, 3);
		Assert.Equal(expected.z, ball.rigidbody.velocity.z, 3);
		Assert.True(game.atis_yon_aci.active);
		Assert.Equal(ball.transform.position, game.atis_yon_aci.transform.parent.position);
		// The direction arrow turns by the same lean about the forward axis.
		Assert.Equal(Quaternion.AngleAxis(-18.434948f, Vector3.forward) * Vector3.up, game.atis_yon_aci.transform.up);
		Assert.True(ball.GetComponent<TrailRenderer>().enabled);

		var first = ball.rigidbody.velocity;
		// A second swipe while the ball flies must leave its velocity alone.
		Swipe(240f, 100f, 240f, 500f);
		Assert.Equal(first, ball.rigidbody.velocity);
	}

	[Fact]
	public void AShortOrDownwardSwipeOrAHeldThrowDoesNothing()
	{
		Start("top3");
		// Only 40 units tall, too short to throw.
		Swipe(240f, 100f, 240f, 140f);
		// A downward swipe, which must not throw either.
		Swipe(240f, 400f, 240f, 100f);
		// With this flag false even a full upward swipe is ignored.
		game.firlayabilir = false;
		Swipe(240f, 100f, 240f, 400f);
		Assert.True(ball.rigidbody.isKinematic);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
	}

	[Fact]
	public void ScoringCountsOnceSavesTheBestStampsItAndUnlocksTheNextLevel()
	{
		Start("top1");
		// The second hit in the same throw must not count again.
		Engine.Hit(ball, Find("Base"));
		Engine.Hit(ball, Find("Base"));
		Assert.False(ball.renderer.enabled);
		Assert.Equal("1", game.scoreLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("hi_level_office_0"));
		Assert.Contains("animation: scorePanel skoruyari", Engine.lines);
		Assert.Contains("sound: kagit_iceriye", Engine.lines);
		// The first score is saved as best but brings no pane; the second score brings the pane,
		// the applause and the stamp.
		Assert.False(game.highScorePane.active);
		Engine.Wait(2.1f);
		Assert.True(ball.renderer.enabled);
		Assert.True(ball.rigidbody.isKinematic);

		ScoreOnce();
		Assert.Equal("2", game.bestScoreLabel.text);
		Assert.True(game.highScorePane.active);
		Assert.Contains("animation: highScorePane highscore", Engine.lines);
		Assert.Contains("sound: alkis", Engine.lines);
		Assert.Contains("sound: sound_stamp", Engine.lines);
		// The next level is still closed after two scores and opens on the third.
		Assert.Equal(0, PlayerPrefs.GetInt("M_2_status"));

		ScoreOnce();
		Assert.Equal(1, PlayerPrefs.GetInt("M_2_status"));
		Assert.Equal(1, Count("animation: levelUp LevelUnlocked_in"));
		Assert.Equal(1, Count("sound: levelunlockedsound"));
		// The pane played once; the third score does not repeat it.
		Assert.Equal(1, Count("animation: highScorePane highscore"));
		Engine.Wait(4f);
		Assert.False(game.highScorePane.active);
	}

	[Fact]
	public void AStampPastFiveWhistlesOnceAGameAndAFailRearmsTheStamp()
	{
		// A stored best of 5 at difficulty 2, which the sixth score beats.
		PlayerPrefs.SetInt("hi_level_office_2", 5);
		Start("top4", "office", 2);
		for (int i = 0; i < 6; i++) ScoreOnce();
		Assert.Equal(1, Count("sound: islik"));
		Assert.Equal(1, Count("animation: highScorePane highscore"));

		// A wall hit fails the throw and ends the streak; the next run of seven brings the pane
		// back, but the whistle stays at one for the game.
		Engine.Hit(ball, Find("wall"));
		Engine.Wait(2.1f);
		for (int i = 0; i < 7; i++) ScoreOnce();
		Assert.Equal(7, PlayerPrefs.GetInt("hi_level_office_2"));
		Assert.Equal(2, Count("animation: highScorePane highscore"));
		Assert.Equal(1, Count("sound: islik"));
	}

	[Fact]
	public void TheSuccessSoundFitsTheBallAndTheRoom()
	{
		Start("top2", "gym");
		ScoreOnce();
		Start("top2", "hospital");
		ScoreOnce();
		// The same ball scores with a different sound in each room.
		Assert.Equal(new[] { "sound: sert_top_iceriye_plastik", "sound: sert_top_iceriye_metal" }, Engine.lines.Where(l => l.StartsWith("sound: sert_top_iceriye")));
	}

	[Fact]
	public void AMissEndsTheStreakKeepsTheBestAndResetsTheBall()
	{
		Start("top1");
		ScoreOnce();
		// A miss after a score sets the streak to 0 but keeps the best, and its saved value, at 1.
		Engine.Hit(ball, Find("wall_left"));
		Assert.Equal("0", game.scoreLabel.text);
		Assert.Equal("1", game.bestScoreLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("hi_level_office_0"));
		Assert.Contains("sound: kagit_top_disariya", Engine.lines);
		Engine.Wait(2.1f);
		Assert.True(ball.rigidbody.isKinematic);

		// Once Base has scored, a later ground hit does not take the point back.
		Engine.Hit(ball, Find("Base"));
		Engine.Hit(ball, Find("ground_base"));
		Assert.Equal("1", game.scoreLabel.text);
	}

	[Fact]
	public void AContactThatDecidesNothingFailsSilentlyFourSecondsLater()
	{
		Start("top5");
		ScoreOnce();
		var rim = new GameObject("rim");
		// A collider that is neither Base nor a wall decides nothing, so the throw stays open.
		rim.AddComponent<BoxCollider>();
		Engine.Hit(ball, rim);
		// The silent fail lands between 3.9 and 4.1 seconds, with no fail sound.
		Engine.Wait(3.9f);
		Assert.Equal("1", game.scoreLabel.text);
		Engine.Wait(0.2f);
		Assert.Equal("0", game.scoreLabel.text);
		Assert.DoesNotContain(Engine.lines, l => l.StartsWith("sound: sert_top_disariya"));
	}

	[Fact]
	public void ThePillowSlowsAPlainBallOnceAThrowAndTakesOnlyTheDucksWind()
	{
		Start("top1");
		Swipe(240f, 100f, 240f, 400f);
		// The pull from ball to target is taken right after the throw, before the pillow.
		Vector3 pull = game.ballTarget.transform.position - ball.transform.position;
		Engine.Enter(Find("pillow"), ball);
		// Entering twice in one throw counts once: the mass stays 4 and the sound plays once.
		Engine.Enter(Find("pillow"), ball);
		Assert.Equal(4f, ball.rigidbody.mass);
		// The new velocity is two units up plus the pull, all divided by the new mass 4.
		Assert.Equal((Vector3.up * 2f + pull) / 4f, ball.rigidbody.velocity);
		Assert.Equal(1, Count("sound: kenar_sesler_kagit_metal"));

		// The duck takes another path: the pillow zeroes its wind and leaves its mass at the
		// startup value.
		Start("top7");
		Engine.Enter(Find("pillow"), ball);
		Assert.Equal(0f, ball.GetComponent<ConstantForce>().force.x);
		Assert.Equal(Settings.ballStartupMass["top7"], ball.rigidbody.mass);
	}

	[Fact]
	public void GroundAndWallsFailABallColliderAndTheSphereCountsOne()
	{
		Start("top1");
		// top9 is a bare collider named like a ball; cup, below, is not.
		var stray = new GameObject("top9");
		stray.AddComponent<BoxCollider>();
		var sphere = new GameObject("Sphere");
		sphere.AddComponent<BoxCollider>();
		// A GroundTrigger on an object named Sphere counts the score for the object named top.
		sphere.AddComponent<GroundTrigger>().gameController = game;
		var top = new GameObject("top");
		top.AddComponent<BoxCollider>();

		Engine.Hit(top, sphere);
		Assert.Equal(1, game.score);
		Engine.Wait(2.1f);
		var cup = new GameObject("cup");
		cup.AddComponent<BoxCollider>();
		// A cup on the wall changes nothing; top9 on the wall fails the streak.
		Engine.Hit(cup, Find("wall"));
		Assert.Equal(1, game.score);
		Engine.Hit(stray, Find("wall"));
		Assert.Equal(0, game.score);
	}

	[Fact]
	public void TheGameSoundButtonFlipsTheSoundAndStartsTheAmbienceAgain()
	{
		Start("top1");
		// Each tap flips the stored sound, the button sprite and the global pause.
		Send("GameController", "OnClickListener", Find("SoundButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("ses_yok", game.soundButtonSprite.spriteName);
		Assert.True(AudioListener.pause);
		Send("GameController", "OnClickListener", Find("SoundButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("ses_var", game.soundButtonSprite.spriteName);
		Assert.False(AudioListener.pause);
		// Turning sound back on starts the office ambience a second time.
		Assert.Equal(2, Count("sound: sound_office (loop)"));
	}

	[Fact]
	public void WindButtonsSetTheBallsWind()
	{
		Start("top1");
		// hiz_10 sets a wind of 10 both on the controller and along x of the ball's force; the
		// panel object itself zeroes it.
		Send("GameController", "secHiz", Find("hiz_10"));
		Assert.Equal(10f, game.ballController.spd);
		Assert.Equal(new Vector3(10f, 0f, 0f), ball.GetComponent<ConstantForce>().force);
		Send("GameController", "secHiz", Find("windButtons"));
		Assert.Equal(Vector3.zero, ball.GetComponent<ConstantForce>().force);
	}

	[Fact]
	public void TheFirstGamePlaysTheTutorialWhichEndsThreeSecondsAfterItsLastStep()
	{
		Start("top1", tutorialDone: 0);
		Assert.True(game.tutorialContainer.active);
		// While the tutorial runs the banner is held back.
		Assert.DoesNotContain("ad: banner shown", Engine.lines);
		Assert.Equal("1.15", Get<UILabel>("text").text);
		Engine.Wait(2.4f);
		Assert.Contains("animation: phase_1 tutorial_a_1", Engine.lines);
		Assert.Equal(Vector3.zero, game.tutorialContainer.transform.position);
		// A swipe during the tutorial throws nothing, so the ball stays kinematic.
		Swipe(240f, 100f, 240f, 400f);
		Assert.True(ball.rigidbody.isKinematic);

		var one = Get<TutorialAnimationDirector>("phase_1");
		// The animation events step the tutorial's caption and arrows in order.
		Send("phase_1", "sekans_0");
		Assert.Equal("Toss the ball", one.ortalabel.text);
		Send("phase_1", "sekans_1");
		Assert.Equal("from here", one.ortalabel.text);
		Assert.True(one.ok1.active);
		Send("phase_1", "sekans_2");
		Assert.Equal("into the bin!", one.ortalabel.text);
		Assert.True(Find("parmak").active);
		Assert.True(one.ok2.active && !one.ok1.active);
		// After the last step phase_1 is off within 0.02 seconds.
		Send("phase_1", "sekans_3");
		Engine.Wait(0.02f);
		Assert.False(Find("phase_1").active);
		var arrow = Get<ShootDirectionAnimationController>("yon");
		Assert.False(arrow.yon_1.active);
		// Each arrow phase lights the next part; reset turns all three off.
		Send("yon", "animPhase_1");
		Assert.True(arrow.yon_1.active && !arrow.yon_2.active);
		Send("yon", "animPhase_2");
		Assert.True(arrow.yon_2.active && !arrow.yon_3.active);
		Send("yon", "animPhase_3");
		Assert.True(arrow.yon_3.active);
		Send("yon", "reset");
		Assert.False(arrow.yon_1.active || arrow.yon_2.active || arrow.yon_3.active);
		var two = Get<TutorialAnimationDirector>("phase_2");
		Assert.Equal("Mind the wind arrow.", two.ortalabel.text);
		Send("phase_2", "sekans_4");
		Assert.Equal("The wind pushes the ball aside.", two.ortalabel.text);
		Send("phase_2", "sekans_5");
		Assert.Equal("Have fun!", two.ortalabel.text);
		// The tutorial ends 3 seconds after sekans_5: still on at 2.9, off by 3.1, then stored as
		// done and the banner shown.
		Engine.Wait(2.9f);
		Assert.True(game.tutorialmode);
		Engine.Wait(0.2f);

		Assert.False(game.tutorialContainer.active);
		Assert.False(game.tutorialmode);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialmode"));
		Assert.Contains("ad: banner shown", Engine.lines);
	}

	[Fact]
	public void SkippingTheTutorialLetsTheBallBeThrownHalfASecondLater()
	{
		Start("top1", tutorialDone: 0);
		// Skipping hides the tutorial and stores it as done at once, while tutorialmode stays on,
		// so the throw is tried after 0.52 seconds.
		Send("tutorial", "skip");
		Assert.False(game.tutorialContainer.active);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialmode"));
		Assert.True(game.tutorialmode);
		Engine.Wait(0.52f);
		Swipe(240f, 100f, 240f, 400f);
		Assert.False(ball.rigidbody.isKinematic);
	}

	[Fact]
	public void TheBannerLiftsTheFooterOnceAndGoesWithTheScene()
	{
		Start("top1");
		// The footer is already at 50 after the banner's first show, and another show must not
		// raise it again.
		Assert.Equal(50f, game.footersound.transform.localPosition.y);
		game.admobShow();
		Assert.Equal(50f, game.footersound.transform.localPosition.y);
		// Leaving the scene destroys the banner.
		Engine.Load("MainMenu");
		Assert.Contains("ad: banner destroyed", Engine.lines);
	}

	[Fact]
	public void TheMenuButtonAndEscapeShowTheLoadingScreenAndOpenTheMenuASecondLater()
	{
		Start("top1");
		// The menu button shows the loading screen and sets showChartboost for the menu; the scene
		// loads between 0.9 and 1.1 seconds later.
		Send("GameController", "ToMainMenu", Find("MenuButton"));
		Assert.True(Find("screen").active);
		Assert.Equal(1, PlayerPrefs.GetInt("showChartboost"));
		Engine.Wait(0.9f);
		Assert.DoesNotContain("scene: MainMenu", Engine.lines);
		Engine.Wait(0.2f);
		Assert.Contains("scene: MainMenu", Engine.lines);

		Start("top1");
		// Escape takes the same path, giving a second MainMenu load.
		Engine.Key(KeyCode.Escape);
		Assert.True(Find("screen").active);
		Engine.Wait(1.1f);
		Assert.Equal(2, Count("scene: MainMenu"));
	}

	[Fact]
	public void ThePhotoLevelFindsItsTargetByNameAndScores()
	{
		// The Capture scene, whose target the ball finds by name.
		Start("top2", scene: "Capture");
		Swipe(240f, 100f, 240f, 400f);
		Assert.Equal(GameObject.Find("ballTarget"), game.ballController.ballTarget);
		Assert.True(ball.rigidbody.velocity.z > 0f);
		Engine.Hit(ball, Find("Base"));
		Assert.Equal("1", game.scoreLabel.text);
	}
}
