// Plain stand-in of the Unity engine for this project, not Unity's code.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>A non-kinematic body moves by its velocity each frame; gravity pulls it down to the ground y = 0,
	/// where friction slows it.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public float mass = 1f, drag;
		public Vector3 velocity, angularVelocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force *= Time.deltaTime;
			velocity += force;
		}

		internal void Tick(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Vector3.down * (9.81f * dt);
			velocity *= Mathf.Max(0f, 1f - drag * dt);
			Vector3 pos = transform.position + velocity * dt;
			if (useGravity && pos.y <= 0f)
			{
				// On the ground: friction slows the body until it stands still.
				pos.y = 0f;
				velocity.y = Mathf.Max(velocity.y, 0f);
				velocity -= new Vector3(velocity.x, 0f, velocity.z) * Mathf.Min(1f, 3f * dt);
			}
			transform.position = pos;
			if (angularVelocity != Vector3.zero)
				transform.rotation = Quaternion.Euler(angularVelocity * (Mathf.Rad2Deg * dt)) * transform.rotation;
		}
	}

	/// <summary>Pushes the Rigidbody on its object by force each frame.</summary>
	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	/// <summary>Keeps the connected body at the offset it had when connected; breakForce 0 removes the joint.</summary>
	public class CharacterJoint : Component
	{
		Rigidbody body;
		Vector3 offset;
		public float breakForce = float.PositiveInfinity;
		public bool enableProjection;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;

		public Rigidbody connectedBody
		{
			get => body;
			set
			{
				body = value;
				if (value) offset = value.transform.position - transform.position;
			}
		}

		internal void Tick()
		{
			if (breakForce <= 0f) Destroy(this);
			else if (body) body.transform.position = transform.position + offset;
		}
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	/// <summary>Reach is how far a collider extends from its object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		internal virtual float reach => 0f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override float reach => Mathf.Max(size.x, Mathf.Max(size.y, size.z)) / 2f;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float reach => radius;
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static Dictionary<long, (Collider a, Collider b)> touching = new Dictionary<long, (Collider, Collider)>();

		/// <summary>Enabled colliders of active scene objects within radius + their reach.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			PlayerLoop.All<Collider>().FindAll(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius + c.reach).ToArray();

		internal static void Simulate(float dt)
		{
			foreach (var f in PlayerLoop.All<ConstantForce>())
				if (f.enabled) f.GetComponent<Rigidbody>()?.AddForce(f.force);
			foreach (var b in PlayerLoop.All<Rigidbody>()) b.Tick(dt);
			foreach (var j in PlayerLoop.All<CharacterJoint>()) j.Tick();
		}

		static bool Live(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

		/// <summary>Sends OnTriggerEnter / OnTriggerExit when two colliders (one a trigger) start or stop overlapping.</summary>
		internal static void Triggers()
		{
			var cs = PlayerLoop.All<Collider>().FindAll(c => c.enabled);
			var now = new Dictionary<long, (Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
						&& Vector3.Distance(a.transform.position, b.transform.position) < a.reach + b.reach)
						now[Key(a, b)] = (a, b);
				}
			var old = touching;
			touching = now;
			foreach (var kv in now)
				if (!old.ContainsKey(kv.Key)) Message("OnTriggerEnter", kv.Value.Item1, kv.Value.Item2);
			foreach (var kv in old)
				if (!now.ContainsKey(kv.Key)) Message("OnTriggerExit", kv.Value.a, kv.Value.b);
		}

		static long Key(Collider a, Collider b) => (long)System.Math.Min(a.id, b.id) << 32 | (uint)System.Math.Max(a.id, b.id);

		static void Message(string message, Collider a, Collider b)
		{
			if (!Live(a) || !Live(b)) return;
			foreach (var c in a.gameObject.comps.ToArray()) if (c is MonoBehaviour m) PlayerLoop.Send(m, message, b);
			foreach (var c in b.gameObject.comps.ToArray()) if (c is MonoBehaviour m) PlayerLoop.Send(m, message, a);
		}

		internal static void Clear() => touching.Clear();
	}
}
