// Stand-in for the Unity engine's application services (Application, AsyncOperation, Screen,
// QualitySettings, Debug, Time, Input, PlayerPrefs, Resources, WWW, WWWForm, AndroidJavaClass): a
// plain stand-in. PlayerPrefs persist in a file, WWW does the real request, the rest is what the
// host sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public enum SystemLanguage { English, French, German, Italian, Portuguese, Russian, Spanish, Turkish, Unknown }

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	public enum KeyCode { None, Escape }

	public static class Application
	{
		public static SystemLanguage systemLanguage = FromCulture();
		/// <summary>
		/// Fixed at Android here and settable, while Unity reports the platform the player actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>The folder named by GAME_DATA, else one under the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BinToss");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		static SystemLanguage FromCulture()
		{
			SystemLanguage l;
			string name = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
			return Enum.TryParse(name, out l) ? l : SystemLanguage.Unknown;
		}

		public static void OpenURL(string url) { Engine.Log("url: " + url); }

		public static void Quit()
		{
			Engine.Log("quit");
			Engine.quit = true;
		}

		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadLater(levelName); }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 and settable, while Unity's Screen reports the real display size.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public static class QualitySettings
	{
		internal static int level;
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("warning: " + message); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static Vector3 position;
		internal static bool down, up;
		internal static KeyCode key;

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode k) { return k == key; }
	}

	/// <summary>Kept in a file, "prefs", in the persistent data folder, written at each change.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> all;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (all != null) return all;
				all = new Dictionary<string, object>();
				string file = Path.Combine(Application.persistentDataPath, "prefs");
				if (File.Exists(file))
				{
					foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					{
						string v = Uri.UnescapeDataString(p[2]);
						all[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? (object)int.Parse(v) : v;
					}
				}
				return all;
			}
		}

		static void Set(string key, object value)
		{
			// Every SetInt or SetString rewrites the whole file at once; Unity keeps prefs in
			// memory and writes them on PlayerPrefs.Save or at quit.
			Prefs[key] = value;
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "prefs"), all.Select(p =>
				(p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString())));
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : string.Empty;
		}
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources
	{
		/// <summary>A prefab that the host has registered under that name, else null.</summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			return Engine.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>Does the request at once, so that it is done when the script first waits on it; a
	/// file: address reads the file.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		byte[] bytes;

		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// A blank texture named after the file in the address; Unity decodes the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D { name = Path.GetFileName(new Uri(url).LocalPath) }; } }
		public string url { get; private set; }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Engine.Log("www: " + (form == null ? "GET " : "POST ") + url);
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
				else
				{
					// The constructor blocks until the answer comes or the ten-second timeout
					// ends, where Unity's WWW downloads in the background.
					var answer = form == null ? client.GetAsync(uri).Result : client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).Result;
					answer.EnsureSuccessStatusCode();
					bytes = answer.Content.ReadAsByteArrayAsync().Result;
				}
			}
			catch (Exception e)
			{
				error = (e is AggregateException ? e.InnerException : e).Message;
			}
		}
	}

	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }

		/// <summary>There is no Java side here: the call does nothing.</summary>
		public void CallStatic(string methodName, params object[] args) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
