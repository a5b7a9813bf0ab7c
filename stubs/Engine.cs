// Not a Unity class: the frame loop and scene keeping that the engine stand-in runs on. The host
// registers layouts and prefabs here, loads scenes, runs frames with a fixed step and hands in
// input, collisions and messages; the scripts reach it through the UnityEngine stand-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Frame adds this fixed 0.02 seconds to Time.time, unlike Unity's measured frame
		/// time; Wait(1) runs Round(1 / 0.02) = 50 frames.
		/// </summary>
		public const float step = 0.02f;

		/// <summary>Every console line of this run, and the scripts' exceptions.</summary>
		public static readonly List<string> lines = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quit;
		public static event Action frame;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>();
		static readonly List<(float at, MonoBehaviour target, string method, Action run)> invokes = new List<(float, MonoBehaviour, string, Action)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> doomed = new List<Object>();
		static bool building;
		static string nextLevel;
		static AsyncOperation nextLevelDone;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
		}

		public static void Log(string line)
		{
			lines.Add(line);
			Console.WriteLine(line);
		}

		static void Fail(Exception e)
		{
			if (e is TargetInvocationException) e = e.InnerException;
			errors.Add(e);
			Log("exception: " + e);
		}

		static MethodInfo Method(MonoBehaviour target, string method, int count)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && (count < 0 || x.GetParameters().Length == count));
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a script's method by name, public or not; an exception is printed, as the engine
		/// does, and the run goes on. Missing methods are passed over unless required.</summary>
		internal static object Call(MonoBehaviour target, string method, bool required, params object[] args)
		{
			MethodInfo m = Method(target, method, args.Length);
			if (m == null && required) Fail(new MissingMethodException(target.GetType().Name, method));
			return m == null ? null : Call(target, m, args);
		}

		static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (Exception e)
			{
				Fail(e);
				return null;
			}
		}

		public static IEnumerable<GameObject> Scene() { return objects.Where(g => !g.asset && !g.destroyed).ToList(); }

		static IEnumerable<GameObject> Tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		static IEnumerable<MonoBehaviour> Scripts(GameObject g) { return g.components.OfType<MonoBehaviour>().ToList(); }

		internal static GameObject Root(Object o)
		{
			Transform t = o is Component ? ((Component)o).transform : ((GameObject)o).transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
		}

		// ---- the host's side ----

		public static IDictionary<string, object> Prefs()
		{
			PlayerPrefs.HasKey(string.Empty);
			return PlayerPrefs.all;
		}

		public static void Layout(string name, Action build) { layouts[name] = build; }

		/// <summary>Builds a prefab, kept out of the scene, for Resources.Load.</summary>
		public static void Prefab(string name, Func<GameObject> build)
		{
			building = true;
			GameObject g = build();
			building = false;
			foreach (GameObject o in Tree(g)) o.asset = true;
			prefabs[name] = g;
		}

		/// <summary>Destroys every object that is not kept, builds the layout and wakes it.</summary>
		public static void Load(string name)
		{
			foreach (GameObject g in Scene().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
			Log("scene: " + name);
			int first = objects.Count;
			building = true;
			try
			{
				layouts[name]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject g in objects.Skip(first).ToList()) Wake(g);
		}

		/// <summary>Starts anew: no objects, time 0, the prefs read again from the data folder.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Scene().Where(g => g.transform.parent == null)) DestroyNow(g);
			objects.RemoveAll(g => !g.asset);
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			lines.Clear();
			errors.Clear();
			nextLevel = null;
			quit = false;
			Time.time = 0f;
			Random.source = new System.Random(0);
			PlayerPrefs.all = null;
			AudioListener.pause = false;
			Input.down = Input.up = false;
			Input.key = KeyCode.None;
		}

		/// <summary>One frame: Start where due, Update, due invokes, coroutines, then loads and destroys.</summary>
		public static void Frame()
		{
			Time.time += step;
			var live = Scene().Where(g => g.active).SelectMany(Scripts).ToList();
			foreach (MonoBehaviour s in live.Where(Running))
			{
				if (s.started) continue;
				s.started = true;
				Call(s, "Start", false);
			}
			foreach (MonoBehaviour s in live.Where(s => s.started && Running(s))) Call(s, "Update", false);
			var due = invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList();
			invokes.RemoveAll(due.Contains);
			foreach (var i in due) i.run();
			foreach (Routine r in routines.ToList()) Resume(r);
			if (frame != null) frame();
			Input.down = Input.up = false;
			Input.key = KeyCode.None;
			// A LoadLevelAsync load happens whole at the end of the next frame and only then marks
			// its operation done; Unity loads it in the background over several frames.
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				Load(level);
				nextLevelDone.isDone = true;
			}
			foreach (Object o in doomed.ToList()) DestroyNow(o);
			doomed.Clear();
		}

		static bool Running(MonoBehaviour s) { return !s.destroyed && s.enabled && s.gameObject.active; }

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
		}

		/// <summary>The mouse down and up at a point, each for one frame.</summary>
		public static void Press(Vector3 at, bool down, bool up)
		{
			Input.position = at;
			Input.down = down;
			Input.up = up;
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.key = key;
			Frame();
		}

		/// <summary>A collision: one contact, thisCollider a's and otherCollider b's, given to both.</summary>
		public static void Hit(GameObject a, GameObject b)
		{
			var c = new Collision { contacts = new[] { new ContactPoint { thisCollider = a.collider, otherCollider = b.collider } } };
			foreach (MonoBehaviour s in Scripts(a).Concat(Scripts(b))) Call(s, "OnCollisionEnter", false, c);
		}

		/// <summary>b's collider enters a's trigger; each gets the other's collider.</summary>
		public static void Enter(GameObject a, GameObject b)
		{
			foreach (MonoBehaviour s in Scripts(a)) Call(s, "OnTriggerEnter", false, b.collider);
			foreach (MonoBehaviour s in Scripts(b)) Call(s, "OnTriggerEnter", false, a.collider);
		}

		/// <summary>SendMessage: every script on the object with that method gets it, the values as its
		/// first arguments (text given for a Texture is a blank one of that name), null for the rest.</summary>
		public static void Send(GameObject g, string method, params object[] values)
		{
			bool heard = false;
			foreach (MonoBehaviour s in Scripts(g))
			{
				var m = Method(s, method, -1);
				if (m == null) continue;
				heard = true;
				// Unity's SendMessage passes at most one value, while here any number of values
				// may be passed.
				Call(s, m, m.GetParameters().Select((p, i) => Arg(p.ParameterType, values == null || i >= values.Length ? null : values[i])).ToArray());
			}
			if (!heard) Fail(new MissingMethodException(g.name, method));
		}

		static object Arg(Type type, object value)
		{
			return value is string && typeof(Texture).IsAssignableFrom(type) ? new Texture2D { name = (string)value } : value;
		}

		// ---- the scripts' side ----

		static void Wake(GameObject g)
		{
			foreach (MonoBehaviour s in Scripts(g))
			{
				if (!g.active || s.destroyed) return;
				if (!s.awoken)
				{
					s.awoken = true;
					Call(s, "Awake", false);
				}
				if (s.enabled && g.active) Call(s, "OnEnable", false);
			}
		}

		static void Sleep(GameObject g)
		{
			foreach (MonoBehaviour s in Scripts(g).Where(s => s.awoken && s.enabled)) Call(s, "OnDisable", false);
			routines.RemoveAll(r => r.owner.gameObject == g);
		}

		internal static void Added(Component c)
		{
			var s = c as MonoBehaviour;
			if (building || s == null || c.gameObject.asset || !c.gameObject.active) return;
			s.awoken = true;
			Call(s, "Awake", false);
			if (s.enabled && c.gameObject.active) Call(s, "OnEnable", false);
		}

		internal static void SetActive(GameObject g, bool state, bool recursive)
		{
			var tree = Tree(g).ToList();
			var before = tree.Select(o => o.active).ToList();
			foreach (GameObject o in recursive ? tree : tree.Take(1)) o.activeSelf = state;
			if (building || g.asset) return;
			for (int i = 0; i < tree.Count; i++)
			{
				if (before[i] == tree[i].active) continue;
				if (before[i]) Sleep(tree[i]);
				else Wake(tree[i]);
			}
		}

		internal static void Enabled(Behaviour b)
		{
			var s = b as MonoBehaviour;
			if (building || s == null || !s.awoken || !b.gameObject.active) return;
			Call(s, b.enabled ? "OnEnable" : "OnDisable", false);
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add((Time.time + delay, target, method, () =>
			{
				if (!target.destroyed) Call(target, method, true);
			}));
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.target, target) && i.method == method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Resume(r);
			return new Coroutine();
		}

		/// <summary>Runs a coroutine to its next yield, unless it waits on a load that is not done.</summary>
		static void Resume(Routine r)
		{
			if (r.owner.destroyed || !r.owner.gameObject.active)
			{
				routines.Remove(r);
				return;
			}
			// Only an unfinished AsyncOperation holds a coroutine back. Any other yielded value, a
			// WaitForSeconds too, resumes it on the next frame, where Unity would wait the given
			// time.
			var load = r.steps.Current as AsyncOperation;
			if (load != null && !load.isDone) return;
			bool more;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Fail(e);
				more = false;
			}
			if (!more) routines.Remove(r);
		}

		internal static AsyncOperation LoadLater(string level)
		{
			if (!layouts.ContainsKey(level)) throw new ArgumentException("no layout named " + level);
			nextLevel = level;
			return nextLevelDone = new AsyncOperation();
		}

		internal static void Destroy(Object o) { doomed.Add(o); }

		internal static void Destroy(Object o, float delay) { invokes.Add((Time.time + delay, null, null, () => Destroy(o))); }

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var c = o as Component;
			if (c != null)
			{
				var s = c as MonoBehaviour;
				// A destroyed component gets only OnDisable here, never OnDestroy, unlike Unity,
				// which calls OnDestroy on a destroyed script.
				if (s != null && s.awoken && s.enabled && c.gameObject.active) Call(s, "OnDisable", false);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			var g = (GameObject)o;
			var tree = Tree(g).ToList();
			foreach (GameObject t in tree.Where(t => t.active)) Sleep(t);
			foreach (GameObject t in tree)
			{
				foreach (MonoBehaviour s in Scripts(t).Where(s => s.awoken)) Call(s, "OnDestroy", false);
				foreach (Component x in t.components) x.destroyed = true;
				t.destroyed = true;
				objects.Remove(t);
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		/// <summary>Copies the whole hierarchy with its components, points references inside the copy at
		/// the copy, names it "(Clone)" and wakes it.</summary>
		internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
		{
			bool outer = building;
			building = true;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			building = outer;
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) CopyFields(pair.Key, pair.Value, map);
			copy.name = original.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!building) foreach (GameObject g in Tree(copy).ToList()) Wake(g);
			return copy;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name) { activeSelf = g.activeSelf };
			if (parent != null) parent.Adopt(copy.transform);
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (Component c in g.components.Where(c => !(c is Transform)))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in g.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied too unless readonly or NonSerialized; Unity's
					// Instantiate copies only serialized fields, meaning public ones or those
					// marked SerializeField.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			var list = value as IList;
			if (list == null || value is string) return value;
			IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (value is Array) copy[i] = Remap(list[i], map);
				else copy.Add(Remap(list[i], map));
			}
			return copy;
		}
	}
}
