/*
 * Status bar showing player level, EXP bar, coin counts, the current quest's name, remaining time
 * and floor progress, and inventory or dungeon floor counters. Data moves in two steps: the
 * Refresh methods copy values from Player.instance into cached fields such as _lv, _exp and
 * _endFloor, and the Update methods draw labels from those caches. Start performs the first
 * refresh and turns auto-refresh on, after which Update re-reads the player each frame, redraws,
 * and watches for a quest starting or ending to call CreateSeparateBar. Button handlers mostly set
 * flags such as isBackHome, which other code reads and clears with ResetBackHome.
 */
using UnityEngine;
using System;

public partial class CommonInfoBar : MonoBehaviour
{
  public UILabel m_labelLvCap;
  public UILabel m_labelLvNum;
  public UILabel m_labelEXPCap;
  public UILabel m_labelMapCap;
  public UILabel m_labelMapName;
  public UILabel m_labelNextCap;
  public UILabel m_labelNextTime;
  public UILabel m_labelCoinNum;
  public UILabel m_labelEXCoinNum;
  public UILabel m_labelEXPNum;
  public UISprite m_spriteEXPBar;
  public UISprite m_spriteQuestProgressChar;
  public UISprite m_spriteQuestProgressBarSaw;
  public UISprite m_spriteQuestProgressBarCanSee;

  public GameObject m_goBase;
  public UISprite m_spriteBase;
  public GameObject m_goEXPInfo;
  public UILabel m_labelEXPInfoNext;
  public UILabel m_labelEXPInfoNow;

  public UILabel m_labelEquipCount;
  public UILabel m_labelItemCount;
  private bool m_bShowToteCounter = false;
  private bool m_bShowDungeonInfo = false;

  public GameObject m_goBackHome;
  public GameObject m_goRetire;
  public GameObject m_goSceneTitle;
  public UILabel m_labelSceneTitle;
  public UISprite m_spriteSceneTitle;

  private bool m_bShowEXPInfo = false;

  public bool isBackHome {
    get;
    private set;
  }

  private Player m_player;
  private bool m_bSetQuestData;

  public UILabel m_labelRMCount;

  private float fTime;
  private float fFPSTime;
  private int iFrameCount;
  private int iFPS;
  public string m_strDebugMess = string.Empty;
  private string _strBuildVer = "null";
  private string _buildVerFile = "_BuildVer";
  private string path = "Assets/Resources/";

  /// <summary>
  /// RM数
  /// </summary>
  public void SetRMCount(int iRM)
  {
    // "n0" gives group separators and no decimals, so 1234567 shows as 1,234,567 after a
    // full-width space and before the currency suffix.
    m_labelRMCount.text = string.Format("　{0:n0}元", iRM);
  }

  /// <summary>
  /// 現在値の取得
  /// (イベントシーンで表示する用)
  /// </summary>
  public int GetNowFloor () {
    // Returns the cached value, current only as of the last RefreshQuestNowFloor.
    return _nowFloor;
  }
  
  #region アップデート処理を呼び出し制御
  /// <summary>
  /// When off, Update still redraws each frame, but from the values cached at the last refresh.
  /// </summary>
  private bool m_bAutoRefresh = false;

  public void SetAutoRefreshOn () {
    m_bAutoRefresh = true;
  }

  public void SetAutoRefreshOff () {
    m_bAutoRefresh = false;
  }
  #endregion

  #region 情報取得
  /// <summary>
  /// 基本リフレッシュ
  /// </summary>
  public void RefreshViewData () {
    // The level and coin refreshes repaint their labels at once; the quest refreshes only fill
    // caches, which UpdateQuestInfo draws on the next Update.
    RefreshLVData();
    RefreshExpData();
    RefreshCoinData();
    RefreshExCoinData();

    RefreshQuestInfo();
  }

  /// <summary>
  /// クエストデータのリフレッシュ
  /// </summary>
  public void RefreshQuestInfo () {
    RefreshQuestNowFloor();
    RefreshQuestNextFloor();
    RefreshQuestEndFloor();
    RefreshQuestName();
  }
  
  /// <summary>
  /// レベルリフレッシュ
  /// </summary>
  public void RefreshLVData () {
    _lv = m_player.noman.level;
    UpdatePlayerParam();
  }
  
