/*
 * Runs a panel where the player splits 100 points across three bars for one of three scheme
 * styles, then sends the split to the server. OpenAdjustSchemeHandle starts showOpenAdjustHandle,
 * which animates the top bar, loads or reuses the panel, fills its labels, builds the bar lists,
 * restores any saved split and can start a 60-second auto countdown. Sliders, hidden value labels
 * and the add and reduce buttons all lead into changeOneTimeDataChange. That method stores the
 * bar's integer in m_BigBarOldValue and calls adjustBarDataHandle, which sets each slider's
 * MaxValue to the points still free and enables OK only at a total of 100. The OK handler saves
 * the split to the game records and sends it, then either shows a waiting message or plays effects
 * for bars near the theme's target and tears the panel down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdjustSchemeHandleNew : MonoBehaviour
{
    /// <summary>
    /// Sets the total at which OK turns on and the add buttons turn off. ALL_BAR_VALUE, also 100,
    /// is used for the per-bar caps and the free-points bar, so both must stay equal or the two
    /// checks disagree.
    /// </summary>
    private const int MAX_ALL_BAR_VALUE = 100;
    private const int SMALL_BAR_Y = -41;
    private const int ALL_BAR_VALUE = 100;
    private const int CIRCULAR_BAR_WIDTH = 3;
    private const int INIT_ADJUST_VALUE = 0;
    /// <summary>
    /// Together with ICON_CONST_STR this builds sprite names as "icon" plus (1124 + schemeStyle),
    /// so style 2 gives "icon1126".
    /// </summary>
    private const int ICON_CONST_IDX = 1124;
    private const string ICON_CONST_STR = "icon";
    /// <summary>
    /// Sets the number of bars; initCommonData also uses it as the stride into UPDATE_ADJUST_DES.
    /// </summary>
    private const int BAR_NUM = 3;
    private const float STAFF_GAP_WIDTH = 198f;
    public GameObject m_AdjustSchemePane;
    private GameObject m_FlyEffect;
    private GameObject m_AdjustStatePane;
    /// <summary>
    /// Holds the committed points per bar (0 to 100), indexed like m_BigBarList. These are the
    /// values that are sent, saved and compared against the target. changeOneTimeDataChange
    /// compares against them so that an unchanged label is ignored.
    /// </summary>
    private List<int> m_BigBarOldValue;
    private List<int> m_LittleBarWidthList;
    /// <summary>
    /// Holds the per-bar labels whose text is parsed as the bar's integer value. Their
    /// OnSchemeBarChangeEvent feeds onBarValueDataChange.
    /// </summary>
    private List<UILabel> m_HideValueList;
    private List<GameObject> m_AddBtnsList;
    private List<GameObject> m_ReduceBtnsList;
    private List<GameObject> m_BigBarList;
    private List<GameObject> m_littleBarEffectList;
    private GameObject flyEffect;//飞行点球
    private int allValue;
    private int leftAllValue;
    /// <summary>
    /// Holds the index (0 to 2) of the bar that the most recent click, press or label change
    /// touched. changeOneTimeDataChange and the hold coroutines all act on this one shared index.
    /// </summary>
    private int curAdjustStyle;
    /// <summary>
    /// Is true while the thumb effects are showing. changeOneTimeDataChange checks it so that it
    /// schedules only one auto-hide at a time.
    /// </summary>
    private bool isThumbClick;
    private bool isThumbPress;
    /// <summary>
    /// Is a static record that outlives panel instances. UpdateRecordVaule writes into it, and
    /// GetGameRecord and ClearGameRecord read and reset it.
    /// </summary>
    private static MakeGameRecord m_gameRecord = new MakeGameRecord();
    //当前输入页面的布局
    public int schemeStyle;
    private int curStaffNum = 0;

    void Start()
    {
    }

    /// <summary>
    /// Must run before initAdjustSchemeData, because it is what assigns m_AdjustStatePane. Every
    /// step is skipped when the panel has not been loaded.
    /// </summary>
    void initCommonData()
    {
        if (m_AdjustSchemePane != null)
        {
            m_AdjustStatePane = m_AdjustSchemePane.transform.Find("contents/AdjustStage").gameObject;
            if (null != m_AdjustStatePane)
            {
                m_AdjustStatePane.SetActive(true);
            }
            //主题+风格
            m_AdjustSchemePane.transform.Find("contents/Commons/themeAndStyle").transform.GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curTheme.m_name
                + "+" + ClientSocketData.createGameData.newGameDataManager.curStyle.m_name;
            //代表作
            m_AdjustSchemePane.transform.Find("contents/Commons/representative").transform.GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel.m_game;
            //发送说明id
            m_AdjustSchemePane.transform.Find("contents/ExplainBtn").GetComponent<UIGameButtonMessage>().index = schemeStyle + 2;
            //标题图片
            m_AdjustSchemePane.transform.Find("contents/Commons/Title").transform.GetComponent<UISprite>().spriteName = ConfigurationChange.UPDATE_ADJUST_TITLE_DES[schemeStyle];
            // Picks three consecutive text entries per style. For example, style 1 reads
            // UPDATE_ADJUST_DES[3], [4] and [5].
            for (int i = 0; i < BAR_NUM; i++)
            {
                //策划、美术、宣发
                m_AdjustSchemePane.transform.Find("contents/Commons/staticTxt" + i).transform.GetComponent<UILabel>().text = ConfigurationChange.UPDATE_ADJUST_DES[schemeStyle * BAR_NUM + i];
            }
            // Shows the hire-outside-staff button only while outSideNum is below 2.
            if (ClientSocketData.createGameData.progressDetailHandle_Read.outSideNum < 2)
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn").gameObject.SetActive(true);
            else
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the server's answer to a hire request. A positive result locks the button and shows
    /// the model and stars. Any other result re-enables the button, brings the icon back and
    /// restores its caption.
    /// </summary>
    public void showAddOutSideStaffResult()
    {
        if (m_AdjustSchemePane != null)
        {
            if (ClientSocketData.createGameData.selectOutSide_Read.result > 0)
            {
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn").GetComponent<BoxCollider>().enabled = false;
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/model").gameObject.SetActive(true);
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/icon").gameObject.SetActive(false);
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/stars").gameObject.SetActive(true);
            }

            else
            {
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn").GetComponent<BoxCollider>().enabled = true;
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/model").gameObject.SetActive(false);
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/icon").gameObject.SetActive(true);
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/stars").gameObject.SetActive(false);
                m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/txt").GetComponent<UILabel>().text = "雇佣外援";
            }
        }
    }

    /// <summary>
    /// Fills the hire button from the staff template of the selected outside item. It looks the
    /// template up by Staffid in the staff table, so that id must exist there. The collider is
    /// disabled here, so the button cannot be pressed again.
    /// </summary>
    public void addOutSideStaff()
    {
        if (m_AdjustSchemePane != null)
        {
            CreateGame_Data.OutSideItem outSideItem = ClientSocketData.createGameData.selectOutSide_Write.curSlectItem;
            BaseStaffTemplate tempOutsideStaff = MainScripts.GetDataBase.staff[outSideItem.Staffid];
            m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn").GetComponent<BoxCollider>().enabled = false;
            m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/model").GetComponent<UISprite>().spriteName = tempOutsideStaff.m_model;
            m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/model").gameObject.SetActive(true);
            m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/icon").gameObject.SetActive(false);
            m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/txt").GetComponent<UILabel>().text = tempOutsideStaff.m_name;
            m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/stars").gameObject.SetActive(true);
            // Lights the first m_grade of the five stars and dims the rest. For example, grade 3
            // gives star0 to star2 as "g_Stars1" and star3 to star4 as "g_Stars2".
            for (int i = 0; i < 5; i++)
            {
                if (i < tempOutsideStaff.m_grade)
                {
                    m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
                }
                else
                {
                    m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn/stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars2";
                }
            }
        }
    }

    /// <summary>
    /// Runs as the last step of closing. It records the chosen direction as schemeStyle + 1 (1 to
    /// 3), then destroys the whole panel. Nulling m_AdjustSchemePane makes the next open load a
    /// fresh panel.
    /// </summary>
    private void UpdateSchemeOkBtnClick()
    {
        //设置：调整方向
        ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = schemeStyle + 1;
        curStaffNum = 0;
        LoadingResourceType.DestoryObject(m_AdjustSchemePane);
        m_AdjustSchemePane = null;
    }

    /// <summary>
    /// Is the entry point. It restores the normal speed, hides the stop button on whichever top bar
    /// matches the current mode, stores the style and hands off to the coroutine. The style must be
    /// 0, 1 or 2, because later lookups and switches only cover those values.
    /// </summary>
    public void OpenAdjustSchemeHandle(int style)
    {

        ToolSet.RestoreSpeen();

        // Checks the mode, because a MakeGameType of 1 uses MakeGameTopBarHandle and any other
        // value uses PvpMakeGameTopBarHandle. The same split repeats in the opening coroutine.
        if (CommonFunction.MakeGameType() == 1)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().SetStopBtnVisible(false);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshCurStateData(true);
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().SetStopBtnVisible(false);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshCurStateData(true);
        }
        //open
        schemeStyle = style;
        StartCoroutine(showOpenAdjustHandle());
    }

    /// <summary>
    /// Loads the flying-point effect bundle and places one instance under the allocation bar's
    /// thumb. The instance is hidden until onBarThumbPress shows it. This coroutine is not awaited,
    /// so flyEffect can still be null while the bars are in use, and the callers check for that.
    /// </summary>
    IEnumerator loadFlyIconEffectHandle()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1010_02", Resource_Type.Resource_Effect));
        flyEffect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1010_02",
        m_AdjustSchemePane.transform.Find("contents/AdjustStage/bars/AllocationBar/Thumb").transform,
        Resource_Type.Resource_Effect, true);
        flyEffect.transform.localPosition = new Vector3(9, 0, 0);
        flyEffect.SetActive(false);
    }

    /// <summary>
    /// Sequences the opening. It highlights the style's icon on the top bar and waits 1.5 s, loads
    /// the panel if needed, initialises its texts and bars, restores saved values, plays the icon
    /// fly-in and finally sets up tips and the optional countdown.
    /// </summary>
    IEnumerator showOpenAdjustHandle()
    {
        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().ReplyStaffModel();
        if (CommonFunction.MakeGameType() == 1)
        {
            if (MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar != null)
            {
                // Enables the icon animation, applies the highlight frame and sets the style's
                // description sprite. The 1.5 s pause happens only when the top bar exists.
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar.transform.FindChild("AllValue" + schemeStyle + "/Icon").GetComponent<Animator>().enabled = true;
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar.transform.Find("AllValue" + schemeStyle + "/Icon/colorState_" + schemeStyle).GetComponent<UISprite>().spriteName = "y_frame_a";
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar.transform.Find("AllValue" + schemeStyle + "/Icon/desTxt").GetComponent<UISprite>().spriteName = ICON_CONST_STR + (ICON_CONST_IDX + schemeStyle);
                yield return new WaitForSeconds(1.5f);
            }
        }
        else
        {
            if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_ProgressBar != null)
            {
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_ProgressBar.transform.FindChild("AllValue" + schemeStyle + "/Icon").GetComponent<Animator>().enabled = true;
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_ProgressBar.transform.Find("AllValue" + schemeStyle + "/Icon/colorState_" + schemeStyle).GetComponent<UISprite>().spriteName = "y_frame_a";
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_ProgressBar.transform.Find("AllValue" + schemeStyle + "/Icon/desTxt").GetComponent<UISprite>().spriteName = ICON_CONST_STR + (ICON_CONST_IDX + schemeStyle);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeTopVsIcon(ICON_CONST_STR + (ICON_CONST_IDX + schemeStyle));
                yield return new WaitForSeconds(1.5f);
            }
        }

        // Loads the panel only when none is held, so reopening reuses the existing object. The
        // editor loads it straight from resources, and builds outside the editor download the
        // asset bundle first and then instantiate it under the anchor.
        if (m_AdjustSchemePane == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_AdjustSchemePane, "Windows/MakeGameView/AdjustSchemePanelNew", new Vector3(0, 12, 0), Vector3.one, "AdjustSchemePanelNew", MainScripts.GetAnchor.transform);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "AdjustSchemePanelNew", Resource_Type.Resource_Windows));
                m_AdjustSchemePane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("AdjustSchemePanelNew", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
                m_AdjustSchemePane.transform.localPosition = new Vector3(0, 12, 0);
            }
            StartCoroutine(loadFlyIconEffectHandle());
            // Shows the VIP marker on the hire button when at least three VIP days remain, hiding
            // its caption and icon. Otherwise it does the reverse.
            if (MainScripts.playDataManage.company.companyInfo.vipSurDay >= 3)
            {
                m_AdjustSchemePane.transform.FindChild("contents/Commons/AddOutSideBtn/isVip").gameObject.SetActive(true);
                m_AdjustSchemePane.transform.FindChild("contents/Commons/AddOutSideBtn/txt").gameObject.SetActive(false);
                m_AdjustSchemePane.transform.FindChild("contents/Commons/AddOutSideBtn/icon").gameObject.SetActive(false);
            }
            else
            {
                m_AdjustSchemePane.transform.FindChild("contents/Commons/AddOutSideBtn/isVip").gameObject.SetActive(false);
                m_AdjustSchemePane.transform.FindChild("contents/Commons/AddOutSideBtn/txt").gameObject.SetActive(true);
                m_AdjustSchemePane.transform.FindChild("contents/Commons/AddOutSideBtn/icon").gameObject.SetActive(true);
            }
        }

        MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayAdjustSchemePanelNewGuide(schemeStyle);

        // Keeps this order on purpose. initCommonData finds m_AdjustStatePane,
        // initAdjustSchemeData needs it to build the bar lists, and LoadRecordVaule indexes
        // m_BigBarList, which only then holds three bars.
        initCommonData();
        initAdjustSchemeData();
        LoadRecordVaule();
        // Runs the fly-in only if the panel has an IconTitle child. The title gets the style's
        // icon sprite, ScencShow moves the top bar's icon onto it, and after a 2 s wait the title
        // is shown. The PvP branch also calls initScenePlayer before its wait.
        if (m_AdjustSchemePane.transform.Find("IconTitle") != null)
        {
            m_AdjustSchemePane.transform.Find("IconTitle").transform.GetComponent<UISprite>().spriteName = ICON_CONST_STR + (ICON_CONST_IDX + schemeStyle);
            ScencShow scencShow = GameObject.Find("SceneRoot").transform.GetComponent<ScencShow>();
            if (CommonFunction.MakeGameType() == 1)
            {
                scencShow.SetUIToUIMove2(((ScencBugShowType)(1 + schemeStyle)),
                  MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar.transform.Find("AllValue" + schemeStyle + "/Icon/desTxt").gameObject,
                  m_AdjustSchemePane.transform.Find("IconTitle").gameObject, -1);
                yield return new WaitForSeconds(2f);
            }
            else
            {
                scencShow.SetUIToUIMove2(((ScencBugShowType)(1 + schemeStyle)),
                  MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_ProgressBar.transform.Find("AllValue" + schemeStyle + "/Icon/desTxt").gameObject,
                  m_AdjustSchemePane.transform.Find("IconTitle").gameObject, -1);
                MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().initScenePlayer();
                yield return new WaitForSeconds(2f);
            }
            m_AdjustSchemePane.transform.Find("IconTitle").gameObject.SetActive(true);

        }

        // Captures tips before the countdown or the waiting loop starts, because ShowTips and
        // StartWaitting both write through it.
        tips = m_AdjustSchemePane.transform.FindChild("contents/jiezhi/time");
        //自动调整
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
        {
            // Starts the coroutine by name so that StopCoroutine("StartAutoPlay") in the OK
            // handler can end it. A coroutine started from an IEnumerator cannot be stopped by its
            // string name.
            StartCoroutine("StartAutoPlay");
        }
    }

    /// <summary>
    /// Restores the saved split for the current style, and only when gameType is 0. Style 0 reads
    /// gameDesignDis, style 1 reads gameArtDis and style 2 reads gamePrcDis. It only moves the
    /// sliders, so m_BigBarOldValue changes through the usual label path.
    /// </summary>
    void LoadRecordVaule()
    {
        if ((ClientSocketData.createGameData.progressDetailHandle_Read.gameType) != 0)
        {
            return;
        }

        MakeGameRecord record = MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord;
        switch (schemeStyle)
        {
            case 0:
                SetBarVaule(record.gameDesignDis);
                break;
            case 1:
                SetBarVaule(record.gameArtDis);
                break;
            case 2:
                SetBarVaule(record.gamePrcDis);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Copies the committed integers into a float array and stores it in both the MakeNewGameHandle
    /// record and the static record under the same style key as LoadRecordVaule. As with loading,
    /// nothing happens unless gameType is 0.
    /// </summary>
    void UpdateRecordVaule()
    {
        if ((ClientSocketData.createGameData.progressDetailHandle_Read.gameType) != 0)
        {
            return;
        }
        MakeGameRecord record = MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord;
        float[] fightVane = new float[3];
        fightVane[0] = m_BigBarOldValue[0];
        fightVane[1] = m_BigBarOldValue[1];
        fightVane[2] = m_BigBarOldValue[2];
        switch (schemeStyle)
        {
            case 0:
                record.SetDesignDis(fightVane);
                m_gameRecord.SetDesignDis(fightVane);
                break;
            case 1:
                record.SetArtDis(fightVane);
                m_gameRecord.SetArtDis(fightVane);
                break;
            case 2:
                record.SetPrcDis(fightVane);
                m_gameRecord.SetPrcDis(fightVane);                
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rebuilds the per-bar state, reusing the lists when they already exist. Each bar starts at 0
    /// with its slider at 0, its label subscribed to onBarValueDataChange and its add and reduce
    /// buttons collected. OK starts disabled because the total begins below 100. It does nothing if
    /// initCommonData found no AdjustStage.
    /// </summary>
    void initAdjustSchemeData()
    {
        if (m_AdjustStatePane != null)
        {
            if (m_BigBarOldValue == null) m_BigBarOldValue = new List<int>(3);
            m_BigBarOldValue.Clear();
            if (m_LittleBarWidthList == null) m_LittleBarWidthList = new List<int>(3);
            m_LittleBarWidthList.Clear();
            if (m_HideValueList == null) m_HideValueList = new List<UILabel>(3);
            m_HideValueList.Clear();
            if (m_BigBarList == null) m_BigBarList = new List<GameObject>(3);
            m_BigBarList.Clear();
            if (m_littleBarEffectList == null) m_littleBarEffectList = new List<GameObject>(6);
            m_littleBarEffectList.Clear();
            if (m_AddBtnsList == null) m_AddBtnsList = new List<GameObject>(3);
            m_AddBtnsList.Clear();
            if (m_ReduceBtnsList == null) m_ReduceBtnsList = new List<GameObject>(3);
            m_ReduceBtnsList.Clear();
            for (int i = 0; i < 3; i++)
            {
                m_BigBarOldValue.Add(INIT_ADJUST_VALUE);
                m_LittleBarWidthList.Add(INIT_ADJUST_VALUE);
                m_HideValueList.Add(m_AdjustStatePane.transform.Find("bars/Bar" + i + "/value" + i).transform.GetComponent<UILabel>());
                m_HideValueList[i].OnSchemeBarChangeEvent += onBarValueDataChange;
                m_BigBarList.Add(m_AdjustStatePane.transform.Find("bars/Bar" + i).gameObject);
                m_BigBarList[i].transform.GetComponent<UISlider>().value = m_BigBarOldValue[i] * 0.01f;
                m_BigBarList[i].transform.Find("bar").GetComponent<UISprite>().spriteName = "update_schemeBar" + i;
                m_AddBtnsList.Add(m_AdjustStatePane.transform.Find("bars/Bar" + i + "/AddBtn").gameObject);
                m_ReduceBtnsList.Add(m_AdjustStatePane.transform.Find("bars/Bar" + i + "/ReduceBtn").gameObject);
            }
            m_AdjustStatePane.transform.Find("okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
            m_AdjustStatePane.transform.Find("okBtn").GetComponent<BoxCollider>().enabled = false;
            // Does not wait for this coroutine. It fills m_littleBarEffectList later and then runs
            // the first adjustBarDataHandle, so the caps and button states only appear once the
            // effect bundle has loaded.
            StartCoroutine(initAdjustEffectHandle());
            isThumbClick = false;
            isScaleBtnPress = false;
        }
    }

    GameObject eff;
    /// <summary>
    /// Creates one thumb effect per bar, hidden and offset and scaled onto each Thumb. The index
    /// order matches the bar index. It then calls adjustBarDataHandle to apply the starting caps
    /// and button states.
    /// </summary>
    IEnumerator initAdjustEffectHandle()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1010", Resource_Type.Resource_Effect));
        for (int i = 0; i < 3; i++)
        {
            eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1010",
        m_AdjustStatePane.transform.Find("bars/Bar" + i + "/Thumb" + i), Resource_Type.Resource_Effect, true);
            eff.transform.localPosition = new Vector3(-1.9f, 2.214302f, 0f);
            eff.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            m_littleBarEffectList.Add(eff);
            m_littleBarEffectList[i].SetActive(false);
        }

        adjustBarDataHandle();
    }
    private int beforeClickValue;
    private int afterClickValue;
    private bool isScaleBtnPress;
    /// <summary>
    /// Lowers the bar by one point by moving its slider, with zero as the floor. The new value
    /// reaches m_BigBarOldValue through changeOneTimeDataChange, which re-reads the label.
    /// </summary>
    private void OnReduceBtnClickHandle(int idx)
    {
        curAdjustStyle = idx;
        // Checks that both lists cover the index, which guards against clicks that arrive before
        // the lists are built or after they are cleared.
        if (m_HideValueList != null && m_HideValueList.Count > curAdjustStyle && m_BigBarOldValue != null && m_BigBarOldValue.Count > curAdjustStyle)
        {
            beforeClickValue = m_BigBarOldValue[curAdjustStyle];
            if (beforeClickValue > 0)
            {
                afterClickValue = beforeClickValue - 1;
            }
            else
            {
                afterClickValue = 0;
            }
            m_BigBarList[idx].GetComponent<UISlider>().value = afterClickValue * 0.01f;
            changeOneTimeDataChange();
        }
    }

    /// <summary>
    /// Starts the accelerating hold-to-decrease loop, but only when the bar is above zero.
    /// isScaleBtnPress keeps that loop alive and also stops onBarThumbRelease from hiding the
    /// effects while the button is held.
    /// </summary>
    private void OnReduceBtnPressHandle(int idx)
    {
        curAdjustStyle = idx;
        if (m_HideValueList != null && m_HideValueList.Count > curAdjustStyle && m_BigBarOldValue != null && m_BigBarOldValue.Count > curAdjustStyle)
        {
            beforeClickValue = m_BigBarOldValue[curAdjustStyle];
            if (beforeClickValue > 0)
            {
                isScaleBtnPress = true;
                StartCoroutine(PressedReleaseHandle());
            }
        }
    }

    /// <summary>
    /// Clears the hold flag first so that the running loop stops and onBarThumbRelease is allowed
    /// to hide the effects.
    /// </summary>
    private void OnReduceBtnReleaseHandle(int idx)
    {
        isScaleBtnPress = false;
        onBarThumbRelease();
    }
    private int changeTimes;
    /// <summary>
    /// Steps down by a growing amount every 0.2 s. Step i subtracts i from the current stored
    /// value, so 10 becomes 9, then 7, then 4, then 0 (4 &lt;= 4 clamps to zero). The next pass
    /// then sees 0 and stops. It also stops as soon as the button is released. It starts with
    /// changeTimes as the bar's value, so a bar at 1 never enters the loop.
    /// </summary>
    IEnumerator PressedReleaseHandle()
    {
        changeTimes = m_BigBarOldValue[curAdjustStyle];
        for (int i = 1; i < changeTimes; i++)
        {
            beforeClickValue = m_BigBarOldValue[curAdjustStyle];
            if (beforeClickValue <= 0 || isScaleBtnPress == false)
            {
                yield break;
            }
            if (beforeClickValue <= i)
            {
                afterClickValue = 0;
                leftAllValue = 0;
            }
            else
            {
                afterClickValue = beforeClickValue - i;
            }
            m_BigBarList[curAdjustStyle].GetComponent<UISlider>().value = afterClickValue * 0.01f;
            changeOneTimeDataChange();
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Adds one point only while the three stored values total less than 100. At the full total it
    /// rewrites the same value, and changeOneTimeDataChange then ignores it.
    /// </summary>
    private void OnAddBtnClickHandle(int idx)
    {
        curAdjustStyle = idx;
        if (m_HideValueList != null && m_HideValueList.Count > curAdjustStyle && m_BigBarOldValue != null && m_BigBarOldValue.Count > curAdjustStyle)
        {
            beforeClickValue = m_BigBarOldValue[curAdjustStyle];
            allValue = 0;
            foreach (int valueItem in m_BigBarOldValue)
            {
                allValue += valueItem;
            }
            if (allValue < 100)
            {
                afterClickValue = beforeClickValue + 1;
            }
            else
            {
                afterClickValue = beforeClickValue;
            }
            m_BigBarList[idx].GetComponent<UISlider>().value = afterClickValue * 0.01f;
            changeOneTimeDataChange();
        }
    }

    /// <summary>
    /// Sums the stored values before starting the hold-to-increase loop, which reads that sum as
    /// allValue. A full total starts nothing.
    /// </summary>
    private void OnAddBtnPressHandle(int idx)
    {
        allValue = 0;
        foreach (int valueItem in m_BigBarOldValue)
        {
            allValue += valueItem;
        }
        if (allValue < 100)
        {
            isScaleBtnPress = true;
            curAdjustStyle = idx;
            StartCoroutine(PressedAddHandle());
        }
    }

    private void OnAddBtnReleaseHandle(int idx)
    {
        isScaleBtnPress = false;
        onBarThumbRelease();
    }

    /// <summary>
    /// Spends the free points in growing steps every 0.2 s, with step i adding i. For example, a
    /// total of 90 leaves 10 free, which become +1, +2 and +3 (4 left) and then a final +4 that
    /// clamps to the remainder and ends on the next pass. With only one point free, changeTimes is
    /// 1 and the loop body never runs.
    /// </summary>
    IEnumerator PressedAddHandle()
    {
        leftAllValue = 100 - allValue;
        changeTimes = leftAllValue;
        for (int i = 1; i < changeTimes; i++)
        {
            beforeClickValue = m_BigBarOldValue[curAdjustStyle];
            if (leftAllValue <= 0 || isScaleBtnPress == false)
            {
                yield break;
            }

            if (leftAllValue <= i)
            {
                afterClickValue = beforeClickValue + leftAllValue;
                leftAllValue = 0;
            }
            else
            {
                afterClickValue = beforeClickValue + i;
                leftAllValue = leftAllValue - i;
            }

            m_BigBarList[curAdjustStyle].GetComponent<UISlider>().value = afterClickValue * 0.01f;
            changeOneTimeDataChange();
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Takes the bar index from the sixth character of the label's name, so a label called "value2"
    /// gives index 2. This relies on the single-digit "value" + i naming set up in
    /// initAdjustSchemeData.
    /// </summary>
    void onBarValueDataChange(Transform tran)
    {
        curAdjustStyle = int.Parse((tran).name.Substring(5, 1));
        changeOneTimeDataChange();
    }

    /// <summary>
    /// Is the single place where a bar's value is committed. It parses the label as an int (so the
    /// text must be a plain integer) and returns early when the value is unchanged. Otherwise it
    /// stores the value and recomputes the caps and buttons.
    /// </summary>
    void changeOneTimeDataChange()
    {
        if (m_HideValueList != null && m_HideValueList.Count > curAdjustStyle && m_BigBarOldValue != null && m_BigBarOldValue.Count > curAdjustStyle)
        {
            int value = int.Parse(m_HideValueList[curAdjustStyle].text);
            if (value == m_BigBarOldValue[curAdjustStyle])
            {
                return;
            }
            else
            {
                // Changes that come without a thumb press, such as button clicks, record loads or
                // auto play, flash the effects and hide them again after 0.5 s.
                if (!isThumbClick)
                {
                    onBarThumbPress();
                    Invoke("onBarThumbRelease", 0.5f);
                }
                m_BigBarOldValue[curAdjustStyle] = value;
                adjustBarDataHandle();
            }
        }
    }

    /// <summary>
    /// Shows the touched bar's thumb effect and the flying-point effect. The count check is needed
    /// because the effects are created asynchronously, so the list can be shorter than the index.
    /// </summary>
    void onBarThumbPress()
    {
        if (m_littleBarEffectList != null)
        {
            isThumbClick = true;
            if (m_littleBarEffectList.Count > curAdjustStyle)
            {
                m_littleBarEffectList[curAdjustStyle].SetActive(true);
            }
            if (flyEffect != null)
            {
                flyEffect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides every thumb effect and the fly effect, but only when neither the thumb nor a scale
    /// button is held. That way a delayed Invoke cannot hide effects during a hold. It also does
    /// nothing once the panel has been destroyed.
    /// </summary>
    void onBarThumbRelease()
    {
        if (m_littleBarEffectList != null && m_AdjustSchemePane != null && isThumbPress == false && isScaleBtnPress == false)
        {
            isThumbClick = false;
            if (flyEffect != null)
            {
                flyEffect.SetActive(false);
            }
            if (m_littleBarEffectList != null)
            {
                foreach (GameObject thumbEffect in m_littleBarEffectList)
                {
                    thumbEffect.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Cancels any pending hide and schedules a fresh one 0.5 s later, so the effects stay visible
    /// for a moment after the thumb is released.
    /// </summary>
    void onAdjustBarThumbRelease(int idx)
    {
        isThumbPress = false;
        CancelInvoke("onBarThumbRelease");
        Invoke("onBarThumbRelease", 0.5f);
    }

    void onAdjustBarThumbPresss(int idx)
    {
        curAdjustStyle = idx;
        onBarThumbPress();
        changeOneTimeDataChange();
    }

    void onAdjustBarThumbClick(int idx)
    {
        curAdjustStyle = idx;
        onBarThumbPress();
        changeOneTimeDataChange();
    }

    /// <summary>
    /// Recomputes the limits after every commit. Each slider's MaxValue becomes (100 - total + own)
    /// × 0.01, which is the bar's own value plus the points still free. For example, 30, 20 and 10
    /// give a total of 60, so bar 0 is capped at 0.70. Reduce buttons are disabled at zero.
    /// </summary>
    void adjustBarDataHandle()
    {
        if (m_BigBarOldValue != null && m_BigBarList != null)
        {
            allValue = 0;
            //set allValue
            foreach (int value in m_BigBarOldValue)
            {
                allValue += value;
            }
            //set bar progree value
            GameObject littleBar = null;
            for (int i = 0; i < m_BigBarList.Count; i++)
            {
                littleBar = m_BigBarList[i];
                littleBar.transform.GetComponent<UISlider>().MaxValue = (ALL_BAR_VALUE - allValue + m_BigBarOldValue[i]) * 0.01f;
                if (m_ReduceBtnsList != null)
                {
                    if (m_BigBarOldValue[i] <= 0)
                    {
                        m_ReduceBtnsList[i].GetComponent<UISprite>().spriteName = "y_button01b";
                        m_ReduceBtnsList[i].GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        m_ReduceBtnsList[i].GetComponent<UISprite>().spriteName = "y_button01a";
                        m_ReduceBtnsList[i].GetComponent<BoxCollider>().enabled = true;
                    }
                }
            }

            //set allocationbar value
            if (allValue >= MAX_ALL_BAR_VALUE)
            {
                // At the full total it hides the allocation bar's foreground, turns OK on and
                // disables every add button. Below the full total the else branch reverses each of
                // these.
                m_AdjustStatePane.transform.Find("bars/AllocationBar/Foreground").gameObject.SetActive(false);
                m_AdjustStatePane.transform.Find("okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
                m_AdjustStatePane.transform.Find("okBtn").GetComponent<BoxCollider>().enabled = true;
                if (m_AddBtnsList != null)
                {
                    foreach (GameObject addBtn in m_AddBtnsList)
                    {
                        addBtn.GetComponent<UISprite>().spriteName = "y_button02b";
                        addBtn.GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
            else
            {
                m_AdjustStatePane.transform.Find("okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
                m_AdjustStatePane.transform.Find("okBtn").GetComponent<BoxCollider>().enabled = false;
                m_AdjustStatePane.transform.Find("bars/AllocationBar/Foreground").gameObject.SetActive(true);
                if (m_AddBtnsList != null)
                {
                    foreach (GameObject addBtn in m_AddBtnsList)
                    {
                        addBtn.GetComponent<UISprite>().spriteName = "y_button02";
                        addBtn.GetComponent<BoxCollider>().enabled = true;
                    }
                }
            }
            // Shows the free points on the allocation slider. For example, a total of 70 gives
            // 0.30, and a total of 100 gives 0.
            float rightValue = (ALL_BAR_VALUE - allValue) * 0.01f;
            m_AdjustStatePane.transform.Find("bars/AllocationBar").GetComponent<UISlider>().value = rightValue;
        }
    }

    //布局结束调整修改
    void AdjustSchemeOkBtnClick()
    {
        // Stops the countdown first, so a manual OK cannot be followed by a second automatic OK.
        StopCoroutine("StartAutoPlay");
        // 修改自行布局数据到游戏记录中
        UpdateRecordVaule();
        // Sends only when all three values exist. The style goes out as schemeStyle + 1, and each
        // value is narrowed to short, which fits because values stay within 0 to 100.
        if (m_BigBarOldValue != null && m_BigBarOldValue.Count > 2)
        {
            ClientSocketData.createGameData.designGame_Write.style = (byte)(schemeStyle + 1);
            ClientSocketData.createGameData.designGame_Write.Value1 = (short)m_BigBarOldValue[0];
            ClientSocketData.createGameData.designGame_Write.Value2 = (short)m_BigBarOldValue[1];
            ClientSocketData.createGameData.designGame_Write.Value3 = (short)m_BigBarOldValue[2];
            ClientSocketData.createGameData.designGame_Write.Send(14, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
        // A gameType of 8 keeps the panel open with a waiting message and removes OK and the hire
        // button. Any other type goes straight into the closing effects.
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8)
        {
            StartCoroutine(StartWaitting());
            m_AdjustStatePane.transform.Find("okBtn").gameObject.SetActive(false);
            m_AdjustSchemePane.transform.Find("contents/Commons/AddOutSideBtn").gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(CloseAdjustSchemeShow());
        }
    }
    /// <summary>
    /// Plays the closing sequence. It loads the effect, reads the theme's target string for the
    /// style, locks every bar and thumb collider and hides OK. Each bar within ±5 of its target
    /// plays an effect and adds a 1 s pause, and after a final 0.5 s the panel closes.
    /// </summary>
    public IEnumerator CloseAdjustSchemeShow()
    {
        if (m_AdjustSchemePane == null) yield break;
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1106", Resource_Type.Resource_Effect));

        BaseTypeemphasisTemplate typeemphasis = ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel;
        string scheme = string.Empty;
        switch (schemeStyle)
        {
            case 0:
                scheme = typeemphasis.m_scheme;
                break;
            case 1:
                scheme = typeemphasis.m_art;
                break;
            case 2:
                scheme = typeemphasis.m_procedure;
                break;
        }
        // Must yield at least three numbers, since the loop below reads indexes 0 to 2.
        int[] schemeArray = CommonFunction.StringToIntArray2(scheme);
        for (int i = 0; i < 3; i++)
        {
            m_BigBarList[i].GetComponent<BoxCollider>().enabled = false;
            Transform thumb = m_BigBarList[i].transform.FindChild("Thumb" + i);
            thumb.GetComponent<BoxCollider>().enabled = false;
        }
        m_AdjustSchemePane.transform.FindChild("contents/AdjustStage/okBtn").gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            int target = schemeArray[i];
            // Counts a bar as a match when it is within five points of the target either way. For
            // example, a target of 40 matches values from 35 to 45, so 37 plays the effect and 30
            // does not.
            if (target - m_BigBarOldValue[i] <= 5 && target - m_BigBarOldValue[i] >= -5)
            {
                Transform thumb = m_BigBarList[i].transform.FindChild("Thumb" + i);
                MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1106", thumb, Resource_Type.Resource_Effect, true);
                yield return new WaitForSeconds(1f);
            }            
        }

        yield return new WaitForSeconds(0.5f);
        closeAdjustSchemeHandle();
    }

    /// <summary>
    /// Destroys the bar state before the outer panel, because clearAdjustStateAsset works through
    /// m_AdjustStatePane, which sits inside that panel. The speed-up call runs even when the panel
    /// is already gone.
    /// </summary>
    public void closeAdjustSchemeHandle()
    {
        if (m_AdjustStatePane != null && m_AdjustSchemePane != null)
        {
            clearAdjustStateAsset();

            UpdateSchemeOkBtnClick();
        }
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().MakeGameSpeenUpHandle();
    }

    Transform tips;
    /// <summary>
    /// Shows "等待对方调整" with one to three dots, cycling once a second (count 0, 1, 2 and 3 give ".",
    /// "..", "..." and "."). The loop ends only when tips compares equal to null, which for a Unity
    /// object also happens after it has been destroyed.
    /// </summary>
    IEnumerator StartWaitting()
    {

        m_AdjustSchemePane.transform.FindChild("contents/jiezhi/label").gameObject.SetActive(false);
        tips.localPosition = new Vector3(197, -210, 0);
        int count = 0;
        while (true)
        {
            if (tips == null)
            {
                break;
            }
            int dianCount = count % 3 + 1;
            string dianStr = string.Empty;
            for (int i = 0; i < dianCount; i++)
            {
                dianStr += ".";
            }
            ShowTips("等待对方调整" + dianStr);
            count += 1;
            yield return new WaitForSeconds(1);
        }

    }

    /// <summary>
    /// Counts down 60 seconds, showing the seconds left each tick, and then applies the automatic
    /// split. AdjustSchemeOkBtnClick stops it by name.
    /// </summary>
    IEnumerator StartAutoPlay()
    {
        int sence = 60;
        while (sence > 0)
        {
            yield return new WaitForSeconds(1);
            sence -= 1;
            ShowTips(string.Empty + sence);
        }

        AutoPlay();

    }

    /// <summary>
    /// Expects three values in points and converts them to slider fractions. The labels then carry
    /// the new values into m_BigBarOldValue.
    /// </summary>
    void SetBarVaule(float[] vaules)
    {

        m_BigBarList[0].GetComponent<UISlider>().value = vaules[0] * 0.01f;
        m_BigBarList[1].GetComponent<UISlider>().value = vaules[1] * 0.01f;
        m_BigBarList[2].GetComponent<UISlider>().value = vaules[2] * 0.01f;
    }

    /// <summary>
    /// Fills the bars with fixed fractions that add up to about 1, the full slider range. It
    /// commits the bar at curAdjustStyle directly, presses OK and starts the waiting message.
    /// </summary>
    void AutoPlay()
    {
        m_BigBarList[0].GetComponent<UISlider>().value = 0.29999998f;
        m_BigBarList[1].GetComponent<UISlider>().value = 0.29999998f;
        m_BigBarList[2].GetComponent<UISlider>().value = 0.39999998f;
        changeOneTimeDataChange();
        AdjustSchemeOkBtnClick();
        StartCoroutine(StartWaitting());
    }

    /// <summary>
    /// Does nothing without a tips label. Otherwise it makes the message area visible before
    /// setting the text.
    /// </summary>
    void ShowTips(string tipstr)
    {
        if (tips == null) return;

        m_AdjustSchemePane.transform.FindChild("contents/jiezhi").gameObject.SetActive(true);
        tips.GetComponent<UILabel>().text = tipstr;
    }
    //清除资源
    void clearAdjustStateAsset()
    {
        // Shows the stop button on both top bars again unless gameNum is 1.
        if (ClientSocketData.createGameData.hasGameDetail_Read.gameNum != 1)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().SetStopBtnVisible(true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().SetStopBtnVisible(true);
        }
        m_AdjustStatePane.SetActive(false);
        if (m_HideValueList != null)
            m_HideValueList.Clear();
        if (m_BigBarList != null)
        {
            // Destroys the bar objects and thumb effects explicitly and empties the lists, so
            // later handlers see empty lists and their count checks skip the work.
            foreach (GameObject obj in m_BigBarList)
            {
                Destroy(obj);
            }
            m_BigBarList.Clear();
        }
        if (m_littleBarEffectList != null)
        {
            foreach (GameObject obj in m_littleBarEffectList)
            {
                Destroy(obj);
            }
            m_littleBarEffectList.Clear();
        }

        // Destroys the state pane last and clears the reference. This is why
        // closeAdjustSchemeHandle skips this cleanup on a second call.
        LoadingResourceType.DestoryObject(m_AdjustStatePane);
        m_AdjustStatePane = null;
    }

    /// <summary>
    /// Returns the static record that UpdateRecordVaule fills, shared across all instances.
    /// </summary>
    public static MakeGameRecord GetGameRecord()
    {
        return m_gameRecord;
    }

    /// <summary>
    /// Resets by replacing the static record with a new instance, so callers that kept the old
    /// object still see the old values.
    /// </summary>
    public static void ClearGameRecord()
    {
        m_gameRecord = new MakeGameRecord();
    }
}
