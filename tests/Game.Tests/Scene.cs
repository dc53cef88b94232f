/*
 * Test helpers that build game objects by hand and advance the engine host one frame at a time.
 * Reset clears the world through Host and zeroes the shared Player and Const state, so each test
 * calls it first. Load creates an inactive object and adds the component. It then fills the
 * component's null public GameObject and widget fields with named children and activates the
 * object, so start-up code sees the fields already set. MessageSystem uses Load for each of its
 * three panels under one inactive parent before turning that parent on.
 */
using System;
using System.Reflection;
using UnityEngine;

// Builds what a scene file would hold, the way the engine loads it (fields set before Awake),
// and runs frames.
static class Scene
{
	// 世界を空にして、テストが触る共有の状態を初期値に戻す
	public static void Reset()
	{
		Host.Clear();
		Player player = Player.instance;
		player.setCurrentQuestInv(null);
		player.compoLevel = 0;
		player.coin = 0;
		player.exCoin = 0;
		Const.GAME_STEP = 0;
	}

	// SceneManager の Awake が表を読み込む
	public static SceneManager Tables()
	{
		return new GameObject("Main").AddComponent<SceneManager>();
	}

	public static void Run(float seconds, float deltaTime = 1f / 60f)
	{
		// Runs whole frames of deltaTime until the elapsed seconds are covered. The 1e-4 slack
		// stops float drift from adding a frame: 0.25 s at 1/60 runs 15 frames, not 16.
		for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Host.Frame(deltaTime);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		return StartScene.Child(parent, name);
	}

	// 部品を持つオブジェクトを作り、null の public フィールドを子オブジェクトで埋めてから起こす。
	// GameObject のフィールドには UISprite と子の UILabel を付ける。
	public static T Load<T>(GameObject parent, string name) where T : MonoBehaviour
	{
		GameObject go = new GameObject(name);
		// The object stays inactive while its fields are filled, so nothing on it starts early.
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		T mb = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields the component already set are left alone.
			if (f.GetValue(mb) != null) continue;
			// Strips the prefix, so a field named m_labelName gets a child named "Name".
			string part = f.Name.Replace("m_label", "").Replace("m_sprite", "").Replace("m_go", "");
			if (f.FieldType == typeof(GameObject))
			{
				// A GameObject field gets a sprite child, and that child gets its own "Label"
				// child with a UILabel.
				GameObject c = Child(go, part);
				c.AddComponent<UISprite>();
				Child(c, "Label").AddComponent<UILabel>();
				f.SetValue(mb, c);
			}
			else if (typeof(UIWidget).IsAssignableFrom(f.FieldType))
			{
				// Any field whose type derives from UIWidget gets a child carrying a component of
				// exactly that type. Fields of other types stay null.
				f.SetValue(mb, Child(go, part).AddComponent(f.FieldType));
			}
		}
		go.SetActive(true);
		return mb;
	}

	// 常駐サブシーンのメッセージ系: インフォバー、会話、共通ウィンドウ
	public static MessageSystem MessageSystem()
	{
		GameObject go = new GameObject("MessageSystem");
		// Kept inactive until all three panels and the counter parent are in place.
		go.SetActive(false);
		MessageSystem ms = go.AddComponent<MessageSystem>();
		ms.commonInfoBar = Load<CommonInfoBar>(go, "CommonInfoBar");
		// 所持数ラベルは親ごと出し入れされるので、専用の親の下に置く
		GameObject counter = Child(ms.commonInfoBar.gameObject, "Counter");
		ms.commonInfoBar.m_labelEquipCount.transform.parent = counter.transform;
		ms.commonInfoBar.m_labelItemCount.transform.parent = counter.transform;
		ms.imageTalk = Load<ImageTalk>(go, "ImageTalk");
		ms.commonMessageWindow = Load<CommonMessageWindow>(go, "CommonMessageWindow");
		go.SetActive(true);
		return ms;
	}
}
