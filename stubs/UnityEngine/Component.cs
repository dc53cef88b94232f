// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: Awake when a component comes
// alive, Start once before its first Update, Update each frame, messages to private methods.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		// オブジェクトの状態に合わせて Awake を呼び、Update を受けるかを決める
		internal virtual void Sync(bool bObjectLive)
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		internal bool m_bAwoken;
		internal bool m_bLive;
		internal bool m_bStarted;

		public bool enabled
		{
			get { return m_bEnabled; }
			// Switching enabled here sends no OnEnable or OnDisable, though Unity does send them;
			// Sync only sends Awake, once.
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				if (m_gameObject != null) Sync(m_gameObject.activeInHierarchy && m_gameObject.inScene);
			}
		}

		internal override void Sync(bool bObjectLive)
		{
			if (m_bDestroyed) return;
			if (bObjectLive && !m_bAwoken)
			{
				m_bAwoken = true;
				Receive("Awake", null);
			}
			m_bLive = bObjectLive && m_bEnabled && !m_bDestroyed && m_gameObject.activeInHierarchy;
		}

		// エンジンが毎フレーム呼ぶ（MonoBehaviour は Update、AudioSource は再生位置）
		internal virtual void Tick(float deltaTime)
		{
		}

		internal virtual void Receive(string methodName, object value)
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		internal override void Tick(float deltaTime)
		{
			Receive("Update", null);
		}

		internal void CallStart()
		{
			Receive("Start", null);
		}

		// private メソッドも名前で呼ぶ（引数なし、または引数ひとつ）
		internal override void Receive(string methodName, object value)
		{
			MethodInfo[] methods = Lookup(GetType(), methodName);
			MethodInfo none = null;
			MethodInfo one = null;
			foreach (MethodInfo m in methods)
			{
				int count = m.GetParameters().Length;
				if (count == 0 && none == null) none = m;
				if (count == 1 && one == null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) one = m;
			}
			MethodInfo target = (value != null && one != null) ? one : (none ?? one);
			if (target == null) return;
			try
			{
				target.Invoke(this, target.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				// An exception from a called method, Update, Start and Awake included, rises to
				// the caller here as itself, whereas Unity logs such an exception instead of
				// passing it up.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static MethodInfo[] Lookup(Type type, string methodName)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methods.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				s_methods[type] = byName;
			}
			MethodInfo[] found;
			if (!byName.TryGetValue(methodName, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsAbstract) list.Add(m);
					}
					if (list.Count != 0) break;
				}
				found = list.ToArray();
				byName[methodName] = found;
			}
			return found;
		}
	}
}
