// Stand-in for Unity's Transform: the hierarchy and the local and world pose of an object.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Hierarchy.

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		// The object keeps its place, turn and size in the world.
		void SetParent(Transform p)
		{
			if (ReferenceEquals(p, parentT))
				return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null)
				parentT.children.Remove(this);
			else
				Host.roots.Remove(gameObject);
			parentT = p;
			if (p != null)
				p.children.Add(this);
			else
				Host.roots.Add(gameObject);
			position = pos;
			rotation = rot;
			localScale = p == null ? scale : Divide(scale, p.lossyScale);
			Host.Refresh(gameObject);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A child by name, or by a path of names such as "a/b".
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.name == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Points and moves.

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? inParent : parentT.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentT == null ? p : parentT.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(lr) * (inParent - lp), ls);
		}

		// A zero scale has no inverse; its axis maps to 0.
		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		/// <summary>
		/// relativeTo is ignored, so Space.World also turns about the local axes, unlike Unity.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			lr = lr * Quaternion.Euler(eulers);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Quaternion back = Quaternion.Inverse(lr);
				Matrix4x4 own = Matrix4x4.Affine(Divide(back * Vector3.right, ls), Divide(back * Vector3.up, ls),
					Divide(back * Vector3.forward, ls), -Divide(back * lp, ls));
				return parentT == null ? own : own * parentT.worldToLocalMatrix;
			}
		}
	}
}
