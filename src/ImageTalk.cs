/*
 * Drives a talk screen with a left and a right character portrait and a text window that reveals
 * text letter by letter. Portraits slide in from SCREEN_OUT_OFFSET beyond their inspector
 * positions while fading in, and slide back out while fading. The exit tween's end callback then
 * marks that side as out and clears its character. StartText resets the reveal, Update advances it
 * by elapsed time, and EndSentence completes it at once.
 */
using UnityEngine;

/// <summary>
/// 立ち絵付き会話表示（TalkEventから使う）
/// 左右の立ち絵と、文字送りするテキストウィンドウ。
/// </summary>
public class ImageTalk : MonoBehaviour
{
	// 立ち絵
	public UISprite		m_spriteCharL;
	public UISprite		m_spriteCharR;
	// テキストウィンドウ
	public GameObject	m_goTextWindow;
	public UILabel		m_labelText;
	public UILabel		m_labelName;

	// 表示中のキャラ（-1:なし）
	public int charL = -1;
	public int charR = -1;
	// 画面外に出きったらtrue（開始時は画面外）
	public bool screenOutL = true;
	public bool screenOutR = true;

	private const string CHARA_SPRITE_FORMAT = "Chara{0}_{1}";	// {0}:キャラ {1}:表情
	private const float  SCREEN_MOVE_TIME = 0.3f;	// 出入りの時間
	private const float  SCREEN_OUT_OFFSET = 400f;	// 画面外までの距離
	private const float  TEXT_SPEED = 30f;			// 1秒あたりの文字数

	// 立ち絵の表示位置（インスペクタで置いた位置）
	private Vector3 m_v3PosInL;
	private Vector3 m_v3PosInR;

	// 文字送り
	private string	m_strText = string.Empty;
	private int		m_iShowCount = 0;
	private float	m_fTextTime = 0;

	void Awake()
	{
		// The positions placed in the inspector are saved first, because the off-screen positions
		// are computed from them and the sprites are moved away on the next lines.
		m_v3PosInL = m_spriteCharL.transform.localPosition;
		m_v3PosInR = m_spriteCharR.transform.localPosition;
		// 初期状態は画面外・非表示
		m_spriteCharL.transform.localPosition = GetPosOutL();
		m_spriteCharR.transform.localPosition = GetPosOutR();
		m_spriteCharL.alpha = 0;
		m_spriteCharR.alpha = 0;
		m_goTextWindow.SetActive(false);
	}

	void Update()
	{
		// 文字送り
		if (!IsSentenceEnd()) {
			m_fTextTime += Time.deltaTime;
			// Example: after 0.5 s at 30 characters per second, 15 characters show. Min caps the
			// count at the text length so Substring stays in range.
			m_iShowCount = Mathf.Min((int)(m_fTextTime * TEXT_SPEED), m_strText.Length);
			m_labelText.text = m_strText.Substring(0, m_iShowCount);
		}
	}

	#region 立ち絵
	private Vector3 GetPosOutL()
	{
		return m_v3PosInL - new Vector3(SCREEN_OUT_OFFSET, 0, 0);
	}

	private Vector3 GetPosOutR()
	{
		return m_v3PosInR + new Vector3(SCREEN_OUT_OFFSET, 0, 0);
	}

	public void ScreenInImageL(int chara, int face)
	{
		ScreenIn(m_spriteCharL, m_v3PosInL, chara, face);
		// screenOut turns false as soon as entry starts, but only turns true again when the exit
		// tween finishes.
		charL = chara;
		screenOutL = false;
	}

	public void ScreenInImageR(int chara, int face)
	{
		ScreenIn(m_spriteCharR, m_v3PosInR, chara, face);
		charR = chara;
		screenOutR = false;
	}

	public void ScreenOutImageL()
	{
		ScreenOut(m_spriteCharL, GetPosOutL(), "EndScreenOutL");
	}

	public void ScreenOutImageR()
	{
		ScreenOut(m_spriteCharR, GetPosOutR(), "EndScreenOutR");
	}

	private void ScreenIn(UISprite sprite, Vector3 v3Pos, int chara, int face)
	{
		sprite.spriteName = string.Format(CHARA_SPRITE_FORMAT, chara, face);
		// 退場中でも前のコールバックは消える
		Util.UITweenerPreBegin<TweenPosition>(TweenPosition.Begin(sprite.gameObject, SCREEN_MOVE_TIME, v3Pos), UITweener.Method.EaseOut);
		Util.UITweenerPreBegin<TweenAlpha>(TweenAlpha.Begin(sprite.gameObject, SCREEN_MOVE_TIME, 1.0f));
	}

	private void ScreenOut(UISprite sprite, Vector3 v3Pos, string strCallback)
	{
		TweenPosition tp = Util.UITweenerPreBegin<TweenPosition>(TweenPosition.Begin(sprite.gameObject, SCREEN_MOVE_TIME, v3Pos), UITweener.Method.EaseIn);
		Util.UITweenerPreBegin<TweenAlpha>(TweenAlpha.Begin(sprite.gameObject, SCREEN_MOVE_TIME, 0.0f));
		// 出きったらscreenOutを立てる
		tp.eventReceiver = gameObject;
		// The callback is resolved by method name, so renaming EndScreenOutL or EndScreenOutR
		// stops the exit from being recorded.
		tp.callWhenFinished = strCallback;
	}

	private void EndScreenOutL()
	{
		screenOutL = true;
		charL = -1;
	}

	private void EndScreenOutR()
	{
		screenOutR = true;
		charR = -1;
	}
	#endregion

	#region テキスト
	public void StartText(string text, string name)
	{
		m_goTextWindow.SetActive(true);
		m_labelName.text = name;
		m_strText = text;
		m_iShowCount = 0;
		m_fTextTime = 0;
		m_labelText.text = string.Empty;
	}

	// 全部表示したか
	public bool IsSentenceEnd()
	{
		// With empty text this is true at once, so Update does nothing until StartText supplies
		// new text.
		return m_iShowCount >= m_strText.Length;
	}

	// 今すぐ全部表示
	public void EndSentence()
	{
		m_iShowCount = m_strText.Length;
		m_labelText.text = m_strText;
	}

	public void EndText()
	{
		m_goTextWindow.SetActive(false);
	}
	#endregion
}
