// Stand-in for UnityEngine.GameObject: components, activation, Find, tags and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_bActiveSelf = true;
		internal bool m_bDontDestroyOnLoad;
		internal bool m_bPrefab;
		private Transform m_transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool bInScene)
		{
			m_name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (bInScene) World.s_roots.Add(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeSelf
		{
			get { return m_bActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_bActiveSelf) return false;
				Transform parent = m_transform.m_parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		// シーンにある（プレハブでも破棄済みでもない）か
		internal bool inScene
		{
			get
			{
				if (m_bDestroyed) return false;
				Transform t = m_transform;
				while (t.m_parent != null) t = t.m_parent;
				return !t.gameObject.m_bPrefab;
			}
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value) return;
			m_bActiveSelf = value;
			World.Sync(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			World.Sync(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in m_transform.m_children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_components)
			{
				if (c is T) list.Add((T)(object)c);
			}
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.CollectInChildren(list, includeInactive);
			}
		}

		/// <summary>
		/// A message that no component takes is dropped silently here, whereas Unity's default
		/// option logs an error for it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) mb.Receive(methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in World.AllInScene())
			{
				// Only whole names are compared, so a path such as parent/child finds nothing
				// here, though Unity's Find accepts one.
				if (go.activeInHierarchy && go.m_name == name) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in World.AllInScene())
			{
				// A tag that is not defined gives an empty array in this stub, unlike Unity, which
				// throws.
				if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			}
			return list.ToArray();
		}
	}
}
