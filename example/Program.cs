using System;
using UnityEngine;

// The host's part of the start: it builds the objects that the loading scene and the resident
// sub-scene would hold (scenes are not written), then runs frames at 60 per second until the
// title level is loaded.
public static class StartScene
{
	// ローディングシーン: LoadingMain, SceneManager とログ用ラベル
	public static LoadingMain BuildLoadingScene()
	{
		GameObject go = new GameObject("LoadingMain");
		go.AddComponent<SceneManager>();
		UILabel log = go.AddComponent<UILabel>();
		LoadingMain main = go.AddComponent<LoadingMain>();
		main.log = log;
		return main;
	}

	// 常駐サブシーン: MessageSystem と、Start が触る部品を持つ ItemSelectView
	public static ItemSelectView BuildSubScene()
	{
		new GameObject("MessageSystem").AddComponent<MessageSystem>();

		GameObject view = new GameObject("ItemSelectView");
		GameObject list = Child(view, "ItemList");
		list.AddComponent<UIPanel>();
		list.AddComponent<SpringPanel>();
		ItemSelectView isv = view.AddComponent<ItemSelectView>();
		isv.m_gridItemList = Child(list, "Grid").AddComponent<UIGrid>();
		isv.m_goItemList = list;
		isv.m_goNumSelect = Child(view, "NumSelect");
		return isv;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static void Main()
	{
		LoadingMain main = BuildLoadingScene();
		BuildSubScene();
		int iFrame = 0;
		while (Application.loadedLevelName != "Title")
		{
			Host.Frame(1f / 60f);
			++iFrame;
		}
		Console.WriteLine(main.log.text);
		Console.WriteLine("Level: " + Application.loadedLevelName + " after " + iFrame + " frames");
	}
}
