// Stand-in for UnityEngine's Time, Debug, Input, KeyCode, Application and AsyncOperation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_pendingKeys = new HashSet<KeyCode>();
		internal static bool s_bPendingMouse;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static bool s_bMouse;

		internal static void BeginFrame()
		{
			s_keys.UnionWith(s_pendingKeys);
			s_pendingKeys.Clear();
			s_bMouse = s_bPendingMouse;
			s_bPendingMouse = false;
		}

		internal static void EndFrame()
		{
			s_keys.Clear();
			s_bMouse = false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 is ever reported down; Unity also reports buttons 1 and 2.
			return button == 0 && s_bMouse;
		}
	}

	public class AsyncOperation
	{
		internal AsyncOperation()
		{
		}

		// シーンは書かれていないので、読み込みはすぐに終わる
		public float progress
		{
			get { return 1f; }
		}
	}

	public static class Application
	{
		internal static string s_loadedLevelName = string.Empty;

		public static int targetFrameRate { get; set; }

		public static string loadedLevelName
		{
			get { return s_loadedLevelName; }
		}

		// フレームの終わりに、DontDestroyOnLoad でないルートを破棄してレベルを切り替える
		public static void LoadLevel(string name)
		{
			World.s_pendingLevel = name;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			// The name is ignored and no scene is added, while Unity loads that level on top of
			// the current one.
			return new AsyncOperation();
		}
	}
}
