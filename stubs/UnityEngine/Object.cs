// Stand-in for the Unity engine: scene objects and their components, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).OfType<T>().FirstOrDefault();

		/// <summary>
		/// Live objects only: the active GameObjects of the scene and their components.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) =>
			Engine.Live().SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();

		/// <summary>
		/// Clones the GameObject of a prefab, or of one of its parts, with each component's fields as
		/// they are, and returns the clone's matching part.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var part = original as Component;
			GameObject source = part?.gameObject ?? original as GameObject;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in source.components)
			{
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour m)
					m.started = false;
				clone.components.Add(copy);
			}
			Engine.Awake(clone);
			return (T)(part == null ? clone : (Object)clone.components[source.components.IndexOf(part)]);
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => Engine.destroys.Add(obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public readonly List<Component> components = new();
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// A new GameObject stands in the scene; a prefab stays out of it until it is instantiated.
		/// </summary>
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (!prefab)
				Engine.scene.Add(this);
		}

		public GameObject gameObject => this;

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		/// <summary>
		/// Calls the method, public or private, on each of this object's MonoBehaviours that has it.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
				m.Call(methodName, value == null ? Array.Empty<object>() : new[] { value });
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the method after that many seconds, unless this object was destroyed by then.
		/// </summary>
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		internal void Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	/// <summary>
	/// Position and rotation in world space; a parent only carries its children's position.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent { get; private set; }

		public Vector3 localPosition => parent == null ? position : position - parent.position;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (!worldPositionStays)
				position = position + parent.position;
			this.parent = parent;
		}
	}
}
