/*
 * Runs the loading screen as a phase machine that moves on by at most one step each frame. Phases
 * 0–11 load each entry of scenes additively, as a start step and then a wait step that polls until
 * the scene is done and hides it. Phases 12–16 run the Google billing listener: they fill the
 * product labels and credit queued purchases one at a time. At COMPLETED, after at least three
 * seconds, the title scene is entered and the phase moves to IGNORE. The phase starts at the first
 * store step.
 */
using UnityEngine;

public class LoadingMain : MonoBehaviour {

    public UILabel log;	//ログ

    private Player m_player = null;

    /// <summary>
    /// Each even value up to COMPO_LOAD starts loading the scene at index value / 2, and the odd
    /// value after it waits for that scene. COMPO_LOADED + 1 is STORE_LISTENER_INIT, and the CHECK
    /// values follow one another, so ChangeNextPhase steps through them in order.
    /// </summary>
    enum LOAD_MAIN_PHASE
    {
        IGNORE              = -1,
        MENU_LOAD           = 0,
        MENU_LOADED         = MENU_LOAD + 1,
        SHOP_LOAD           = 2,
        SHOP_LOADED         = SHOP_LOAD + 1,
        STATUS_LOAD         = 4,
        STATUS_LOADED       = STATUS_LOAD + 1,
        QUEST_LOAD          = 6,
        QUEST_LOADED        = QUEST_LOAD + 1,
        LABORATORY_LOAD     = 8,
        LABORATORY_LOADED   = LABORATORY_LOAD + 1,
        COMPO_LOAD          = 10,
        COMPO_LOADED        = COMPO_LOAD + 1,
        STORE_LISTENER_INIT     = 12,
        STORE_LISTENER_CHECK1   = 13,
        STORE_LISTENER_CHECK2   = 14,
        STORE_LISTENER_CHECK3   = 15,
        STORE_LISTENER_CHECK4   = 16,
        COMPLETED           = 999
    }

    /// <summary>
    /// Kept as an int so that ChangeNextPhase can add one and the load steps can use % 2 and / 2.
    /// </summary>
    private int m_iloadPhase = (int)LOAD_MAIN_PHASE.STORE_LISTENER_INIT;
    /// <summary>
    /// Only one load runs at a time, because the next even phase is reached only after the odd
    /// phase sees this operation finish.
    /// </summary>
    private AsyncOperation m_loadAO = null;				//シーンの非同期読み込み制御用
    /// <summary>
    /// Product index matched in STORE_LISTENER_CHECK3 and read back in STORE_LISTENER_CHECK4 to
    /// pick the reward entry.
    /// </summary>
    private int iCheckNum = -1;

    private float fTime = 0;
    /// <summary>
    /// Time in seconds that fTime must exceed before the title change, even if the store steps
    /// finish sooner.
    /// </summary>
    private const float LOADING_MIN_TIME = 3;

    // Use this for initialization
    void Start () {
        Debug.Log("Const.GAME_STEP" + Const.GAME_STEP);

        //フレームレート
        Application.targetFrameRate = 60;

        m_player = Player.instance;

        // The label stays hidden, but LogUpdate still rebuilds its text each frame, and
        // ChangeSceneUpdate prints that text to the console.
        log.enabled = false;
    }
	
    /// <summary>
    /// Load record for one scene. Entry i in scenes belongs to phases 2i and 2i + 1, so the array
    /// order must match the enum.
    /// </summary>
    class LoadScene
    {
        public LoadScene(string sceneName)
        {
            strSceneName = sceneName;
        }

        public string strSceneName;
        public int iProgress = 0;
        public float fLoadTime = 0;
    }

    //各シーンの非同期読み込み(制御順はインターフェースと合わせておく事)
    LoadScene[] scenes =
    {
        new LoadScene("Menu"    ),
        new LoadScene("Shop"    ),
        new LoadScene("Status"  ),
        new LoadScene("Quest"   ),
        new LoadScene("Laboratory"     ),
        new LoadScene("Compo"   )
    };

    // Update is called once per frame
    void Update () {
        TimeUpdate();

        LogUpdate();

        LoadPhaseUpdate();

        AndroidStoreUpdate();
        IOSStoreUpdate();

        // Runs after the store steps, so a COMPLETED phase set in this frame can start the title
        // change in the same frame.
        ChangeSceneUpdate();
        OtherUpdate();

        Debug.Log(fTime);
    }

