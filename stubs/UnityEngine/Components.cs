// Stand-in for the Unity engine: the built-in components and assets that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal virtual bool Overlaps(Collider other)
		{
			if (other is SphereCollider s && !(this is SphereCollider)) return other.Overlaps(this);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// These bounds ignore the object's rotation, and the box has no centre offset. Unity's
		/// Collider.bounds is the world-space box around the rotated collider, shifted by its
		/// center.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.position, Vector3.Abs(Vector3.Scale(size, transform.lossyScale)));
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal float worldRadius { get { Vector3 s = Vector3.Abs(transform.lossyScale); return radius * Math.Max(s.x, Math.Max(s.y, s.z)); } }
		public override Bounds bounds => new Bounds(transform.position, Vector3.one * 2 * worldRadius);
		internal override bool Overlaps(Collider other)
		{
			Bounds b = other.bounds;
			Vector3 p = transform.position, min = b.min, max = b.max;
			Vector3 closest = other is SphereCollider s ? s.transform.position + (p - s.transform.position).normalized * Math.Min(s.worldRadius, (p - s.transform.position).magnitude)
				: new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
			return (closest - p).magnitude <= worldRadius;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		/// <summary>
		/// Apply does nothing in this stub. In Unity it uploads the pixels set before it to the
		/// GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
			floats = new Dictionary<string, float>(source.floats);
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float v) ? v : 0f; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool visible;
		Material shared;
		bool own;
		/// <summary>The renderer's own copy of its material, made at the first read.</summary>
		public Material material
		{
			get { if (!own && shared != null) { shared = new Material(shared); own = true; } return shared; }
			set { shared = value; own = true; }
		}
		public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
		public Material[] materials => new[] { material };
		internal override void CloneState() { visible = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float length;
		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float endTime;

		public void AddClip(AnimationClip c, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = c.length };
			if (clip == null) clip = c;
		}
		public void RemoveClip(string clipName) { states.Remove(clipName); }
		public AnimationState this[string stateName] => states.TryGetValue(stateName, out AnimationState s) ? s : null;
		public bool Play()
		{
			if (clip == null) return false;
			if (!states.ContainsKey(clip.name)) AddClip(clip, clip.name);
			return Play(clip.name);
		}
		public bool Play(string animationName)
		{
			if (!states.TryGetValue(animationName, out AnimationState s)) { Debug.LogError("The animation state " + animationName + " could not be played because it couldn't be found!"); return false; }
			playing = animationName;
			endTime = Time.time + s.length;
			s.time = 0;
			return true;
		}
		public void Stop() { playing = null; }
		public bool isPlaying => playing != null && Time.time < endTime;
		public bool IsPlaying(string animationName) { return isPlaying && playing == animationName; }
		internal override void CloneState() { states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, time = p.Value.time }); playing = null; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets a flag, and isPlaying stays true until Stop. In Unity, isPlaying turns
		/// false on its own when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>Records the clip's name and volume for the host.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			// The position is ignored, and nothing is played here. Unity's PlayClipAtPoint creates
			// a temporary AudioSource at that position for the clip.
			Engine.sounds.Add((clip == null ? "(none)" : clip.name) + " " + volume.ToString("0.00"));
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position, velocity;
		}
		public float startSize = 1f;
		public bool playOnAwake;
		public int burst = 10;
		public float startSpeed = 2f;
		List<Particle> particles = new List<Particle>();
		public int particleCount => particles.Count;
		/// <summary>Emits a burst of particles from the object's position, each with its own direction.</summary>
		public void Play()
		{
			for (int i = 0; i < burst; i++)
			{
				float a = Random.Range(0f, 2 * Mathf.PI);
				particles.Add(new Particle { position = transform.position, velocity = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0) * startSpeed });
			}
		}
		public int GetParticles(Particle[] buffer)
		{
			int n = Math.Min(buffer.Length, particles.Count);
			particles.CopyTo(0, buffer, 0, n);
			return n;
		}
		public void SetParticles(Particle[] buffer, int size) { particles = buffer.Take(size).ToList(); }
		internal void Simulate(float dt)
		{
			for (int i = 0; i < particles.Count; i++) { Particle p = particles[i]; p.position += p.velocity * dt; particles[i] = p; }
		}
		internal override void CloneState() { particles = new List<Particle>(); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		/// <summary>The text's rectangle in pixels: the transform's position is in viewport units.</summary>
		public Rect GetScreenRect()
		{
			int size = fontSize > 0 ? fontSize : 16;
			// The width is estimated as 0.6 of the font size per character, not measured from the
			// font's glyphs as Unity does.
			return new Rect(transform.position.x * Screen.width + pixelOffset.x, transform.position.y * Screen.height + pixelOffset.y, text.Length * size * 0.6f, size);
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.grey;
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}
}
