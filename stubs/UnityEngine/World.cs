// Stand-in for the Unity player loop: the scene's objects, the frame, end-of-frame destruction and
// level loading.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> s_roots = new List<GameObject>();
		internal static readonly List<Object> s_destroyQueue = new List<Object>();
		internal static string s_pendingLevel;

		internal static IEnumerable<GameObject> AllInScene()
		{
			foreach (GameObject root in s_roots.ToArray())
			{
				foreach (GameObject go in Walk(root)) yield return go;
			}
		}

		static IEnumerable<GameObject> Walk(GameObject go)
		{
			if (go.m_bDestroyed) yield break;
			yield return go;
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				foreach (GameObject sub in Walk(child.gameObject)) yield return sub;
			}
		}

		internal static void Sync(GameObject go)
		{
			if (go.m_bDestroyed) return;
			bool bLive = go.activeInHierarchy && go.inScene;
			foreach (Component c in go.m_components.ToArray()) c.Sync(bLive);
			foreach (Transform child in go.transform.m_children.ToArray()) Sync(child.gameObject);
		}

		internal static void RunFrame(float deltaTime)
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in AllInScene())
			{
				foreach (Component c in go.m_components)
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.m_bLive) live.Add(b);
				}
			}
			foreach (Behaviour b in live)
			{
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null && mb.m_bLive && !mb.m_bStarted)
				{
					mb.m_bStarted = true;
					mb.CallStart();
				}
			}
			foreach (Behaviour b in live)
			{
				if (b.m_bLive && (b.m_bStarted || !(b is MonoBehaviour))) b.Tick(deltaTime);
			}
			EndOfFrame();
		}

		internal static void EndOfFrame()
		{
			while (s_destroyQueue.Count != 0)
			{
				Object[] queue = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (s_pendingLevel != null)
			{
				foreach (GameObject root in s_roots.ToArray())
				{
					if (!root.m_bDontDestroyOnLoad) DestroyNow(root);
				}
				// Only the name changes and no objects of the new level are created, unlike Unity,
				// which builds the scene's contents.
				Application.s_loadedLevelName = s_pendingLevel;
				s_pendingLevel = null;
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_bDestroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				Transform parent = go.transform.m_parent;
				if (parent != null) parent.m_children.Remove(go.transform);
				else s_roots.Remove(go);
				go.transform.m_parent = null;
				MarkDestroyed(go);
				return;
			}
			Component c = o as Component;
			// Destroying a Transform is silently skipped here; Unity also refuses it, but logs an
			// error.
			if (c != null && !(c is Transform))
			{
				c.m_gameObject.m_components.Remove(c);
				c.m_bDestroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_bDestroyed = true;
			foreach (Component c in go.m_components) c.m_bDestroyed = true;
			foreach (Transform child in go.transform.m_children) MarkDestroyed(child.gameObject);
		}

		internal static void Clear()
		{
			foreach (GameObject root in s_roots.ToArray()) DestroyNow(root);
			s_roots.Clear();
			s_destroyQueue.Clear();
			s_pendingLevel = null;
		}
	}
}
