// Plain stand-in for the Unity engine's look and sound (UnityEngine): GUI elements placed in viewport space,
// immediate-mode GUI buttons and labels, named placeholder art (Texture, Material, Font, AudioClip, no image
// or sound files), renderers, particle emitters that count what they emit, cameras, animation states made by
// name, and audio sources. Nothing is drawn; what would change on screen is printed through Engine.Output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture() { }
		public Texture(string name) { this.name = name; }
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class GUISkin : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material() { }
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] Material instance;

		// The renderer's own copy of its material, made on first read, as in Unity.
		public Material material
		{
			get { return instance ?? (instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material(name)); }
			set { sharedMaterial = instance = value; }
		}
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public Vector3 localVelocity;
		public float minSize = 0.1f, maxSize = 0.1f;
		public int emitted;

		public void Emit() { Emit(1); }
		public void Emit(int count) { emitted += count; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
	}

	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
		}
	}

	public class GUITexture : GUIElement
	{
		Texture shown;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Texture texture
		{
			get { return shown; }
			set
			{
				if (shown == value) return;
				shown = value;
				Engine.Emit(this, "texture " + name + ": " + (value ? value.name : "none"));
			}
		}

		// Unity's layout: the transform's x and y place the centre in the viewport, its scale is a share of the
		// screen, and the pixel inset is added in pixels.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		string shown = "";
		public Font font;
		public Material material;
		public int fontSize = 16;
		public Vector2 pixelOffset;

		public string text
		{
			get { return shown; }
			set
			{
				if (shown == value) return;
				shown = value;
				Engine.Emit(this, "text " + name + ": " + (value ?? "").Replace("\n", "\\n"));
			}
		}

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			string[] lines = (shown ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			float w = longest * fontSize * 0.6f, h = lines.Length * fontSize * 1.2f;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, w, h);
		}
	}

	/// <summary>Immediate-mode GUI in screen pixels from the top-left, as OnGUI uses it.</summary>
	public static class GUI
	{
		static readonly Dictionary<string, string> labels = new Dictionary<string, string>();
		static int clickUsedFrame = -1;

		public static GUISkin skin { get; set; }

		public static bool Button(Rect position, string text)
		{
			// A click: the button comes up inside the rect. As in Unity, the first button to take it uses it up for the frame.
			Vector3 m = Input.mousePosition;
			if (clickUsedFrame == Engine.frame || !Input.GetMouseButtonUp(0) || !position.Contains(new Vector2(m.x, Screen.height - m.y))) return false;
			clickUsedFrame = Engine.frame;
			return true;
		}

		public static void Label(Rect position, string text)
		{
			string key = position.x + "," + position.y;
			if (labels.TryGetValue(key, out string last) && last == text) return;
			labels[key] = text;
			Engine.Emit("label " + text);
		}

		internal static void Clear() { labels.Clear(); clickUsedFrame = -1; }
	}

	public enum AnimationBlendMode { Blend, Additive }

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float time, speed = 1, weight, length = 1;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		[NonSerialized] Dictionary<string, AnimationState> states;

		public void AddClip(AnimationClip newClip, string newName)
		{
			Array.Resize(ref clips, clips.Length + 1);
			clips[clips.Length - 1] = newClip;
			if (clip == null) clip = newClip;
			if (states != null) states.Remove(newName);
		}

		// A state is made by name on first use, from the clip of that name where there is one.
		public AnimationState this[string name]
		{
			get
			{
				if (states == null) states = new Dictionary<string, AnimationState>();
				if (!states.TryGetValue(name, out AnimationState state))
				{
					AnimationClip source = Array.Find(clips, c => c && c.name == name);
					state = new AnimationState { name = name, clip = source, length = source ? source.length : 1, wrapMode = source ? source.wrapMode : WrapMode.Default };
					states[name] = state;
				}
				return state;
			}
		}

		public bool isPlaying { get { return states != null && Array.Exists(new List<AnimationState>(states.Values).ToArray(), s => s.enabled); } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (states != null) foreach (AnimationState other in states.Values) if (other.layer == state.layer && other != state) other.enabled = false;
			state.enabled = true;
			state.weight = 1;
			return true;
		}
		public void Stop() { if (states != null) foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; s.enabled = false; s.time = 0; }
		public void Blend(string name, float targetWeight, float fadeLength) { AnimationState s = this[name]; s.enabled = true; s.weight = targetWeight; }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Sample() { }

		internal void Advance(float dt)
		{
			if (states == null || !enabled) return;
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += s.speed * dt;
				if (s.time < s.length) continue;
				if (s.wrapMode == WrapMode.Loop) s.time %= s.length;
				else if (s.wrapMode != WrapMode.ClampForever && s.speed > 0) { s.enabled = false; s.time = 0; }
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; Engine.Emit(this, "audio " + name + " play"); }
		public void Stop()
		{
			if (!playing) return;
			playing = false;
			Engine.Emit(this, "audio " + name + " stop");
		}
	}
}
