/*
 * Drives a modal message window with no buttons, one OK button or a Yes/No pair. Callers pick a
 * layout with a SetSelectType method, set text with SetMessage, then call BeginMessageWindow,
 * which clears the result, scales the window up from zero and fades the shade to half alpha. A
 * button handler records a result only while isRunning is true and the select type matches, then
 * calls EndMessageWindow to reverse the tweens and disable the collision object. Callers poll
 * isRunning or IsMessageWindowOpend, then read the IsSelectResult methods. Start caches the child
 * sprites and labels, so the configuration methods depend on Start having run.
 */
using UnityEngine;

public class CommonMessageWindow : MonoBehaviour {

	//共通ウィンドウ
	// 基本スプライト名
	private const string WINDOW_SPITE = "CommonPanel";
	private const string BUTTON_SPITE = "CommonButtonOnPanel";
	
	//ボタンの位置
	public GameObject m_goYesPoint;
	public GameObject m_goNoPoint;
	public GameObject m_goOKPoint;
	
	// メッセージウィンドウ
	public GameObject m_goMessWindow;
	public GameObject m_goYesButton;
	public GameObject m_goNoButton;
	private UISprite m_spriteWindow;
	private UISprite m_spriteYesButton;
	private UISprite m_spriteNoButton;
	private UILabel m_labelWindow;
	private UILabel m_labelYesButton;
	private UILabel m_labelNoButton;
	private string m_strWindowText;
	private string m_strYesButtonText;
	private string m_strNoButtonText;
	private float  m_fWindowSizeW = 0;
	private float  m_fWindowSizeH = 0;
	private int    m_iMessageMaxLine;
	private float  m_fMessageMaxWidth;
	// 選択結果
	public enum SELECT_RESULT
	{
		IGNORE = 0,
		/// <summary>
		/// OK and YES share the value 1, so a Yes choice and an OK choice cannot be told apart;
		/// IsSelectResultYES and IsSelectResultOK test the same value.
		/// </summary>
		OK = 1, //別名
		YES = 1,
		NO = 2,
	}
	// 選択の種類
	public enum SELECT_TYPE
	{
		/// <summary>
		/// With IGNORE no buttons are shown, and every button handler rejects presses.
		/// </summary>
		IGNORE = 0,
		OK = 1, //既定状態
		YESNO = 2,
	}
	
	// 基本パラメータ
	public GameObject m_goWindow;	// 本体
	public GameObject m_goShade;	// シェード
	public GameObject m_goCollision; // 衝突判定ポリゴン
	
	// 実行中フラグ
	private bool m_bMessageWindowOpend = false;

