/*
 * Runs a timed staff auction panel. It loads the panel (from Resources in the editor, from an
 * asset bundle otherwise) and sends a state-0 panel message. FreshRankPanel then turns the
 * server's openSellStaffPanel_Read into the staff card, bid buttons, ranking rows and a stage
 * countdown. A countdown ticked once a second by InvokeRepeating splits each 300-second stage into
 * pre-bidding, bidding and result windows, and freshViewTimeData and freshBtnState redraw the
 * timer and buttons from leftTime and inState. Bids go through addMoneyBuyStaffBtnClickHandle,
 * which locks the buttons until beginBuyStaffReturn handles the reply. Closing sends a state-1
 * message, destroys the panel and pooled rows, and resets the shared fields so the next open
 * starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System;
using System.Collections;
//category员工拍卖活动
public class StaffSellPanelHandle : MonoBehaviour
{
	/// <summary>
	/// Number of star sprites, star0 to star4, that the staff card's grade is drawn onto.
	/// </summary>
	private const int  MAX_STAR_NUM=5; //最大星星数

    private GameObject m_StaffSellPanel;

    /// <summary>
    /// The player's current bid as last reported by the server. A value above zero makes
    /// freshBtnState show the three add buttons instead of the start button.
    /// </summary>
    private long curMyPrice = 0;


    /// <summary>
    /// Length in seconds of one auction stage: 300, the sum of the three windows below (60 + 230 +
    /// 10). resetTimeHandle uses it to remove later stages from the server's remaining time.
    /// </summary>
    private const int ONE_STAGE_TIME = 60 * 5;
    private const int ONE_STAGE_BEFORE_SELL_TIME = 60;
    /// <summary>
    /// Bidding window of 230 seconds. While leftTime is above 240 (this plus the result window) the
    /// stage is still before bidding, and from 240 down to 11 bidding is open.
    /// </summary>
    private const int ONE_STAGE_SELL_TIME = 60 * 4 - 10;
    /// <summary>
    /// Final window of a stage, 10 seconds long, in which bidding is closed and the result is
    /// shown. showSellResult resets leftTime to this value.
    /// </summary>
    private const int ONE_STAGE_AFTER_SELL_TIME = 10;


    /// <summary>
    /// Id of the staff now drawn on the card. It is compared with each server update so the card is
    /// rebuilt only when the auctioned staff changes.
    /// </summary>
    private int curStaffId = 0;

    /// <summary>
    /// Template of the displayed staff. It is null until the first update that carries a staff id,
    /// and null again after closing. freshGoldNum does nothing while it is null.
    /// </summary>
    private BaseStaffTemplate curStaff;

	private SellStaff_Data.OpenSellStaffPanel_Read openSellStaffPanel = null;

    /// <summary>
    /// Stage index sent by the server. resetTimeHandle treats 3 as the last stage and moves any
    /// lower stage on by one when its time is spent.
    /// </summary>
    private byte inState = 0;

    /// <summary>
    /// Seconds left in the current stage. SellCountDownHandle decrements it once a second, and it
    /// is compared with the window constants to choose what the timer and buttons show.
    /// </summary>
    private int leftTime = 0;

    private ScencShow scencShow;

    /// <summary>
    /// Set once the closing music of stage 2 has started, so the countdown does not restart it on
    /// every tick. playResultMusic and the close handler clear it.
    /// </summary>
    private bool isPlayMisic = false;

    /// <summary>
    /// Hidden template row for the ranking list. Clones are placed 59 units apart below it.
    /// </summary>
    private GameObject rankObj;
    /// <summary>
    /// Pool of ranking rows indexed by list position. Rows are reused across updates, hidden when
    /// unused and destroyed on close.
    /// </summary>
    private List<GameObject> m_ClearList;

    /// <summary>
    /// Balance of the resource that the current staff is bought with.
    /// </summary>
    private long companyFund;

	/// <summary>
	/// Scratch fields reused inside FreshRankPanel's loops. strArr lives beyond that method: it
	/// keeps the parsed add-bid amounts, which the bid check and the bid reply read by button
	/// index.
	/// </summary>
	GameObject oo;
	SellStaff_Data.OpenSellStaffPanel_Read.SellStaffRankInfo rankInfo;
	int len;
	string str;
	string[] strArr;
    /// <summary>
    /// Winner name from the latest result message. An empty name hides the result panel.
    /// </summary>
    private string resultCompanyName = string.Empty;

    /// <summary>
    /// Effect object for unique staff, created once and only toggled after that. It is renamed
    /// testEffect, which is the child that canSeeStaffEffect and SellStaffInfoBtnClick switch on
    /// and off.
    /// </summary>
    GameObject UniqueEff;

    /// <summary>
    /// Button that the coin animation flies to after a successful bid.
    /// </summary>
    GameObject targetObj;

    void Start()
    {
    }

    void Update()
    {
    }
    //description:员工实时效果
    public void canSeeStaffEffect()
    {
        // Shows the unique staff effect under the card again. The null checks make the call
        // harmless before the panel or the effect exists.
        if (m_StaffSellPanel != null)
        {
            if (this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/testEffect") != null)
            {
                this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/testEffect").gameObject.SetActive(true);
            }
        }
        
    }
    //description:展示员工基本信息
    void SellStaffInfoBtnClick()
    {
        // Builds a throwaway Staff from the server's staff id, its skill list and the database
        // template, so the staff file view can show a staff the auction offers. It needs a
        // positive id that has a database entry.
        if (ClientSocketData.sellStaffData.openSellStaffPanel_Read.staffId > 0 && MainScripts.GetDataBase.staff[ClientSocketData.sellStaffData.openSellStaffPanel_Read.staffId] != null)
        {
            Staff tempStaff = new Staff();
            tempStaff.m_BaseId = ClientSocketData.sellStaffData.openSellStaffPanel_Read.staffId;
            tempStaff.skillList = ClientSocketData.sellStaffData.openSellStaffPanel_Read.skillList.ToArray();
            tempStaff.staffTemplate = MainScripts.GetDataBase.staff[ClientSocketData.sellStaffData.openSellStaffPanel_Read.staffId];

            // Only the base id and the skill list carry real data here; the stat arguments are
            // passed as zero.
            tempStaff.SetStaffData(0, tempStaff.m_BaseId, 0, 0, 0, 0, 0, 0,0,0, tempStaff.skillList, 0, 60*30, null);

            MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(tempStaff, false);

            // The unique effect is hidden while the staff file is open, and canSeeStaffEffect
            // turns it back on.
            if (this.m_StaffSellPanel != null)
            {
                if (this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/testEffect") != null)
                {
                    this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/testEffect").gameObject.SetActive(false);
                }
            }
            
        }
    }

    /// <summary>
    /// In the editor the panel loads synchronously. On a device the bundle must download first, so
    /// the same setup runs inside a coroutine.
    /// </summary>
    public void OpenStaffSellPaneHandle()
    {
        if (MainScripts.isEditor)
        {
            OpenStaffSell_editor();
        }
        else
        {
            StartCoroutine(OpenStaffSell_Ie());
        }
    }
    void OpenStaffSell_editor()
    {
        if (m_StaffSellPanel == null)
        {
            // The panel is loaded only once; later opens reuse it until the close handler destroys
            // it.
            LoadingResourceType.GetResourceLoad(out m_StaffSellPanel, "Windows/TimingActivity/StaffSell/StaffSellPanel", MainScripts.GetAnchor.transform, true);
        }

        initViewData();
    }
    IEnumerator OpenStaffSell_Ie()
    {
        if (m_StaffSellPanel == null)
        {
            // The panel is instanced only after the download coroutine has finished.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "StaffSellPanel", Resource_Type.Resource_Windows));

           
            m_StaffSellPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("StaffSellPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows,true);
        }

        initViewData();

    }

    /// <summary>
    /// Setup shared by both load paths once the panel exists. It hides the main pane, lowers the
    /// marquee, finds the ranking template and scene helper, then sends the open request. The staff
    /// card and ranking are drawn later, by FreshRankPanel.
    /// </summary>
    void initViewData()
    {
		if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null){
			MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.SetActive(false);
		}
        MainScripts.GetAnchor.GetComponent<NewsHandle>().changeMarqueeDepth(false);

        if (m_ClearList == null)
        {
            m_ClearList = new List<GameObject>();
        }

        rankObj = this.m_StaffSellPanel.transform.Find("contents/rankPanel/RankListPanel/staffSellRankInfo").gameObject;

        isPlayMisic = false;

        scencShow = GameObject.Find("SceneRoot").transform.GetComponent<ScencShow>();

        // On a fresh open curStaff is still null, so this leaves the balance label untouched.
        // FreshRankPanel fills the label once the staff is known.
        freshGoldNum();
        openStaffSellQuest(0);
    }
    //description:开启界面或者关闭界面
    void openStaffSellQuest(int value)
    {
        // State 0 is sent when the panel opens and state 1 when it closes, both on message 21 with
        // sub-id 0.
        ClientSocketData.sellStaffData.openSellStaffPanel_Write.state = (byte)value;
        ClientSocketData.sellStaffData.openSellStaffPanel_Write.Send(21, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

    }
    //description:刷新金钱数据
    public void freshGoldNum()
    {
        // Uses the fund when the staff's resource type is 1 and masonry for any other type. The
        // same choice drives the icons and the bid checks.
        if (m_StaffSellPanel != null && curStaff!=null)
        {
            if (curStaff.m_resourcetype == 1)
            {
                companyFund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
            }
            else
            {
                companyFund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
            }
            this.m_StaffSellPanel.transform.FindChild("contents/moneyTxt").GetComponent<UILabel>().text = companyFund.RegularizationValue(2);
        }
    }
    /// <summary>
    /// 从openSellStaffPanel中刷数据
    /// </summary>
    public void FreshRankPanel()
    {
        // Everything below is drawn from this packet. Nothing is drawn when no panel is loaded or
        // when the staff id is not positive.
        openSellStaffPanel = ClientSocketData.sellStaffData.openSellStaffPanel_Read;
        if (this.m_StaffSellPanel != null)
        {
            if (openSellStaffPanel.staffId > 0)
            {
                // The staff card is rebuilt only on the first update or when the staff id changes.
                // Rank, price and time are refreshed on every call.
                if (this.curStaff == null || this.curStaffId != openSellStaffPanel.staffId)
                {
                    // Changing from one staff to another clears the marquee; the first staff after
                    // opening does not clear it.
                    if (this.curStaff != null && this.curStaffId != openSellStaffPanel.staffId)
                    {
                        MainScripts.GetAnchor.GetComponent<NewsHandle>().ClearMarquee();
                    }
                    curStaffId = openSellStaffPanel.staffId;
                    curStaff = MainScripts.GetDataBase.staff[curStaffId];
                    if (curStaff != null)
                    {
                        this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel").gameObject.SetActive(true);
                        this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/nameTxt").GetComponent<UILabel>().text = curStaff.m_name;
                        // The name colour is indexed by grade minus one, so grades start at 1.
                        this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/nameTxt").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[curStaff.m_grade - 1];

                        // The career icon name is icon112 followed by 2 plus the type; for
                        // example, type 1 gives icon1123.
                        this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/carrerIcon").GetComponent<UISprite>().spriteName = "icon112" + (2 + curStaff.m_type);
                        this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/staffModel").GetComponent<UISprite>().spriteName = curStaff.m_model;

						// Stars below the grade are filled (g_Stars1) and the rest are empty
						// (g_Stars2). Grade 3 fills star0 to star2 and leaves star3 and star4
						// empty.
						for (int i = 0; i < MAX_STAR_NUM; i++) {
							if (i<curStaff.m_grade){
								this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
							} else {
								this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/stars/star" + i).GetComponent<UISprite>().spriteName = "g_Stars2";
							}
						}
                        // Staff with source 4 get the unique icon and the loaded effect instead of
                        // the normal staffEffect. Other staff hide the unique effect if it was
                        // loaded for an earlier staff.
                        if (curStaff.m_source == 4)
                        {
                            this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/UniqueIcon").gameObject.SetActive(true);
                            this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/staffEffect").gameObject.SetActive(false);
                            StartCoroutine(loadUniqueEffHandle());
                        }
                        else
                        {
                            this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/UniqueIcon").gameObject.SetActive(false);
                            this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel/staffEffect").gameObject.SetActive(true);
                            if (this.UniqueEff != null)
                            {
                                this.UniqueEff.gameObject.SetActive(false);
                            }
                        }
                        // m_addprice loses its first and last characters and is split on the
                        // full-width comma, giving the add-bid amounts. strArr keeps them for
                        // addMoneyBuyStaffBtnClickHandle and beginBuyStaffReturn, which index it
                        // by button number minus one.
                        str = curStaff.m_addprice.Substring(1, curStaff.m_addprice.Length - 2);
                        strArr = null;
                        strArr = str.Split('，');
                        string showPrice = string.Empty;
                        // With fewer than three amounts, the add buttons keep whatever labels and
                        // icons they had before.
                        if (strArr.Length > 2)
                        {
                            for (int i = 0; i < 3; i++)
                            {

                                // Amounts of 10000 and over are shown in 万 using integer division,
                                // so 25000 becomes 追加2万, while 9000 stays 追加9000.
                                if (int.Parse(strArr[i]) < 10000)
                                {
                                    showPrice = "追加" + int.Parse(strArr[i]);
                                }
                                else
                                {
                                    showPrice = "追加" + int.Parse(strArr[i]) / 10000 + "万";
                                }

                                if (curStaff.m_resourcetype == 1)
                                {
                                    this.m_StaffSellPanel.transform.Find("contents/addBtns/addBuyMoneyBtn" + i + "/icon").GetComponent<UISprite>().spriteName = "icon1129";
                                }
                                else
                                {
                                    this.m_StaffSellPanel.transform.Find("contents/addBtns/addBuyMoneyBtn" + i + "/icon").GetComponent<UISprite>().spriteName = "icon1131";
                                }
                                this.m_StaffSellPanel.transform.Find("contents/addBtns/addBuyMoneyBtn" + i + "/txt").GetComponent<UILabel>().text = showPrice;
                            }
                        }
                        // icon1129 goes with resource type 1 and icon1131 with any other type,
                        // matching freshGoldNum's choice of fund or masonry.
                        if (curStaff.m_resourcetype == 1)
                        {
                            this.m_StaffSellPanel.transform.Find("contents/bgs/moneyIcon").GetComponent<UISprite>().spriteName = "icon1129";
                            this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/bgs/glodIcon1").GetComponent<UISprite>().spriteName = "icon1129";
                            this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/bgs/glodIcon2").GetComponent<UISprite>().spriteName = "icon1129";
                        }
                        else
                        {
                            this.m_StaffSellPanel.transform.Find("contents/bgs/moneyIcon").GetComponent<UISprite>().spriteName = "icon1131";
                            this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/bgs/glodIcon1").GetComponent<UISprite>().spriteName = "icon1131";
                            this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/bgs/glodIcon2").GetComponent<UISprite>().spriteName = "icon1131";
                        }

                        freshGoldNum();
                        // The starting bid, which is also the amount a first bid must be able to
                        // cover.
                        this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/startMoney").GetComponent<UILabel>().text = curStaff.m_price.RegularizationIntValue();
                    }
                }

                //设置刷新数据
                len = openSellStaffPanel.staffRankList.Count;
                // Rows are matched to list positions. A null entry is skipped, and the row at that
                // position keeps whatever it showed before.
                for (int i = 0; i < len; i++)
                {
                    rankInfo = openSellStaffPanel.staffRankList[i];

                    if (rankInfo == null)
                    {
                        continue;
                    }
                    // Existing rows are reused. A missing row is cloned from the template, placed
                    // beside it and set 59 units lower for each index.
                    if (i < m_ClearList.Count)
                    {
                        oo = m_ClearList[i];
                    }
                    else
                    {

                        oo = GameObject.Instantiate(rankObj) as GameObject;
                        oo.transform.parent = rankObj.transform.parent;
                        oo.transform.localPosition = new Vector3(rankObj.transform.localPosition.x, -i * 59 + rankObj.transform.localPosition.y, 0);
                        oo.transform.localScale = Vector3.one;
                        oo.transform.name = "排名" + i;
                        m_ClearList.Add(oo);
                    }
                    oo.SetActive(true);
                    oo.transform.FindChild("rankNumBg/num").GetComponent<UILabel>().text = rankInfo.rank.ToString();
                    oo.transform.FindChild("companeName").GetComponent<UILabel>().text = rankInfo.companyName;
                    oo.transform.FindChild("companyIcon").GetComponent<UISprite>().spriteName = rankInfo.companyIcon.ToString();
                    // When the rank changed and a previous rank exists (above 0), the row tweens
                    // for one second from its old slot to its new one, each slot 59 units below
                    // the one before. A move from rank 3 to rank 1 goes from 118 below the
                    // template to level with it. Otherwise the row snaps straight to its rank's
                    // slot.
                    if (rankInfo.rank != rankInfo.lastRank && rankInfo.lastRank > 0)
                    {
                        oo.transform.GetComponent<TweenPosition>().enabled = true;
                        oo.transform.GetComponent<TweenPosition>().ResetToBeginning();
                        oo.transform.GetComponent<TweenPosition>().from = new Vector3(rankObj.transform.localPosition.x, -(rankInfo.lastRank - 1) * 59 + rankObj.transform.localPosition.y, 0);
                        oo.transform.GetComponent<TweenPosition>().to = new Vector3(rankObj.transform.localPosition.x, -(rankInfo.rank - 1) * 59 + rankObj.transform.localPosition.y, 0);
                        oo.transform.GetComponent<TweenPosition>().duration = 1;
                        oo.transform.GetComponent<TweenPosition>().PlayForward();
                    }
                    else
                    {
                        oo.transform.GetComponent<TweenPosition>().enabled = false;
                        oo.transform.localPosition = new Vector3(rankObj.transform.localPosition.x, -(rankInfo.rank - 1) * 59 + rankObj.transform.localPosition.y, 0);
                    }
                    // A larger rank number than before gets y_Tips1 and a smaller one gets
                    // y_Tips3. No change, or no previous rank, gets y_Tips2; with lastRank 0
                    // neither of the first two tests passes.
                    if (rankInfo.rank > rankInfo.lastRank && rankInfo.lastRank != 0)
                    {
                        oo.transform.FindChild("tendencyIcon").GetComponent<UISprite>().spriteName = "y_Tips1";
                    }
                    else if (rankInfo.rank < rankInfo.lastRank)
                    {
                        oo.transform.FindChild("tendencyIcon").GetComponent<UISprite>().spriteName = "y_Tips3";
                    }
                    else
                    {
                        oo.transform.FindChild("tendencyIcon").GetComponent<UISprite>().spriteName = "y_Tips2";
                    }
                    // The row whose company name equals the player's company name is coloured
                    // differently from the others.
                    if (rankInfo.companyName == MainScripts.playDataManage.company.companyInfo.m_CompanyName)
                    {
                        oo.transform.FindChild("companeName").GetComponent<UILabel>().color = new Color(255, 255, 0, 1);
                    }
                    else
                    {
                        oo.transform.FindChild("companeName").GetComponent<UILabel>().color = new Color(255, 255, 255, 1);
                    }
                }

                // Rows beyond the new list length are hidden, not destroyed, so a shorter list
                // leaves no stale entries. An empty list hides every row.
                if (len == 0)
                {
                    for (int i = 0; i < m_ClearList.Count; i++)
                    {
                        m_ClearList[i].SetActive(false);
                    }
                }
                else if (len > 0 && len < m_ClearList.Count)
                {
                    for (int i = len; i < m_ClearList.Count; i++)
                    {
                        m_ClearList[i].SetActive(false);
                    }
                }
                curMyPrice = openSellStaffPanel.myPrice;
                this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/myMoney").GetComponent<UILabel>().text = (curMyPrice).RegularizationValue(2);
                this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/curNum").GetComponent<UILabel>().text = openSellStaffPanel.curNum.RegularizationIntValue();
                // Ranks above 20 are shown as 20+.
                if (openSellStaffPanel.myRank > 20)
                {
                    this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/curRank").GetComponent<UILabel>().text = "20+";
                }
                else
                {
                    this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/curRank").GetComponent<UILabel>().text = openSellStaffPanel.myRank.RegularizationIntValue();
                }


                // Stage and time are taken from the server on each update, replacing whatever the
                // local countdown had reached.
                inState = openSellStaffPanel.state;
                leftTime = openSellStaffPanel.leftTime;
                resetTimeHandle();


            }
        }
    }
    //description:加载独特员工特效
    IEnumerator loadUniqueEffHandle()
    {
        // The effect is downloaded and instanced only once, under the staff card. Later calls just
        // show it again.
        if (this.m_StaffSellPanel != null)
        {
            if (this.UniqueEff != null)
            {
                this.UniqueEff.gameObject.SetActive(true);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1037", Resource_Type.Resource_Effect));

               
                UniqueEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1037", this.m_StaffSellPanel.transform.Find("contents/centerStaffPanel"), Resource_Type.Resource_Effect,true);
                // Renamed so that canSeeStaffEffect and SellStaffInfoBtnClick can find it by path.
                UniqueEff.name = "testEffect";
                UniqueEff.transform.localPosition = new Vector3(0, -105.9492f, -0.625f);
            }
        }

    }
    /// <summary>
    /// Shows the panel parts that fit the window leftTime falls in. With 270 seconds left
    /// (pre-bidding), only a grey start button with clicks disabled is shown. With 100 left
    /// (bidding), the rank and info panels appear. With 5 left (result window), both bid controls
    /// are hidden.
    /// </summary>
    void freshBtnState()
    {
        if (this.m_StaffSellPanel == null)
        {
            return;
        }
        //处理三个按钮
        if (leftTime > ONE_STAGE_SELL_TIME + ONE_STAGE_AFTER_SELL_TIME)
        {
            this.m_StaffSellPanel.transform.Find("contents/rankPanel").gameObject.SetActive(false);
            this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel").gameObject.SetActive(false);
            this.m_StaffSellPanel.transform.Find("contents/SellResultShow").gameObject.SetActive(false);
            this.m_StaffSellPanel.transform.Find("contents/addBtns").gameObject.SetActive(false);
            this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").gameObject.SetActive(true);
            this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn/bg").GetComponent<UISprite>().spriteName = "d_Button_cshui";
            this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            this.m_StaffSellPanel.transform.Find("contents/rankPanel").gameObject.SetActive(true);
            this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel").gameObject.SetActive(true);
            if (leftTime > ONE_STAGE_AFTER_SELL_TIME)
            {
                // Once the player has a bid, the add buttons replace the start button. Without a
                // bid, the start button shows its active sprite and accepts clicks.
                if (curMyPrice > 0)
                {
                    //有金额可以继续增加
                    this.m_StaffSellPanel.transform.Find("contents/addBtns").gameObject.SetActive(true);
                    this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").gameObject.SetActive(false);
                    this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/TipsTxt").GetComponent<UILabel>().text = "提示：竞拍成功才会扣除资金";
                }
                else
                {
                    this.m_StaffSellPanel.transform.Find("contents/addBtns").gameObject.SetActive(false);
                    this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").gameObject.SetActive(true);
                    this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn/bg").GetComponent<UISprite>().spriteName = "d_Button_cs";
                    this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").GetComponent<BoxCollider>().enabled = true;
                }


            }
            else
            {
                this.m_StaffSellPanel.transform.Find("contents/addBtns").gameObject.SetActive(false);
                this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").gameObject.SetActive(false);
                this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn/bg").GetComponent<UISprite>().spriteName = "d_Button_cshui";
            }

        }
    }
    //description:展示拍卖结果
    public void showSellResult()
    {
        // Handles a result message. It plays the result sound, forces the timer into the 10-second
        // result window and shows the winner.
        if (this.m_StaffSellPanel != null)
        {

            StartCoroutine(playResultMusic());
            // The ticker restarts only when time remains. With leftTime at 0, the result window is
            // set below but never counted down.
            if (leftTime > 0)
            {
                this.CancelInvoke("SellCountDownHandle");
                this.InvokeRepeating("SellCountDownHandle", 1, 1);
            }


            // The first restarted tick comes a second later, so the countdown already runs from
            // this value.
            leftTime = ONE_STAGE_AFTER_SELL_TIME;
            freshBtnState();

            //刷拍卖结果
            resultCompanyName = ClientSocketData.sellStaffData.resultCompany_Read.companyName;

            // The result panel is shown only for a non-empty winner name, but its labels are
            // filled either way.
            if (string.IsNullOrEmpty(resultCompanyName))
            {
                this.m_StaffSellPanel.transform.Find("contents/SellResultShow").gameObject.SetActive(false);
            }
            else
            {
                this.m_StaffSellPanel.transform.Find("contents/SellResultShow").gameObject.SetActive(true);
            }

            this.m_StaffSellPanel.transform.Find("contents/SellResultShow/ResultTxt/txt").GetComponent<UILabel>().text = "[fff98d]<" + resultCompanyName + ">赢得了此次竞拍！[-]";
            this.m_StaffSellPanel.transform.Find("contents/SellResultShow/ResultTxt/companyName").GetComponent<UILabel>().text = resultCompanyName;
            this.m_StaffSellPanel.transform.Find("contents/SellResultShow/ResultTxt/icon").GetComponent<UISprite>().spriteName = ClientSocketData.sellStaffData.resultCompany_Read.companyIcon;
            // Any winner other than the player's company, including an empty name, sets the
            // failure tip.
            if (MainScripts.playDataManage.company.companyInfo.m_CompanyName != resultCompanyName)
            {
                this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/TipsTxt").GetComponent<UILabel>().text = "竞拍失败，资源已返回";
            }
        }
    }

    IEnumerator playResultMusic()
    {
        // Plays the result sound, waits two seconds, returns to the looping background music and
        // clears isPlayMisic so the stage 2 closing music can start again.
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1029);
        yield return new WaitForSeconds(2);
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1002,true);
        this.isPlayMisic = false;
    }

    //description:关闭员工界面
    public void StaffSellCloseHandle()
    {
        // Zeroing leftTime and cancelling the ticker stops the countdown. A loaded panel stays
        // open, showing the ended message with both bid controls hidden.
        leftTime = 0;
        this.CancelInvoke("SellCountDownHandle");
        if (this.m_StaffSellPanel != null)
        {

            this.m_StaffSellPanel.transform.Find("contents/addBtns").gameObject.SetActive(false);
            this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").gameObject.SetActive(false);
            this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().text =string.Empty;
            this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().text = "拍卖活动已结束！";
            this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().effectColor = new Color(254 / 255f, 71 / 255f, 26 / 255f);
        }

        MainScripts.GetAnchor.GetComponent<NewsHandle>().ClearMarquee();
    }

    void resetTimeHandle()
    {
        // Each later stage up to 3 counts as 300 seconds and is subtracted. In stage 1 with 750
        // seconds left, 750 − 2 × 300 = 150 seconds remain in stage 1. In stage 3 nothing is
        // subtracted.
        leftTime = leftTime - ((3 - inState) * ONE_STAGE_TIME);

        // Any earlier ticker is cancelled first, so repeated updates never run two countdowns at
        // once.
        this.CancelInvoke("SellCountDownHandle");
        if (leftTime > 0)
        {
            this.InvokeRepeating("SellCountDownHandle", 1, 1);
        }
        else if (leftTime <= 0 && this.m_StaffSellPanel != null)
        {
            // If the time is spent in stage 3 or later, the event shows as ended and isOpenNow is
            // cleared. An earlier stage moves on to the next one with a full 300 seconds. Both
            // happen only while the panel exists.
            if (inState > 2)
            {

                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().text = string.Empty;
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().text = "拍卖活动已结束！";
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().effectColor = new Color(254 / 255f, 71 / 255f, 26 / 255f);
                ClientSocketData.sellStaffData.isOpenNow = false;
            }
            else
            {
                inState++;
                leftTime = ONE_STAGE_TIME;
                this.InvokeRepeating("SellCountDownHandle", 1, 1);
            }
        }
        // The timer is redrawn in every case; freshViewTimeData itself checks for a missing panel.
        freshViewTimeData();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    void SellCountDownHandle()
    {

        // Runs once a second. It stops at zero but never moves on to the next stage; only
        // resetTimeHandle does that, on the next server update.
        if (leftTime > 0)
        {
            leftTime--;
            // In stage 2 the closing music starts once leftTime drops below 11, and isPlayMisic
            // keeps it from restarting on every tick.
            if (inState == 2 && !isPlayMisic && leftTime < ONE_STAGE_AFTER_SELL_TIME+1)
            {
                MainScripts.musicManage.PlayBackMusic(eMusicState.music1027, true);
                this.isPlayMisic = true;
            }

            freshViewTimeData();
        }
        else
        {
            this.CancelInvoke("SellCountDownHandle");
        }
    }
    /// <summary>
    /// The label counts to the next boundary. Above 240 it counts to the start of bidding (270
    /// shows 30 s). From 240 down to 11 it counts to the close of bidding (100 shows 90 s). At 10
    /// or less it counts to the next stage, unless stage 3 has been reached, when the event shows
    /// as ended.
    /// </summary>
    void freshViewTimeData()
    {
        if (this.m_StaffSellPanel != null)
        {
            //刷新界面
            if (leftTime > ONE_STAGE_SELL_TIME + ONE_STAGE_AFTER_SELL_TIME)
            {
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().text = "[f4ec7a]下一场：";
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().text = (leftTime - (ONE_STAGE_SELL_TIME + ONE_STAGE_AFTER_SELL_TIME)).RegularizationTime(1);
            }
            else if (leftTime > ONE_STAGE_AFTER_SELL_TIME)
            {
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().text = "[f4ec7a]拍卖截止：[-]" ;
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().text = "[f4ec7a]" + (leftTime - ONE_STAGE_AFTER_SELL_TIME).RegularizationTime(1) + "[-]";
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().effectColor = new Color(254 / 255f, 71 / 255f, 26 / 255f);
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().effectColor = new Color(254 / 255f, 71 / 255f, 26 / 255f);
            }
            else if (inState < 3)
            {
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().text = "[f4ec7a]下一场：";
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().text = "[f4ec7a]" + leftTime.RegularizationTime(1);
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().effectColor = new Color(254 / 255f, 71 / 255f, 26 / 255f);
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().effectColor = new Color(254 / 255f, 71 / 255f, 26 / 255f);

            }
            else
            {
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeStatic").GetComponent<UILabel>().text =string.Empty;
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().text = "拍卖活动已结束";
                this.m_StaffSellPanel.transform.Find("contents/countDownTime/timeTxt").GetComponent<UILabel>().effectColor = new Color(254/255f, 71 / 255f, 26 / 255f);
            }
        }
        // Buttons are refreshed even without a panel; freshBtnState returns early in that case.
        freshBtnState();
    }

    //description:开始竞拍球员返回消息
    public void beginBuyStaffReturn()
    {

        // The bid buttons locked by addMoneyBuyStaffBtnClickHandle are unlocked whatever the
        // result, so a failed bid can be tried again.
        if (this.m_StaffSellPanel != null)
        {
            this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").GetComponent<BoxCollider>().enabled = true;
            for (int i = 0; i < 3; i++)
            {
                this.m_StaffSellPanel.transform.Find("contents/addBtns/addBuyMoneyBtn" + i).GetComponent<BoxCollider>().enabled = true;
            }
        }

        // Only a result of 0 updates the bid and plays the effects. The operate value sent with
        // the request picks the coin target: 0 is the start button, and 1 to 3 are add buttons 0
        // to 2.
        if (ClientSocketData.sellStaffData.addMoney_Read.result == 0 && this.m_StaffSellPanel != null)
        {

            curMyPrice = ClientSocketData.sellStaffData.addMoney_Read.myPrice;

            if (ClientSocketData.sellStaffData.addMoney_Write.operate == 0)
            {

                targetObj = this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").gameObject;
				Umeng.Analytics.Event("button18");
            }
            else
            {
                targetObj = this.m_StaffSellPanel.transform.Find("contents/addBtns/addBuyMoneyBtn" + (ClientSocketData.sellStaffData.addMoney_Write.operate - 1)).gameObject;
            }
            if (curStaff.m_resourcetype == 1)
            {
                // The last argument is operate plus 3, so it is 3 for the start bid and 6 for the
                // third add button.
                scencShow.SetUIToUIMove3(ScencBugShowType.icon1129, this.m_StaffSellPanel.transform.Find("contents/bgs/moneyIcon").gameObject, targetObj, ClientSocketData.sellStaffData.addMoney_Write.operate + 3);

                if (ClientSocketData.sellStaffData.addMoney_Write.operate == 0)
                {
                    // The analytics amount is the starting price for a first bid. Otherwise it is
                    // the matching add amount, read from strArr as the last card rebuild left it.
                    Umeng.GA.Use("1013", 1, curStaff.m_price);
                }
                else
                {
                    Umeng.GA.Use("1013", 1, int.Parse(strArr[ClientSocketData.sellStaffData.addMoney_Write.operate - 1]));
                }

            }
            else
            {
                scencShow.SetUIToUIMove3(ScencBugShowType.icon1131, this.m_StaffSellPanel.transform.Find("contents/bgs/moneyIcon").gameObject, targetObj, ClientSocketData.sellStaffData.addMoney_Write.operate + 3);

                if (ClientSocketData.sellStaffData.addMoney_Write.operate == 0)
                {
                    Umeng.GA.Buy("2013", 1, curStaff.m_price);
                }
                else
                {
                    Umeng.GA.Buy("2013", 1, int.Parse(strArr[ClientSocketData.sellStaffData.addMoney_Write.operate - 1]));
                }
            }
            // After a successful bid, the add buttons replace the start button at once, without
            // waiting for the countdown's next redraw.
            this.m_StaffSellPanel.transform.Find("contents/addBtns").gameObject.SetActive(true);
            this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").gameObject.SetActive(false);
            this.m_StaffSellPanel.transform.Find("contents/SellInfoPanel/myMoney").GetComponent<UILabel>().text = ClientSocketData.sellStaffData.addMoney_Read.myPrice.RegularizationValue(2);
        }

    }

    /// <summary>
    /// idx 0 is the opening bid at the staff's starting price, and idx 1 to 3 are the add buttons,
    /// whose amounts come from strArr[idx − 1]. The request is sent only if the matching resource
    /// covers that amount.
    /// </summary>
    void addMoneyBuyStaffBtnClickHandle(int idx)
    {
       
        if (this.m_StaffSellPanel != null)
        {
            
            long myMoney;
            // If the fund is short, cue 10121 is shown and nothing is sent; if masonry is short,
            // cue 10070 is shown and nothing is sent.
            if (curStaff.m_resourcetype == 1)
            {
                myMoney = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
                if (idx > 0)
                {
                    if (myMoney < long.Parse(strArr[idx - 1]))
                    {
                        MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips(MainScripts.GetDataBase.cues[10121].m_text, 2);
                        return;
                    }
                }
                else
                {
                    if (myMoney < curStaff.m_price)
                    {
                        MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips(MainScripts.GetDataBase.cues[10121].m_text, 2);
                        return;

                    }
                }
            }
            else
            {
                myMoney = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
                if (idx > 0)
                {
                    if (myMoney < long.Parse(strArr[idx - 1]))
                    {
                        MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips(MainScripts.GetDataBase.cues[10070].m_text, 1);
                        return;
                    }
                }
                else
                {
                    if (myMoney < curStaff.m_price)
                    {
                        MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips(MainScripts.GetDataBase.cues[10070].m_text, 1);
                        return;

                    }
                }
            }
            // All bid buttons are locked before sending, so extra clicks cannot send more requests
            // before beginBuyStaffReturn unlocks them.
            this.m_StaffSellPanel.transform.Find("contents/beginBuyBtn").GetComponent<BoxCollider>().enabled = false;
            for (int i=0;i<3;i++){
            this.m_StaffSellPanel.transform.Find("contents/addBtns/addBuyMoneyBtn" + i).GetComponent<BoxCollider>().enabled = false;
            }
            // The index is stored in the write packet, and beginBuyStaffReturn reads it back to
            // learn which button made the bid.
            ClientSocketData.sellStaffData.addMoney_Write.operate = (byte)idx;
            ClientSocketData.sellStaffData.addMoney_Write.Send(21, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		}
    }

    public void StaffSellPanelCloseClickHandle()
    {


        // Undoes initViewData: it restores the main pane and marquee depth and clears the marquee,
        // then sends the state-1 message.
        if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null)
        {
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.SetActive(true);
        }
        MainScripts.GetAnchor.GetComponent<NewsHandle>().changeMarqueeDepth(true);
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ClearMarquee();
        openStaffSellQuest(1);
        // Clearing the current staff makes the next open rebuild the card, and keeps freshGoldNum
        // idle until that happens.
        curMyPrice = 0;
        curStaffId = 0;
        curStaff = null;
        // Pooled rows are destroyed and the list is cleared, so the next panel clones fresh rows
        // from its own template.
        if (m_ClearList != null)
        {
            foreach (var item in m_ClearList)
            {
                if (item != null)
                {
                    GameObject.Destroy(item);
                }
            }

            m_ClearList.Clear();
        }

        LoadingResourceType.DestoryObject(this.m_StaffSellPanel);
        // UniqueEff was parented under the panel, so the reference is dropped and
        // loadUniqueEffHandle will instance a new effect next time.
        UniqueEff = null;
        this.m_StaffSellPanel = null;
        // Background music returns to the main loop, and the stage 2 music flag is reset.
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1002, true);
        this.isPlayMisic = false;
        
    }
}
