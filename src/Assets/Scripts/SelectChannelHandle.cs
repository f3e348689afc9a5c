/*
 * Drives the channel-selection window shown when a finished game is published. It scores the
 * company's staff and the game's design, art and programming mix, and turns that score into a
 * grade from S to C. The grade decides which channels the player may use. The window is loaded
 * from the editor or an asset bundle, then filled by initViewData. Server channel data feeds a
 * five-slot swipe carousel whose centre slot sets curSlectItemId. Confirming, buying, the
 * 30-second auto-pick and closing all go through curSlectItemId and m_SelectView. Setting
 * m_SelectView to null on close stops Update and FinishHandle and lets the window be built again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectChannelHandle : MonoBehaviour
{
    private const int FORMULA_TWO_LEVEL = 0;

    /// <summary>
    /// The ordinal of this enum (S = 0 … C = 3) is sent to the server as isGradeS and passed to
    /// SetGradeLabel, so the order of the members matters.
    /// </summary>
    public enum ChannelGrade
    {
        Grade_S,
        Grade_A,
        Grade_B,
        Grade_C,
    }

    public GameObject m_SelectView;
    /// <summary>
    /// Parent of the five carousel slots ChannelItem0..ChannelItem4. Slot N sits at x = (N - 2) *
    /// 230, so ChannelItem2 is the centre. The move code keeps this name-to-position rule.
    /// </summary>
    GameObject m_ChannelUIList;

    /// <summary>
    /// Channels in the order the server sent them, limited to ids found in the local channel table.
    /// Carousel positions index into this list.
    /// </summary>
    List<BaseChanelTemplate> channelValueList;

    /// <summary>
    /// Digit objects made by ToolSet.setTextNumToPicture for the cash and diamond prices. They are
    /// kept so they can be destroyed before the next price is drawn.
    /// </summary>
    private List<GameObject> moneyList;
    private List<GameObject> DimonList;
    /// <summary>
    /// Set just before a buy request. While true, initSelectPublishView refreshes the list and the
    /// centre view but leaves the carousel slots and page label alone.
    /// </summary>
    private bool needFreshCurPage;
    private int curSlectItemId = -1;
    /// <summary>
    /// 1-based position in channelValueList of the centred channel. It wraps between 1 and Count on
    /// each swipe.
    /// </summary>
    private int curPanelIdx = 1;
    private Vector3 clickPos = Vector3.one;
    /// <summary>
    /// True only while a press that began on the carousel frame is held. A release without such a
    /// press is ignored.
    /// </summary>
    private bool isPress = false;
    float MoveTime = 0.5f;
    private int nowBossIndex;
    /// <summary>
    /// True while MoveBossPlay runs, so a new swipe cannot start mid-animation.
    /// </summary>
    private bool moveFlag;
    public ChannelGrade m_channelGrade;
    private float gradePoint;
    /// <summary>
    /// Offset added to every carousel index on the first fill, so the list opens on the channel
    /// saved in the game record.
    /// </summary>
    public int defineindex;
    private int moneyNum;
    /// <summary>
    /// Set when any listed channel has a portion of 50 or more. With grade B this limits use to
    /// those hot channels.
    /// </summary>
    private bool hasHotChannel = false;
    private Transform tips;

    private GameObject m_PingJiTipsPanel;
    void Start()
    {

    }

    /// <summary>
    /// Turns a horizontal drag on the carousel into a one-step move. Nothing happens at grade C or
    /// before the window exists. The drag must be more than 35 pixels: dragging right shows the
    /// previous channel (MoveBossPlay(1)) and dragging left shows the next one (MoveBossPlay(0)).
    /// </summary>
    void Update()
    {
        if (m_channelGrade == ChannelGrade.Grade_C)
        {
            return;
        }
        if (null != m_SelectView&&null!=m_ChannelUIList)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (null!=UICamera.lastHit.transform && UICamera.lastHit.transform.name== "ChannelPanel_AllFrame")
                {
                    isPress = true;
                    clickPos = Input.mousePosition;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (!isPress)
                {
                    return;
                }
                isPress = false;
                float moveValue = Input.mousePosition.x - clickPos.x ;
                if (moveFlag)
                {
                    return;
                }

                // With a single channel there is nothing to scroll to.
                if (channelValueList.Count == 1)
                {
                    return;
                }
                if (moveValue > 35)
                {

                    // With two channels the list does not wrap. From position 1 only a left drag
                    // works, and from position 2 only a right drag works.
                    if (channelValueList.Count == 2)
                    {
                        if (curPanelIdx == 1)
                        {
                            return;
                        }
                    }
                    StartCoroutine(MoveBossPlay(1));
                }
                else if (moveValue < -35)
                {
                    if (channelValueList.Count == 2)
                    {
                        if (curPanelIdx == 2)
                        {
                            return;
                        }
                    }
                    StartCoroutine(MoveBossPlay(0));
                }
            }
        }
    }
    /// <summary>
    /// Rotates the carousel one step. flag 1 shifts slots right and fills a new slot on the left;
    /// flag 0 does the reverse. The centre view is updated only after the MoveTime tween ends, and
    /// moveFlag is cleared last so Update blocks swipes until then.
    /// </summary>
    IEnumerator MoveBossPlay(int flag)
    {
        moveFlag = true;
        if (flag == 1)
        {
            Debug.Log("	if(flag == 1");
            // The old centre shrinks to 0.8 while its left neighbour, the new centre, grows to
            // full size.
            TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem2").gameObject, MoveTime, new Vector3(0.8f, 0.8f, 0.8f));
            TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem1").gameObject, MoveTime, Vector3.one);

            Debug.Log("curThemeIdx = " + curPanelIdx);
            // Wraps below 1 to the last position, e.g. with 5 channels position 1 becomes 5.
            curPanelIdx--;
            if (curPanelIdx <= 0)
            {
                curPanelIdx = channelValueList.Count;
            }
            // The far-right slot is renamed to the free name ChannelItem5 first so the renames
            // below never clash. It then jumps to x = -460, the far-left position.
            m_ChannelUIList.transform.FindChild("ChannelItem4").name = "ChannelItem5";
            m_ChannelUIList.transform.FindChild("ChannelItem5").localPosition = new Vector3(-460, 0, 0);
            // Runs from 3 down to 0 so each slot takes the name of the one to its right after that
            // one has already been renamed. Each slot slides to ((index + 1) - 2) * 230, the
            // position of its new name.
            for (int index = 3; index >= 0; index--)
            {
                Transform itemTrans = m_ChannelUIList.transform.FindChild("ChannelItem" + index);
                TweenPosition.Begin(itemTrans.gameObject, MoveTime, new Vector3((index - 1) * 230, 0, 0));
                itemTrans.name = "ChannelItem" + (index + 1);
            }
            m_ChannelUIList.transform.FindChild("ChannelItem5").name = "ChannelItem0";
            // The new far-left slot lies two places left of the centre channel (curPanelIdx - 1),
            // hence curPanelIdx - 3. For example, with 5 channels and curPanelIdx 1, -2 becomes
            // index 3 in initOneItem.
            initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem0"), curPanelIdx - 3);
        }
        else if (flag == 0)
        {
            Debug.Log("flag == 0");
            // Mirror of the branch above: the centre shrinks and its right neighbour grows to
            // become the new centre.
            TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem2").gameObject, MoveTime, new Vector3(0.8f, 0.8f, 0.8f));
            TweenScale.Begin(m_ChannelUIList.transform.FindChild("ChannelItem3").gameObject, MoveTime, Vector3.one);
            curPanelIdx++;
            if (curPanelIdx > channelValueList.Count)
            {
                curPanelIdx = 1;
            }
            // The far-left slot is parked as ChannelItem5 at x = 460, then becomes ChannelItem4
            // after the others move left.
            m_ChannelUIList.transform.FindChild("ChannelItem0").name = "ChannelItem5";
            m_ChannelUIList.transform.FindChild("ChannelItem5").localPosition = new Vector3(460, 0, 0);
            // Runs upward so each name is freed before a slot is renamed to it.
            for (int index = 1; index < 5; index++)
            {
                Transform itemTrans = m_ChannelUIList.transform.FindChild("ChannelItem" + index);
                TweenPosition.Begin(itemTrans.gameObject, MoveTime, new Vector3((index - 3) * 230, 0, 0));
                itemTrans.name = "ChannelItem" + (index - 1);
            }
            m_ChannelUIList.transform.FindChild("ChannelItem5").name = "ChannelItem4";
            // The new far-right slot is two places right of the centre (curPanelIdx - 1 + 2).
            initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem4"), curPanelIdx + 1);
        }
        yield return new WaitForSeconds(MoveTime);
        // curPanelIdx is 1-based, so the centre channel is at curPanelIdx - 1.
        initViewState(channelValueList[curPanelIdx - 1]);
        moveFlag = false;
    }

    /// <summary>
    /// Builds the window only if none is open. In the editor it loads at once; otherwise it first
    /// downloads the asset bundle. Both paths end in initViewData.
    /// </summary>
    public void changeGamePublishCilck()
    {
        ToolSet.RestoreSpeen();
        if (null == m_SelectView)  //如果窗口没有被创建，则先创建窗口再初始化
        {
            if (MainScripts.isEditor)
            {
                SelectChannelPanel_editor();
            }
            else
            {
                StartCoroutine(SelectChannelPanel_Ie());
            }
        }
    }

    private void SelectChannelPanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out this.m_SelectView, "Windows/MakeGameView/SelectChannelPanel", MainScripts.GetAnchor.transform, true);
        initViewData();
    }
    IEnumerator SelectChannelPanel_Ie()
    {
        ToolSet.RestoreSpeen();
		// The window cannot be created until the bundle download finishes.
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "SelectChannelPanel", Resource_Type.Resource_Windows));
		this.m_SelectView = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("SelectChannelPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initViewData();
    }
    /// <summary>
    /// For gameType 0, restores the carousel position saved in the game record by
    /// SlectChannelOkBtnClick. defineindex gets the matching 0-based offset. For other game types
    /// both keep their current values.
    /// </summary>
    private void initRecordDate()
    {
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 0)
        {
            curPanelIdx = MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord.qudao;
            Debug.Log("curPanelIdx" + curPanelIdx);
            defineindex = curPanelIdx - 1;
        }
    }
    /// <summary>
    /// Fills a freshly created window. UpdateLevel must run before initSelectPublishView and the
    /// grade display, because both read m_channelGrade and gradePoint.
    /// </summary>
    private void initViewData()
    {
        if (1 == ClientSocketData.createGameData.hasGameDetail_Read.gameNum)
        {
            OpenGradeTips();
        }
        // Reset before initRecordDate so a new window starts at the first channel unless the
        // record gives a saved position.
        curPanelIdx = 1;
        this.initRecordDate();
        this.needFreshCurPage = false;
        MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(0);
        if (null != m_SelectView)
        {
            m_ChannelUIList = m_SelectView.transform.Find("contents/ChannelPanel_AllFrame").gameObject;
        }
        if (null == moneyList)
        {
            moneyList = new List<GameObject>();
        }
        if (null == DimonList)
        {
            DimonList = new List<GameObject>();
        }
        if (null == channelValueList)
        {
            channelValueList = new List<BaseChanelTemplate>();
        }
        UpdateLevel();

        tips = m_SelectView.transform.FindChild("contents/jiezhi/time");

        // For this game type, a 30-second countdown starts. If no channel is confirmed in time,
        // AutoPlay picks one. The OK button stops the countdown by name, so it must start by name
        // here.
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
        {
            StartCoroutine("StartAutoPlay");
        }

        if (ClientSocketData.welfare_Data.rechargeInfo_Read.salesAdd > 0)
        {
            m_SelectView.transform.FindChild("contents/privilege").gameObject.SetActive(true);
            string privilegeStr = "全渠道销量+" + ClientSocketData.welfare_Data.rechargeInfo_Read.salesAdd + "%";
            m_SelectView.transform.FindChild("contents/privilege/Label").GetComponent<UILabel>().text = privilegeStr;
        }

        // At grade C no online channel may be used, so the carousel is never filled.
        if (m_channelGrade == ChannelGrade.Grade_C)
        {//只能线下发售
            m_SelectView.transform.Find("contents/noBuyPanel").gameObject.SetActive(false);
        }
        else
        {
            initSelectPublishView();//初始化发售界面
        }

        string show_star_para = string.Empty;
        switch (m_channelGrade)
        {
            case ChannelGrade.Grade_S:
                show_star_para = "pingji_s";
                break;
            case ChannelGrade.Grade_A:
                show_star_para = "pingji_a";
                break;
            case ChannelGrade.Grade_B:
                show_star_para = "pingji_b";
                break;
            case ChannelGrade.Grade_C:
                show_star_para = "pingji_c";
                break;
            default:
                break;
        }

        m_SelectView.GetComponent<StateEffectManager>().Play(show_star_para);

        // gradePoint is 0..1 in the formula branch, so the label receives a 0..10 value.
        m_SelectView.GetComponent<UISelectChannelView>().SetGradeLabel((int)m_channelGrade, gradePoint * 10);
    }

    /// <summary>
    /// Computes gradePoint and m_channelGrade from staff star averages, the company level and how
    /// well the game's design, art and programming mix meets the target of the current theme and
    /// channel.
    /// </summary>
    public void UpdateLevel()
    {
        int staffType = 0;
        int starTemp;
        float staffTotalStar = 0;
        int starTotal = 0;
        int mLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
        // Each of the four terms is a mean star value multiplied by a level weight (3 up to level
        // 10, 2.5 up to 30, else 2) and truncated to int. Terms 1 to 3 use the means for
        // designers, artists and programmers. Term 4 uses the mean grade over all scene staff.
        for (int i = 1; i <= 4; i++)
        {
            float grav = 0;
            if (mLevel <= 10)
            {
                grav = 3;
            }
            else if (mLevel <= 30)
            {
                grav = 2.5f;
            }
            else
            {
                grav = 2;
            }

            staffType = i;
            if(staffType   == 1)
            {
                starTemp = (int)(CommentGameHandle.StaffStarMeanByType(StaffType.Designer)*grav);
                starTotal += starTemp;
            }
            else if (staffType == 2)
            {
                starTemp = (int)(CommentGameHandle.StaffStarMeanByType(StaffType.Artist) * grav);
                starTotal += starTemp;
            }
            else if (staffType == 3)
            {
                starTemp = (int)(CommentGameHandle.StaffStarMeanByType(StaffType.Programmer) * grav);
                starTotal += starTemp;
            }
            else if (staffType == 4)
            {
                foreach (Role item in MainScripts.playDataManage.company.sceneStaffList.Values)
                {
                    staffTotalStar += item.staff.grade;
                }
                // After the loop staffTotalStar holds the mean staff grade, not a sum. It is
                // reused below in the second part of the formula.
                staffTotalStar = staffTotalStar / MainScripts.playDataManage.company.sceneStaffList.Count;
                starTemp = (int)(staffTotalStar * grav);
                starTotal += starTemp;
            }            
        }

        float AccomplishmentCoef;
        MakeGameRecord makeGameRecord = AdjustSchemeHandleNew.GetGameRecord();

        // new float[3] is all zeros, so this checks whether any of the three point distributions
        // is entirely zero. If so, the coefficient is fixed at 0.5.
        if (FloatArrayEquality(makeGameRecord.gameArtDis, new float[3]) || FloatArrayEquality(makeGameRecord.gameDesignDis, new float[3]) || FloatArrayEquality(makeGameRecord.gamePrcDis, new float[3]))
        {//如果美术设计程序有一块为0，则视为不合格
            AccomplishmentCoef = 0.5f;
        }
        else
        {
            BaseTypeemphasisTemplate temp = ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel;
            // Each required distribution has three entries. Every actual value is divided by its
            // target and the nine ratios are averaged. Exceeding targets can push the coefficient
            // above 1.
            int[] needArtDis = CommonFunction.StringToIntArray2(temp.m_art);
            int[] needDesignDis = CommonFunction.StringToIntArray2(temp.m_scheme);
            int[] needPrcDis = CommonFunction.StringToIntArray2(temp.m_procedure);
            float AccomplishmentCoefTemp = 0;
            for (int i = 0; i < 3; i++)
            {
                AccomplishmentCoefTemp += makeGameRecord.gameDesignDis[i] / needDesignDis[i];
            }
            for (int i = 0; i < 3; i++)
            {
                AccomplishmentCoefTemp += makeGameRecord.gameArtDis[i] / needArtDis[i];
            }
            for (int i = 0; i < 3; i++)
            {
                AccomplishmentCoefTemp += makeGameRecord.gamePrcDis[i] / needPrcDis[i];
            }
            AccomplishmentCoef = AccomplishmentCoefTemp / 9;
        }
        gradePoint = 0;

        // For a negative company level, the score is just the accomplishment coefficient, raised
        // to at least 0.8, which gives grade A or better.
        if (MainScripts.playDataManage.company.companyInfo.m_CompanyLevel < 0)
        {
            gradePoint = AccomplishmentCoef;
            if (gradePoint < 0.8f)
            {
                gradePoint = 0.8f;
            }
        }
        else
        {
            // Expected mean staff grade by company level: 1 up to level 4, 2 up to 9, 3 up to 19,
            // 4 up to 29, then 5.
            int needStar = 0;
            if (mLevel <= 4)
            {
                needStar = 1;
            }
            else if (mLevel <= 9)
            {
                needStar = 2;
            }
            else if (mLevel <= 19)
            {
                needStar = 3;
            }
            else if (mLevel <= 29)
            {
                needStar = 4;
            }
            else
            {
                needStar = 5;
            }
            // Worked example at level 5 (weight 3, needStar 2): means of 3, 3 and 3 and a staff
            // grade of 2 give starTotal 9 + 9 + 9 + 6 = 33. That gives 0.3 * 33 / 40 = 0.2475,
            // plus 0.3 * 2 / 2 = 0.3, plus 0.4 * 1 = 0.4, for a total of 0.9475, which is grade A.
            gradePoint = 0.3f * (starTotal / (4.0f * 10.0f)) + 0.3f * (staffTotalStar / needStar) + 0.4f * AccomplishmentCoef;
            if (gradePoint > 1)
            {
                gradePoint = 1;
            }
        }
        // Bands: 0.96 and up is S, 0.8 and up is A, 0.6 and up is B, and below that is C.
        if (gradePoint >= 0.96f)
        {
            m_channelGrade = ChannelGrade.Grade_S;
        }
        else if (gradePoint >= 0.8f)
        {
            m_channelGrade = ChannelGrade.Grade_A;
        }
        else if (gradePoint >= 0.6f)
        {
            m_channelGrade = ChannelGrade.Grade_B;
        }
        else
        {
            m_channelGrade = ChannelGrade.Grade_C;
        }
    }

    /// <summary>
    /// Element-wise equality over the length of data1. Every element is checked, and one mismatch
    /// makes the result false. An empty data1 gives true. data2 must be at least as long as data1.
    /// </summary>
    private static bool FloatArrayEquality(float[] data1, float[] data2)
    {
        bool flags = true;
        for (int i = 0; i < data1.Length; i++)
        {
            if (data1[i] != data2[i])
            {
                flags = false;
            }
        }
        return flags;
    }

    /// <summary>
    /// Rebuilds channelValueList from the server's channel list and writes each entry's profit,
    /// portion and bought flag into the shared channel table entry. Unless a buy is being
    /// refreshed, it then lays out the carousel for one, two or more channels and shows the channel
    /// at defineindex.
    /// </summary>
    public void initSelectPublishView()
    {
        if (null != m_SelectView && null != m_ChannelUIList && MainScripts.GetDataBase.channel.Values.Count > 0)
        {
            hasHotChannel = false;
            if (ClientSocketData.createGameData.showChannel_Read.channelLen > 0)
            {
                channelValueList.Clear();
                foreach (CreateGame_Data.ChannelDatail item in ClientSocketData.createGameData.showChannel_Read.channelList)
                {
                    if (MainScripts.GetDataBase.channel.ContainsKey(item.channelId))
                    {
                        MainScripts.GetDataBase.channel[item.channelId].m_profit = item.profit;
                        MainScripts.GetDataBase.channel[item.channelId].m_portion = item.portion;
                        MainScripts.GetDataBase.channel[item.channelId].m_isBuy = item.isBuy;
                        // A portion of 50 or more counts as hot. The same threshold is used for
                        // the hot badge in initOneItem and by grade B in GradeCanUse.
                        if (MainScripts.GetDataBase.channel[item.channelId].m_portion >= 50)
                        {
                            hasHotChannel = true;
                        }
                        channelValueList.Add(MainScripts.GetDataBase.channel[item.channelId]);
                    }
                }
                if (!needFreshCurPage)
                {
                    int channelCount = channelValueList.Count;
                    m_SelectView.transform.Find("contents/pageNum").transform.GetComponent<UILabel>().text = "(" + ClientSocketData.createGameData.showChannel_Read.yetBuyNum + "/" + ClientSocketData.createGameData.showChannel_Read.channelLen + "）";
                    // One channel uses only the centre slot, with its neighbours hidden. Two
                    // channels use the centre and right slots, so only one swipe direction is
                    // allowed in Update.
                    if (channelCount == 1)
                    {//如果只有一个Item
                        m_ChannelUIList.transform.FindChild("ChannelItem1").gameObject.SetActive(false);
                        m_ChannelUIList.transform.FindChild("ChannelItem3").gameObject.SetActive(false);
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem2"), 0 + defineindex);//第一次加载这个列表初始化到0，所以这边要加上defineindex
                    }
                    if (channelCount == 2)
                    {//如果只有两个Item
                        m_ChannelUIList.transform.FindChild("ChannelItem1").gameObject.SetActive(false);
                        m_ChannelUIList.transform.FindChild("ChannelItem4").gameObject.SetActive(false);
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem3"), 1 + defineindex);
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem2"), 0 + defineindex);
                    }
                    // Slots left of the centre take the list end (Count - 1, Count - 2), so the
                    // carousel wraps. For example, with 5 channels and defineindex 0, the slots
                    // show 3, 4, 0, 1, 2.
                    if (channelCount > 2)
                    {
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem3"), 1 + defineindex);
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem2"), 0 + defineindex);
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem1"), channelValueList.Count - 1 + defineindex);
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem0"), channelValueList.Count - 2 + defineindex);
                        initOneItem(m_ChannelUIList.transform.FindChild("ChannelItem4"), 2 + defineindex);
                    }
                }
                initViewState(channelValueList[0 + defineindex]);
            }
        }
    }
    /// <summary>
    /// Fills one carousel slot with the channel at a wrapped list index. Count is added once to a
    /// negative index, then the result is taken modulo Count. For example, with 4 channels, -1
    /// becomes 3 and 5 becomes 1.
    /// </summary>
    private void initOneItem(Transform itemTran, int index)
    {
        if (null != channelValueList && null != m_SelectView)
        {
            if (index < 0)
            {
                index = channelValueList.Count + index;
            }
            index = index % channelValueList.Count;
            BaseChanelTemplate channelTem = channelValueList[index];
            if (null != channelTem)
            {
                itemTran.Find("channelIcon").transform.GetComponent<UISprite>().spriteName = channelTem.m_icon;
                itemTran.Find("channelName").GetComponent<UILabel>().text = "— " + channelTem.m_name + " —";
                // Hot and low-share badges show only from company level 10. A portion of 50 or
                // more gives the hot sprite, 6 or less gives the other sprite, and anything
                // between hides the badge.
                if (MainScripts.playDataManage.company.companyInfo.m_CompanyLevel >= 10)
                {
                    if (channelTem.m_portion >= 50)
                    {
                        itemTran.Find("hotState").transform.GetComponent<UISprite>().spriteName = "Y-grbq";
                        itemTran.Find("hotState").gameObject.SetActive(true);
                    }
                    else if (channelTem.m_portion <= 6)
                    {
                        itemTran.Find("hotState").gameObject.SetActive(true);
                        itemTran.Find("hotState").transform.GetComponent<UISprite>().spriteName = "Y-gdbq";
                    }
                    else
                    {
                        itemTran.Find("hotState").gameObject.SetActive(false);
                    }
                }
                else
                {
                    itemTran.Find("hotState").gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Shows the details of the centred channel and records it as the selection. Bought channels
    /// show share, profit and style/theme match, in a usable or unusable panel chosen by
    /// GradeCanUse. Unbought channels show the buy panel with prices.
    /// </summary>
    private void initViewState(BaseChanelTemplate channelTem)
    {
        if (null != m_SelectView)
        {
            curSlectItemId = channelTem.m_Id;
            if (channelTem.m_isBuy > 0)
            {
                m_SelectView.transform.Find("contents/isBuyPanel/portionNum").transform.GetComponent<UILabel>().text = channelTem.m_portion + "%";
                m_SelectView.transform.Find("contents/isBuyPanel/profitNum").transform.GetComponent<UILabel>().text = channelTem.m_profit + "%";

                int sytleId = ClientSocketData.createGameData.newGameDataManager.curStyle.m_Id;
                int themeId = ClientSocketData.createGameData.newGameDataManager.curTheme.m_Id;
                // Only the first id in each of the channel's type and theme lists is shown. The
                // match flag lights only when it equals the current style or theme id.
                int[] styleChannelIds = CommonFunction.StringToIntArray2(channelTem.m_type);
                int[] themeChannelIds = CommonFunction.StringToIntArray2(channelTem.m_theme);
                Transform tm_sytle = m_SelectView.transform.Find("contents/isBuyPanel/sytle");
                Transform tm_theme = m_SelectView.transform.Find("contents/isBuyPanel/theme");
                if (styleChannelIds.Length > 0)
                {
                    tm_sytle.gameObject.SetActive(true);
                    tm_sytle.Find("txt").GetComponent<UILabel>().text = string.Format("契合类型({0})", MainScripts.GetDataBase.typeexpand[styleChannelIds[0]].m_name);
                    if (sytleId == styleChannelIds[0])
                    {
                        tm_sytle.Find("flag").gameObject.SetActive(true);
                    }
                    else
                    {
                        tm_sytle.Find("flag").gameObject.SetActive(false);
                    }
                }
                else
                {
                    tm_sytle.gameObject.SetActive(false);
                }
                if (themeChannelIds.Length > 0)
                {
                    tm_theme.gameObject.SetActive(true);
                    int temacId = themeChannelIds[0];
                    tm_theme.Find("txt").GetComponent<UILabel>().text = string.Format("契合主题({0})", MainScripts.GetDataBase.typeexpand[temacId].m_name);
                    if (themeId == themeChannelIds[0])
                    {
                        tm_theme.Find("flag").gameObject.SetActive(true);
                    }
                    else
                    {
                        tm_theme.Find("flag").gameObject.SetActive(false);
                    }
                }
                else
                {
                    tm_theme.gameObject.SetActive(false);
                }

                if (GradeCanUse(channelTem))
                {
                    m_SelectView.transform.Find("contents/isBuyPanel").gameObject.SetActive(true);
                    m_SelectView.transform.Find("contents/noBuyPanel").gameObject.SetActive(false);
                    m_SelectView.transform.Find("contents/cannotUse").gameObject.SetActive(false);
                }
                else
                {
                    m_SelectView.transform.Find("contents/isBuyPanel").gameObject.SetActive(false);
                    m_SelectView.transform.Find("contents/noBuyPanel").gameObject.SetActive(false);
                    m_SelectView.transform.Find("contents/cannotUse").gameObject.SetActive(true);
                }
            }
            else
            {
                m_SelectView.transform.Find("contents/isBuyPanel").gameObject.SetActive(false);
                m_SelectView.transform.Find("contents/noBuyPanel").gameObject.SetActive(true);
                m_SelectView.transform.Find("contents/cannotUse").gameObject.SetActive(false);
                // Old digit objects are destroyed before new ones are made; otherwise each swipe
                // would leave another price drawn on top.
                if (null != moneyList && moneyList.Count > 0)
                {
                    foreach (GameObject item in moneyList)
                    {
                        Destroy(item);
                    }
                }
                moneyList = ToolSet.setTextNumToPicture(m_SelectView.transform.Find("contents/noBuyPanel/MoneyTxt").gameObject, ToolSet.RegularizationIntValue(channelTem.m_costcash), 25);
                // The diamond price row appears only when the channel costs diamonds.
                if (channelTem.m_costdiamon > 0)
                {
                    if (null != DimonList && DimonList.Count > 0)
                    {
                        foreach (GameObject item in DimonList)
                        {
                            Destroy(item);
                        }
                    }
                    DimonList = ToolSet.setTextNumToPicture(m_SelectView.transform.Find("contents/noBuyPanel/Dimon/DimonTxt").gameObject, ToolSet.RegularizationIntValue(channelTem.m_costdiamon), 25);
                    m_SelectView.transform.Find("contents/noBuyPanel/Dimon").gameObject.SetActive(true);
                }
                else
                {
                    m_SelectView.transform.Find("contents/noBuyPanel/Dimon").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Decides whether the current grade allows a channel. S allows all. A allows ids 10001 to
    /// 10005. B allows those ids only when no channel is hot; otherwise it allows only hot
    /// channels. C allows none.
    /// </summary>
    private bool GradeCanUse(BaseChanelTemplate channelTem)
    {
        switch (m_channelGrade)
        {
            case ChannelGrade.Grade_S:
                return true;
            case ChannelGrade.Grade_A:
                if ((channelTem.m_Id >= 10001 && channelTem.m_Id <= 10005))
                {
                    return true;
                }
                break;
            case ChannelGrade.Grade_B:
                if (!hasHotChannel)
                {
                    if ((channelTem.m_Id >= 10001 && channelTem.m_Id <= 10005))
                    {
                        return true;
                    }
                }
                else
                {
                    if (channelTem.m_portion >= 50)
                    {
                        return true;
                    }
                }
                break;
            case ChannelGrade.Grade_C:
                return false;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Stops the countdown, sends the selected channel and grade to the server (message 14, 2), and
    /// for gameType 0 saves the carousel position that initRecordDate restores. The window closes
    /// whether or not a channel was selected.
    /// </summary>
    private void SlectChannelOkBtnClick()
    {
        StopCoroutine("StartAutoPlay");

        if (0 < curSlectItemId)
        {
            BaseChanelTemplate channel = MainScripts.GetDataBase.channel[curSlectItemId];
            if (null != channel)
            {
                ClientSocketData.createGameData.newGameDataManager.curChanel = channel;
                ClientSocketData.createGameData.slectChannel_Write.channel = curSlectItemId;
                // The enum ordinal is sent, so S is 0 and C is 3.
                ClientSocketData.createGameData.slectChannel_Write.isGradeS = (byte)m_channelGrade;
                ClientSocketData.createGameData.slectChannel_Write.Send(14, 2, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

                if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 0)
                {
                    MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord.qudao = curPanelIdx;
                }
                Debug.Log("curSlectItemId:" + curSlectItemId);
            }
        }
        SlectChannelCloseBtnClick();
    }

    public void FinishClick()
    {
        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().RequstStopMakeGame();
    }

    /// <summary>
    /// Only acts while the window is open: it closes the window, then opens the failed-sales
    /// result.
    /// </summary>
    public void FinishHandle()
    {
        if (null == m_SelectView)
        {
            return;
        }
        SlectChannelCloseBtnClick();
        MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().OpenFailResultSalesHandle();
    }

    /// <summary>
    /// Counts down from 30, updating the label once per second, then confirms a channel. Stopping
    /// the coroutine by name in SlectChannelOkBtnClick ends it early.
    /// </summary>
    IEnumerator StartAutoPlay()
    {
        int sence = 30;

        while (sence > 0)
        {
            yield return new WaitForSeconds(1);
            sence--;
            ShowTips(string.Empty + sence);
        }

        AutoPlay();
    }

    /// <summary>
    /// Always submits channel 10001, whatever the carousel shows.
    /// </summary>
    private void AutoPlay()
    {
        curSlectItemId = 10001;
        SlectChannelOkBtnClick();
    }

    /// <summary>
    /// Uses tips, which initViewData finds, so it only works after the window is filled.
    /// </summary>
    void ShowTips(string tipstr)
    {
        m_SelectView.transform.FindChild("contents/jiezhi").gameObject.SetActive(true);
        tips.GetComponent<UILabel>().text = tipstr;
    }

    /// <summary>
    /// Refuses the purchase with a message when the company fund is below the cash cost or its
    /// diamonds are below the diamond cost. Otherwise it marks the next list refresh as a buy
    /// refresh and sends the buy request (message 14, 9) for the centred channel.
    /// </summary>
    private void BuyChannelOkBtnClick()
    {
        BaseChanelTemplate channel = MainScripts.GetDataBase.channel[curSlectItemId];
        long needMoney = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
        if (needMoney < channel.m_costcash)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金不足");
            return;
        }
        else if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry] < channel.m_costdiamon)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("钻石不足");
            return;
        }

        needFreshCurPage = true;
        ClientSocketData.createGameData.channelBuy_Write.channelId = curSlectItemId;
        ClientSocketData.createGameData.channelBuy_Write.Send(14, 9, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }


    /// <summary>
    /// Calls stopMakeGameTime(false), opens the flag7 incident stage, and destroys the window.
    /// Clearing m_SelectView disables Update and FinishHandle and allows changeGamePublishCilck to
    /// build a new window.
    /// </summary>
    private void SlectChannelCloseBtnClick()
    {
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
        MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncidentHandle(UIIncidentHandle.incidentStage.flag7);
        needFreshCurPage = false;
        LoadingResourceType.DestoryObject(m_SelectView);
        m_SelectView = null;
    }

    /// <summary>
    /// Creates the grade tips panel only if none exists. A panel destroyed by CloseGradeTips
    /// compares equal to null under Unity's object equality, so it is loaded again on the next
    /// call.
    /// </summary>
    public void OpenGradeTips()
    {
        if (null == m_PingJiTipsPanel)
        {
            LoadingResourceType.GetResourceLoadInAchor(out m_PingJiTipsPanel, "Windows/Tips/PingJiTipsPanel");
        }
    }
    public void CloseGradeTips()
    {
        if (null != m_PingJiTipsPanel)
        {
            Destroy(m_PingJiTipsPanel);
        }
    }
}
