/*
 * Runs the data-driven tutorial: each step is a teach template keyed by an integer id, and steps
 * with consecutive ids form a chain. StartGuide filters a step by whether a game is being made,
 * then the OpenGuide coroutine loads the shared guide panel, pauses make-game time and shows a
 * dialogue, highlight, scene pointer, unlock animation, effect or shop entry according to the
 * step's type. Clicks go through ClickGuide, which fires the step's action and then waitNextGuide
 * moves teachId to id + 1 until a missing id or a step marked m_step == 1 ends the chain.
 * CloseGuide resumes make-game time, may claim the task reward, and destroys the panel so the next
 * guide reloads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGuideHandle : MonoBehaviour
{
    /// <summary>
    /// Root of the loaded guide prefab; null means it must be loaded again, and CloseGuide destroys
    /// it and resets it to null.
    /// </summary>
    private GameObject m_GuideObj;
    /// <summary>
    /// The "guidePanel" child of m_GuideObj, which holds the Talk, Guide, SceneGuide, bg, unLock
    /// and effect children that each step type shows or hides.
    /// </summary>
    private GameObject m_Guide;
    /// <summary>
    /// Id of the step now on screen; ClickGuide, hideGuide, waitNextGuide and PassGuide all read
    /// it, and the chain advances by adding 1.
    /// </summary>
    private int teachId;
    public int testId = 102201;
    /// <summary>
    /// Name of the button that must be clicked to finish a guide whose step set m_closeObj; empty
    /// means nothing is being waited for.
    /// </summary>
    public string waitGuideButton = string.Empty;
    private int AchieveTeachId = 102204;
    private int BossTeachId = 102103;
    private int SetSeatId = 100305;
    /// <summary>
    /// Task that started the current guide, or 0; CloseGuide uses it to claim that task's reward.
    /// </summary>
    private int taskId;
    private int noNextTaskId = 100003;
    /// <summary>
    /// Step held back because it arrived while a game was being made; AfterMakeGameGuide replays it
    /// later, and 0 means none is pending.
    /// </summary>
    public int makeGameTriggerId;
    private Transform light;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// taskId is stored before any early return, so even a step that gets deferred or filtered out
    /// replaces the task a later CloseGuide will reward.
    /// </summary>
    public void StartGuide(int teachId, int taskId = 0)
    {
        this.taskId = taskId;

        if (!MainScripts.GetDataBase.teach.ContainsKey(teachId))
        {
            Debug.LogError("找不到新手指引编号" + teachId);
        }
        BaseTeachTemplate teachTemplate = MainScripts.GetDataBase.teach[teachId];

        bool isMakeGame = ClientSocketData.createGameData.newGameDataManager.isMakeGame;

        // m_opportunity 0 marks a step that must not run during game making: it is saved in
        // makeGameTriggerId instead, and a later saved step overwrites an earlier one.
        // m_opportunity 1 marks a step that only runs during game making and is simply dropped
        // otherwise. Other values run in either case.
        if (teachTemplate.m_opportunity == 0 && isMakeGame)
        {
            Debug.LogError("teachTemplate.m_opportunity == 0 && isMakeGame == true" + teachId);
            makeGameTriggerId = teachId;
            return;
        }
        else if (teachTemplate.m_opportunity == 1 && !isMakeGame)
        {
            Debug.LogError("teachTemplate.m_opportunity == 1 && isMakeGame == false" + teachId);
            return;
        }

        // When m_shutup is 1, the recorded open objects are cleared before the guide is shown.
        if (teachTemplate.m_shutup == 1)
        {
            LoadingResourceType.CleanRecordObj();
        }


        // Loading the panel may need a download, so the rest runs as a coroutine and StartGuide
        // returns before the step is visible.
        StartCoroutine(OpenGuide(teachId));
    }

    /// <summary>
    /// Shows one step and is also the re-entry point waitNextGuide uses to advance the chain. The
    /// panel is built only on the first step and reused while the chain lasts.
    /// </summary>
    private IEnumerator OpenGuide(int teachId)
    {
        Debug.Log("teachId" + teachId);
        // teachId is set before the lookup so that later calls see the current step, even when the
        // step is missing and the guide closes.
        this.teachId = teachId;
        if (!MainScripts.GetDataBase.teach.ContainsKey(teachId))
        {
            Debug.LogError("找不到该ID" + teachId);
            CloseGuide();
            yield break;
        }
        BaseTeachTemplate teachTemplate = MainScripts.GetDataBase.teach[teachId];

        bool isMakeGame = ClientSocketData.createGameData.newGameDataManager.isMakeGame;


        // In the editor the panel comes from Resources and is available at once; in a build the
        // coroutine waits for the "GuidePanel" asset bundle to download and then instantiates it.
        if (m_GuideObj == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_GuideObj, "Windows/Guide/GuidePanel", MainScripts.GetAnchor.transform);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "GuidePanel", Resource_Type.Resource_Windows));
                m_GuideObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GuidePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, isShowLoadBar: true);
            }

            // z of -100 places the panel in front of the main UI, and the enlarged Label collider
            // of 1500 by 1000 catches clicks across the screen.
            m_GuideObj.transform.localPosition = new Vector3(0f, 0f, -100f);
            m_GuideObj.transform.FindChild("Label").GetComponent<BoxCollider>().size = new Vector3(1500f, 1000f, 0f);

            Debug.Log("m_GuideObj == null");
        }
        m_Guide = m_GuideObj.transform.FindChild("guidePanel").gameObject;

        // Make-game time stays paused for as long as a guide is open; CloseGuide is the place that
        // resumes it.
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);
        m_Guide.SetActive(true);

        Debug.Log(teachId);
        // Types 1, 2, 11, 15 and 20 have their own handlers, while 3 to 10, 12 to 14 and 16 to 19
        // all go to Unlock with the type as the button index. Any other type only shows the empty
        // panel.
        switch (teachTemplate.m_type)
        {
            case 1://对话
                OpenTalk(teachTemplate);
                break;
            case 2://指引
                OpenGuidePanel(teachTemplate);
                break;
            case 3:
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 4:
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 5:
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 6://解锁战略
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 7://解锁经营决策
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 8://解锁经营决策
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 9://解锁活动
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 10://解锁切换场景
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 11://动效
                StartCoroutine(ShowEffect(teachTemplate));
                break;
            case 12:
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 13://解锁信息
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 14://解锁成就
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 15://场景指引
                OpenSenceGuidePanel(teachTemplate);
                break;
            case 16:
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 17://解锁日赛
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 18://解锁装备
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 19://解锁拷贝
                StartCoroutine(Unlock(teachTemplate.m_type));
                break;
            case 20://进入商店
                StartShopEnter();
                break;
        }

        // Any promote tip still showing is closed so it does not overlap the guide.
        if (MainScripts.GetAnchor.GetComponent<GameTipsHandle>() != null)
            MainScripts.GetAnchor.GetComponent<GameTipsHandle>().Exit_PromoteTips();
    }

    /// <summary>
    /// A shop step does not wait for a click: it opens the shop market and closes the guide right
    /// away.
    /// </summary>
    private void StartShopEnter()
    {
        MainScripts.playDataManage.company.LoadShopMarket(true);
        CloseGuide();
    }

    /// <summary>
    /// Finds the scene object "seat2_1" and hands it to StaffStateHandle as a click on seat row 2,
    /// column 1.
    /// </summary>
    private void OpenSeatGuide()
    {
        Debug.LogError("teachId == 100305");
        GameObject seat = GameObject.Find("seat2_1");


        MainScripts.GetAnchor.GetComponent<StaffStateHandle>().ClickSeat(2, 1, seat);
    }


    /// <summary>
    /// Same as OpenSeatGuide, but for seat 2, column 2 ("seat2_2").
    /// </summary>
    private void OpenSeatGuide2()
    {
        GameObject seat = GameObject.Find("seat2_2");


        MainScripts.GetAnchor.GetComponent<StaffStateHandle>().ClickSeat(2, 2, seat);
    }

    /// <summary>
    /// Plays a one-off effect step and advances by itself after m_delay seconds, with no click.
    /// When m_effect is "0" nothing is shown and the chain does not move on.
    /// </summary>
    private IEnumerator ShowEffect(BaseTeachTemplate teachTemplate)
    {
        if (!teachTemplate.m_effect.Equals("0"))
        {
            Transform talkPanel = m_Guide.transform.FindChild("Talk");
            talkPanel.gameObject.SetActive(false);
            m_Guide.transform.FindChild("Guide").gameObject.SetActive(false);
            m_Guide.transform.FindChild("SceneGuide").gameObject.SetActive(false);

            Transform effect = m_Guide.transform.FindChild("effect");



            // The effect bundle is downloaded from "Effect/Object/" and instantiated under the
            // panel's effect child, so the effect moves when that child is moved.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", teachTemplate.m_effect, Resource_Type.Resource_Effect));
            GameObject effectItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(teachTemplate.m_effect, effect, Resource_Type.Resource_Effect, isShowLoadBar: true);

            // effect1062 gets an extra overlay whose sprite is the model of a designer on staff;
            // if there are several designers, the last one met in the staff list decides the
            // sprite.
            if (teachTemplate.m_effect.Equals("effect1062"))
            {
                GameObject obj = Resources.Load("Windows/Guide/effect1062") as GameObject;
                GameObject objItem = (GameObject)GameObject.Instantiate(obj);

                objItem.transform.parent = effectItem.transform;
                objItem.transform.localPosition = Vector3.zero;
                objItem.transform.localScale = Vector3.one;

                foreach (Staff staff in MainScripts.playDataManage.company.staffList.Values)
                {
                    if (staff.staffType == StaffType.Designer)
                    {
                        objItem.GetComponent<UISprite>().spriteName = MainScripts.GetDataBase.staff[staff.m_BaseId].m_model;
                    }
                }
            }


            // m_position is parsed as integers and needs at least three values for x, y and z, for
            // example "0,120,0" puts the effect at (0, 120, 0).
            int[] pos = CommonFunction.StringToIntArray(teachTemplate.m_position);

            effect.localPosition = new Vector3(pos[0], pos[1], pos[2]);


            StartCoroutine(waitNextGuide(teachTemplate.m_delay));
        }
    }

    /// <summary>
    /// Shows a dialogue step. It does not advance by itself; the chain moves on when ClickGuide
    /// handles the click.
    /// </summary>
    private void OpenTalk(BaseTeachTemplate teachTemplate)
    {

        Transform talk = m_Guide.transform.FindChild("Talk/Talk");

        m_Guide.transform.FindChild("Talk").gameObject.SetActive(true);
        m_Guide.transform.FindChild("Guide").gameObject.SetActive(false);
        m_Guide.transform.FindChild("bg").gameObject.SetActive(false);
        m_Guide.transform.FindChild("unLock").gameObject.SetActive(false);
        m_Guide.transform.FindChild("SceneGuide").gameObject.SetActive(false);
        BoxCollider bg = talk.FindChild("bg").GetComponent<BoxCollider>();
        // The dialogue background collider is made 1000 by 1000 and raised by 232, so a click over
        // most of the screen counts as a click on the dialogue.
        bg.size = new Vector3(1000f, 1000f, 0f);
        bg.center = new Vector3(0f, 232f, 0f);
        // m_talkMove shifts the dialogue box up or down for each step, so it can avoid covering
        // what the step is about.
        talk.localPosition = new Vector3(0f, (float)teachTemplate.m_talkMove, 0f);

        // The bracketed hex prefix is an NGUI colour tag that applies to the whole dialogue text.
        string talkText = "[004374]" + teachTemplate.m_dialogue;
        // Only step 100101 fills the {0} placeholder with the player's company name.
        if (teachTemplate.m_Id == 100101)
        {
            string companyName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
            talkText = talkText.Replace("{0}", companyName);
        }
        talkText = ToolSet.GetTextWithNewLine(talkText);

        talk.transform.FindChild("Label/info").GetComponent<UILabel>().text = talkText;

    }

    /// <summary>
    /// Highlights a UI control. It copies m_ShowObj over the dimmed background and frames the
    /// m_click object with a pointing arrow. Both paths are found under the anchor, and if either
    /// one is missing or inactive the guide closes.
    /// </summary>
    private void OpenGuidePanel(BaseTeachTemplate teachTemplate)
    {
        Transform talkPanel = m_Guide.transform.FindChild("Talk");
        talkPanel.gameObject.SetActive(false);
        Transform guidePanel = m_Guide.transform.FindChild("Guide");

        m_Guide.transform.FindChild("bg").gameObject.SetActive(true);
        m_Guide.transform.FindChild("unLock").gameObject.SetActive(false);
        m_Guide.transform.FindChild("SceneGuide").gameObject.SetActive(false);

        Transform clickObj = MainScripts.GetAnchor.transform.FindChild(teachTemplate.m_ShowObj);
        Transform arrowObj = MainScripts.GetAnchor.transform.FindChild(teachTemplate.m_click);

        if (clickObj == null || !clickObj.gameObject.activeSelf)
        {
            Debug.LogError("clickObj ==null" + teachTemplate.m_ShowObj + "            teachid" + teachTemplate.m_Id);
            CloseGuide();
            return;
        }
        if (arrowObj == null || !arrowObj.gameObject.activeSelf)
        {
            Debug.LogError("clickObj ==null" + teachTemplate.m_click + "            teachid" + teachTemplate.m_Id);
            CloseGuide();
            return;
        }

        Transform copy = m_Guide.transform.FindChild("Guide/guideCopy");
        guidePanel.transform.position = arrowObj.transform.position;
        // The clone is put under guideCopy at the same world position and scale, so it draws above
        // the bg overlay exactly where the real control sits.
        GameObject obj = GameObject.Instantiate<GameObject>(clickObj.gameObject);
        obj.transform.parent = copy;
        obj.transform.localScale = clickObj.localScale;
        obj.transform.position = clickObj.position;

        // The clone's colliders are turned off so clicks fall through to the guide frame rather
        // than to the copy.
        BoxCollider[] bList = obj.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider box in bList)
            box.enabled = false;

        // Turning guideCopy off and on makes Unity run OnDisable and OnEnable on the newly
        // parented clone, which resets its components under the new parent.
        copy.gameObject.SetActive(false);
        copy.gameObject.SetActive(true);

        // The frame size is the arrow target's sprite size times its local scale, with no sign, at
        // least 46 by 48, plus a 5-unit margin. For example, a 40 by 100 sprite at scale (1, 0.5)
        // gives 40 by 50, then 46 by 50, then 51 by 55.
        int width = Mathf.Abs((int)(arrowObj.GetComponent<UISprite>().width * arrowObj.transform.localScale.x));
        int height = Mathf.Abs((int)(arrowObj.GetComponent<UISprite>().height * arrowObj.transform.localScale.y));

        if (width < 46)
            width = 46;
        if (height < 48)
            height = 48;

        width += 5;
        height += 5;


        guidePanel.FindChild("GuideArrow/GuideInfo").GetComponent<UILabel>().text = teachTemplate.m_arrw;
        guidePanel.FindChild("GuideFrame").GetComponent<UISprite>().SetDimensions(width, height);
        guidePanel.FindChild("GuideFrame").GetComponent<BoxCollider>().size = new Vector3(width, height, 0f);
        Transform guideArrow = guidePanel.FindChild("GuideArrow");
        Transform arrow = guideArrow.FindChild("Arrow");
        Transform arrowInfo = guideArrow.FindChild("GuideInfo");
        int arrowWidth = arrow.GetComponent<UISprite>().width;
        TweenPosition arrowTweenPosition = guideArrow.GetComponent<TweenPosition>();
        // m_arrd 3 puts the arrow to the right of the frame, centred half of (arrow width + frame
        // width) away, and bobbing 30 units further right. m_arrd 4 mirrors it to the left with a
        // 180-degree turn. Any other value leaves the arrow as it was.
        if (teachTemplate.m_arrd == 3)
        {
            arrow.localEulerAngles = new Vector3(0f, 0f, 0f);
            arrowInfo.localPosition = new Vector3(-0.68f, 6.21f, 0f);
            guideArrow.localPosition = new Vector3(((float)arrowWidth + (float)width) / 2f, 0f, 0f);
            arrowTweenPosition.ResetToBeginning();
            arrowTweenPosition.from = new Vector3(((float)arrowWidth + (float)width) / 2f, 0f, 0f);
            arrowTweenPosition.to = new Vector3(((float)arrowWidth + (float)width) / 2f + 30f, 0f, 0f);
            arrowTweenPosition.enabled = true;
        }
        else if (teachTemplate.m_arrd == 4)
        {
            arrow.localEulerAngles = new Vector3(0f, 180f, 0f);
            arrowInfo.localPosition = new Vector3(-5.23f, 6.21f, 0f);
            guideArrow.localPosition = new Vector3(-((float)arrowWidth + (float)width) / 2f, 0f, 0f);
            arrowTweenPosition.from = new Vector3(-((float)arrowWidth + (float)width) / 2f, 0f, 0f);
            arrowTweenPosition.to = new Vector3(-((float)arrowWidth + (float)width) / 2f - 30f, 0f, 0f);
            arrowTweenPosition.enabled = true;
        }


        guidePanel.gameObject.SetActive(true);
    }


    /// <summary>
    /// Points at an object in the 3D scene rather than in the UI. The frame defaults to 100 by 100
    /// and is 227 by 130 for the seat and boss steps.
    /// </summary>
    private void OpenSenceGuidePanel(BaseTeachTemplate teachTemplate)
    {
        Transform talkPanel = m_Guide.transform.FindChild("Talk");
        talkPanel.gameObject.SetActive(false);
        Transform guidePanel = m_Guide.transform.FindChild("Guide");

        m_Guide.transform.FindChild("bg").gameObject.SetActive(false);
        Transform sceneGuide = m_Guide.transform.FindChild("SceneGuide");
        m_Guide.transform.FindChild("unLock").gameObject.SetActive(false);

        GameObject senceTeach = null;

        string clickObjName = teachTemplate.m_click;

        int clickObjWidth = 100;
        int clickObjHeight = 100;



        if (teachTemplate.m_Id == SetSeatId)
        {
            clickObjWidth = 227;
            clickObjHeight = 130;
            senceTeach = GameObject.Find("seat2_1");
            // For the seat step, StaffStateHandle is put into guide mode before the pointer is
            // placed.
            MainScripts.GetAnchor.GetComponent<StaffStateHandle>().EnterByGuideHandle();
        }
        if (teachTemplate.m_Id == BossTeachId)
        {
            clickObjWidth = 227;
            clickObjHeight = 130;
            senceTeach = GameObject.Find("bossTeach");
        }
        // Whatever the id checks found, the target is looked up by the m_click name, so those
        // checks only decide the frame size and the seat call.
        senceTeach = GameObject.Find(clickObjName);


        if (senceTeach == null)
        {
            Debug.LogError("senceTeach == null");
            CloseGuide();
            return;
        }


        sceneGuide.FindChild("GuideArrow/GuideInfo").GetComponent<UILabel>().text = teachTemplate.m_arrw;
        sceneGuide.FindChild("GuideFrame").GetComponent<UISprite>().SetDimensions(clickObjWidth, clickObjHeight);
        sceneGuide.FindChild("GuideFrame").GetComponent<BoxCollider>().size = new Vector3(clickObjWidth, clickObjHeight, 0f);

        Transform guideArrow = sceneGuide.FindChild("GuideArrow");
        Transform arrow = guideArrow.FindChild("Arrow");
        Transform arrowInfo = guideArrow.FindChild("GuideInfo");
        int arrowWidth = arrow.GetComponent<UISprite>().width;
        TweenPosition arrowTweenPosition = guideArrow.GetComponent<TweenPosition>();

        Camera ui = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        Camera camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;

        // The target's world position goes through the scene camera to screen space, then through
        // the UI camera back to world space at z 0, which places the pointer over the object on
        // screen.
        Vector3 pos = camera.WorldToScreenPoint(senceTeach.transform.position);
        Vector3 worldPos = ui.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));

        sceneGuide.transform.position = worldPos;

        if (teachTemplate.m_arrd == 3)
        {
            arrow.localEulerAngles = new Vector3(0f, 0f, 0f);
            arrowInfo.localPosition = new Vector3(-0.68f, 6.21f, 0f);
            guideArrow.localPosition = new Vector3(((float)arrowWidth + (float)clickObjWidth) / 2f, 0f, 0f);
            arrowTweenPosition.ResetToBeginning();
            arrowTweenPosition.from = new Vector3(((float)arrowWidth + (float)clickObjWidth) / 2f, 0f, 0f);
            arrowTweenPosition.to = new Vector3(((float)arrowWidth + (float)clickObjWidth) / 2f + 30f, 0f, 0f);
            arrowTweenPosition.enabled = true;
        }
        else if (teachTemplate.m_arrd == 4)
        {
            arrow.localEulerAngles = new Vector3(0f, 180f, 0f);
            arrowInfo.localPosition = new Vector3(-5.23f, 6.21f, 0f);
            guideArrow.localPosition = new Vector3(-((float)arrowWidth + (float)clickObjWidth) / 2f, 0f, 0f);
            arrowTweenPosition.from = new Vector3(-((float)arrowWidth + (float)clickObjWidth) / 2f, 0f, 0f);
            arrowTweenPosition.to = new Vector3(-((float)arrowWidth + (float)clickObjWidth) / 2f - 30f, 0f, 0f);
            arrowTweenPosition.enabled = true;
        }

        sceneGuide.gameObject.SetActive(true);
    }


    /// <summary>
    /// Plays the feature-unlock animation for the given step type. An icon named "unlock" + index
    /// appears over a darkened screen, then flies to that feature's button on the main panel. After
    /// that the button is unlocked and the chain advances 0.5 seconds later.
    /// </summary>
    private IEnumerator Unlock(int index)
    {
        Debug.Log("Unlock" + index);
        Transform talkPanel = m_Guide.transform.FindChild("Talk");
        talkPanel.gameObject.SetActive(false);
        Transform guidePanel = m_Guide.transform.FindChild("Guide");
        guidePanel.gameObject.SetActive(false);
        m_Guide.transform.FindChild("bg").gameObject.SetActive(false);
        Transform unLockPanel = m_Guide.transform.FindChild("unLock");
        unLockPanel.gameObject.SetActive(true);
        Transform unLock = unLockPanel.FindChild("unlock");
        Transform effect = unLock.FindChild("effect");
        unLock.gameObject.SetActive(false);

        // effect1064 is loaded as a particle effect under the unlock icon, and the icon stays
        // hidden until its sprite and tween have been set.
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/", "effect1064", effect, specicalRunQueue: false, isParticle: true, needTop: true));

        // When the main view is not showing yet, the animation waits 0.8 seconds in total before
        // it looks up main panel buttons.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().isShow)
        {
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(0.3f);

        }

        Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform target = null;
        TweenPosition tp = null;
        float moveTime = 0.8f;


        #region 设置运动目标

        // Maps a step type to the main panel button it unlocks. Types 7 and 8 share the decision
        // button, and type 4 leaves no target.
        switch (index)
        {
            case 3:
                target = mainPanel.FindChild("Buttom-Left-Btns/Btns/recruitBtn");
                break;
            case 4:
                break;
            case 5:
                target = mainPanel.FindChild("Buttom-Right-Btns/researchBtn");
                break;
            case 6:
                target = mainPanel.FindChild("Left-Btns/strategyBtn");
                break;
            case 7:
                target = mainPanel.FindChild("Buttom-Left-Btns/Btns/decisionBtn");
                break;
            case 8:
                target = mainPanel.FindChild("Buttom-Left-Btns/Btns/decisionBtn");
                break;
            case 9:
                target = mainPanel.FindChild("Right-Btns/ActivityBtn");
                break;
            case 10:
                target = mainPanel.FindChild("Right-Btns/changeSceneBtn");
                break;
            case 12:
                target = mainPanel.FindChild("Left-Btns/activeBtn");
                break;
            case 13:
                target = mainPanel.FindChild("Buttom-Left-Btns/Btns/newsBtn");
                break;
            case 14:
                target = mainPanel.FindChild("Buttom-Left-Btns/Btns/achieve");
                break;
            case 16:
                target = mainPanel.FindChild("Right-Btns/BattleBtn");
                break;
            case 17:
                target = mainPanel.FindChild("Left-Btns/dayRankBtn");
                break;
            case 18:
                target = mainPanel.FindChild("Buttom-Left-Btns/Btns/equipBtn");
                break;
            case 19:
                target = mainPanel.FindChild("Buttom-Left-Btns/Btns/Copy");
                break;
        }
        #endregion
		
		
        unLock.FindChild("bg").GetComponent<UISprite>().spriteName = "unlock" + index;
        unLock.FindChild("bg").GetComponent<UISprite>().MakePixelPerfect();

        tp = unLock.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.from = unLock.localPosition;
        tp.duration = moveTime;
        // The tween's end point is the target button's position in this component's local space,
        // so the icon ends on the button; the move takes moveTime (0.8 s).
        tp.to = transform.InverseTransformPoint(target.position);

        // The target button is set to its locked icon state while the animation plays; UnlockBtn
        // below restores it.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().SetBtnIconState(target, false);


        unLock.gameObject.SetActive(true);
        // The tween is set up but held disabled, so the icon stays put during the 2.7-second pause
        // that follows.
        tp.enabled = false;

        unLockPanel.FindChild("black").GetComponent<UISprite>().alpha = 1f;


        yield return new WaitForSeconds(2.5f);

        yield return new WaitForSeconds(0.2f);

        if (unLock.gameObject == null)
            Debug.LogError("unLock.gameObject == null");
        if (target == null)
            Debug.LogError("target.gameObject == null");

        Transform unLockParent = unLock.parent;

        if (tp != null)
            tp.Play(true);

        // The coroutine waits exactly the tween duration, so the button is unlocked just as the
        // icon arrives on it.
        yield return new WaitForSeconds(moveTime);

        effect.gameObject.SetActive(false);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UnlockBtn(target);
        target.gameObject.SetActive(true);
        unLock.gameObject.SetActive(false);
        unLockPanel.gameObject.SetActive(false);


        StartCoroutine(waitNextGuide(0.5f));
    }

    /// <summary>
    /// Spins light by 3 degrees around z every 0.03 seconds, about 100 degrees per second, by
    /// starting itself again each tick. It stops once light is null or inactive.
    /// </summary>
    private IEnumerator StartRotate()
    {
        yield return new WaitForSeconds(0.03f);
        if (light != null && light.gameObject.activeSelf)
        {
            light.localEulerAngles -= new Vector3(0f, 0f, 3f);
            StartCoroutine(StartRotate());
        }
    }

    /// <summary>
    /// Handles a click on the current step. It first runs the step's action: m_way names a method
    /// sent to the anchor, otherwise m_sendObj names a button whose UIGameButtonMessage is fired.
    /// After that it either hands control to a real button, or hides the guide and schedules the
    /// next step.
    /// </summary>
    private void ClickGuide()
    {
        if (!MainScripts.GetDataBase.teach.ContainsKey(teachId))
        {
            return;
        }

        BaseTeachTemplate teachTemplate = MainScripts.GetDataBase.teach[teachId];

        if (!teachTemplate.m_way.Equals("0"))
        {

            MainScripts.GetAnchor.SendMessage(teachTemplate.m_way, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (!teachTemplate.m_sendObj.Equals("0"))
            {
                Transform sendObj = MainScripts.GetAnchor.transform.FindChild(teachTemplate.m_sendObj);
                if (sendObj == null)
                {
                    Debug.LogError("sendObj == nullid" + ":" + teachId + ":" + teachTemplate.m_sendObj);
                }
                else
                {
                    UIGameButtonMessage uiGameMessage = sendObj.GetComponent<UIGameButtonMessage>();

                    if (uiGameMessage != null)
                    {
                        Debug.Log("gameButtonMessage != null");
                        uiGameMessage.Send();
                    }
                    else
                    {
                        Debug.LogError("gameButtonMessage ==null" + sendObj.name + "id" + teachId);
                    }


                }

            }
        }

        // With m_closeObj set, the whole guide is hidden and the chain stops here; it only ends
        // when WaitGuideButtonClick gets that button's name, and that call closes the guide
        // instead of going to the next step.
        if (!teachTemplate.m_closeObj.Equals("0"))
        {
            m_GuideObj.SetActive(false);
            waitGuideButton = teachTemplate.m_closeObj;
            return;
        }
        else
        {
            bool isHideGuide = true;
            // A dialogue followed by another dialogue keeps the panel visible, so consecutive talk
            // steps do not flicker; any other case hides it before the delay.
            if (teachTemplate.m_type == 1)
            {
                int nextTeachId = teachTemplate.m_Id + 1;
                if (MainScripts.GetDataBase.teach.ContainsKey(nextTeachId) && MainScripts.GetDataBase.teach[nextTeachId].m_type == 1)
                {
                    isHideGuide = false;
                }
            }

            if (isHideGuide)
            {
                hideGuide();
            }
        }

        StartCoroutine(waitNextGuide(teachTemplate.m_delay));
    }

    /// <summary>
    /// Called with the name of a clicked button; it only reacts to the name stored in
    /// waitGuideButton, and an empty name is ignored so it never matches the reset state.
    /// </summary>
    public void WaitGuideButtonClick(string clickName)
    {
        if (clickName.Equals(string.Empty))
            return;

        if (clickName.Equals(waitGuideButton))
        {
            Debug.Log("waitGuideButton" + waitGuideButton);
            waitGuideButton = string.Empty;
            CloseGuide();
        }
    }

    /// <summary>
    /// Highlight steps clone a control into guideCopy each time, so those clones are destroyed
    /// here; otherwise they would build up across steps. The panel object itself is only
    /// deactivated and stays loaded for the next step.
    /// </summary>
    private void hideGuide()
    {
        if (MainScripts.GetDataBase.teach[teachId].m_type == 2)
        {
            Transform copy = m_Guide.transform.FindChild("Guide/guideCopy");
            foreach (Transform item in copy.transform)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        m_Guide.SetActive(false);
    }

    /// <summary>
    /// After waitTime seconds, looks at teachId + 1: a missing id ends the guide. A next step with
    /// m_step == 1 starts a new sequence and also ends it. For example, after step 100101 the guide
    /// continues to 100102 unless 100102 is missing or marked m_step 1.
    /// </summary>
    private IEnumerator waitNextGuide(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (!MainScripts.GetDataBase.teach.ContainsKey(teachId + 1))
        {
            Debug.LogWarning("找不到下一个新手指引新手指引结束" + teachId + 1);
            CloseGuide();
            yield break;
        }

        if (MainScripts.GetDataBase.teach[teachId + 1].m_step != 1)
        {
            teachId += 1;
            StartCoroutine(OpenGuide(teachId));
        }
        else
        {
            CloseGuide();
        }
    }

    /// <summary>
    /// Ends the guide. It must run before a new guide can load the panel fresh, because it destroys
    /// m_GuideObj and sets it to null.
    /// </summary>
    private void CloseGuide()
    {
        Debug.LogError("stopMakeGameTime(false)由CloseGuide引起的。。。");
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);

        // The task reward is claimed only in task section 0, and only when the guide was started
        // from a task other than noNextTaskId.
        if (MainScripts.playDataManage.taskManage.section == 0 && taskId != 0 && taskId != noNextTaskId)
        {
            MainScripts.GetAnchor.GetComponent<UITaskHandle>().Click_Rew(taskId);
        }

        if (m_GuideObj != null)
            LoadingResourceType.DestoryObject(m_GuideObj);
        m_GuideObj = null;
    }


    /// <summary>
    /// Uses only the first daily task found in the task list. It returns true when that task's
    /// template has a non-zero section, the task is complete, and the template names a teach step.
    /// </summary>
    public bool CheckIsHaveGuide()
    {
        Dictionary<int, Task> taskDic = MainScripts.playDataManage.taskManage.taskList;
        Task checkTask = null;
        foreach (Task task in taskDic.Values)
        {
            if (task.taskType == TaskType.Daily)
            {
                checkTask = task;
                break;
            }
        }

        if (checkTask == null)
            return false;

        if (MainScripts.GetDataBase.task[checkTask.taskId].m_section == 0)
            return false;

        if (checkTask.taskState == TaskState.COMPLETE && MainScripts.GetDataBase.task[checkTask.taskId].m_teachid != 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Starts the guide for a completed task: the first daily task by default, or taskId when
    /// given. A given taskId must be a key of taskList, or the dictionary indexer throws.
    /// </summary>
    public void CheckShowGuideInList(int taskId = 0)
    {
        Task checkTask = null;

        Dictionary<int, Task> taskDic = MainScripts.playDataManage.taskManage.taskList;
        checkTask = null;
        foreach (Task task in taskDic.Values)
        {
            if (task.taskType == TaskType.Daily)
            {
                checkTask = task;
                break;
            }
        }

        if (taskId != 0)
            checkTask = taskDic[taskId];

        if (checkTask == null)
            return;

        if (checkTask.taskState != TaskState.COMPLETE)
        {
            Debug.LogError("checkTask.taskState != TaskState.ACCEPT" + checkTask.taskId);
            return;
        }

        if (!MainScripts.GetDataBase.task.ContainsKey(checkTask.taskId))
        {
            Debug.LogError("找不到这个ID" + checkTask.taskId);
        }
        BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task[checkTask.taskId];

        // The task id is passed along so CloseGuide can claim this task's reward when the guide
        // ends.
        if (taskTemplate.m_teachid != 0)
        {
            StartGuide(taskTemplate.m_teachid, checkTask.taskId);
        }
    }

    /// <summary>
    /// Starts the guide named by a task's template, with no check on the task's state; unknown task
    /// ids are logged and ignored.
    /// </summary>
    public void CheckShowGuideInTask(int taskId)
    {
        if (!MainScripts.GetDataBase.task.ContainsKey(taskId))
        {
            Debug.LogError("找不到任务" + taskId);
            return;
        }
        BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task[taskId];

        if (taskTemplate.m_teachid != 0)
        {
            StartGuide(taskTemplate.m_teachid, taskId);
        }
    }

    /// <summary>
    /// Counts as a first game only while the company is at level 1 or below and the per-player
    /// PlayerPrefs counter is 1 or less. The key is the player id followed by "gameWatchNum", for
    /// example "42gameWatchNum"; a missing key reads as -1, which counts as first, and a value of 2
    /// does not.
    /// </summary>
    public bool CheckIfFirstMakeGame()
    {
        bool isFirstMakeGame = false;

        int curPlayerId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId;

        int gameWatchNum = -1;
        if (MainScripts.playDataManage.company.companyInfo.m_CompanyLevel > 1)
            return isFirstMakeGame;

        if (PlayerPrefs.HasKey(curPlayerId + "gameWatchNum"))
        {
            gameWatchNum = PlayerPrefs.GetInt(curPlayerId + "gameWatchNum");
        }
        Debug.Log("gameWatchNum" + gameWatchNum);
        if (gameWatchNum <= 1)
        {
            isFirstMakeGame = true;
        }
        return isFirstMakeGame;
    }


    /// <summary>
    /// Only runs during a first game; index 0 starts step 100601 and 1 starts 101001, while any
    /// other index passes 0 to StartGuide.
    /// </summary>
    public void PlayMakeGameGapGuide(int index)
    {
        if (!CheckIfFirstMakeGame())
            return;

        int curTeachId = 0;
        switch (index)
        {
            case 0:
                curTeachId = 100601;
                break;
            case 1:
                curTeachId = 101001;
                break;
        }

        StartGuide(curTeachId);
    }

    /// <summary>
    /// Same first-game gate as above; indexes 0, 1 and 2 start steps 100701, 100801 and 100901,
    /// while any other index passes 0 to StartGuide.
    /// </summary>
    public void PlayAdjustSchemePanelNewGuide(int index)
    {
        if (!CheckIfFirstMakeGame())
            return;

        int curTeachId = 0;
        switch (index)
        {
            case 0:
                curTeachId = 100701;
                break;
            case 1:
                curTeachId = 100801;
                break;
            case 2:
                curTeachId = 100901;
                break;
        }
        StartGuide(curTeachId);
    }

    /// <summary>
    /// Indexes 0 and 1 both start step 101201; 2, 3 and 4 start 101101, 101401 and 101501, and any
    /// other index passes 0 to StartGuide.
    /// </summary>
    public void PlayMakeGameGuide(int index)
    {
        if (!CheckIfFirstMakeGame())
            return;

        int curTeachId = 0;
        switch (index)
        {
            case 0:
                curTeachId = 101201;
                break;
            case 1:
                curTeachId = 101201;
                break;
            case 2:
                curTeachId = 101101;
                break;
            case 3:
                curTeachId = 101401;
                break;
            case 4:
                curTeachId = 101501;
                break;
        }

        StartGuide(curTeachId);
    }

    /// <summary>
    /// Replays the step that was held back during game making. The field is cleared after
    /// StartGuide returns, so a step that StartGuide defers again is dropped rather than kept.
    /// </summary>
    public void AfterMakeGameGuide()
    {
        if (makeGameTriggerId > 0)
        {
            StartGuide(makeGameTriggerId);
            makeGameTriggerId = 0;
        }
    }

    /// <summary>
    /// Skips forward past dialogue (type 1) steps from teachId to the first step of another type
    /// and handles it as if it had been clicked, ignoring m_step boundaries. For example, with
    /// 100102 a dialogue and 100103 a highlight, it runs ClickGuide for 100103. If the ids run out
    /// first, the guide closes.
    /// </summary>
    private void PassGuide()
    {
        int curTeachId = teachId;
        bool isFind = false;
        while (true)
        {
            curTeachId++;
            if (!MainScripts.GetDataBase.teach.ContainsKey(curTeachId))
                break;
            if (MainScripts.GetDataBase.teach[curTeachId].m_type != 1)
            {
                teachId = curTeachId;
                ClickGuide();
                isFind = true;
                break;
            }
        }

        if (!isFind)
            CloseGuide();
    }

    private void SetGuidViewAdaptiveInterface()
    {
    }
}
