// Working replacement, own code, for the parts of the HOTween plug-in that the scripts use
// (HOTween.Init, HOTween.To with a property name or with TweenParms, Prop, OnComplete): it moves the
// property, a Vector3 or a float field or property, from its value at the start to the end value
// over the duration, a frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endVal)
		{
			props.Add(new KeyValuePair<string, object>(propName, endVal));
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal List<object> from = new List<object>();
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();

		static HOTween()
		{
			Engine.frame += Update;
		}

		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowEditorPrefs) { }

		public static Tweener To(object target, float duration, string propName, object endVal)
		{
			return To(target, duration, new TweenParms().Prop(propName, endVal));
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var t = new Tweener { target = target, duration = duration, parms = parms };
			foreach (var p in parms.props) t.from.Add(Value(target, p.Key, null));
			tweens.Add(t);
			return t;
		}

		static object Value(object target, string name, object set)
		{
			PropertyInfo p = target.GetType().GetProperty(name);
			FieldInfo f = target.GetType().GetField(name);
			if (set == null) return p != null ? p.GetValue(target) : f.GetValue(target);
			if (p != null) p.SetValue(target, set);
			else f.SetValue(target, set);
			return set;
		}

		static void Update()
		{
			foreach (Tweener t in tweens.ToArray())
			{
				var unityObject = t.target as UnityEngine.Object;
				if ((object)unityObject != null && unityObject == null)
				{
					tweens.Remove(t);
					continue;
				}
				t.elapsed += Engine.step;
				float k = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
				for (int i = 0; i < t.from.Count; i++)
				{
					object end = t.parms.props[i].Value;
					Value(t.target, t.parms.props[i].Key, end is Vector3
						? (object)Vector3.Lerp((Vector3)t.from[i], (Vector3)end, k)
						: (float)t.from[i] + (Convert.ToSingle(end) - (float)t.from[i]) * k);
				}
				if (k < 1f) continue;
				tweens.Remove(t);
				if (t.parms.onComplete != null) t.parms.onComplete();
			}
		}
	}
}
