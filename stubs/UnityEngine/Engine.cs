// Stand-in for the Unity 4 engine (the host of these scripts, not rebuilt): the frame loop.
// Awake and OnEnable on creation or activation, Start before the first Update, Update,
// coroutines, LateUpdate, delayed Destroy, then a pending level load with OnLevelWasLoaded.
// As in Unity, an exception in one callback or coroutine is logged and the loop goes on.
// Engine is not Unity API: it is what the start (and the tests) use to build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// A yielded WaitForEndOfFrame gets no special case in Step, so the coroutine simply resumes in
	/// the next frame's coroutine pass, after Update; Unity resumes it at the end of the same
	/// frame, after rendering.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal int steppedFrame;
		internal Coroutine waitFor;
		internal WWW waitWww;
	}

	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static bool deferAwake;
		static List<Component> deferred = new List<Component>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedTime;

		/// <summary>What each level holds: the start registers a builder for each level index.</summary>
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static float frameTime = 1f / 30f;
		internal static int pendingLevel = -1;

		/// <summary>Builds objects as a loaded scene does: Awake and OnEnable run once all are built.</summary>
		public static void Load(Action build)
		{
			bool outer = !deferAwake;
			deferAwake = true;
			try { build(); }
			finally
			{
				if (outer)
				{
					deferAwake = false;
					List<Component> list = deferred.ToList();
					deferred.Clear();
					foreach (Component c in list)
						Activate(c);
				}
			}
		}

		/// <summary>Makes an object a prefab: out of the scene, only copied by Instantiate.</summary>
		public static GameObject Asset(GameObject go)
		{
			foreach (Transform t in go.transform.Tree())
			{
				t.gameObject.isAsset = true;
				scene.Remove(t.gameObject);
			}
			return go;
		}

		/// <summary>Runs frames until the game quits or the frame limit passes (0: no limit).</summary>
		public static int Run(int maxFrames)
		{
			int n = 0;
			while (!Application.quitting && (maxFrames <= 0 || n < maxFrames))
			{
				Frame();
				n++;
			}
			return n;
		}

		/// <summary>Runs frames for the given game seconds of unscaled time.</summary>
		public static void RunSeconds(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--)
				Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = frameTime;
			Time.realtimeSinceStartup += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in Live().ToList())
				if (!b.started && b.enabled && b.awoken && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
				Broadcast("FixedUpdate");
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (Ready(c))
					Step(c);
			coroutines.RemoveAll(c => c.done);
			Broadcast("LateUpdate");
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToList())
				if (d.Value <= Time.time)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			Input.EndFrame();
			PlayerPrefs.Flush();
			if (pendingLevel >= 0)
				LoadLevelNow();
		}

		static IEnumerable<Behaviour> Live()
		{
			return scene.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>();
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Live().ToList())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		static void LoadLevelNow()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
				DestroyNow(go);
			Application.loadedLevel = level;
			Action build;
			if (levels.TryGetValue(level, out build))
				Load(build);
			foreach (GameObject go in scene.Where(g => g.activeInHierarchy).ToList())
				Message(go, "OnLevelWasLoaded", level);
		}

		internal static void Activate(Component c)
		{
			if (!(c is Behaviour b) || !c.gameObject.activeInHierarchy)
				return;
			if (deferAwake)
			{
				if (!deferred.Contains(c))
					deferred.Add(c);
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Call(b, "OnEnable");
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.Tree().Reverse().ToList())
				{
					foreach (Component c in t.gameObject.components.ToList())
						DestroyComponent(c);
					t.gameObject.destroyed = true;
					scene.Remove(t.gameObject);
				}
				go.transform.SetParent(null);
			}
			else if (obj is Component comp)
			{
				if (comp is Transform)
					DestroyNow(comp.gameObject);
				else
				{
					DestroyComponent(comp);
					comp.gameObject.components.Remove(comp);
				}
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b && b.awoken && c.gameObject.activeInHierarchy)
			{
				if (b.enabled)
					Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			if (c is MonoBehaviour mb)
				StopCoroutines(mb);
			c.destroyed = true;
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message on one component; a method returning IEnumerator runs as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null)
				return false;
			try
			{
				object r = Invoke(c, m, arg);
				if (r is IEnumerator e && c is MonoBehaviour mb)
					StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		internal static object Invoke(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null)
				throw new MissingMethodException(c.GetType().Name, name);
			return Invoke(c, m, arg);
		}

		static object Invoke(Component c, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
				return m.Invoke(c, null);
			if (arg == null && ps[0].ParameterType.IsValueType)
				arg = Activator.CreateInstance(ps[0].ParameterType);
			return m.Invoke(c, new[] { arg });
		}

		internal static bool Message(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy)
				return false;
			bool found = false;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour && !c.destroyed)
					found |= Call(c, name, arg);
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, steppedFrame = Time.frameCount };
			// An owner that is not active in the hierarchy gets a coroutine that is already done,
			// and nothing is logged; Unity reports an error that the coroutine couldn't be started
			// because the game object is inactive.
			if (routine == null || !owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner))
				c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (c.done || c.steppedFrame >= Time.frameCount)
				return false;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return false;
			}
			return Time.time >= c.resumeAt && (c.waitFor == null || c.waitFor.done) && (c.waitWww == null || c.waitWww.isDone);
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			c.waitFor = null;
			c.waitWww = null;
			c.resumeAt = 0f;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
				return;
			}
			object y = c.routine.Current;
			if (y is WaitForSeconds w)
				c.resumeAt = Time.time + w.seconds;
			else if (y is Coroutine co)
				c.waitFor = co;
			else if (y is IEnumerator e)
				c.waitFor = StartCoroutine(c.owner, e);
			else if (y is WWW www)
				c.waitWww = www;
		}

		/// <summary>Forgets every object, coroutine and setting: a fresh start of the host.</summary>
		public static void Reset()
		{
			scene.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			deferred.Clear();
			levels.Clear();
			pendingLevel = -1;
			fixedTime = 0f;
			Time.Reset();
			Input.EndFrame();
			Application.Reset();
			Resources.Reset();
			PlayerPrefs.Reload();
			Debug.Reset();
		}
	}
}
