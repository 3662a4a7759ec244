// Stand-in for Unity's engine: physics queries against collider boxes, and bodies that only hold values (no simulation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindSceneComponents<Collider>())
			{
				float enter;
				// Tests the axis-aligned box around each collider, so a rotated box is hit over a
				// larger area than its true shape, which Unity tests exactly.
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && HitBox(ray, c.worldBox, out enter) && enter <= distance)
					hits.Add(new RaycastHit { collider = c, distance = enter });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		// Slab test of a ray against an axis-aligned box; a ray starting inside the box misses it, as in Unity.
		static bool HitBox(Ray ray, Bounds box, out float enter)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 min = box.min, max = box.max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1E-09f)
				{
					if (o < min[i] || o > max[i]) { enter = 0f; return false; }
					continue;
				}
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			enter = near;
			return near <= far && near >= 0f;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform => collider != null ? collider.transform : null;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The world axis-aligned box around the collider's local box (every collider here is a BoxCollider).
		internal Bounds worldBox
		{
			get
			{
				var box = (BoxCollider)this;
				Transform t = transform;
				Vector3 min = Vector3.one * float.PositiveInfinity, max = Vector3.one * float.NegativeInfinity;
				for (int i = 0; i < 8; i++)
				{
					var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					Vector3 world = t.position + t.rotation * Vector3.Scale(box.center + Vector3.Scale(corner, box.size), t.lossyScale);
					min = Vector3.Min(min, world);
					max = Vector3.Max(max, world);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass;
		public bool isKinematic;

		public void WakeUp() { }
	}

	public class Collision
	{
		internal Collision(Collider collider) { this.collider = collider; }

		public Collider collider { get; }
	}

	public class HingeJoint : Component
	{
		public Vector3 connectedAnchor;
	}

	public struct LayerMask
	{
		public int value;

		/// <summary>
		/// Knows only "panels", which maps to 14; any other name gives -1, whereas Unity looks the
		/// name up in the project's layer settings.
		/// </summary>
		public static int NameToLayer(string layerName) => layerName == "panels" ? 14 : -1;
	}
}
