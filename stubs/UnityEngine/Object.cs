// Stand-in for Unity's engine: the base Object (a destroyed object equals null), Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastInstanceID;
		static readonly List<Object> toDestroy = new List<Object>();

		readonly int instanceID = ++lastInstanceID;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() => instanceID;

		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
		public override int GetHashCode() => instanceID;

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static Object Instantiate(Object original) => Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

		// Clones the whole GameObject of the original; references into the copied hierarchy are pointed at the copies.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyObjects(source, map);
			// Copies every instance field by reflection, private and non-serialized ones included,
			// whereas Unity's Instantiate copies only serialized fields and leaves the rest at
			// their defaults.
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			copy.name = source.name + "(Clone)";
			Transform root = copy.transform;
			root.m_Parent = null;
			root.localPosition = position ?? source.transform.position;
			root.localRotation = rotation ?? source.transform.rotation;
			if (copy.activeInHierarchy)
				copy.ActiveChanged(true);
			return map[original];
		}

		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false) { layer = source.layer, tag = source.tag };
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.go = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.m_Children)
				CopyObjects(child.gameObject, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array && array.Rank == 1)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj)
		{
			if (obj is not null)
				toDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) => DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is not null)
				go.keepOnLoad = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
				return;
			if (obj is GameObject go)
				go.DestroyHierarchy();
			else if (obj is Component c)
			{
				c.Kill(c.gameObject.Live && c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
		}

		// End of frame: what Destroy() asked for goes now.
		internal static void DestroyPending()
		{
			Object[] list = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object obj in list)
				DestroyNow(obj);
		}

		internal static void ClearPending() => toDestroy.Clear();

		// Components of type T on live GameObjects that are active in the hierarchy (the engine's scene queries).
		internal static IEnumerable<T> FindSceneComponents<T>() where T : Component
		{
			var found = new List<T>();
			foreach (GameObject go in GameObject.all)
				if (go.Live && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed)
							found.Add(t);
			return found;
		}
	}
}
