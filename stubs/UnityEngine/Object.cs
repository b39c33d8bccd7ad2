// Stand-in for the Unity engine, which these machines lack: the scene's objects and components,
// with only the members that the scripts call. Unity's lifecycle is driven by Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		// As in Unity, a destroyed object reads as false.
		public static implicit operator bool(Object obj)
		{
			return obj is not null && !obj.destroyed;
		}

		// The scripts instantiate only GameObjects from Resources.Load.
		public static Object Instantiate(Object original)
		{
			// Only the name carries over here. The clone gets a bare Transform and none of the
			// original's components or children, where Unity copies them all.
			return new GameObject(original.name + "(Clone)");
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.SetParent(null);
				Host.Remove(go);
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type type in components)
			{
				if (type == typeof(RectTransform))
					SetTransform(new RectTransform());
				else
					AddComponent((Component)Activator.CreateInstance(type));
			}
		}

		// An asset (Resources.Load) is not part of the scene.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			SetTransform(new Transform());
			if (inScene)
				Host.objects.Add(this);
		}

		void SetTransform(Transform t)
		{
			components.Remove(transform);
			transform = t;
			t.gameObject = this;
			components.Insert(0, t);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
				Host.Activate(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(new T());
		}

		Component AddComponent(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy)
				Host.Wake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed)
					found.Add(t);
			foreach (Transform child in go.transform)
				Collect(child.gameObject, found, includeInactive);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so changing it calls no OnEnable or OnDisable as Unity
		/// would.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Host.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			Host.CancelInvokes(this);
		}

		// Unity calls its messages by name, private ones too.
		internal void Call(string methodName, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, args);
		}
	}

	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// This is a plain field here, not derived from the parent: moving or turning a parent
		/// leaves its children where they were, unlike Unity.
		/// </summary>
		public Vector3 position;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 localScale = Vector3.one;

		readonly List<Transform> children = new List<Transform>();

		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
		}

		public void SetParent(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public Transform FindChild(string childName)
		{
			return children.Find(t => t.gameObject.name == childName);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}

		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}

	public class RectTransform : Transform
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