  /// <summary>
  /// 経験値リフレッシュ
  /// </summary>
  public void RefreshExpData () {
    _exp = m_player.noman.exp;
    UpdateEXPInfo();
  }

  /// <summary>
  /// コインリフレッシュ
  /// </summary>
  public void RefreshCoinData() {
    _coin = m_player.coin;
    UpdatePlayerParam();
  }

  /// <summary>
  /// 用途不明
  /// </summary>
  public void RefreshExCoinData() {
    _exCoin = m_player.exCoin;
    UpdatePlayerParam();
  }

  /// <summary>
  /// クエスト進行状況のリフレッシュ
  /// </summary>
  public void RefreshQuestNowFloor() {
    // With no current quest the floor caches fall back to 0, and a zero _endFloor leaves both
    // progress bars empty.
    _nowFloor = m_player.getCurrentQuestInv() != null ? m_player.getCurrentQuestInv().nowFloor : 0;
  }

  /// <summary>
  /// クエスト進行状況（移動後）のリフレッシュ
  /// </summary>
  public void RefreshQuestNextFloor() {
    _nextFloor = m_player.getCurrentQuestInv() != null ? m_player.getCurrentQuestInv().nextFloor : 0;
  }

  public void RefreshQuestEndFloor() {
    _endFloor = m_player.getCurrentQuestInv() != null ? m_player.getCurrentQuestInv().endFloor : 0;
  }

  /// <summary>
  /// クエスト名リフレッシュ
  /// </summary>
  public void RefreshQuestName() {
    // A placeholder title stands in when there is no current quest.
    _questName = m_player.getCurrentQuestInv() != null ? m_player.getCurrentQuestInv().quest.name : "未探索";
  }
  #endregion

  // Use this for initialization
  void Start ()
  {
    // m_player must be set before InitInfoBar and every refresh, since all of them read it.
    m_player = Player.instance;

    InitInfoBar();
    m_labelRMCount.text = "";

    // GameObject.Find only sees active objects, so the bar hides itself when an active object
    // named TitleMain exists.
    if (GameObject.Find("TitleMain") != null)
      Hide();

    // Refreshing first puts the quest's last floor in _endFloor before CreateSeparateBar uses it;
    // setting m_bSetQuestData keeps Update from building the bar again.
    RefreshViewData();
    if (m_player.getCurrentQuestInv() != null) {
      CreateSeparateBar(_endFloor);
      m_bSetQuestData = true;
    }

    m_goEXPInfo.SetActive(false);

    OnEXPRelease();

    SetAutoRefreshOn();
  }

  // Update is called once per frame
  void Update ()
  {
    if (m_bAutoRefresh) {
      RefreshViewData();
    }

    UpdatePlayerParam();

    //クエスト情報の更新
    UpdateQuestInfo();

    //初回クエストデータの受け取り
    if (m_player.getCurrentQuestInv() != null && !m_bSetQuestData) {
      // m_bSetQuestData latches the quest state, so the separator bar is rebuilt once when a quest
      // appears and once more, with 0, when it disappears.
      CreateSeparateBar(m_player.getCurrentQuestInv().endFloor);
      m_bSetQuestData = true;
    }
    //クエスト終了チェック
    else if (m_player.getCurrentQuestInv() == null && m_bSetQuestData) {
      CreateSeparateBar(0);
      m_bSetQuestData = false;
    }

    //経験値バー表示
    UpdateEXPInfo();

    // The counter panel is the parent of m_labelEquipCount; it is shown while either counter flag
    // is set and hidden when both are clear, and SetActive is called only when the state changes.
    if(!m_labelEquipCount.transform.parent.gameObject.activeSelf)
      if(m_bShowToteCounter || m_bShowDungeonInfo)
        m_labelEquipCount.transform.parent.gameObject.SetActive(true);
    if(m_labelEquipCount.transform.parent.gameObject.activeSelf)
      if(!m_bShowToteCounter && !m_bShowDungeonInfo)
        m_labelEquipCount.transform.parent.gameObject.SetActive(false);

    DungeonMain dungeonMain = SceneManager.GetMainSceneComponent<DungeonMain>();
    // Dungeon floor text needs both the flag and a DungeonMain in the scene; otherwise the
    // equipment and item counts are written even while the panel is hidden.
    if (m_bShowDungeonInfo && dungeonMain != null) {
      m_labelEquipCount.text = "";
      m_labelItemCount.text = "";

      if (dungeonMain.GetNowStage() > 0) {
        int nowFloor = dungeonMain.GetNowFloor();
        // Three floors per stage, counted from 0: nowFloor 7 gives stage (int)(7/3f + 1) = 3 and
        // floor 7 % 3 + 1 = 2.
        int stage = (int)(nowFloor / 3f + 1);
        int floor = nowFloor % 3 + 1;
        m_labelEquipCount.text = "   " + string.Format(DungeonConst.FLOOR_INFO_FORMAT, stage, floor);
      }
    } else {
      m_labelEquipCount.text = Util.GetEquipCounterText();
      m_labelItemCount.text = Util.GetItemCounterText();
    }

    // The device back key acts like the back-home button, but only while that button is visible.
    if (m_goBackHome.activeSelf && Util.IsAndroidBack(false) ) {
        OnBackHome();
    }
  }

