// Unity engine stand-in: the built-in components and assets the game's scripts use. Each keeps its
// state (no rendering, no sound output): what is set reads back, and what moves with time (animation
// states, particles, audio) advances in the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	// ---- assets ----
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture {
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Shader : Object {
		/// <summary>
		/// Every name gives a new shader object in this stub, even a name no project defines,
		/// unlike Unity, which returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue; name = source.name; foreach (var c in source.colors) colors[c.Key] = c.Value; foreach (var f in source.floats) floats[f.Key] = f.Value; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else colors[propertyName] = value; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float f) ? f : 0f; }
		public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : colors.TryGetValue(propertyName, out Color c) ? c : Color.clear; }
	}
	public class AudioClip : Object { public float length; }
	public class AnimationClip : Object {
		public float length;
		public WrapMode wrapMode;
	}
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void RecalculateNormals() {
			var n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 face = Vector3.Cross(b - a, c - a);
				n[triangles[i]] += face; n[triangles[i + 1]] += face; n[triangles[i + 2]] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
	}
	public class GUIStyle { public int fontSize; }
	public class GUISkin : ScriptableObject { public GUIStyle button = new GUIStyle(); }

	// ---- rendering-side components ----
	public class Renderer : Component, ICloned {
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool ownsMaterial;
		public Material material {
			get {
				if (sharedMaterial == null) sharedMaterial = new Material { name = "Default-Diffuse" };
				if (!ownsMaterial) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; ownsMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownsMaterial = true; }
		}
		/// <summary>
		/// This stub centres the box on the position and sizes it by the lossy scale, unlike Unity,
		/// which encloses the rendered mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		void ICloned.Cloned() { ownsMaterial = false; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}
	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}
	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
	}
	public class Halo : Behaviour { }
	public class Skybox : Behaviour { public Material material; }
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		/// <summary>
		/// This stub answers with the first object tagged MainCamera whether or not its camera is
		/// enabled, unlike Unity, which only returns an enabled camera with that tag.
		/// </summary>
		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.camera; } }
	}
	public class AudioListener : Behaviour {
		public static float volume = 1f;
		public static bool pause;
	}
	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement, ICloned {
		public string text = "";
		public Material material = new Material();
		public Color color { get { return material.color; } set { material.color = value; } }
		void ICloned.Cloned() { material = new Material(material); }
	}
	public class GUITexture : GUIElement {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	// ---- audio ----
	public class AudioSource : Behaviour, ITicking {
		public AudioClip clip;
		float volumeValue = 1f;
		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
		public float pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public float time;
		[NonSerialized] bool playing;
		/// <summary>The clips this source played with PlayOneShot, oldest first.</summary>
		[NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>Clips played by PlayClipAtPoint, oldest first.</summary>
		public static List<AudioClip> ClipsPlayedAtPoint = new List<AudioClip>();
		internal static void Reset() { ClipsPlayedAtPoint.Clear(); }

		public bool isPlaying { get { return playing; } }
		void Awake() { if (playOnAwake && clip != null) Play(); }
		public void Play() { playing = true; time = 0; }
		/// <summary>
		/// The delay is ignored in this stub and playback starts at once, unlike Unity, which waits
		/// that many samples before the clip plays.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; time = 0; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		/// <summary>
		/// The volume scale is ignored in this stub, which only records the clip, unlike Unity,
		/// which scales the one-shot's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { ClipsPlayedAtPoint.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { ClipsPlayedAtPoint.Add(clip); }
		void ITicking.Tick(float dt) {
			if (!playing || clip == null) return;
			time += dt * pitch;
			if (time >= clip.length) { if (loop && clip.length > 0) time %= clip.length; else Stop(); }
		}
	}

	// ---- animation ----
	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
	}
	public class Animation : Behaviour, ITicking, ICloned, System.Collections.IEnumerable {
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] List<string> queued = new List<string>();

		/// <summary>The state of that name, made on first use (a missing clip is a blank placeholder).</summary>
		public AnimationState this[string name] {
			get {
				// A name with no clip gets a fresh one-second placeholder state in this stub,
				// unlike Unity, which returns null for a name it has no clip for.
				if (!states.TryGetValue(name, out AnimationState s)) {
					AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name, length = 1f };
					states[name] = s = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode };
				}
				return s;
			}
		}
		public System.Collections.IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode) {
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// The fade length is ignored in this stub: the clip starts at once and the others on its
		/// layer stop at once, unlike Unity, which blends their weights over fadeLength.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode mode) {
			if (mode == QueueMode.PlayNow || !isPlaying) Play(name); else queued.Add(name);
			return this[name];
		}
		public AnimationState CrossFadeQueued(string name) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return PlayQueued(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { return PlayQueued(name, mode); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } queued.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; s.enabled = false; s.time = 0; }
		void ITicking.Tick(float dt) {
			foreach (AnimationState s in states.Values.ToList()) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				bool ended = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
				if (!ended) continue;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong) continue;
				if (mode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
				else { s.enabled = false; s.time = 0; }
			}
			if (queued.Count > 0 && !isPlaying) { string next = queued[0]; queued.RemoveAt(0); Play(next); }
		}
		void ICloned.Cloned() { states = new Dictionary<string, AnimationState>(); queued = new List<string>(); }
		void Awake() { if (playAutomatically && clip != null) Play(); }
	}

	// ---- particles ----
	public class ParticleSystem : Component, ITicking, ICloned {
		public struct Particle {
			public Vector3 position, velocity;
			public float lifetime, startLifetime, size, rotation;
			public Color32 color;
		}
		public bool playOnAwake = true;
		public bool loop = true;
		public float duration = 5f;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public float startSpeed = 5f, startSize = 1f, startRotation, startLifetime = 5f, playbackSpeed = 1f;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		public float time;
		[NonSerialized] bool playing;
		[NonSerialized] List<Particle> particles = new List<Particle>();
		[NonSerialized] float emitDebt;

		public bool isPlaying { get { return playing; } }
		public int particleCount { get { return particles.Count; } }
		void Awake() { if (playOnAwake) Play(); }
		public void Play() { if (!playing) time = 0; playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { particles.Clear(); }
		public bool IsAlive() { return playing || particles.Count > 0; }
		/// <summary>
		/// In this stub each particle starts at the object's position and moves straight along its
		/// forward axis at startSpeed, unlike Unity, whose emitter shape spreads start positions
		/// and directions.
		/// </summary>
		public void Emit(int count) {
			for (int i = 0; i < count && particles.Count < maxParticles; i++)
				particles.Add(new Particle { position = transform.position, velocity = transform.forward * startSpeed, lifetime = startLifetime, startLifetime = startLifetime, size = startSize, rotation = startRotation, color = startColor });
		}
		public int GetParticles(Particle[] into) {
			int n = Math.Min(into.Length, particles.Count);
			for (int i = 0; i < n; i++) into[i] = particles[i];
			return n;
		}
		public void SetParticles(Particle[] from, int size) { particles = from.Take(size).ToList(); }
		void ITicking.Tick(float dt) {
			dt *= playbackSpeed;
			for (int i = particles.Count - 1; i >= 0; i--) {
				Particle p = particles[i];
				p.lifetime -= dt;
				p.position += p.velocity * dt;
				if (p.lifetime <= 0) particles.RemoveAt(i); else particles[i] = p;
			}
			if (!playing) return;
			time += dt;
			if (enableEmission) {
				emitDebt += emissionRate * dt;
				int n = (int)emitDebt;
				emitDebt -= n;
				Emit(n);
			}
			if (time >= duration) { if (loop) time %= duration; else { playing = false; time = duration; } }
		}
		void ICloned.Cloned() { particles = new List<Particle>(); }
	}
}
