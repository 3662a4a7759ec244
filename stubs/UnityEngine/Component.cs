// Stand-in for Unity's engine: Component, Behaviour, MonoBehaviour (messages by name, coroutines) and their attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		// Engine bookkeeping lives here: Instantiate copies only the fields of the classes below Component.
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.rigidbody;

		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string tag) => go.tag == tag;

		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();

		// Destroyed: OnDisable (if it was running) and OnDestroy (if it woke), then it equals null.
		internal void Kill(bool wasActive)
		{
			if (destroyed)
				return;
			if (this is MonoBehaviour m)
			{
				if (wasActive && awoken && m.enabled)
					m.Send("OnDisable");
				if (awoken)
					m.Send("OnDestroy");
				m.StopAllCoroutines();
			}
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (this is MonoBehaviour m && awoken && !destroyed && go.Live && go.activeInHierarchy)
					m.Send(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), (MethodInfo method, Type parameter)[]> messages = new Dictionary<(Type, string), (MethodInfo, Type)[]>();

		// As in Unity, a coroutine cannot start on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Run(this, routine);
		}

		// The string form starts the behaviour's IEnumerator method of that name.
		public Coroutine StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

		/// <summary>
		/// Unlike Unity, where the string form of StopCoroutine stops only coroutines that were
		/// started by name, this also stops those started from an IEnumerator.
		/// </summary>
		public void StopCoroutine(string methodName) => Coroutine.Stop(this, methodName);
		public void StopAllCoroutines() => Coroutine.Stop(this, null);

		internal void Activated()
		{
			if (EngineHost.building)
			{
				EngineHost.deferred.Add(this);
				return;
			}
			if (destroyed || !go.Live || !go.activeInHierarchy)
				return;
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if (enabled && !destroyed && go.activeInHierarchy)
				Send("OnEnable");
		}

		internal void Deactivated()
		{
			StopAllCoroutines();
			if (awoken && enabled)
				Send("OnDisable");
		}

		internal bool Running => started && enabled && !destroyed && go.Live && go.activeInHierarchy;

		// Calls the method of that name (any access, inherited) with no parameter, or with arg where it takes one.
		// An IEnumerator result runs as a coroutine; an exception is logged and the caller goes on.
		internal void Send(string message, object arg = null)
		{
			var key = (GetType(), message);
			if (!messages.TryGetValue(key, out var candidates))
			{
				var found = new List<(MethodInfo, Type)>();
				for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == message && mi.GetParameters().Length <= 1)
							found.Add((mi, mi.GetParameters().Length == 1 ? mi.GetParameters()[0].ParameterType : null));
				messages[key] = candidates = found.ToArray();
			}
			var (method, parameter) = candidates.FirstOrDefault(c => c.parameter != null && c.parameter.IsInstanceOfType(arg));
			if (method == null)
				(method, parameter) = candidates.FirstOrDefault(c => c.parameter == null);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(this, parameter != null ? new[] { arg } : null);
				if (result is IEnumerator routine)
					StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