  #region 情報更新
  private int _lv = 0;
  private int _exp = 0;
  private int _next = 0;
  private int _coin = 0;
  private int _exCoin = 0;

  //プレイヤーの情報の更新
  private void UpdatePlayerParam()
  {
    int lv = _lv;
    m_labelLvNum.text = string.Format ("{0:D2}", lv);

    m_labelCoinNum.text = string.Format("{0:n0}", _coin);
    m_labelEXCoinNum.text = string.Format("{0:n0}", _exCoin);

    float fDivision = 1f;
    m_labelEXPNum.text = "";
    // CHARA_EXP_TABLE[lv] acts as the total EXP at which level lv begins: with entries 400 and 600
    // for levels 5 and 6 and _exp 450, the label reads 50/200 and the bar fills 0.25. At level 50
    // the bar is full and the number blank.
    if (lv != 50) { // max
      int iEXP = Const.CHARA_EXP_TABLE[lv + 1] - Const.CHARA_EXP_TABLE[lv];
      int iNowEXP = _exp - Const.CHARA_EXP_TABLE[lv];
      fDivision = (float)iNowEXP / (float)iEXP;

      m_labelEXPNum.text = iNowEXP + "/" + iEXP;
    }
    m_spriteEXPBar.fillAmount = fDivision;
  }

  private string _questName;
  private DateTime _questFinishTime;

  private int _endFloor = 0;
  private int _nowFloor = 0;
  private int _nextFloor = 0;

  //付属情報の更新
  private void UpdateQuestInfo()
  {
    //初期値
    bool bQuest = false;
    float fPos = 0.0f;
    float fPosNow = 0.0f;
    string strTime = "--:--";
    string strTitle = "未探索";
    int iSec = 0;
    int iMinute = 0;
    int iHour = 0;
    int iQuestID = 0;

    //現在のクエストがあるかを確認
    QuestInv quest = m_player.getCurrentQuestInv();
    //存在した場合のみ代入する
    if (quest != null) {
      Quest dQuest = quest.quest;
      iQuestID = dQuest.id;
      bQuest = true;
      strTitle = dQuest.name;

      //現在値があったら
      if (quest.timeLeft.TotalSeconds >= 0) {
        // Example: 3725 seconds gives 62 minutes and 1 hour, then 2 minutes and 5 seconds after
        // the remainders, shown as 1:02:05.
        iSec = (int)quest.timeLeft.TotalSeconds;
        iMinute = iSec / 60;
        iHour = iMinute / 60;

        iSec = iSec % 60;
        iMinute = iMinute % 60;

        int rank = Mathf.Clamp(quest.nowFloor + quest.nextFloor, 0, quest.quest.maxFloor - 1);
        int floor = rank % 3 + 1;
        rank = rank / 3 + 1;
        
        int endRank = (quest.endFloor - 1) / 3 + 1;
      }

      // Progress uses the cached floors, not the quest itself: with end 9, now 3 and next 2, the
      // visible bar fills 5/9 = 0.56 and the passed bar 3/9 = 0.33.
      int maxParam = _endFloor;
      int nowParam = _nowFloor;
      int allParam = _nowFloor + _nextFloor;

      if (maxParam != 0) {
        fPos = (float)allParam / (float)maxParam;
        fPosNow = (float)nowParam / (float)maxParam;
      }

      // 数秒後に反映しちゃう
      strTitle = _questName;
      // While a move is pending the title blinks: the color tag is added during frames 0 to 24 of
      // each 50-frame cycle.
      if (nowParam != allParam) {
        if (Time.frameCount / 25 % 2 == 0) {
          strTitle = "[96248a]" + strTitle;
        }
      }
    }
      //strTimeに加工
    strTime = string.Format ("{0:D2}:{1:D2}", iMinute, iSec);
    // With no quest or negative time left, the label shows 00:00; the hour part appears only when
    // nonzero.
    if (iHour > 0) {
      strTime = iHour + ":" + strTime;
    }
      // ゲージの現在値

    m_spriteQuestProgressBarCanSee.fillAmount = fPos;
    // The icon's x position runs from -140 to 140 as fPos goes from 0 to 1.
    m_spriteQuestProgressBarSaw.fillAmount = fPosNow;
      // キャラのアイコンの座標補正
    Util.SetPosX(m_spriteQuestProgressChar.transform, (fPos - 0.5f) * 280 );
    // キャラのアイコン表示補正
    m_spriteQuestProgressChar.gameObject.SetActive(bQuest);
      // text
    m_labelNextTime.text = strTime;
    m_labelMapName.text = strTitle;
  }

