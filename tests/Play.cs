using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test starts from: the host's layouts and prefabs, an empty scene, fresh prefs in a
/// folder of its own and no ad server. A test fails when a script threw and the test did not
/// expect it.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string data = Directory.CreateTempSubdirectory("game-test").FullName;

	static Play()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Layouts.Register();
	}

	protected Play()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		Engine.Reset();
		Settings.adsLoaded = false;
		Settings.serverUrl = new Uri(Path.Combine(data, "adnetworks")).AbsoluteUri;
	}

	public void Dispose()
	{
		Assert.Empty(Engine.errors);
		Directory.Delete(data, true);
	}

	protected static GameObject Find(string name) { return Program.Find(name); }

	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	protected static bool Said(string text) { return Engine.lines.Any(l => l.Contains(text)); }

	protected static int Count(string line) { return Engine.lines.Count(l => l == line); }

	protected static string Score() { return Get<UILabel>("ScoreLabel").text; }

	/// <summary>Loads a play scene with these prefs saved, the tutorial seen unless told, and returns
	/// the ball.</summary>
	protected static GameObject Open(string scene, string ball, string theme = "office", int difficulty = 0, int sound = 1, int tutorialDone = 1)
	{
		PlayerPrefs.SetString("ball", ball);
		PlayerPrefs.SetString("theme", theme);
		PlayerPrefs.SetInt("levelDificulty", difficulty);
		PlayerPrefs.SetInt("sound", sound);
		PlayerPrefs.SetInt("tutorialmode", tutorialDone);
		Engine.Load(scene);
		Engine.Wait(0.1f);
		return Find(ball);
	}

	/// <summary>The mouse down at the first point for a frame, then up at the second.</summary>
	protected static void Swipe(float x1 = 240f, float y1 = 100f, float x2 = 240f, float y2 = 400f)
	{
		Engine.Press(new Vector3(x1, y1, 0f), true, false);
		Engine.Press(new Vector3(x2, y2, 0f), false, true);
	}

	protected static void Send(string target, string method, object value = null) { Engine.Send(Find(target), method, value); }
}
