// Stand-in for Unity's engine: Transform (hierarchy; local and world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		/// <summary>
		/// Read-only here, whereas Unity's up and forward can also be set.
		/// </summary>
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				// as in Unity, a transform can't become its own child (or its children's)
				for (Transform t = value; t is not null; t = t.m_Parent)
					if (ReferenceEquals(t, this))
						return;
				if (ReferenceEquals(m_Parent, value))
					return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool wasActive = go.activeInHierarchy;
				if (m_Parent is not null)
					m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value is not null)
					value.m_Children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value is null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
				if (go.activeInHierarchy != wasActive)
					go.ActiveChanged(!wasActive);
			}
		}

		public void DetachChildren()
		{
			foreach (Transform child in m_Children.ToArray())
				child.parent = null;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return m_Parent is null ? p : m_Parent.TransformPoint(p);
		}

		/// <summary>
		/// Internal here, whereas Unity's InverseTransformPoint is public.
		/// </summary>
		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			if (m_Parent is not null)
				point = m_Parent.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(m_LocalRotation) * (point - m_LocalPosition);
			return new Vector3(Divide(p.x, m_LocalScale.x), Divide(p.y, m_LocalScale.y), Divide(p.z, m_LocalScale.z));
		}

		static float Divide(float a, float b) => b == 0f ? 0f : a / b;

		// The axis is in local space (Space.Self).
		public void Rotate(Vector3 axis, float angle) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		/// <summary>
		/// Searches direct children by exact name only; Unity's Find also takes slash-separated
		/// paths such as "arm/hand".
		/// </summary>
		public Transform Find(string name) => m_Children.Find(c => c.name == name);

		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}
}
