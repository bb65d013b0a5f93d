// Plain stand-in of the Unity engine for this project, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>Position and rotation, local to the parent. World values compose through the parents (no scale).</summary>
	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => (object)p == null ? localPosition : p.position + p.rotation * localPosition;
			set => localPosition = (object)p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
		}

		public Quaternion rotation
		{
			get => (object)p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = (object)p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent { get => p; set => SetParent(value); }

		public void SetParent(Transform parent)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			p?.children.Remove(this);
			p = parent;
			parent?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>The direct child with that name, or null.</summary>
		public Transform Find(string name) => children.Find(c => c.name == name);
		/// <summary>
		/// Only direct children are matched here, while Unity's Find also accepts a slash-separated
		/// path to deeper descendants.
		/// </summary>
		public Transform FindChild(string name) => Find(name);

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? translation : rotation * translation;

		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
	}
}
