// Working replacement, own code, for the parts of the NGUI plug-in that the scripts use: the
// widgets UILabel, UISprite and UITexture, Localization, NGUITools.RandomRange and the inventory
// classes of its example (InvDatabase, InvBaseItem, InvGameItem, InvEquipment). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>The game's strings, from "&lt;Language&gt;.txt" beside the program (key = value lines) for the
/// Language pref; English where that language has no file, the key itself where the file lacks it.</summary>
public class Localization : MonoBehaviour
{
	public static Localization instance;

	void Awake()
	{
		instance = this;
	}

	public string Get(string key)
	{
		string file = Path.Combine(AppContext.BaseDirectory, PlayerPrefs.GetString("Language") + ".txt");
		if (!File.Exists(file)) file = Path.Combine(AppContext.BaseDirectory, "English.txt");
		string line = File.ReadAllLines(file).FirstOrDefault(l => l.Split('=')[0].Trim() == key);
		return line == null ? key : line.Substring(line.IndexOf('=') + 1).Trim();
	}
}

public static class NGUITools
{
	/// <summary>An int from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}
}

public class InvBaseItem
{
	public int id;
	public string name;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Ruined, Cracked, Chipped, Plain, Sound, Fine, Keen, Refined, Noble, Gleaming, Heroic, Mythic }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Sound;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

/// <summary>Holds item templates; FindByID looks in every database of the scene.</summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvBaseItem FindByID(int id)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(InvDatabase)).Cast<InvDatabase>().SelectMany(d => d.items).FirstOrDefault(i => i.id == id);
	}
}

public class InvEquipment : MonoBehaviour
{
	public List<InvGameItem> equipped = new List<InvGameItem>();

	public InvGameItem Equip(InvGameItem item)
	{
		equipped.Add(item);
		return item;
	}
}
