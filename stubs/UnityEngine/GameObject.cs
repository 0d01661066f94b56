// Stands in for Unity's GameObject: a named node holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_asset;			// a loaded prefab: outside the scene, no life cycle
		internal bool m_placeholder;	// stands for art that is not there: components are made on demand
		internal bool m_keep;			// DontDestroyOnLoad

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_asset = asset;
			// Every object gets a RectTransform here; a new GameObject in Unity has a plain
			// Transform.
			m_transform = new RectTransform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!asset)
				Engine.AddRoot(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_activeSelf;
		public bool activeInHierarchy => !m_asset && !m_destroyed && m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy);
		public bool isStatic { get; set; }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		/// <summary>
		/// An undefined tag just compares unequal here; Unity reports an error for it.
		/// </summary>
		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			if (m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return Engine.AddComponent(this, type);
			return null;
		}

		public Component GetComponent(string type)
		{
			return m_components.FirstOrDefault(c => c.GetType().Name == type && !c.m_destroyed);
		}

		public T[] GetComponents<T>()
		{
			return m_components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
			if (found == null && m_placeholder)
				return GetComponent<T>();
			return found;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
				foreach (T c in t.gameObject.m_components.OfType<T>())
					return c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy && !go.m_asset)
				return;
			list.AddRange(go.m_components.Where(c => !c.m_destroyed).OfType<T>());
			foreach (Transform child in go.m_transform.m_children)
				Collect(child.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour b)
					Engine.Call(b, methodName);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.Roots())
					if (root.name == path[0] && root.activeInHierarchy)
					{
						Transform t = path.Length > 1 ? root.transform.Find(path[1]) : root.transform;
						if (t != null && t.gameObject.activeInHierarchy)
							return t.gameObject;
					}
				return null;
			}
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}
}
