// Plain stand-in of the Unity engine for this project, not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Base of engine objects. A destroyed object compares equal to null and reads as false.</summary>
	public class Object
	{
		internal static int count;
		internal int id = ++count;
		internal bool destroyed;
		string objName;
		public virtual string name { get => objName; set => objName = value; }

		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Clone(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, (position, rotation));
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
		public static void Destroy(Object obj, float t = 0f) => PlayerLoop.Destroy(obj, t);
		/// <summary>Objects of active scene objects only, the first created first.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoop.All<T>().ToArray();
		public static T FindObjectOfType<T>() where T : Object
		{
			var all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>Copies a GameObject hierarchy: every field of every component is copied, and references to
		/// objects inside the copied hierarchy point to their copies.</summary>
		static Object Clone(Object original, (Vector3 pos, Quaternion rot)? place)
		{
			if (!original) throw new System.ArgumentException("The Object you want to instantiate is null.");
			var root = original as GameObject ?? (original as Component)?.gameObject;
			if (root == null)
			{
				var o = (Object)original.MemberwiseClone();
				o.id = ++count;
				o.name += "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var gos = new List<GameObject>();
			Collect(root.transform, map, gos);
			foreach (var kv in map)
			{
				for (var t = kv.Key.GetType(); t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(kv.Value, Remap(f.GetValue(kv.Key), map));
				var n = (Object)kv.Value;
				n.id = ++count;
				if (n is MonoBehaviour b) b.awoken = b.started = b.live = false;
			}
			var copy = (GameObject)map[root];
			copy.name = root.name + "(Clone)";
			// The copy is always active in this stub, while Unity gives an inactive original an
			// inactive clone.
			copy.active = true;
			var tr = copy.transform;
			tr.p = null;
			tr.localPosition = place?.pos ?? root.transform.position;
			tr.localRotation = place?.rot ?? root.transform.rotation;
			foreach (var g in gos)
			{
				g.prefab = false;
				PlayerLoop.objects.Add(g);
			}
			PlayerLoop.Wake(copy);
			return (Object)map[original];
		}

		static void Collect(Transform t, Dictionary<object, object> map, List<GameObject> gos)
		{
			var g = (GameObject)New(t.gameObject, map);
			gos.Add(g);
			foreach (var c in t.gameObject.comps) New(c, map);
			foreach (var ch in t.children) Collect(ch, map, gos);
		}

		static object New(object o, Dictionary<object, object> map) =>
			map[o] = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(o.GetType());

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is System.Array a && a.Rank == 1)
			{
				var b = (System.Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var nl = (IList)System.Activator.CreateInstance(v.GetType());
				foreach (var e in l) nl.Add(Remap(e, map));
				return nl;
			}
			if (v is IDictionary d)
			{
				var nd = (IDictionary)System.Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in d) nd[e.Key] = Remap(e.Value, map);
				return nd;
			}
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool prefab;
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && ((object)transform.p == null || transform.p.gameObject.activeInHierarchy);
		/// <summary>
		/// Any string is compared as it is here, while Unity reports a tag that is not defined in
		/// the Tag Manager as an error.
		/// </summary>
		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) PlayerLoop.Wake(this);
			else PlayerLoop.Sleep(this);
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)System.Activator.CreateInstance(typeof(T), true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour b) PlayerLoop.Wake(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in comps) if (c is T t) return t;
			return default;
		}

		public T GetComponentInChildren<T>()
		{
			var all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default;
		}

		/// <summary>Components of active objects only, this one included, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Gather(transform, list);
			return list.ToArray();
		}

		static void Gather<T>(Transform t, List<T> list)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (var c in t.gameObject.comps) if (c is T x) list.Add(x);
			foreach (var ch in t.children) Gather(ch, list);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; (object)t != null; t = t.p)
				foreach (var c in t.gameObject.comps) if (c is T x) return x;
			return default;
		}

		/// <summary>Active scene objects only, the first created first.</summary>
		public static GameObject FindWithTag(string tag) => PlayerLoop.objects.Find(g => g.activeInHierarchy && g.tag == tag);
		/// <summary>
		/// A tag that no object carries gives null in this stub, while Unity throws when the tag is
		/// not defined in the Tag Manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string tag) => go.CompareTag(tag);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;
		/// <summary>Switching a woken MonoBehaviour on or off sends OnEnable / OnDisable.</summary>
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour b)
				{
					if (value) PlayerLoop.Wake(b);
					else PlayerLoop.Sleep(b);
				}
			}
		}
	}

	/// <summary>Game scripts. Messages (Awake, Start, Update, ...) are found by name through reflection.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, PlayerLoop.now + time));
		public void CancelInvoke(string methodName = null) =>
			PlayerLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && (methodName == null || i.method == methodName));
		public bool IsInvoking(string methodName) => PlayerLoop.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method == methodName);

		/// <summary>Runs the first step at once; fails (null) on an inactive object, as Unity does.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			PlayerLoop.routines.Add(c);
			c.Advance();
			return c;
		}

		public void StopAllCoroutines() => PlayerLoop.Stop(this);
	}

	/// <summary>A running coroutine: a stack of iterators (nested ones on top) and what it waits for.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int frame;
		internal double wake;
		internal Coroutine waitFor;

		internal bool Due => !done && frame < PlayerLoop.frameCount && (waitFor != null ? waitFor.done : wake <= PlayerLoop.now + 1e-5);

		internal void Advance()
		{
			frame = PlayerLoop.frameCount;
			waitFor = null;
			while (!done)
			{
				var top = stack.Peek();
				bool more = false;
				var n = top.GetType().Name;
				if (!PlayerLoop.Guard(() => more = top.MoveNext(), owner.GetType().Name + "." + (n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n)))
					done = true;
				else if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
				}
				else if (top.Current is IEnumerator e) stack.Push(e);
				else
				{
					waitFor = top.Current as Coroutine;
					wake = PlayerLoop.now + (top.Current is WaitForSeconds w ? w.seconds : 0);
					return;
				}
			}
		}
	}

	/// <summary>Waits scaled time: it does not end while Time.timeScale is 0.</summary>
	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class HideInInspector : System.Attribute { }
	/// <summary>
	/// Clone copies all fields whatever their attributes, so this attribute changes nothing in this
	/// stub. In Unity it makes a private field serialized, and so copied by Instantiate.
	/// </summary>
	public sealed class SerializeField : System.Attribute { }

	/// <summary>
	/// AddComponent in this stub never reads this attribute, so the listed components are not added
	/// along with the script, as Unity adds them.
	/// </summary>
	public sealed class RequireComponent : System.Attribute
	{
		public readonly System.Type[] types;
		public RequireComponent(params System.Type[] types) { this.types = types; }
	}
}