  //経験値情報の表示
  private void UpdateEXPInfo()
  {
    //経験値情報表示
    if (m_bShowEXPInfo) {
      //状態確認（表示されていなかったら表示）
      if (!m_goEXPInfo.activeSelf) {
        // The EXP panel takes the place of the map and time labels while m_bShowEXPInfo is set;
        // the swap happens only when the panel's state differs.
        m_goEXPInfo.SetActive(true);
        m_labelMapCap.gameObject.SetActive(false);
        m_labelNextCap.gameObject.SetActive(false);
        m_labelMapName.gameObject.SetActive(false);
        m_labelNextTime.gameObject.SetActive(false);
      }
      // Shows the EXP still needed for the next level: the next table entry minus _exp.
      m_labelEXPInfoNext.text = "" + (Const.CHARA_EXP_TABLE[_lv + 1] - _exp);
      m_labelEXPInfoNow.text = "" + _exp;
    } else {
      //状態確認（表示されていたら浮かす）
      if (m_goEXPInfo.activeSelf) {
        m_goEXPInfo.SetActive(false);
        m_labelMapCap.gameObject.SetActive(true);
        m_labelNextCap.gameObject.SetActive(true);
        m_labelMapName.gameObject.SetActive(true);
        m_labelNextTime.gameObject.SetActive(true);
      }
    }
  }
  #endregion

  #region 制御
  public void InitInfoBar()
  {
    m_labelLvCap.text = "LV";
    m_labelMapCap.text = "MAP";
    m_labelNextCap.text = "还有\0\0";
    m_labelEXPCap.text = "EXP";

    UpdatePlayerParam();

    UpdateQuestInfo();
  }

  public void Hide()
  {
    // The child named RMCount is skipped so the RM count stays visible; Show reactivates every
    // direct child, including ones that were hidden before Hide ran.
    for (int count = 0; count < this.transform.childCount; ++count)
    {
      GameObject childObject = this.transform.GetChild(count).gameObject;

      if (childObject.name == "RMCount")
        continue;

      childObject.SetActive(false);
    }
  }

  public void Show()
  {
    for (int count = 0; count < this.transform.childCount; ++count)
    {
      GameObject childObject = this.transform.GetChild(count).gameObject;
      childObject.SetActive(true);
    }
  }
  #endregion

  #region 特定のコンポーネント表示処理
  public bool IsShowBackHome () {
    return m_goBackHome.activeSelf;
  }

  public void HideBackHome()
  {
    m_goBackHome.SetActive(false);
  }

  public void ShowBackHome()
  {
    m_goBackHome.SetActive(true);
  }

  ///////////////
  // データ消去
  ///////////////
  public bool IsShowRetire () {
    return m_goRetire.activeSelf;
  }

  /// <summary>
  /// 「データ消去」非表示
  /// </summary>
  public void HideRetire() {
    m_goRetire.SetActive(false);
  }

