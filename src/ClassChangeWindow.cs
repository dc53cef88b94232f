/*
 * Popup that offers a character two class choices and reports which one was picked.
 * SetClassCangeCharacter fills the labels, BeginMessageWindow animates the window open and sets
 * isRunning, and OnClassAButton or OnClassBButton records the choice in selectResult and closes it
 * again. Callers poll isRunning and the IsSelectResult methods. m_bMessageWindowOpend follows the
 * tweens, turning true when the open animation finishes and false when the close one does.
 */
using UnityEngine;

public class ClassChangeWindow : MonoBehaviour
{
  public enum SELECT_RESULT {
    IGNORE,
    CLASS_A,
    CLASS_B,
  }

  public UILabel m_labelTitle;
  public UILabel m_labelInfo;
  public UILabel m_labelClassATitle;
  public UILabel m_labelClassAInfo;
  public UILabel m_labelClassAButton;
  public UILabel m_labelClassBTitle;
  public UILabel m_labelClassBInfo;
  public UILabel m_labelClassBButton;

  private string m_strTitle;
  private string m_strInfo;

  private string m_strClassATitle;
  private string m_strClassAInfo;
  
  private string m_strClassAButton;

  private string m_strClassBTitle;
  private string m_strClassBInfo;
  
  private string m_strClassBButton;

  public GameObject m_goWindow;
  public GameObject m_goShade;
  public GameObject m_goCollision;

  private SELECT_RESULT selectResult {
    get;
    set;
  }
  public bool IsSelectResultIGNORE(){
    return selectResult == SELECT_RESULT.IGNORE;
  }
  public bool IsSelectResultClassA () {
    return selectResult == SELECT_RESULT.CLASS_A;
  }
  public bool IsSelectResultClassB () {
    return selectResult == SELECT_RESULT.CLASS_B;
  }

  public bool isRunning {
    get;
    private set;
  }

  /** 表示中かどうかの判定 */
  private bool m_bMessageWindowOpend;

  // Use this for initialization
  void Start ()
  {
    // Plays the close tweens and deactivates the object, so the window stays hidden until
    // BeginMessageWindow reactivates it.
    EndMessageWindow();
    gameObject.SetActive(false);
  }

  public void SetClassCangeCharacter (int iCharNum) {
    Player player = Player.instance;
    Character chara = player.characters[iCharNum];

    int rank = Util.GetClassRank(iCharNum);

    // The two offered classes sit side by side in the table: rank 0 reads entries 1 and 2, rank 1
    // reads 3 and 4. Index 0 of the last dimension is the title, 1 the description.
    int[] skillIndex = { rank * 2 + 1, rank * 2 + 2 };
    Debug.Log(skillIndex[0] + "m" + skillIndex[1]);

    string[] classTitle = {
      Const.CLASS_SKILL_INFO[iCharNum, skillIndex[0], 0],
      Const.CLASS_SKILL_INFO[iCharNum, skillIndex[1], 0],
    };

    string[] classInfo = {
      Const.CLASS_SKILL_INFO[iCharNum, skillIndex[0], 1],
      Const.CLASS_SKILL_INFO[iCharNum, skillIndex[1], 1],
    };
    
    m_labelTitle.text = chara.name + "转职！\0\0\0\0\0";
    m_labelInfo.text = "现在的职业：\0" + Util.GetClassName(iCharNum);
    
    m_labelClassATitle.text = classTitle[0];
    m_labelClassBTitle.text = classTitle[1];
    
    m_labelClassAInfo.text = classInfo[0];
    m_labelClassBInfo.text = classInfo[1];
    
    m_labelClassAButton.text = m_labelClassATitle.text;
    m_labelClassBButton.text = m_labelClassBTitle.text;
  }

  // Update is called once per frame
  void Update ()
  {
  }

  private void OnClassAButton () {
    // Clicks are ignored once EndMessageWindow has cleared isRunning at the start of the close
    // animation, so a second click cannot change the result.
    if (!isRunning) { return; }

    selectResult = SELECT_RESULT.CLASS_A;
    EndMessageWindow();
    Util.PlaySEofDecision();
  }

  private void OnClassBButton () {
    if (!isRunning) { return; }

    selectResult = SELECT_RESULT.CLASS_B;
    EndMessageWindow();
    Util.PlaySEofDecision();
  }

  /** 表示完了 */
  private void SetOpendMessageWindow()
  {
    m_bMessageWindowOpend = true;
  }

  /** 非表示完了 */
  private void SetClosedMessageWindow()
  {
    m_bMessageWindowOpend = false;
  }

  public bool IsMessageWindowOpend()
  {
    return m_bMessageWindowOpend;
  }

  public void BeginMessageWindow()
  {
    // Cleared on each open so a choice from an earlier showing does not carry over.
    selectResult = SELECT_RESULT.IGNORE;
    // A zero-length tween to scale zero comes first, so the 0.3-second tween grows the window from
    // nothing.
    Util.UITweenerPreBegin<TweenScale>(
      TweenScale.Begin(m_goWindow, 0, Vector3.zero));
    TweenScale tw = Util.UITweenerPreBegin<TweenScale>(
      TweenScale.Begin(m_goWindow, 0.3f, Vector3.one));
    Util.UITweenerPreBegin<TweenAlpha>(
      TweenAlpha.Begin(m_goShade, 0.3f, 0.5f));
    isRunning = true;
    this.gameObject.SetActive(true);
    m_goCollision.SetActive(true);
    // The finish callback is found by method name, so renaming SetOpendMessageWindow or
    // SetClosedMessageWindow stops m_bMessageWindowOpend from updating.
    tw.callWhenFinished = "SetOpendMessageWindow";
    tw.eventReceiver = this.gameObject;
  }

  public void EndMessageWindow()
  {
    Util.UITweenerPreBegin<TweenScale>(
      TweenScale.Begin(m_goWindow, 0, Vector3.one));
    TweenScale tw = Util.UITweenerPreBegin<TweenScale>(
      TweenScale.Begin(m_goWindow, 0.3f, Vector3.zero));
    Util.UITweenerPreBegin<TweenAlpha>(
      TweenAlpha.Begin(m_goShade, 0.3f, 0.0f));
    // Unlike Start, this leaves the GameObject active.
    isRunning = false;
    m_goCollision.SetActive(false);
    tw.callWhenFinished = "SetClosedMessageWindow";
    tw.eventReceiver = this.gameObject;
  }
}
