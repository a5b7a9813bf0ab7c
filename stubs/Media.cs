// Stand-in for the Unity engine's sound, animation and drawing (Animation, AudioSource, AudioClip,
// AudioListener, Renderer and its kinds, Material, Texture, TextMesh): a plain stand-in that draws
// and plays nothing, but writes a console line for each sound and animation played.
using System;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play(string clip)
		{
			Engine.Log("animation: " + name + " " + clip);
			return true;
		}

		public void Stop() { }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Sound(clip, loop ? " (loop)" : string.Empty);
		}

		public void PlayOneShot(AudioClip once) { Sound(once, string.Empty); }

		static void Sound(AudioClip c, string how)
		{
			Engine.Log("sound: " + (c == null ? "none" : c.name) + how + (AudioListener.pause ? " (paused)" : string.Empty));
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		[NonSerialized] Material own;

		public bool enabled = true;
		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class TextMesh : Component { }
}
