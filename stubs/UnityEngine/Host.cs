// The host's side of the engine stand-in, for the example and the tests: run a frame, press a key
// or the mouse for the next frame, keep a prefab out of the scene, clear the world.
namespace UnityEngine
{
	public static class Host
	{
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			World.RunFrame(deltaTime);
			Input.EndFrame();
		}

		public static void PressKey(KeyCode key)
		{
			Input.s_pendingKeys.Add(key);
		}

		public static void Click()
		{
			Input.s_bPendingMouse = true;
		}

		// シーンの外に置くプレハブ。子は部品を付ける前にぶら下げること。
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name, false);
			go.m_bPrefab = true;
			return go;
		}

		public static void Clear()
		{
			World.Clear();
			Input.s_pendingKeys.Clear();
			Input.s_bPendingMouse = false;
			Input.EndFrame();
			Time.frameCount = 0;
			Time.deltaTime = 0;
			Application.s_loadedLevelName = string.Empty;
		}
	}
}