	// Use this for initialization
	void Start () {
		// スプライトの取得
		m_spriteWindow = m_goMessWindow.GetComponentInChildren<UISprite>();
		m_spriteYesButton = m_goYesButton.GetComponentInChildren<UISprite>();
		m_spriteNoButton = m_goNoButton.GetComponentInChildren<UISprite>();
		// ラベルの取得
		m_labelWindow = m_goMessWindow.GetComponentInChildren<UILabel>();
		m_labelYesButton = m_goYesButton.GetComponentInChildren<UILabel>();
		m_labelNoButton = m_goNoButton.GetComponentInChildren<UILabel>();
		// スプライト初期化
		SetNormalPanel();

		// 初期化
		EndMessageWindow();
		// EndMessageWindow leaves the window at scale zero and the shade transparent before the
		// object is deactivated; BeginMessageWindow activates it again.
		gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Puts the window and both buttons back on the base sprite names, with white text and a black
	/// shadow.
	/// </summary>
	public void SetNormalPanel()
	{
		// 色設定
		m_spriteWindow.spriteName = WINDOW_SPITE;
		m_labelWindow.color = Color.white;
		m_labelWindow.effectColor = Color.black;
		m_labelWindow.effectStyle = UILabel.Effect.Shadow;
		
		// 色設定
		m_spriteYesButton.spriteName = BUTTON_SPITE;
		m_labelYesButton.color = Color.white;
		m_labelYesButton.effectColor = Color.black;
		m_labelYesButton.effectStyle = UILabel.Effect.Shadow;
		
		// 色設定
		m_spriteNoButton.spriteName = BUTTON_SPITE;
		m_labelNoButton.color = Color.white;
		m_labelNoButton.effectColor = Color.black;
		m_labelNoButton.effectStyle = UILabel.Effect.Shadow;
	}

	#region
	// 選択状態(選択肢の状態)
	private SELECT_TYPE selectType{get; set;}
	
	//ボタンは使用しない
	public void	SetSelectTypeNon()
	{
		m_strYesButtonText = string.Empty;
		m_strNoButtonText = string.Empty;
		
		m_goYesButton.SetActive( false );
		
		m_goNoButton.SetActive( false );
		
		selectType = SELECT_TYPE.IGNORE;
		
		// Every select type caps the label at 12 lines; only the label's Y differs, 0 here and 60
		// in the OK and Yes/No modes.
		m_labelWindow.maxLineCount = 12;
		Util.SetPosY( m_labelWindow.transform, 0.0f );
	}
	
	// OKの設定
	public void SetSelectTypeOK( string strOK = "OK" )
	{
		m_strYesButtonText = strOK;
		m_strNoButtonText = string.Empty;
		// ボタンのラベル設定
		m_goYesButton.SetActive( true );
		//OKボタンの位置を移動
		m_goYesButton.transform.localPosition = m_goOKPoint.transform.localPosition;
		m_labelYesButton.text = m_strYesButtonText;
		m_goNoButton.SetActive( false );
		
		selectType = SELECT_TYPE.OK;
		
		m_labelWindow.maxLineCount = 12;
		Util.SetPosY( m_labelWindow.transform, 60.0f );
		
	}

	// YESNOの設定
	public void SetSelectTypeYesNo( string strYes = "Yes", string strNo = "No" )
	{
		m_strYesButtonText = strYes;
		m_strNoButtonText = strNo;
		// ボタンのラベル設定
		m_goYesButton.SetActive( true );
		//オリジナルの位置に戻す
		m_goYesButton.transform.localPosition = m_goYesPoint.transform.localPosition;
		m_labelYesButton.text = m_strYesButtonText;
		m_goNoButton.SetActive( true );
		m_goNoButton.transform.localPosition = m_goNoPoint.transform.localPosition;
		m_labelNoButton.text = m_strNoButtonText;

		selectType = SELECT_TYPE.YESNO;
		
		m_labelWindow.maxLineCount = 12;
		Util.SetPosY( m_labelWindow.transform, 60.0f );
	}

	// テキストの設定
	public void SetMessage( string str, float fWidt = 520, float fHeight = 520 )
	{
		m_strWindowText = str;
		m_fWindowSizeW = fWidt;
		m_fWindowSizeH = fHeight;
		float fLabelLineHeight = m_labelWindow.transform.localScale.y;
		// The label's Y scale is used as the line height, e.g. height 520 and scale 26 give 20
		// lines; a scale of zero gives 0 instead of dividing.
		m_iMessageMaxLine = (fLabelLineHeight == 0)? 0 :(int)( m_fWindowSizeH / fLabelLineHeight );
		m_fMessageMaxWidth = m_fWindowSizeW;
		m_labelWindow.text = m_strWindowText;
	}
	#endregion
	
	// Update is called once per frame
	void Update () {
	}
	
	//結果
	#region
	//押される直前にスケールがおかしくなってたら選択できないように
	private void OnOKButton()
	{
		// The isRunning guard means a second press during the closing tween cannot overwrite the
		// stored result.
		if( !isRunning )
			return;
		
		if( selectType != SELECT_TYPE.OK)
			return;
		selectResult = SELECT_RESULT.OK;
		EndMessageWindow();
		Util.PlaySEofDecision();
	}
	
	private void OnNoButton()
	{
		if( !isRunning )
			return;
		
		if( selectType != SELECT_TYPE.YESNO)
			return;
		selectResult = SELECT_RESULT.NO;
		EndMessageWindow();
		Util.PlaySEofCancel();
	}

	private void OnYesButton()
	{
		if( !isRunning )
			return;
		
		if( selectType != SELECT_TYPE.YESNO)
			return;
		// Yes stores the shared OK/YES value.
		selectResult = SELECT_RESULT.OK;
		EndMessageWindow();
		Util.PlaySEofDecision();
	}

	/// <summary>
	/// Reset to IGNORE only in BeginMessageWindow, so the last choice stays readable after the
	/// window closes.
	/// </summary>
	private SELECT_RESULT selectResult{get; set;}
	
	 public bool IsSelectTypeIGNORE()
	{
		return (selectType == SELECT_TYPE.IGNORE);
	}
	public bool IsSelectTypeOK()
	{
		return (selectType == SELECT_TYPE.OK);
	}
	public bool IsSelectTypeYESNO()
	{
		return (selectType == SELECT_TYPE.YESNO);
	}
	
	public bool IsSelectResultIGNORE()
	{
		return (selectResult == SELECT_RESULT.IGNORE);
	}

	public bool IsSelectResultYES()
	{
		return (selectResult == SELECT_RESULT.OK);
	}
	
	public bool IsSelectResultNO()
	{
		return (selectResult == SELECT_RESULT.NO);
	}
	
	public bool IsSelectResultOK()
	{
		return (selectResult == SELECT_RESULT.OK);
	}
	#endregion
	
	// アニメーション
	#region
	// ランニング ステータスの取得
	public bool isRunning{get; private set;}
	
	// ウィンドウ表示の開始
	private void SetOpendMessageWindow() { m_bMessageWindowOpend = true; }
	// ウィンドウ表示の終了
	private void SetClosedMessageWindow() { m_bMessageWindowOpend = false; }
	
	// ウィンドウ表示中なのか、非表示中なのか
	public bool IsMessageWindowOpend()
	{
		return m_bMessageWindowOpend;
	}

	// ウィンドウ表示
	public void BeginMessageWindow()
	{
		selectResult = SELECT_RESULT.IGNORE;
		// The zero-length tween snaps the scale to zero first, so each opening grows from nothing
		// even if a previous close was interrupted.
		Util.UITweenerPreBegin<TweenScale>( TweenScale.Begin(m_goWindow, 0.0f, Vector3.zero) );
		var tween = Util.UITweenerPreBegin<TweenScale>( TweenScale.Begin( m_goWindow, 0.3f, Vector3.one ));
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_goShade,0.3f, 0.5f ) );


