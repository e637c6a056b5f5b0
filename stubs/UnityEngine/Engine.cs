// Stand-in for Unity's player loop: the scene's objects, Awake/Start/FixedUpdate/Update, physics steps,
// coroutines and Invoke timers, at a fixed frame step so that runs repeat. Also Time and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time;
		public static int frameCount;
	}

	public static class Debug
	{
		public static List<string> log = new List<string>();
		public static void Log(object m) { log.Add("" + m); }
		public static void LogError(object m) { Log("error: " + m); }
	}

	public static class Engine
	{
		public class Timer { public string method; public float at, repeat; }

		// The frame step (unscaled seconds); Time.deltaTime is this times timeScale.
		public static float frameStep = 0.02f;
		// Runs at the end of each frame (plug-ins' callbacks).
		public static event Action frameEnd;
		internal static List<GameObject> objects = new List<GameObject>();
		static float fixedAccumulator;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Clears the scene and the clocks for a new run.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) g.destroyed = true;
			objects.Clear();
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f; Time.deltaTime = frameStep;
			fixedAccumulator = 0;
			loading = false;
			Input.Reset();
			Physics.Reset();
			Debug.log.Clear();
			frameEnd = null;
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static MethodInfo Method(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo m))
			{
				for (Type c = t; c != null && m == null; c = c.BaseType)
					m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[(t, name)] = m;
			}
			return m;
		}

		static object Invoke(Component c, MethodInfo m, object arg)
		{
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		// Calls a message method (Awake, Update, OnCollisionEnter, ...) if the component has one;
		// one returning IEnumerator starts as a coroutine, as Unity does.
		internal static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			object r = Invoke(c, m, arg);
			if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
			return true;
		}

		internal static bool Message(MonoBehaviour c, string name, object arg) { return !c.destroyed && Call(c, name, arg); }

		// While a scene loads, Awake and OnEnable wait until Loaded(), as Unity's scene load does.
		public static bool loading;
		public static void Loaded()
		{
			loading = false;
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Enable(c);
		}

		internal static void Enable(Component c)
		{
			if (c.awoken) return;
			Awake(c);
			if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled); }

		static List<Component> LiveComponents()
		{
			var list = new List<Component>();
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components) if (c is Behaviour && Live(c)) list.Add(c);
			return list;
		}

		// One frame: Start for new behaviours, the fixed steps with physics, Update, coroutines and timers, LateUpdate.
		public static void Step()
		{
			Time.deltaTime = frameStep * Time.timeScale;
			Time.frameCount++;
			foreach (Component c in LiveComponents()) if (!c.started && c is MonoBehaviour) { c.started = true; Call(c, "Start"); }
			fixedAccumulator += Time.deltaTime;
			while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				foreach (Component c in LiveComponents()) if (c is MonoBehaviour && Live(c)) Call(c, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.time += Time.deltaTime;
			foreach (Component c in LiveComponents()) if (c is MonoBehaviour && c.started && Live(c)) Call(c, "Update");
			foreach (GameObject g in objects.ToList())
				foreach (Component c in g.components.ToList())
					if (c is MonoBehaviour mb && !mb.destroyed)
					{
						if (g.activeInHierarchy) RunTimers(mb);
						if (g.activeInHierarchy) foreach (Coroutine co in mb.coroutines.ToList()) Resume(co);
						mb.coroutines.RemoveAll(co => co.done);
					}
			// The animators' IK pass: OnAnimatorIK on the behaviours beside each animator.
			foreach (Component a in LiveComponents()) if (a is Animator) foreach (Component c in a.gameObject.components.ToList()) if (c is MonoBehaviour && c.started && Live(c)) Call(c, "OnAnimatorIK", 0);
			foreach (Component c in LiveComponents()) if (c is MonoBehaviour && c.started && Live(c)) Call(c, "LateUpdate");
			foreach (GameObject g in objects.ToList()) if (g.activeInHierarchy && g.particleSystem != null) g.particleSystem.Advance(Time.deltaTime);
			frameEnd?.Invoke();
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-5f; t += frameStep) Step();
		}

		// Steps frames until the condition holds or the time runs out; true if it held.
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			for (float t = 0; t < seconds; t += frameStep)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		static void RunTimers(MonoBehaviour mb)
		{
			foreach (Timer t in mb.timers.ToList())
			{
				if (t.at > Time.time + 1e-5f || !mb.timers.Contains(t)) continue;
				if (t.repeat > 0) t.at += t.repeat; else mb.timers.Remove(t);
				Call(mb, t.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, method = method };
			co.stack.Push(routine);
			owner.coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			if (co.done || co.yieldedFrame == Time.frameCount) return;
			if (co.waitFor != null && !co.waitFor.done) return;
			if (co.waitUntil > Time.time + 1e-5f) return;
			co.waitFor = null; co.waitUntil = 0;
			while (co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				if (!e.MoveNext()) { co.stack.Pop(); continue; }
				object y = e.Current;
				co.yieldedFrame = Time.frameCount;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else if (y is Coroutine c) { if (!c.done) co.waitFor = c; else continue; }
				else if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				return;
			}
			co.done = true;
		}
	}
}