  /// <summary>
  /// 「データ消去」表示
  /// ダンジョン終了マークがあれば表示する。
  /// </summary>
  public void ShowRetire() {
    // The retire button appears only when Util.IsGameStepDungeonEnd(1, true) holds; otherwise it
    // is hidden.
    if (Util.IsGameStepDungeonEnd(1, true)) {
      m_goRetire.SetActive(true);
    } else {
      HideRetire();
    }
  }

  ///////////////
  // 情報欄：タイトル
  ///////////////
  /// <summary>
  /// 非表示
  /// </summary>
  public void HideSceneTitle () {
    m_goSceneTitle.SetActive(false);
  }

  /// <summary>
  /// 表示
  /// </summary>
  public void ShowSceneTitle () {
    m_goSceneTitle.SetActive(true);
  }

  /// <summary>
  /// テキスト情報を設定する
  /// タイトルには要素の大きさから文字数を設定してください
  /// </summary>
  /// <param name="strTitle">タイトル</param>
  /// <param name="strSpriteName">スプライト名</param>
  public void SetSceneTitle (string strTitle, string strSpriteName) {
    m_labelSceneTitle.text = strTitle;
    // A null or empty sprite name disables the sprite and leaves its name unchanged.
    if (!string.IsNullOrEmpty(strSpriteName)) {
      m_spriteSceneTitle.enabled = true;
      m_spriteSceneTitle.spriteName = strSpriteName;
    } else {
      m_spriteSceneTitle.enabled = false;
    }
  }

  //アイテム数表示
  public bool IsShowTotecounter () {
    return m_bShowToteCounter;
  }
  public void HideTotecounter () {
    m_bShowToteCounter = false;
  }

  public void ShowTotecounter () {
    // ShowTotecounter and ShowDungeonInfo clear each other's flag, so at most one counter mode is
    // on.
    m_bShowToteCounter = true;
    m_bShowDungeonInfo = false;
  }

  //階層アイテム数表示
  public bool IsShowDungeonInfo () {
    return m_bShowDungeonInfo;
  }
  public void HideDungeonInfo () {
    m_bShowDungeonInfo = false;
  }

  public void ShowDungeonInfo () {
    m_bShowDungeonInfo = true;
    m_bShowToteCounter = false;
  }

  #endregion

  #region UI入力受付
  //ボタンを押した時の処理試験
  void OnBackHome()
  {
      // Only raises the flag; the scene change itself is left to whatever reads isBackHome.
      isBackHome = true;
  }

  void OnRetire() {
    // The decision sound plays even when the method then returns early; the IsRetireChecking check
    // keeps a repeated press from starting a second retire.
    Util.PlaySEofDecision();

    DungeonMain dungeon = SceneManager.GetMainSceneComponent<DungeonMain>();
    
    if (dungeon == null) { return; }
    if (dungeon.IsRetireChecking()) { return; }
    
    dungeon.RetireButton();
  }

  //homebuttonを初期化
  public void ResetBackHome () {
      isBackHome = false;
  }

  //infobarの情報更新
  public void UpdateInfoBar () {
    RefreshViewData();
  }

  void test () {
    int pos = 0;

    // Keypad 0 to 8 map to 1 to 9; if several go down in the same frame, the highest wins.
    for (int count = 0; count < 9; ++count) {
      if (Input.GetKeyDown((KeyCode.Keypad0 + count))) {
        pos = count + 1;
      }
    }

    if (pos != 0) {
      CreateSeparateBar(pos);
    }
  }

  #endregion

  #region ダンジョン進行バー
  void OnEXPPress () {
    m_bShowEXPInfo = true;
  }
  
  void OnEXPRelease () {
    m_bShowEXPInfo = false;
  }
  
  private void OnMapPress(){
    // Switches to the dungeon scene only when the back-home button is visible, a quest exists and
    // its nextFloor is nonzero.
    if (IsShowBackHome()) {
      if (m_player.getCurrentQuestInv() != null) {
        if (m_player.getCurrentQuestInv().nextFloor != 0) {
          SceneManager main = SceneManager.GetMainSceneComponent<SceneManager>();

          if (main != null) {
            main.ForceChangeSceneDungeon();
          }
        }
      }
    }
  }
  #endregion
}
