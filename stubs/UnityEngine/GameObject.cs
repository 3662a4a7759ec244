// Stand-in for Unity's engine: GameObject (components, activation, lookup by name and tag).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();   // creation order

		internal readonly List<Component> components = new List<Component>();
		internal bool asset, keepOnLoad;

		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			all.Add(this);
			if (withTransform)
				components.Add(new Transform { go = this });
		}

		internal bool Live => !destroyed && !asset;

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();

		public bool activeInHierarchy => activeSelf && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.m_Type0) is null)
					AddComponent(required.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour m && Live && activeInHierarchy)
				m.Activated();
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		// As in Unity 4, only objects active in the hierarchy are searched; this object first, then its children depth first.
		public Component GetComponentInChildren(Type type)
		{
			Component found = activeInHierarchy ? GetComponent(type) : null;
			foreach (Transform child in transform.m_Children)
				if (found is null)
					found = child.gameObject.GetComponentInChildren(type);
			return found;
		}

		public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found) where T : Component
		{
			if (activeInHierarchy)
				found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.m_Children)
				child.gameObject.CollectInChildren(found);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (activeInHierarchy != was)
				ActiveChanged(!was);
		}

		// This object's activeInHierarchy became `now`: Awake/OnEnable or OnDisable down the hierarchy.
		internal void ActiveChanged(bool now)
		{
			if (!Live)
				return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m)
				{
					if (now)
						m.Activated();
					else
						m.Deactivated();
				}
			foreach (Transform child in transform.m_Children.ToArray())
				if (child.gameObject.activeSelf)
					child.gameObject.ActiveChanged(now);
		}

		internal void Send(string message, object arg, bool enabledOnly)
		{
			if (!Live || !activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && (m.enabled || !enabledOnly))
					m.Send(message, arg);
		}

		internal void DestroyHierarchy()
		{
			Kill(Live && activeInHierarchy);
			Transform t = transform;
			if (t.m_Parent is not null)
				t.m_Parent.m_Children.Remove(t);
			t.m_Parent = null;
		}

		void Kill(bool wasActive)
		{
			if (destroyed)
				return;
			foreach (Component c in components.ToArray())
				c.Kill(wasActive);
			foreach (Transform child in transform.m_Children.ToArray())
				child.gameObject.Kill(wasActive && child.gameObject.activeSelf);
			destroyed = true;
			all.Remove(this);
		}

		/// <summary>
		/// Compares the whole name only, whereas Unity also reads a name containing '/' as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => all.FirstOrDefault(go => go.Live && go.activeInHierarchy && go.name == name);

		/// <summary>
		/// Any tag string is accepted here and simply finds nothing if unused, whereas Unity throws
		/// for a tag not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag) => all.FirstOrDefault(go => go.Live && go.activeInHierarchy && go.tag == tag);

		/// <summary>
		/// Every primitive gets a BoxCollider and its MeshFilter gets no mesh, whereas Unity gives
		/// spheres and capsules their own collider shapes and assigns the primitive's mesh.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