    void TimeUpdate()
    {
        fTime += Time.deltaTime;
    }

    void LogUpdate()
    {
        log.text = string.Empty;

        for (int i = 0; i < scenes.Length; ++i)
        {
            // Times are stored in seconds and shown in milliseconds, so a fLoadTime of 0.25 prints
            // as 250ms.
            string logString
                = scenes[i].strSceneName + " : "
                + ((scenes[i].iProgress == 100) ? "完成" : scenes[i].iProgress + "%")
                + " : " + scenes[i].fLoadTime * 1000 + "ms";

            log.text += logString + '\n';
        }

        log.text += "总经过时间 : " + fTime * 1000 + "ms";
    }

    void OtherUpdate()
    {
        if (SceneManager.messageSystem != null
            && SceneManager.messageSystem.commonInfoBar != null)
        {
            SceneManager.messageSystem.commonInfoBar.Hide();
        }
    }

    void LoadPhaseUpdate()
    {
        // The loading steps wait while the phase is IGNORE or while any resident sub scene is
        // still loading.
        if (!(m_iloadPhase == (int)LOAD_MAIN_PHASE.IGNORE ||
            SceneManager.IsResidentSubSceneAllLoaded() == false))
        {
            if (IsAllSceneLoaded() == false)
            {
                //ロード終了判定
                if (m_iloadPhase % 2 == 0)
                {
                    // Start step: phase 4 gives index 2 ("Status"). Its timer is reset and the
                    // phase moves to the wait step at once.
                    int index = m_iloadPhase / 2;
                    scenes[index].fLoadTime = 0;
                    m_loadAO = Application.LoadLevelAdditiveAsync(scenes[index].strSceneName);

                    ChangeNextPhase();
                }
                else
                {
                    // Wait step: phase 5 gives (5 - 1) / 2 = 2, the same scene that was started in
                    // the step before.
                    int index = (m_iloadPhase - 1) / 2;
                    scenes[index].fLoadTime += Time.deltaTime;
                    scenes[index].iProgress = (int)(m_loadAO.progress * 100f);
                    if (m_loadAO.progress >= 1f)
                    {
                        scenes[index].iProgress = 100;
                        // The finished scene is found among the resident main scenes and hidden,
                        // and then the phase moves on to the next scene's start step.
                        MainSceneBehaviour scene = SceneManager.GetResidentMainScene(scenes[index].strSceneName);
                        scene.Hide();

                        ChangeNextPhase();
                    }
                }
            }
        }
    }