		isRunning = true;
		// ここでアクティブにしないと、アニメーションチェーンが張れない
		gameObject.SetActive(true);
		m_goCollision.SetActive(true);
		// When the 0.3 s scale tween finishes, it sends this method name to this object, which
		// sets the opened flag; IsMessageWindowOpend stays false until then.
		tween.callWhenFinished = "SetOpendMessageWindow";
		tween.eventReceiver = this.gameObject;
	}

	// ウィンドウ消去
	public void EndMessageWindow()
	{
		Util.UITweenerPreBegin<TweenScale>( TweenScale.Begin(m_goWindow, 0.0f, Vector3.one) );
		var tween = Util.UITweenerPreBegin<TweenScale>( TweenScale.Begin(m_goWindow, 0.3f, Vector3.zero) );
		Util.UITweenerPreBegin<TweenAlpha>( TweenAlpha.Begin( m_goShade, 0.3f, 0.0f ) );
		
		// isRunning drops at once, so input stops immediately, while IsMessageWindowOpend stays
		// true until the closing tween calls SetClosedMessageWindow.
		isRunning = false;
		m_goCollision.SetActive(false);
		tween.callWhenFinished = "SetClosedMessageWindow";
		tween.eventReceiver = this.gameObject;
	}
	#endregion


}
