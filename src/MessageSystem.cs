/*
 * Keeps the info bar, talk screen and message window across level loads and publishes itself as
 * SceneManager.messageSystem.
 */
using UnityEngine;

/// <summary>
/// 常駐メッセージ系（インフォバー、会話、共通ウィンドウ）の保持
/// </summary>
public class MessageSystem : MonoBehaviour
{
	public CommonInfoBar		commonInfoBar;
	public ImageTalk			imageTalk;
	public CommonMessageWindow	commonMessageWindow;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		SceneManager.messageSystem = this;
		// SubSceneのGameObjectに付いているので、明示的にRootへ移動する
		SceneManager.MoveObject2SubScene(gameObject);
		Debug.Log("DontDestroyOnLoad-MessageSystem");
	}
}
