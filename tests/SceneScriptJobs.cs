/*
 * Checks standalone scripts of the MainMenu and Sandbox scenes: photo import, starting equipment,
 * spawning, a kill zone and new-ball labels. Each test loads a scene and waits past the moment a
 * script acts. It then inspects objects, prefs, files and log lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptJobs : Play
{
	/// <summary>
	/// The Sandbox scene is always entered after a tenth of a second in MainMenu.
	/// </summary>
	static void Sandbox()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Engine.Load("Sandbox");
	}

	[Fact]
	public void APickedPhotoIsCopiedToTossPngAndTheCaptureLevelOpensThreeSecondsLater()
	{
		string picked = Path.Combine(data, "picked.jpg");
		File.WriteAllText(picked, "photo");
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Send("MenuController", "fotoGeldi", picked);

		// The copy lands in the test's data folder, and the fname pref holds its persistent path.
		Assert.Equal("photo", File.ReadAllText(Path.Combine(data, "toss.png")));
		Assert.Equal(Application.persistentDataPath + "/toss.png", PlayerPrefs.GetString("fname"));
		Assert.True(Find("screen").active);
		// Capture opens between 2.9 and 3.1 s after the photo arrives.
		Engine.Wait(2.9f);
		Assert.DoesNotContain("scene: Capture", Engine.lines);
		Engine.Wait(0.2f);
		Assert.Equal("scene: Capture", Engine.lines.Last(l => l.StartsWith("scene:")));
		Assert.True(Get<ControllerGame>("GameController").customGameScene);
	}

	[Fact]
	public void AMissingPhotoThrowsAndOpensNoLevel()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Send("MenuController", "fotoGeldi", Path.Combine(data, "none.jpg"));
		Assert.IsType<FileNotFoundException>(Assert.Single(Engine.errors));
		// The expected exception is cleared so that the base Dispose check on Engine.errors
		// passes.
		Engine.errors.Clear();

		Engine.Wait(3.1f);
		Assert.False(PlayerPrefs.HasKey("fname"));
		Assert.DoesNotContain("scene: Capture", Engine.lines);
	}

	[Fact]
	public void EquipItemsEquipsTheKnownIdsWarnsForTheOthersAndRemovesItself()
	{
		Sandbox();
		Engine.Wait(0.04f);

		InvGameItem sword = Assert.Single(Get<InvEquipment>("hero").equipped);
		Assert.Equal(1, sword.id);
		Assert.InRange((int)sword.quality, 0, 11);
		Assert.InRange(sword.itemLevel, 5, 9);
		Assert.Contains("warning: Can't resolve the item ID of 99", Engine.lines);
		Assert.Null(Get<EquipItems>("hero"));
		Assert.IsType<Transform>(Assert.Single(Find("bystander").GetComponents<Component>()));
	}

	[Fact]
	public void Test5SpawnsTop8AtTheOrigin()
	{
		Sandbox();
		Engine.Wait(0.02f);
		Assert.Equal(Vector3.zero, Find("top8(Clone)").transform.position);
	}

	[Fact]
	public void Collider5DestroysTop8OnContactAndWhatEntersItsTriggerHalfASecondLater()
	{
		Sandbox();
		Engine.Hit(Find("killzone"), Find("crate"));
		Engine.Hit(Find("killzone"), Find("top8"));
		Engine.Wait(0.02f);
		Assert.Null(Find("top8"));
		Assert.NotNull(Find("crate"));

		var box = new GameObject("box").AddComponent<BoxCollider>().gameObject;
		Engine.Enter(Find("killzone"), Find("crate"));
		Engine.Wait(0.2f);
		Engine.Enter(Find("killzone"), box);
		// The crate goes between 0.44 and 0.54 s after its own entry. The box enters 0.2 s later
		// and goes between 0.34 and 0.54 s after its entry, so each entry keeps its own delay.
		Engine.Wait(0.24f);
		Assert.NotNull(Find("crate"));
		Engine.Wait(0.1f);
		Assert.Null(Find("crate"));
		Assert.True(box);
		Engine.Wait(0.2f);
		Assert.False(box);
	}

	[Fact]
	public void ANewBallLabelStaysOnlyWhereItsGosterPrefIsOne()
	{
		PlayerPrefs.SetInt("top6_new_goster", 1);
		PlayerPrefs.SetInt("top7_new_goster", 0);
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Assert.True(Find("top6_new").active);
		Assert.False(Find("top7_new").active);
		// top10 has no goster pref at all, and a missing pref hides its label just as 0 does.
		Assert.False(Find("top10_new").active);
	}
}
