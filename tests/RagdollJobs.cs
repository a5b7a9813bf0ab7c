/*
 * Checks the ragdoll toys of the Game scene. Each test opens the scene through Open and drives it
 * with swipes, sent messages and simulated hits or trigger entries. It then reads rigidbody flags,
 * constant forces, the score label and the engine's log lines. Bodies, Calm and Woken reduce the
 * joint bodies of a toy's BallController to one verdict on all its limbs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RagdollJobs : Play
{
	static List<Rigidbody> Bodies(GameObject toy) { return toy.GetComponent<BallController>().joints.Select(j => j.rigidbody).ToList(); }

	/// <summary>
	/// At rest means every joint body is kinematic with gravity off, so one awake limb makes this
	/// false.
	/// </summary>
	static bool Calm(GameObject toy) { return Bodies(toy).All(b => b.isKinematic && !b.useGravity); }

	/// <summary>
	/// Only isKinematic is checked, so a woken toy passes whether or not gravity is on.
	/// </summary>
	static bool Woken(GameObject toy) { return Bodies(toy).All(b => !b.isKinematic); }

	[Fact]
	public void ASavedToyStartsTurnedScaledAtTheRoomsTargetWithWindAndLimbsAtRest()
	{
		var toy = Open("Game", "top10", "bathroom", 1);

		Assert.Equal(Vector3.one * Settings.ballStartupScale["top10"], toy.transform.localScale);
		Assert.Equal(-Vector3.forward, toy.transform.forward);
		Assert.Equal(new Vector3(1.222378f, 64.2549f, 26.98513f), Find("ballTarget").transform.localPosition);
		float wind = toy.GetComponent<BallController>().spd;
		Assert.NotEqual(0f, wind);
		// The Root limb's force is the controller's spd divided by 7, so spd = 14 would give (2,
		// 0, 0).
		Assert.Equal(new Vector3(wind / 7f, 0f, 0f), Find("Root").GetComponent<ConstantForce>().force);
		Assert.Equal(5f, Find("Root").GetComponent<ConstantForce>().torque.x);
		Assert.True(Calm(toy));

		// Sending secHiz the hiz_3 object sets the toy's own force and spd to 3, separately from
		// the Root force checked above.
		Send("GameController", "secHiz", Find("hiz_3"));
		Assert.Equal(new Vector3(3f, 0f, 0f), toy.GetComponent<ConstantForce>().force);
		Assert.Equal(3f, toy.GetComponent<BallController>().spd);
	}

	[Fact]
	public void ASwipeThrowsEveryBodyWithinNinetyAgainstTheWindAndSixSecondsLaterANewToy()
	{
		var toy = Open("Game", "top10", "office", 1);
		var far = new GameObject("far");
		far.AddComponent<BoxCollider>();
		far.AddComponent<Rigidbody>();
		far.transform.position = new Vector3(0f, 0f, 200f);

		Swipe();
		float t = Settings.speedTable["office"][1], wind = Find("Root").GetComponent<ConstantForce>().force.x;
		Vector3 target = Find("ballTarget").transform.position;
		// The expected speed is displacement over flight time t from the start height 13.5. On y,
		// 0.5·9.81·t² is added to climb against gravity, and on x the wind drift
		// 0.5·wind·t²/32·45/100 is subtracted. With t = 1 and wind = 32 that drift is 0.225.
		var v = new Vector3(target.x - 0.5f * wind * t * t / 32f * 45f / 100f, target.y - 13.5f + 0.5f * 9.81f * t * t, target.z) / t;
		Assert.All(Bodies(toy), b => Assert.True(!b.isKinematic && b.useGravity && b.velocity == v));
		// A body placed at z = 200 stays still, so the throw does not reach every rigidbody in the
		// scene.
		Assert.Equal(Vector3.zero, far.rigidbody.velocity);

		// The old toy survives 5.8 s and is gone by 6.1 s, and the replacement under the same name
		// starts at rest.
		Engine.Wait(5.8f);
		Assert.True(toy);
		Engine.Wait(0.3f);
		Assert.False(toy);
		Assert.True(Calm(Find("top10")));

		// top10 cries on a throw when Random.Range(0, 4) gives 2 or 3.
		for (int i = 0; i < 7; i++)
		{
			Swipe();
			// Each wait lets the thrown toy be replaced before the next swipe, and the range
			// accepts from 2 to 6 crying throws out of 7.
			Engine.Wait(6.1f);
		}
		Assert.InRange(Engine.lines.Count(l => l == "sound: bebek_firlama_sesi"), 2, 6);
	}

	[Fact]
	public void ThePillowTakesTheWindALimbOnBaseScoresAndANewToyStarts()
	{
		var toy = Open("Game", "top6", "office", 0);
		Swipe();
		var head = Find("Head");
		Vector3 flight = head.rigidbody.velocity;

		// Entering the pillow zeroes the Root wind, keeps the limb's current velocity and sets its
		// mass to 1.
		Engine.Enter(Find("pillow"), head);
		Assert.Equal(0f, Find("Root").GetComponent<ConstantForce>().force.x);
		Assert.Equal(flight, head.rigidbody.velocity);
		Assert.Equal(1f, head.rigidbody.mass);
		Assert.True(Said("sound: kenar_sesler_ragdollar"));

		// A limb on Base scores and turns Base into a trigger. After 2.6 s a calm toy stands at
		// (0, 13.5, 0) with the trigger and isSuccess reset, so the next throw scores again.
		Engine.Hit(head, Find("Base"));
		Assert.Equal("1", Score());
		Assert.True(Find("Base").collider.isTrigger);
		Engine.Wait(2.6f);
		Assert.False(toy);
		toy = Find("top6");
		Assert.Equal(new Vector3(0f, 13.5f, 0f), toy.transform.position);
		Assert.True(Calm(toy));
		Assert.False(Find("Base").collider.isTrigger || Get<ControllerGame>("GameController").isSuccess);

		Swipe();
		Engine.Hit(Find("Head"), Find("Base"));
		Assert.Equal("2", Score());
	}

	[Fact]
	public void OnlyTheFirstLimbToLandDecidesTheThrowAndTheToyComesBackOnce()
	{
		Open("Game", "top6", "office", 0);
		Swipe();
		Engine.Hit(Find("Head"), Find("Base"));
		// The knee landing after the head is ignored, and only one createRagdoll follows.
		Engine.Hit(Find("Left_Knee"), Find("ground_base"));
		Engine.Wait(2.6f);
		var toy = Find("top6");
		Assert.Equal(1, Count("createRagdoll"));

		Swipe();
		Engine.Hit(Find("Head"), Find("wall"));
		Engine.Wait(1.1f);
		// This contact, 1.1 s after the wall hit, adds no fail, sound or second replacement.
		Engine.Hit(Find("Left_Knee"), Find("ground_base"));
		Assert.Equal("0", Score());
		Assert.Equal(1, Count("sound: ayi_disari"));
		Assert.Equal(1, Count("level fail"));
		Engine.Wait(1.5f);
		Assert.False(toy);
		Assert.True(Calm(Find("top6")));
		Engine.Wait(1.1f);
		Assert.Equal(2, Count("createRagdoll"));
	}

	[Fact]
	public void RagdollMessagesHideShowWakeAndCalmTheToy()
	{
		var toy = Open("Game", "top6", "office", 0);
		var skin = Find("Root").GetComponent<SkinnedMeshRenderer>();

		Engine.Send(toy, "hideRagdoll", null);
		Assert.False(skin.enabled);
		Engine.Send(toy, "showRagdoll", null);
		Assert.True(skin.enabled);

		Engine.Send(toy, "enableJoints", null);
		Assert.True(Woken(toy));
		Engine.Send(toy, "disableJoints", null);
		Assert.True(Calm(toy));
		Engine.Send(toy, "_enablerag", null);
		Assert.True(Woken(toy));
		Send("Root", "disableAll");
		Assert.True(Calm(toy));
		Engine.Send(toy, "enableAll", null);
		Assert.True(Woken(toy));
		Engine.Send(toy, "disableAll", null);
		Assert.True(Calm(toy));
		Engine.Send(toy, "ActivateRagdoll", null);
		Engine.Send(toy, "_deactivate", null);
		Assert.True(Calm(toy));

		var limb = new GameObject("limb").AddComponent<Rigidbody>();
		new GameObject("bear").AddComponent<teddy>().objeler.Add(limb.gameObject);
		Engine.Wait(Engine.step);
		Assert.True(limb.isKinematic);
	}

	[Fact]
	public void RagdollCharacterFollowsItsFirstChildAndAPressOrActivateRWakesAllForFiveSeconds()
	{
		var toy = Open("Game", "top6", "office", 0);
		var root = Find("Root");
		root.transform.localPosition = new Vector3(1f, 2f, 3f);
		var character = toy.AddComponent<RagdollCharacter>();
		character.cam = new GameObject("eye").AddComponent<Camera>();
		character.cube2 = Find("Base");
		new GameObject("finger").AddComponent<ragdollforce>().ball = toy;
		Engine.Send(toy, "enableJoints", null);

		// One step after enableJoints the toy is calm again, and the camera sits at the first
		// child's position offset by (-4, 0, +1).
		Engine.Wait(Engine.step);
		Assert.True(Calm(toy));
		Vector3 r = root.transform.position;
		Assert.Equal(new Vector3(r.x - 4f, r.y, r.z + 1f), character.cam.transform.position);

		// A press logs ActivateRagdoll twice and wakes every body with gravity on. The bodies stay
		// awake at 4.9 s and are calm by 5.1 s.
		Engine.Press(new Vector3(100f, 100f, 0f), true, true);
		Assert.True(Bodies(toy).All(b => !b.isKinematic && b.useGravity));
		Assert.Equal(2, Engine.lines.Count(l => l == "ActivateRagdoll"));
		Engine.Wait(4.9f);
		Assert.True(Woken(toy));
		Engine.Wait(0.2f);
		Assert.True(Calm(toy));
		Engine.Send(toy, "_deactivate", null);
		Assert.True(Calm(toy));
		Engine.Send(toy, "activate_r", null);
		Assert.True(Woken(toy));

		var bullet = new GameObject("bullet");
		bullet.AddComponent<BoxCollider>().isTrigger = true;
		var patch = bullet.AddComponent<RagdollBulletPatch>();
		Engine.Enter(bullet, Find("Head"));
		Assert.True(patch.trigered);
	}
}