    void AndroidStoreUpdate()
    {
        if (IsAllSceneLoaded())
        {
            InfectionGoogleIABEventListener storeListener = InfectionGoogleIABEventListener.Instance;

            // The store steps are skipped while the listener is missing or busy, so each step
            // waits for the previous listener call to finish.
            if (storeListener != null
                && storeListener.IsRunning() == false)
            {
                switch (m_iloadPhase)
                {
                    case (int)LOAD_MAIN_PHASE.STORE_LISTENER_INIT:
                        Debug.Log("InfectionGoogleIABEventListener.Instance.Init -> start");
                        storeListener.Init();
                        ChangeNextPhase();
                        break;

                    //端末が決済サービス対応しているかのチェック
                    case (int)LOAD_MAIN_PHASE.STORE_LISTENER_CHECK1:
                        // If the device has no billing support, the store steps end and the phase
                        // goes straight to COMPLETED.
                        if (storeListener.IsBillingSupported() == false)
                        {
                            ChangeCompletedPhase();
                        }
                        else
                        {
                            Debug.Log("InfectionGoogleIABEventListener.Instance.queryInventory -> start");
                            storeListener.queryInventory();

                            ChangeNextPhase();
                        }

                        break;

                    //綺羅星を取得
                    case (int)LOAD_MAIN_PHASE.STORE_LISTENER_CHECK2:
                        if (storeListener.IsBillingSupported() == false)
                        {
                            ChangeCompletedPhase();
                        }
                        else
                        {
                            for (int i = 0; i < Const.STORE_PRODUCT_ID.Length; ++i)
                            {
                                GoogleSkuInfo google = storeListener.GetSkusInfo(i);
                                // Only the part of the title in front of the "(Infection)" marker
                                // is kept.
                                int cnt = google.title.IndexOf("(Infection)");

                                Const.CRYSTAL_LABEL_ITEM[i, 0] = google.title.Substring(0, cnt);
                                Const.CRYSTAL_LABEL_ITEM[i, 1] = google.description;
                                Const.CRYSTAL_LABEL_ITEM[i, 2] = google.price;
                            }

                            ChangeNextPhase();
                        }
                        break;

                    //アイテムの購入を確認
                    case (int)LOAD_MAIN_PHASE.STORE_LISTENER_CHECK3:
                        // Takes one queued purchase per frame and removes it afterwards. A
                        // Purchased receipt that matches a product index credits that product and
                        // moves the phase to CHECK4. Any other receipt leaves the phase at CHECK3
                        // for the next purchase. An empty or null list ends the store steps.
                        if (storeListener.GetPurchases() != null &&
                            storeListener.GetPurchases().Count != 0)
                        {
                            //レシートデータから、個数取得
                            if (storeListener.GetPurchases()[0].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                            {
                                iCheckNum = storeListener.GetSkusID(storeListener.GetPurchases()[0].productId);
                                if (iCheckNum >= 0)
                                {
                                    storeListener.AddCrystal(iCheckNum);
                                    ChangeNextPhase();
                                }
                            }
                            //削除
                            storeListener.GetPurchases().RemoveAt(0);
                        }
                        else
                        {
                            ChangeCompletedPhase();
                        }

                        break;

                    //現在データと比較
                    //消費した数に応じて、加算する
                    case (int)LOAD_MAIN_PHASE.STORE_LISTENER_CHECK4:
                        // Waits until the listener reports that the crystal was added, then clears
                        // that flag before the reward is applied.
                        if (InfectionGoogleIABEventListener.Instance.IsAddSuccess())
                        {
                            InfectionGoogleIABEventListener.Instance.ResetSuccessFlag();

                            //加算
                            SceneManager.RMData rm = SceneManager.m_RMDataList[iCheckNum];
                            m_player.AddRMCount(rm.m_iRM);
                            m_player.addExCoin(rm.m_iCrystal);

                            // Goes back to CHECK3, so the remaining purchases are handled one by
                            // one until the list is empty.
                            ChangePhase(LOAD_MAIN_PHASE.STORE_LISTENER_CHECK3);
                        }

                        break;
                    default:
                        break;
                }
            }
        }
    }

    void IOSStoreUpdate()
    {
        if(IsAllSceneLoaded())
        {
        }
    }

    bool IsNowPhase(LOAD_MAIN_PHASE phase)
    {
        return m_iloadPhase == (int)phase;
    }

    void ChangePhase(LOAD_MAIN_PHASE phase)
    {
        m_iloadPhase = (int)phase;
    }

    bool IsCompletedPhase()
    {
        return IsNowPhase(LOAD_MAIN_PHASE.COMPLETED);
    }

    void ChangeNextPhase()
    {
        m_iloadPhase += 1;
    }

    void ChangeCompletedPhase()
    {
        // IGNORE is left as it is, so the screen cannot return to COMPLETED once the title change
        // has started.
        if (IsNowPhase(LOAD_MAIN_PHASE.IGNORE) == false)
        {
            ChangePhase(LOAD_MAIN_PHASE.COMPLETED);
        }
    }

    void ChangeIgnorePhase()
    {
        if (IsNowPhase(LOAD_MAIN_PHASE.IGNORE) == false)
        {
            ChangePhase(LOAD_MAIN_PHASE.IGNORE);
        }
    }

    //ここより以下は、読込を優先する
    bool IsAllSceneLoaded()
    {
        bool bFlag = true;

        // Returns true outside 0–11, which includes IGNORE, the store steps and COMPLETED.
        if (m_iloadPhase >= (int)LOAD_MAIN_PHASE.MENU_LOAD &&
            m_iloadPhase <= (int)LOAD_MAIN_PHASE.COMPO_LOADED)
        {
            bFlag = false;
        }

        return bFlag;
    }


    void ChangeSceneUpdate()
    {
        // All four conditions must hold in the same frame. The phase then becomes IGNORE, so
        // ChangeSceneTitle runs only once.
        if (IsCompletedPhase() &&
            SceneManager.itemSelectView != null &&
            SceneManager.messageSystem != null &&
            fTime > LOADING_MIN_TIME)
        {
            Debug.Log(log.text);

            GetComponent<SceneManager>().ChangeSceneTitle();

            ChangeIgnorePhase();
        }
    }
}
