// Stand-in for UnityEngine.Transform: local position, scale and rotation, the parent and children.
// Positions are kept local: a new parent does not recompute them.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles = Vector3.zero;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(m_parent, value)) return;
				if (m_parent != null) m_parent.m_children.Remove(this);
				else World.s_roots.Remove(gameObject);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
				else if (!gameObject.m_bPrefab) World.s_roots.Add(gameObject);
				World.Sync(gameObject);
			}
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		// "A/B" のようなパスで子を探す（非アクティブも含む）
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_children)
				{
					if (child.gameObject.m_name == part) { next = child; break; }
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			// The product is added to the stored Euler angles and never wrapped, unlike Unity,
			// which rotates the transform about the axis and reports angles in 0 to 360.
			localEulerAngles = localEulerAngles + axis * angle;
		}
	}
}
