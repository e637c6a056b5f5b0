// Stand-in for Unity's rendering, audio, camera, animation and particle components: they keep the state
// the scripts set and read back, and record what they were asked to do. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>(), offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material m) { name = m.name; color = m.color; mainTexture = m.mainTexture; foreach (var p in m.scales) scales[p.Key] = p.Value; foreach (var p in m.offsets) offsets[p.Key] = p.Value; }
		public Vector2 GetTextureScale(string prop) { return scales.TryGetValue(prop, out Vector2 v) ? v : new Vector2(1, 1); }
		public void SetTextureScale(string prop, Vector2 v) { scales[prop] = v; }
		public Vector2 GetTextureOffset(string prop) { return offsets.TryGetValue(prop, out Vector2 v) ? v : new Vector2(0, 0); }
		public void SetTextureOffset(string prop, Vector2 v) { offsets[prop] = v; }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		internal Renderer owner;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		// Reading material gives the renderer its own copy ("name (Instance)") of one it doesn't own yet, as Unity does.
		public Material material
		{
			get { if (shared != null && shared.owner != this) shared = new Material(shared) { name = shared.name + " (Instance)", owner = this }; return shared; }
			set { shared = value; }
		}
		public Material sharedMaterial { get { return shared; } set { shared = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool loop, isPlaying;
		// What the source was asked to do, in order: "Play", "Stop", "Pause", "PlayOneShot name volume".
		public List<string> calls = new List<string>();
		public void Play() { isPlaying = true; calls.Add("Play"); }
		public void Stop() { isPlaying = false; calls.Add("Stop"); }
		public void Pause() { isPlaying = false; calls.Add("Pause"); }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale) { calls.Add("PlayOneShot " + (c == null ? "null" : c.name) + " " + volumeScale.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)); }
		protected internal override void Cloned() { calls = new List<string>(); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.camera; } }
		// A perspective camera's ray through a screen point (pixels from the bottom left).
		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			float nx = (p.x / Screen.width * 2 - 1) * h * aspect, ny = (p.y / Screen.height * 2 - 1) * h;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(nx, ny, 1)));
		}
	}

	// It starts playing when it wakes if playOnAwake; its time runs while it plays (scaled time, as the engine
	// steps) and stands still when paused or stopped.
	public class ParticleSystem : Component
	{
		public float time;
		public bool isPlaying, playOnAwake = true, loop = true;
		public float duration = 1;
		void Awake() { if (playOnAwake) Play(); }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (time >= duration) { if (loop) time -= duration; else Stop(); }
		}
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash || Animator.StringToHash("Base Layer." + name) == nameHash; }
	}

	public struct AnimatorTransitionInfo
	{
		public int nameHash;
	}

	// Parameters are stored and read back; the current state, transition and curve values are set by the
	// scene the way the animation controller would move them.
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public Dictionary<int, object> parameters = new Dictionary<int, object>();
		public AnimatorStateInfo currentState;
		public AnimatorTransitionInfo currentTransition;
		public bool inTransition;

		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name) { h ^= c; h *= 16777619; }
				return (int)h;
			}
		}
		public void SetBool(int id, bool v) { parameters[id] = v; }
		public void SetFloat(int id, float v) { parameters[id] = v; }
		public void SetInteger(int id, int v) { parameters[id] = v; }
		public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && v is bool b && b; }
		public float GetFloat(int id) { return parameters.TryGetValue(id, out object v) && v is float f ? f : 0; }
		public int GetInteger(int id) { return parameters.TryGetValue(id, out object v) && v is int i ? i : 0; }
		public void SetBool(string name, bool v) { SetBool(StringToHash(name), v); }
		public void SetFloat(string name, float v) { SetFloat(StringToHash(name), v); }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return currentState; }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return currentTransition; }
		public bool IsInTransition(int layer) { return inTransition; }
		public void SetLookAtWeight(float weight) { }
		public void SetLookAtPosition(Vector3 p) { }
		// Sets the state as the controller would enter it (by its full path, e.g. "Base Layer.Idle").
		public void Enter(string state) { currentState = new AnimatorStateInfo { nameHash = StringToHash(state) }; inTransition = false; currentTransition = new AnimatorTransitionInfo(); }
		protected internal override void Cloned() { parameters = new Dictionary<int, object>(parameters); }
	}
}
