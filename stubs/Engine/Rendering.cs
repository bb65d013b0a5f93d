// Plain stand-in of the Unity engine for this project, not Unity's code.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float[] layerCullDistances = new float[32];
		/// <summary>The first enabled camera of an active scene object tagged MainCamera.</summary>
		public static Camera main => PlayerLoop.All<Camera>().Find(c => c.enabled && c.CompareTag("MainCamera"));
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		bool own;
		public Material sharedMaterial { get => mat; set { mat = value; own = false; } }
		/// <summary>Reading it first gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!own) mat = mat ? new Material(mat.name + " (Instance)") { color = mat.color } : new Material("Default-Material");
				own = true;
				return mat;
			}
			set { mat = value; own = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class GUITexture : Behaviour { }

	public class Sprite : Object
	{
		public static Sprite Create(string name) => new Sprite { name = name };
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name) => new AudioClip { name = name };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		/// <summary>The clip of the last PlayOneShot.</summary>
		public AudioClip lastOneShot;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = clip;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
	}

	public abstract class StateMachineBehaviour : Object
	{
		public abstract void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);
	}

	/// <summary>Keeps parameters; Play calls OnStateEnter of the behaviours added for that state. The first
	/// state a behaviour was added for is the default state: it is entered on the first frame and again when
	/// a triggered animation ends, one clip length (1 s) after SetTrigger.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, List<StateMachineBehaviour>> states = new Dictionary<string, List<StateMachineBehaviour>>();
		string defaultState;
		double enterAt;

		public void SetTrigger(string name)
		{
			bools[name] = true;
			enterAt = PlayerLoop.now + 1.0;
		}

		internal void Tick()
		{
			if (!enabled || defaultState == null || PlayerLoop.now < enterAt) return;
			enterAt = double.MaxValue;
			Play(defaultState);
		}

		public void ResetTrigger(string name) => bools[name] = false;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

		public void AddBehaviour(string state, StateMachineBehaviour behaviour)
		{
			defaultState ??= state;
			if (!states.TryGetValue(state, out var list)) states[state] = list = new List<StateMachineBehaviour>();
			list.Add(behaviour);
		}

		public void Play(string stateName)
		{
			if (!states.TryGetValue(stateName, out var list)) return;
			var info = new AnimatorStateInfo { shortNameHash = stateName.GetHashCode() };
			foreach (var b in list.ToArray())
				PlayerLoop.Guard(() => b.OnStateEnter(this, info, 0), b.GetType().Name + ".OnStateEnter");
		}
	}

	/// <summary>Walks its object straight toward the destination at its speed, facing it.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		bool hasPath;
		Vector3 target;

		public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}

		internal void Tick(float dt)
		{
			if (!enabled || isStopped || !hasPath) return;
			Vector3 d = target - transform.position;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
			d.y = 0f;
			if (d.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(d);
		}
	}
}
