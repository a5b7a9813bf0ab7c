using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. Registers the layouts and prefabs, loads the menu, then runs
/// the host events read from standard input, one a line (# starts a comment).
/// </summary>
public static class Program
{
	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Settings.serverUrl = Environment.GetEnvironmentVariable("AD_SERVER") ?? new Uri(Path.Combine(AppContext.BaseDirectory, "adnetworks.json")).AbsoluteUri;
		Setting.iconAdvertiseIMG = Environment.GetEnvironmentVariable("AD_ICON") ?? string.Empty;
		Layouts.Register();
		Engine.Load("MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Event(line);
	}

	/// <summary>Runs one host event; what goes wrong is printed and the host goes on.</summary>
	public static void Event(string line)
	{
		line = line.Split('#')[0].Trim();
		if (line.Length == 0) return;
		Engine.Log("> " + line);
		try
		{
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		catch (Exception e)
		{
			Engine.Log("host: " + e.Message);
		}
	}

	/// <summary>An object of the scene by name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? Engine.Scene().FirstOrDefault(g => g.name == name);
	}

	static GameObject Object(string name)
	{
		var g = Find(name);
		if (g == null) throw new ArgumentException("no object named " + name);
		return g;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string[] e)
	{
		switch (e[0])
		{
		case "load":
			Engine.Load(e[1]);
			break;
		case "wait":
			Engine.Wait(F(e[1]));
			break;
		case "swipe":
			Engine.Press(new Vector3(F(e[1]), F(e[2]), 0f), true, false);
			Engine.Press(new Vector3(F(e[3]), F(e[4]), 0f), false, true);
			break;
		case "press":
			Engine.Press(new Vector3(F(e[1]), F(e[2]), 0f), true, true);
			break;
		case "key":
			Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), e[1]));
			break;
		case "send":
			Engine.Send(Object(e[1]), e[2], e.Skip(3).Select(a => (object)Find(a) ?? a).ToArray());
			break;
		case "hit":
			Engine.Hit(Object(e[1]), Object(e[2]));
			break;
		case "enter":
			Engine.Enter(Object(e[1]), Object(e[2]));
			break;
		case "add":
			Add(Object(e[1]).AddComponent(e[2]), e);
			break;
		case "show":
			Show(Object(e[1]));
			break;
		case "prefs":
			foreach (var p in Engine.Prefs().OrderBy(p => p.Key)) Engine.Log(p.Key + " = " + p.Value);
			break;
		default:
			throw new ArgumentException("no such event: " + e[0]);
		}
	}

	/// <summary>A script added to an object, as the editor would: each FIELD OBJECT pair after it sets
	/// that public field to the object, or to its component of the field's type.</summary>
	static void Add(Component c, string[] e)
	{
		for (int i = 3; i + 1 < e.Length; i += 2) Layouts.Set(c, c.GetType().GetField(e[i]), Object(e[i + 1]));
	}

	static void Show(GameObject g)
	{
		var label = g.GetComponent<UILabel>();
		var sprite = g.GetComponent<UISprite>();
		Engine.Log(g.name + ": " + (g.active ? "active" : "inactive") + " at " + g.transform.position + " scale " + g.transform.localScale
			+ (label != null ? " text \"" + label.text + "\"" : string.Empty)
			+ (sprite != null ? " sprite " + sprite.spriteName : string.Empty)
			+ (g.renderer != null && g.renderer.material.mainTexture != null ? " texture " + g.renderer.material.mainTexture.name + (g.renderer.enabled ? string.Empty : " (hidden)") : string.Empty)
			+ (g.rigidbody != null ? " velocity " + g.rigidbody.velocity + (g.rigidbody.isKinematic ? " kinematic" : string.Empty) : string.Empty));
	}
}
