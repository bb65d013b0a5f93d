// Plain stand-in of the Unity engine for this project, not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	/// <summary>Host side of the engine: owns the scene, runs frames, messages, timers and coroutines.</summary>
	public static class PlayerLoop
	{
		/// <summary>Real seconds per frame used by Run.</summary>
		public static float FrameStep = 0.02f;
		public static int frameCount { get; private set; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static List<(double due, int frame, System.Action act)> late = new List<(double, int, System.Action)>();
		static Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();
		static bool loading = true;
		internal static double now;

		/// <summary>Destroys every scene object, clears timers, Time and resources, and opens a new scene
		/// in the loading state: objects created now are woken by Load.</summary>
		public static void Reset()
		{
			foreach (var g in objects)
			{
				g.destroyed = true;
				foreach (var c in g.comps) c.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			late.Clear();
			Physics.Clear();
			Resources.Clear();
			Application.openedURLs.Clear();
			now = 0;
			frameCount = 0;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			loading = true;
		}

		/// <summary>Wakes the loaded scene: Awake (and OnEnable) on the components of active objects, in creation order.</summary>
		public static void Load()
		{
			loading = false;
			foreach (var g in objects.ToArray())
				if (Live(g))
					foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) Wake(b);
		}

		/// <summary>Marks a hierarchy as a template: it takes no part in the scene until instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (var t in go.transform.children) Prefab(t.gameObject);
			return go;
		}

		/// <summary>Runs a at the end of the next frame.</summary>
		public static void OnNextFrame(System.Action a) => late.Add((0, frameCount + 1, a));

		public static void Run(float seconds)
		{
			for (float left = seconds; left > 1e-6f; left -= FrameStep) Step(System.Math.Min(FrameStep, left));
		}

		/// <summary>Runs one frame of that many real seconds.</summary>
		public static void Step(float seconds)
		{
			if (loading) Load();
			frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Begin();
			Each("FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			Each("Update");
			foreach (var a in All<NavMeshAgent>()) a.Tick(Time.deltaTime);
			foreach (var a in All<Animator>()) a.Tick();
			foreach (var i in invokes.Where(i => i.due <= now + 1e-5).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(i);
				if (i.owner) Send(i.owner, i.method);
			}
			foreach (var r in routines.ToArray()) if (r.Due) r.Advance();
			routines.RemoveAll(r => r.done);
			Each("LateUpdate");
			Physics.Triggers();
			foreach (var l in late.Where(l => l.frame <= frameCount && l.due <= now + 1e-5).ToList())
			{
				late.Remove(l);
				Guard(l.act, l.act.Method.DeclaringType?.Name + "." + l.act.Method.Name);
			}
		}

		/// <summary>Start on the woken, enabled behaviours of active objects that have not started yet.</summary>
		public static void Begin()
		{
			foreach (var b in All<MonoBehaviour>())
				if (On(b) && b.awoken && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
		}

		static bool On(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		static void Each(string message)
		{
			foreach (var b in All<MonoBehaviour>()) if (On(b) && b.started) Send(b, message);
		}

		/// <summary>Components of type T on active scene objects, in creation order.</summary>
		internal static List<T> All<T>()
		{
			var list = new List<T>();
			foreach (var g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (var c in g.comps) if (c is T t) list.Add(t);
			return list;
		}

		static bool Live(GameObject g) => !loading && !g.prefab && g.activeInHierarchy;

		/// <summary>Awake (once) and OnEnable for the components of a live object and its active children.</summary>
		internal static void Wake(GameObject g)
		{
			if (!Live(g)) return;
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) Wake(b);
			foreach (var t in g.transform.children.ToArray()) Wake(t.gameObject);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!Live(b.gameObject)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b && b.enabled && !b.live && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				Send(b, "OnEnable");
			}
		}

		/// <summary>OnDisable and coroutine stop for an object and its children.</summary>
		internal static void Sleep(GameObject g)
		{
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour b)
				{
					Stop(b);
					Sleep(b);
				}
			foreach (var t in g.transform.children.ToArray()) Sleep(t.gameObject);
		}

		internal static void Sleep(MonoBehaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Send(b, "OnDisable");
		}

		internal static void Stop(MonoBehaviour b)
		{
			foreach (var r in routines) if (ReferenceEquals(r.owner, b)) r.done = true;
		}

		internal static void Destroy(Object o, float t)
		{
			if (!o || o is Transform) return;
			if (t > 0f)
			{
				late.Add((now + t, 0, () => Destroy(o, 0f)));
				return;
			}
			if (o is GameObject g)
			{
				Sleep(g);
				g.transform.p?.children.Remove(g.transform);
				Kill(g.transform);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					Stop(b);
					Sleep(b);
				}
				c.go.comps.Remove(c);
			}
			o.destroyed = true;
		}

		static void Kill(Transform t)
		{
			objects.Remove(t.gameObject);
			t.gameObject.destroyed = true;
			foreach (var c in t.gameObject.comps) c.destroyed = true;
			foreach (var ch in t.children) Kill(ch);
		}

		/// <summary>Calls a message by name (any visibility, through the type hierarchy) if the script has it.</summary>
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = key.Item1; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m != null)
				Guard(() => { if (m.Invoke(b, args) is IEnumerator e) b.StartCoroutine(e); }, b.GetType().Name + "." + name);
		}

		/// <summary>Runs a game callback; an exception is printed and the frame goes on.</summary>
		internal static bool Guard(System.Action a, string where)
		{
			try
			{
				a();
				return true;
			}
			catch (System.Exception e)
			{
				if (e is TargetInvocationException { InnerException: { } inner }) e = inner;
				System.Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " in " + where);
				return false;
			}
		}
	}
}
