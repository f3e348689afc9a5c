/*
 * Runs the welfare window. It loads a panel prefab under the main anchor, switches among five tab
 * pages, and fills each page from server reply objects in ClientSocketData.welfare_Data and from
 * static tables in MainScripts.GetDataBase. User actions send a request through the shared TCP
 * write cache; public handlers such as GetWelfareReward, SiginHandle, LotteryHandle,
 * GetRechargeRewHandle and BuyMoneyHandle then read the matching reply object, patch the locally
 * held reply data and redraw. The sign-in dial chains coroutines: a spin tween, an optional
 * two-pointer animation, then one ShowRew per won slot until the result list is empty.
 * m_welfarePanel is null while the window is closed, and most drawing methods assume it is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WelfareViewHandle : MonoBehaviour {

    /// <summary>
    /// Root of the instantiated welfare panel. It is null while the window is closed, and
    /// CloseWelfarePanel destroys it.
    /// </summary>
    private GameObject m_welfarePanel = null;
    /// <summary>
    /// Number of slots on the sign-in dial. Each slot covers 45 degrees, so 8 × 45 = 360.
    /// </summary>
    private int DIAL_COUNT = 8;
    /// <summary>
    /// ChooseWelfareView compares against this to skip a tab that is already selected. It starts at
    /// -1, so the first selection is never skipped.
    /// </summary>
    private int curPanelIdx = -1;
    // 记录 首冲界面的请求状态
    private bool hasSevenDayQuest = false;
    /// <summary>
    /// Both request flags make ChooseWelfareView send each data request at most once per open
    /// window. CloseWelfarePanel clears them so the next open asks the server again.
    /// </summary>
    private bool hasFirstPayQuest = false;
    // 首冲 人物特效
    private GameObject m_firstPayEff = null;
    /// <summary>
    /// Last visibility requested through showPayRoleEffect. An effect that finishes loading later
    /// applies this value, so a hide request made during the download is still honoured.
    /// </summary>
    private bool isShowEffect = false;
    // 标记是否需要 删掉上一次的人物对象
    private byte isLoadEffIdx = 0;


    #region 载入资源

    /// <summary>
    /// Opens the window on tab type, creating the panel only if it does not exist yet. The load
    /// counter is reset together with a fresh panel so the first-pay effect can load again. isTrun
    /// is cleared so a spin left over from a previous window does not block input. The sign-in
    /// panel request and the recharge badge refresh run on every call, whether the panel is new or
    /// reused.
    /// </summary>
    public void OpenWelfareViewHandle(int type)
    {
        if (m_welfarePanel == null)
        {
            LoadingResourceType.GetResourceLoad(out m_welfarePanel, "Windows/Welfare/WelfarePanel", MainScripts.GetAnchor.transform, true);
            isLoadEffIdx = 0;
        }
        isTrun = false;
        ChooseWelfareView(type);
        SendSiginInPanel();
        UpdateRechargeFlag();
    }

    /// <summary>
    /// Entry point when seven-day welfare data arrives. If the window is closed it opens it on tab
    /// 1, which also draws the slots; otherwise it redraws the slots in place.
    /// </summary>
    public void GetWelfareMessage()
    {
        Debug.Log("GetWelfareMessage");
        if (m_welfarePanel == null)
            OpenWelfareViewHandle(1);
        else
            updateWelfarePane();
    }

    #endregion

    #region 普通签到

    /// <summary>
    /// Redraws the seven daily reward slots Rewards1 to Rewards7. Slot i reads the static welfare
    /// row i and the server status welfareList[i-1]. Status 1 makes the slot claimable: it
    /// highlights the dot, enables the icon button with index i and loads a glow effect. Status 2
    /// marks it claimed. Status 0 shows it as not yet reached. Any other status leaves the slot
    /// unchanged.
    /// </summary>
    void updateWelfarePane()
    {
        for (int i = 1; i < 8; i++)
        {
            // The list check sits inside the loop, but it runs before any UI is touched, so a
            // missing reply leaves every slot unchanged.
            if (ClientSocketData.welfare_Data.welfare_Read.welfareList == null)
                return;
            Transform tmpWelfare = m_welfarePanel.transform.FindChild("bg/Welfare1/Rewards" + i);
            // Only reward types 1 and 2 get their icon and amount set here. Other types keep
            // whatever the prefab shows.
            if (MainScripts.GetDataBase.welfare[i].m_type == 1)
            {
                tmpWelfare.FindChild("icon").gameObject.GetComponent<UISprite>().spriteName = "icon1010-1";
                tmpWelfare.FindChild("num").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.welfare[i].m_amount.ToString();
            }
            else if (MainScripts.GetDataBase.welfare[i].m_type == 2)
            {
                tmpWelfare.FindChild("num").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.welfare[i].m_amount.ToString();
                tmpWelfare.FindChild("icon").gameObject.GetComponent<UISprite>().spriteName = "icon1011_1";
            }

            tmpWelfare.FindChild("name").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.welfare[i].m_name;
            if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i - 1].status == 1)
            {
                tmpWelfare.FindChild("ylq").GetComponent<UISprite>().enabled = false;
                tmpWelfare.FindChild("ylq").GetComponent<BoxCollider>().enabled = false;
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().enabled = true;
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().spriteName = "y_point3";
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().SetDimensions(65, 65);
                tmpWelfare.FindChild("name").GetComponent<UILabel>().text = "领取";
                // The button index is the slot number i. ClickGetWelfareReward uses it to look up
                // the static welfare row.
                tmpWelfare.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().enabled = true;
                tmpWelfare.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().index = i;
                tmpWelfare.FindChild("effect").gameObject.SetActive(true);
                string effectName = "effect1101";
                // Slots 5 and 7 get effect1101 and every other claimable slot gets effect1102.
                if (i == 7 || i == 5)
                    effectName = "effect1101";
                else
                    effectName = "effect1102";
                StartCoroutine(LoadEffect(effectName, tmpWelfare.FindChild("effect")));
            }
            else if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i - 1].status == 2)
            {
                tmpWelfare.FindChild("ylq").GetComponent<UISprite>().enabled = true;
                tmpWelfare.FindChild("ylq").GetComponent<BoxCollider>().enabled = true;
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().spriteName = "y_point1";
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().SetDimensions(35, 35);
                tmpWelfare.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().enabled = false;
                tmpWelfare.FindChild("effect").gameObject.SetActive(false);
                // Slot 2 carries extra staff visuals. Once it is claimed, the rotation tween is
                // stopped, the second figure is hidden and the first is reset to zero rotation so
                // it does not stay tilted.
                if (i == 2)
                {
                    tmpWelfare.FindChild("staff0").GetComponent<TweenRotation>().enabled = false;
                    tmpWelfare.FindChild("staff1").gameObject.SetActive(false);
                    tmpWelfare.FindChild("staff0").localEulerAngles = Vector3.zero;
                }
            }
            else if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i - 1].status == 0)
            {
                tmpWelfare.FindChild("ylq").GetComponent<UISprite>().enabled = false;
                tmpWelfare.FindChild("ylq").GetComponent<BoxCollider>().enabled = false;
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().enabled = true;
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().spriteName = "y_point2";
                tmpWelfare.FindChild("klq").GetComponent<UISprite>().SetDimensions(35, 35);
                tmpWelfare.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().enabled = false;
                tmpWelfare.FindChild("effect").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Downloads and instantiates an effect bundle under tran. It exits early if tran already has a
    /// child named after the effect, so repeated redraws of the same claimable slot do not stack
    /// copies. The yield waits for the download before InstanceObject runs.
    /// </summary>
    IEnumerator LoadEffect(string name, Transform tran)
    {
        if (tran.FindChild(name) != null)
        {
            yield break;
        }
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect));
        GameObject go = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name, tran, Resource_Type.Resource_Effect, true);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Sends a claim for slot index. The request carries the static row's m_Id narrowed to a short.
    /// For example, slot 3 sends welfare[3].m_Id.
    /// </summary>
    private void ClickGetWelfareReward(int index)
    {
        Debug.Log(index);
        ClientSocketData.welfare_Data.getWelfare_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache, (short)MainScripts.GetDataBase.welfare[index].m_Id);
    }

    /// <summary>
    /// Handles the claim reply. On result 0, welfareId is used both as the static welfare key and
    /// as the slot number in the Rewards path, so the two must match. Types 1 and 2 fly the icon
    /// along a curve, refresh resources after 1 s and close after 2 s. Type 3 shows a staff reveal
    /// and closes after 4 s. The slot is then marked claimed locally and redrawn. Any other type
    /// keeps destroyTimer at 0, so the window closes almost at once.
    /// </summary>
    public void GetWelfareReward()
    {
        Debug.Log("ClientSocketData.welfare_Data.getWelfare_Read.result =" + ClientSocketData.welfare_Data.getWelfare_Read.result);
        if (ClientSocketData.welfare_Data.getWelfare_Read.result == 0)
        {
            float destroyTimer = 0.0f;
            int id = ClientSocketData.welfare_Data.getWelfare_Read.welfareId;
            if (MainScripts.GetDataBase.welfare[id].m_type == 1)
            {
                // The last argument of SetCurvePos selects the flight style: 1 for type-1 rewards
                // and 4 for type-2 rewards.
                MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_welfarePanel.transform.FindChild("bg/Welfare1/Rewards" + id + "/icon").gameObject, m_welfarePanel, 1);
                destroyTimer = 2.0f;
                Invoke("ResourceInfo", 1.0f);
                // Reports the gained amount to the Umeng analytics bonus API. The two reward types
                // use different overloads and sources.
                Umeng.GA.Bonus("1009", 1, MainScripts.GetDataBase.welfare[id].m_amount, Umeng.GA.BonusSource.Source10);
            }
            if (MainScripts.GetDataBase.welfare[id].m_type == 2)
            {
                MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_welfarePanel.transform.FindChild("bg/Welfare1/Rewards" + id + "/icon").gameObject, m_welfarePanel, 4);
                destroyTimer = 2.0f;
                Invoke("ResourceInfo", 1.0f);
                Umeng.GA.Bonus((double)MainScripts.GetDataBase.welfare[id].m_amount, Umeng.GA.BonusSource.Source4);
            }
            // The staff reveal reuses the bg/choose overlay. It resets the overlay's position,
            // shows it and tweens its scale from 1 to 2 over one second before filling in the
            // staff card.
            if (MainScripts.GetDataBase.welfare[id].m_type == 3)
            {
                Transform chooseRoot = m_welfarePanel.transform.FindChild("bg/choose");
                chooseRoot.localPosition = Vector3.zero;
                chooseRoot.gameObject.SetActive(true);
                TweenScale tweenScale = chooseRoot.GetComponent<TweenScale>();
                tweenScale.from = new Vector3(1.0f, 1.0f, 1.0f);
                tweenScale.to = new Vector3(2.0f, 2.0f, 2.0f);
                TweenScale.Begin(chooseRoot.gameObject, 1.0f, new Vector3(2.0f, 2.0f, 2.0f));
                // The staff shown comes from the last add-staff reply, not from the welfare reply.
                // Without that reply the overlay opens empty and destroyTimer stays at 0.
                if (ClientSocketData.sellStaffData.addStaff_Read != null)
                {
                    SellStaff_Data.AddStaff_Read btmp = ClientSocketData.sellStaffData.addStaff_Read;
                    BaseStaffTemplate bst = MainScripts.GetDataBase.staff[btmp.baseId];
                    // Slot 2 styles the card by grade. Grade 4 gets the zhi background and label
                    // style 2; any other grade gets cheng and style 7. The number of lit stars
                    // equals the grade, so grade 4 lights stars 0 to 3.
                    if (id == 2)
                    {
                        if (bst.m_grade == 4)
                        {
                            chooseRoot.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_zhi";
                        }
                        else
                        {
                            chooseRoot.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_cheng";
                        }
                        chooseRoot.FindChild("role").GetComponent<UISprite>().spriteName = bst.m_model;
                        for (int i = 0; i < bst.m_grade; i++)
                        {
                            chooseRoot.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
                        }
                        if (bst.m_grade == 4)
                        {
                            SetLabelInfo(chooseRoot.FindChild("Name").GetComponent<UILabel>(), 2);
                        }
                        else
                        {
                            SetLabelInfo(chooseRoot.FindChild("Name").GetComponent<UILabel>(), 7);
                        }
                        chooseRoot.FindChild("Name").GetComponent<UILabel>().text = bst.m_name;
                        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1018);
                        StartCoroutine(LoadEffect("effect1022", Vector3.zero));
                    }
                    // Slots 5 and 7 share one layout: cheng background, five stars, label style 7,
                    // sound music1019 and effect1023.
                    if (id == 5)
                    {
                        chooseRoot.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_cheng";
                        chooseRoot.FindChild("role").GetComponent<UISprite>().spriteName = bst.m_model;
                        for (int i = 0; i < 5; i++)
                        {
                            chooseRoot.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
                        }
                        chooseRoot.FindChild("Name").GetComponent<UILabel>().text = bst.m_name;
                        SetLabelInfo(chooseRoot.FindChild("Name").GetComponent<UILabel>(), 7);
                        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1019);
                        StartCoroutine(LoadEffect("effect1023", Vector3.zero));
                    }
                    if (id == 7)
                    {
                        chooseRoot.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_cheng";
                        chooseRoot.FindChild("role").GetComponent<UISprite>().spriteName = bst.m_model;
                        for (int i = 0; i < 5; i++)
                        {
                            chooseRoot.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
                        }
                        chooseRoot.FindChild("Name").GetComponent<UILabel>().text = bst.m_name;
                        SetLabelInfo(chooseRoot.FindChild("Name").GetComponent<UILabel>(), 7);
                        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1019);
                        StartCoroutine(LoadEffect("effect1023", Vector3.zero));
                    }
                    // The 4-second delay gives the staff reveal and its effect time to play before
                    // the window closes.
                    destroyTimer = 4.0f;
                }
            }
            // Marks the slot claimed without waiting for fresh data, so the redraw below shows the
            // check mark at once.
            ClientSocketData.welfare_Data.welfare_Read.welfareList[id - 1].status = 2;
            updateWelfarePane();
            Invoke("CloseWelfarePanel", destroyTimer);
        }
    }

    /// <summary>
    /// Run through Invoke one second after a currency reward so the main view's resource counters
    /// update while the icon is still in flight.
    /// </summary>
    private void ResourceInfo()
    {
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
    }

    /// <summary>
    /// Resets per-window state so the next open loads the effect and re-requests first-pay and
    /// seven-day data. It also cancels a pending delayed close so that close cannot fire against a
    /// later panel, then destroys the panel.
    /// </summary>
    public void CloseWelfarePanel()
    {
        isLoadEffIdx = 0;
        hasSevenDayQuest = false;
        hasFirstPayQuest = false;
        CancelInvoke("CloseWelfarePanel");
        LoadingResourceType.DestoryObject(m_welfarePanel);
    }

    /// <summary>
    /// Applies an outline colour and a text colour to a label by style id. Style 2 and style 7 each
    /// set their own pair; any other id leaves both colours black.
    /// </summary>
    void SetLabelInfo(UILabel u, int id)
    {
        Color outline = Color.black;
        Color colortmp = Color.black;
        switch (id)
        {
            case 2:
                outline = new Color(238, 188, 227) / 255.0f;
                colortmp = new Color(66, 9, 73);
                break;
            case 7:
                outline = new Color(158, 98, 19) / 255.0f;
                colortmp = new Color(255, 249, 141);
                break;
        }
        u.effectColor = outline;
        u.color = colortmp;
    }

    /// <summary>
    /// Overload that parents the effect to the choose overlay. GameObject.Find only matches active
    /// objects, so callers activate bg/choose before starting this. The panel root must also be
    /// named WelfarePanel for the path to resolve.
    /// </summary>
    IEnumerator LoadEffect(string name, Vector3 pos)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect));
        GameObject go = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name, GameObject.Find("WelfarePanel/bg/choose").transform, Resource_Type.Resource_Effect, true);
        go.transform.localPosition = pos;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }


    #endregion

    #region 福利界面相关操作

    #region 界面选择
    /// <summary>
    /// Switches to tab index 0 to 4. It activates the page bg/Welfare{index} and hides the other
    /// four, gives the chosen tab button sprite g_button_tag1 and a light label, and gives the rest
    /// g_button_tag2 and dark-blue labels, then fills the page. Indices outside 0 to 4, or a closed
    /// panel, change nothing.
    /// </summary>
    private void ChooseWelfareView(int index)
    {
        if(curPanelIdx == index)
        {
            return;
        }
        if (m_welfarePanel != null)
        {
            if (index == 0)
            {
                // The first-pay request is sent before the page is drawn, so initFirstPayView here
                // renders from whatever reply is already stored. The reply's own handler can
                // redraw once the answer arrives.
                initFirstPayViewQuest();
                m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(true);
                m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare3").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare4").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag1";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(234.0f / 255.0f, 246.0f / 255.0f, 253.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                initFirstPayView();
            }
            else if (index == 1)
            {
                // Tabs 1 and 2 both depend on the seven-day welfare reply, so both trigger the
                // same one-shot request.
                initSevenDayQuest();
                m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(true);
                m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare3").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare4").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag1";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(234.0f / 255.0f, 246.0f / 255.0f, 253.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                updateWelfarePane();
            }
            else if (index == 2)
            {
                initSevenDayQuest();
                m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(true);
                m_welfarePanel.transform.FindChild("bg/Welfare3").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare4").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag1";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(234.0f / 255.0f, 246.0f / 255.0f, 253.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                // The dial page draws from the sign-in panel reply, which OpenWelfareViewHandle
                // requests on every open.
                UpdateTurnTable();
            }
            else if (index == 3)
            {
                m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare3").gameObject.SetActive(true);
                m_welfarePanel.transform.FindChild("bg/Welfare4").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3").GetComponent<UISprite>().spriteName = "g_button_tag1";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3/Label").GetComponent<UILabel>().color = new Color(234.0f / 255.0f, 246.0f / 255.0f, 253.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                // The activation-code page only hooks input validation here. An input already
                // typed is not re-checked until it changes.
                LoadActiveRewPanel();
            }
            else if (index == 4)
            {
                m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare3").gameObject.SetActive(false);
                m_welfarePanel.transform.FindChild("bg/Welfare4").gameObject.SetActive(true);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3").GetComponent<UISprite>().spriteName = "g_button_tag2";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4").GetComponent<UISprite>().spriteName = "g_button_tag1";
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare3/Label").GetComponent<UILabel>().color = new Color(0.0f, 66.0f / 255.0f, 116.0f / 255.0f, 1.0f);
                m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4/Label").GetComponent<UILabel>().color = new Color(234.0f / 255.0f, 246.0f / 255.0f, 253.0f / 255.0f, 1.0f);
                // The recharge page rebuilds its item list from the last recharge-info reply.
                UpdateRecharge();
            }
        }
    }
    #endregion

    #region 首充

    /// <summary>
    /// Sends the seven-day welfare request once per open window. The flag blocks repeats until
    /// CloseWelfarePanel clears it.
    /// </summary>
    private void initSevenDayQuest()
    {
        if (!hasSevenDayQuest)
        {
            ClientSocketData.welfare_Data.welfare_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            hasSevenDayQuest = true;
        }
    }

    /// <summary>
    /// Sends the first-pay status request at most once per open window.
    /// </summary>
    private void initFirstPayViewQuest()
    {
        if (!hasFirstPayQuest)
        {
            ClientSocketData.welfare_Data.firstPay_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            hasFirstPayQuest = true;
        }
    }

    /// <summary>
    /// Draws the first-pay page from firstPay_Read.result. Result 1 means the reward is claimable:
    /// the button is enabled and the main view's welfare dot is turned on. Result 2 means claimed:
    /// the button is disabled and greyed. Any other value means no purchase yet: the button stays
    /// enabled as a buy prompt. The character effect shows for results below 2, and tab badges
    /// refresh after a one-second delay.
    /// </summary>
    public void initFirstPayView()
    {
        if (m_welfarePanel == null)
        {
            return;
        }

        if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
        {
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(true);
        }

        if (m_welfarePanel != null)
        {
            if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
            {
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = true;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "领取奖励";
            }
            else if (ClientSocketData.welfare_Data.firstPay_Read.result == 2)
            {
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = false;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "已领取";
            }
            else
            {
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = true;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "购买钻石";
            }

            showPayRoleEffect(ClientSocketData.welfare_Data.firstPay_Read.result < 2);
            StartCoroutine(UpdateWelfareTab());
        }
    }

    /// <summary>
    /// Records the requested visibility, then shows or hides the existing effect, or starts loading
    /// it if it does not exist yet. Hiding before the effect exists only records the flag, and the
    /// loader applies it when done.
    /// </summary>
    public void showPayRoleEffect(bool isShow)
    {
        isShowEffect = isShow;
        if (m_welfarePanel != null)
        {
            if (isShow)
            {
                if (m_firstPayEff != null)
                {
                    m_firstPayEff.SetActive(true);
                }
                else
                {
                    StartCoroutine(LoadFirstPayPanelEff());
                }
            }
            else
            {
                if (m_firstPayEff != null)
                {
                    m_firstPayEff.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Loads effect1083 under the first item of the first-pay page. isLoadEffIdx counts calls, and
    /// only the first call per panel lifetime loads, so several show requests made before the
    /// download finishes create one effect. The instance takes the latest isShowEffect value, not
    /// the value at the time of the request.
    /// </summary>
    private IEnumerator LoadFirstPayPanelEff()
    {
        if (m_welfarePanel != null)
        {
            isLoadEffIdx++;
            if (isLoadEffIdx < 2)
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1083", Resource_Type.Resource_Effect));
                m_firstPayEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1083", m_welfarePanel.transform.FindChild("bg/Welfare0/Items/Item01"), Resource_Type.Resource_Effect, true);
                m_firstPayEff.transform.localPosition = new Vector3(-77.13261f, -50.8429f, -100.0f);
                m_firstPayEff.SetActive(isShowEffect);
            }
        }
    }

    /// <summary>
    /// The first-pay button does double duty. With result 1 it sends the claim; otherwise it opens
    /// the jewel purchase window and sets that window's panel depth to 18 so it draws above this
    /// one.
    /// </summary>
    private void GetFirstPayReward()
    {
        if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
        {
            ClientSocketData.welfare_Data.getFirstPayReward_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPurchaseJewelHandle();
            MainScripts.GetAnchor.transform.FindChild("PurchaseJewelPanel").GetComponent<UIPanel>().depth = 18;
        }
    }

    /// <summary>
    /// Handles the first-pay claim reply. On success it hides both character effects and the
    /// main-view dot, marks the status claimed locally so later redraws keep the button disabled,
    /// plays the character reveal and refreshes the tab badges.
    /// </summary>
    public void GetFirstPayRewardReturn()
    {
        if (m_welfarePanel != null)
        {
            if (ClientSocketData.welfare_Data.getFirstPayReward_Read.result == 0)
            {
                showPayRoleEffect(false);
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().showFirstPayEff(false);
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(false);
                ClientSocketData.welfare_Data.firstPay_Read.result = 2;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = false;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "已领取";
                PlayGetQiaoEffect();
                ClientSocketData.welfare_Data.firstPay_Read.result = 2;
                StartCoroutine(UpdateWelfareTab());
            }
        }
    }

    /// <summary>
    /// Shows a fixed character card on the choose overlay, scaled from 1 to 2 over one second, with
    /// five stars, label style 7, a sound and effect1023. The overlay is hidden again after 4
    /// seconds.
    /// </summary>
    private void PlayGetQiaoEffect()
    {
        float destroyTimer = 0.0f;
        Transform chooseRoot = m_welfarePanel.transform.FindChild("bg/choose");
        chooseRoot.localPosition = Vector3.zero;
        chooseRoot.gameObject.SetActive(true);
        TweenScale tweenScale = chooseRoot.GetComponent<TweenScale>();
        tweenScale.from = new Vector3(1.0f, 1.0f, 1.0f);
        tweenScale.to = new Vector3(2.0f, 2.0f, 2.0f);

        TweenScale.Begin(chooseRoot.gameObject, 1.0f, new Vector3(2.0f, 2.0f, 2.0f));
        chooseRoot.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_cheng";
        chooseRoot.FindChild("role").GetComponent<UISprite>().spriteName = "role4006_1";
        chooseRoot.FindChild("role").localPosition = new Vector3(0.0f, 14.0f, 0.0f);
        for (int i = 0; i < 5; i++)
        {
            chooseRoot.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
        }
        chooseRoot.FindChild("Name").GetComponent<UILabel>().text = "乔帮主";
        SetLabelInfo(chooseRoot.FindChild("Name").GetComponent<UILabel>(), 7);

        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1019);
        StartCoroutine(LoadEffect("effect1023", Vector3.zero));
        destroyTimer = 4.0f;
        Invoke("HideGetQiaoEffectHandle", destroyTimer);

    }

    /// <summary>
    /// Invoked with a delay, so the window may already be closed; the null check avoids touching a
    /// destroyed panel.
    /// </summary>
    private void HideGetQiaoEffectHandle()
    {
        if (m_welfarePanel != null)
        {
            Transform chooseRoot = m_welfarePanel.transform.FindChild("bg/choose");
            chooseRoot.gameObject.SetActive(false);
        }
    }

    #endregion

    #region 签到

    /// <summary>
    /// Draws the dial page: the slot icons and counters through UpdateDialInfo, then the VIP hint.
    /// VIP level 2 or higher shows vipTips2; lower levels show vipTips1.
    /// </summary>
    private void UpdateTurnTable()
    {
        Transform dialRoot = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        List<BaseMarkTemplate> markList = new List<BaseMarkTemplate>();
        for (int i = 0; i < 8; i++)
        {
            foreach (BaseMarkTemplate markTemplate in MainScripts.GetDataBase.mark.Values)
            {
                if (markTemplate.m_grid == i + 1 && markTemplate.m_level == 1)
                {
                    markList.Add(markTemplate);
                }
            }
        }
        UpdateDialInfo();
        int vipLevel=MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle();
        Debug.LogError(vipLevel);
        if (vipLevel>=2)
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/vipTips/vipTips1").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare2/vipTips/vipTips2").gameObject.SetActive(true);
            return;
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/vipTips/vipTips1").gameObject.SetActive(true);
            m_welfarePanel.transform.FindChild("bg/Welfare2/vipTips/vipTips2").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets a dial slot's icon from the mark type 0 to 9 and its label from the template
    /// description. Only types 1 to 3 set a size, so the other types keep whatever size the sprite
    /// last had. An unknown type keeps the old icon but still updates the text.
    /// </summary>
    private void UpdateTurnTableItem(Transform item, BaseMarkTemplate markTempalte)
    {
        switch (markTempalte.m_type)
        {
            case 0:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-zz2";
                break;
            case 1:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-l";
                item.FindChild("icon").GetComponent<UISprite>().width = 90;
                item.FindChild("icon").GetComponent<UISprite>().height = 90;
                break;
            case 2:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-z";
                item.FindChild("icon").GetComponent<UISprite>().width = 54;
                item.FindChild("icon").GetComponent<UISprite>().height = 73;
                break;
            case 3:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-h";
                item.FindChild("icon").GetComponent<UISprite>().width = 54;
                item.FindChild("icon").GetComponent<UISprite>().height = 73;
                break;
            case 4:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1012";
                break;
            case 5:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1010-1";
                break;
            case 6:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1011_1";
                break;
            case 7:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon9021";
                break;
            case 8:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1009_1";
                break;
            case 9:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon2043";
                break;
        }
        item.FindChild("Label").GetComponent<UILabel>().text = markTempalte.m_description;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            SendGetActiveRew(activeStr);
        }
    }

    public string activeStr = "";

    #region 转盘动画
    /// <summary>
    /// True while a spin is requested or playing. SendLottery sets it, TurnAroundAfter clears it, a
    /// failed lottery reply clears it and opening the window clears it.
    /// </summary>
    public bool isTrun = false;
    /// <summary>
    /// Slot the dial was last sent to. TurnAroundAfter reads it to find the mark that was landed
    /// on.
    /// </summary>
    private int dailTargetIndex = 0;
    /// <summary>
    /// Spins the dial to slot index. The target is five full turns back plus 45 degrees per slot.
    /// For slot 3: -1800 + 2 × 45 = -1710. The tween starts from the current angle. Buttons stay
    /// disabled until every reward has been shown. The finish callback is added with
    /// EventDelegate.Add, which is meant to skip a duplicate of the same delegate.
    /// </summary>
    private void TurnAround(int index)
    {
        isTrun = true;
        SetLotteryButtonActive(false);
        dailTargetIndex = index;
        Transform dialRoot = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        int target = -1800 + (index - 1) * 45;
        TweenRotation tweenRotation = dialRoot.GetComponent<TweenRotation>();
        tweenRotation.from = dialRoot.transform.localEulerAngles;
        tweenRotation.to = new Vector3(0.0f, 0.0f, target);
        tweenRotation.ResetToBeginning();
        tweenRotation.Play(true);
        EventDelegate.Add(tweenRotation.onFinished, TurnAroundAfter);
    }

    /// <summary>
    /// Set while the dial is making its second spin for a two-result draw, so TurnAroundAfter shows
    /// the first result instead of starting another double spin.
    /// </summary>
    private bool isDouble = false;

    #region 转动结束
    /// <summary>
    /// 转动结束
    /// </summary>
    private void TurnAroundAfter()
    {
        isTrun = false;
        Debug.LogError("停止了");
        // This lookup runs before the double-spin check, but only the single-spin branch uses it.
        BaseMarkTemplate markTem = MarkIdByIndex(dailTargetIndex);
        if (isDouble)
        {
            isDouble = false;
            // After the second spin, the first remaining result is shown. ShowRew then chains
            // through GetRewHandle for any further results.
            StartCoroutine(ShowRew(MarkIdByIndex(lotteryRewList[0]).m_Id));
            return;
        }
        //去到了奖品0的位置 开始执行额余眼界
        if (markTem.m_type == 0)
        {
            Welfare_Data.Lottery_Read lotteryTmp = ClientSocketData.welfare_Data.lottery_Read;
            StartCoroutine(PlayDoubleLottery(new int[] { lotteryTmp.lotteryList[0], lotteryTmp.lotteryList[1] }));
            Debug.LogError("去到了指针0");
        }
        else
        {
            StartCoroutine(ShowRew(markTem.m_Id));
        }
    }

    /// <summary>
    /// 执行余眼界
    /// </summary>
    /// <param name="arrayInt">两次签到的结果</param>
    /// <returns></returns>
    private IEnumerator PlayDoubleLottery(int[] arrayInt)
    {
        isDouble = true;
        Transform jiantou = m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/jiantou");
        int min = Mathf.Min(arrayInt[0], arrayInt[1]);
        Debug.LogError(min);
        int max = Mathf.Max(arrayInt[0], arrayInt[1]);
        Debug.LogError(max);
        int around = -(max - min) * 45;
        yield return StartCoroutine(ShowDoubleEffect(new Vector3(0, 0, around)));
        jiantou.localEulerAngles = new Vector3(0, 0, around);
        jiantou.gameObject.SetActive(true);
        TurnAround(min);
    }

    /// <summary>
    /// 双签到动画
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShowDoubleEffect(Vector3 targetAngles)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1096_1", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1096_2", Resource_Type.Resource_Effect));
        Transform effect1096 = m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/effect1096/effect1096");
        GameObject effectObj1096_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1096_1", effect1096, Resource_Type.Resource_Effect, true);
        effectObj1096_1.GetComponent<EffectHandle>().Auto_Destroy = true;
        effectObj1096_1.transform.localPosition = new Vector3(-5.3f, 58f, 0);
        GameObject effectObj1096_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1096_2", effect1096, Resource_Type.Resource_Effect, true);
        effectObj1096_2.transform.localPosition = new Vector3(0f, 19.8f, 0f);
        effectObj1096_2.GetComponent<EffectHandle>().Auto_Destroy = true;
        Transform rotationTarget = m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/effect1096");
        TweenRotation tr = rotationTarget.GetComponent<TweenRotation>();
        tr.from = new Vector3(0, 0, -23);
        tr.to = new Vector3(0, 0, 23);
        tr.duration = 0.05f;
        tr.style = UITweener.Style.PingPong;
        tr.Play(true);
        yield return new WaitForSeconds(1.7f);
        TweenRotation.Begin(rotationTarget.gameObject, 0.5f, Quaternion.Euler(targetAngles));
        yield return new WaitForSeconds(0.6f);
    }

    /// <summary>
    /// Maps a dial slot to its current mark template. It finds the sign-in entry whose id equals
    /// the slot, then the mark with that grid and the entry's level. It returns null if either is
    /// missing.
    /// </summary>
    private BaseMarkTemplate MarkIdByIndex(int index)
    {
        Welfare_Data.GetSiginInPanel_Read dataTmep = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        foreach (Welfare_Data.SiginType siginItem in dataTmep.siginTypeList)
        {
            if (siginItem.id == index)
            {
                foreach (BaseMarkTemplate markTemplate in MainScripts.GetDataBase.mark.Values)
                {
                    if (markTemplate.m_grid == siginItem.id && markTemplate.m_level == siginItem.level)
                    {
                        return markTemplate;
                    }
                }
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Shows one won reward, then advances the chain. Types 1 to 3 show the staff cards listed in
    /// the lottery reply for that grid. Type 0 shows nothing. Other types pop the description text
    /// and refresh resources. The slot's level is then raised locally and an upgrade effect plays.
    /// After 1.6 s the dial icons are redrawn with the new level before GetRewHandle moves on.
    /// </summary>
    private IEnumerator ShowRew(int ShowRewId)
    {
        BaseMarkTemplate markTemplate = MainScripts.GetDataBase.mark[ShowRewId];
        Welfare_Data.Lottery_Read lottery_Read = ClientSocketData.welfare_Data.lottery_Read;
        switch (markTemplate.m_type)
        {
            case 0://转动成地方额余眼界
                break;
            case 1://忠诚度
            case 2:
            case 3:
                Welfare_Data.LotteryType lotteryType = lottery_Read.lotteryTypeList.Find(
                (Welfare_Data.LotteryType item) =>
                {
                    return item.id == markTemplate.m_grid;
                });

                yield return StartCoroutine(ShowGetStaff(lotteryType.loteryStaffTypeList, markTemplate));
                break;
            default:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(markTemplate.m_description);
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
                break;
        }
        yield return new WaitForSeconds(0.5f);
        // Raising the local level changes which mark template MarkIdByIndex and UpdateDialRewInfo
        // pick for this slot, so the redraw shows the next tier.
        Welfare_Data.SiginType siginTypeItem = ClientSocketData.welfare_Data.getSiginInPanel_Read.siginTypeList.Find((Welfare_Data.SiginType item) =>
        {
            return item.id == markTemplate.m_grid;
        }
        );
        siginTypeItem.level++;
        // 显示获奖动画
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1095", Resource_Type.Resource_Effect));
        Transform upEffect = m_welfarePanel.transform.FindChild("bg/Welfare2/dial/item" + markTemplate.m_grid + "/upEffect");
        GameObject effectObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1095", upEffect, Resource_Type.Resource_Effect, true);
        effectObj.GetComponent<EffectHandle>().Auto_Destroy = true;
        yield return new WaitForSeconds(1.6f);
        UpdateDialRewInfo();
        GetRewHandle(markTemplate.m_grid);
    }

    /// <summary>
    /// Removes the finished slot from the result list by value, not by position, then shows the
    /// next result or, when the list is empty, re-enables the dial buttons. For results [2, 6]
    /// after slot 2: the list becomes [6], and slot 6 is shown next.
    /// </summary>
    private void GetRewHandle(int index)
    {
        Debug.LogError("lotteryRewList.Count" + lotteryRewList.Count);
        lotteryRewList.Remove(index);
        if (lotteryRewList.Count > 0)
        {
            BaseMarkTemplate markTmep = MarkIdByIndex(lotteryRewList[0]);
            StartCoroutine(ShowRew(markTmep.m_Id));
        }
        else
        {
            SetLotteryButtonActive(true);
        }
    }

    /// <summary>
    /// Shows one card centred, or two cards at x = -150 and +150, for the won staff. Any other
    /// count shows none. The entries are indices into the company staff list, whose base ids pick
    /// the cards. The cards are destroyed after 3 seconds, and the coroutine's caller waits for
    /// that.
    /// </summary>
    private IEnumerator ShowGetStaff(List<int> StaffList, BaseMarkTemplate markTemplate)
    {
        Debug.LogError(StaffList.Count);
        GameObject staff0 = null;
        GameObject staff1 = null;
        if (StaffList.Count == 1)
        {
            staff0 = UpdateStaffCarInfo(MainScripts.playDataManage.company.staffList[StaffList[0]].m_BaseId, m_welfarePanel.transform.FindChild("bg/Welfare2"), Vector3.zero);
        }
        else if (StaffList.Count == 2)
        {
            staff0 = UpdateStaffCarInfo(MainScripts.playDataManage.company.staffList[StaffList[0]].m_BaseId, m_welfarePanel.transform.FindChild("bg/Welfare2"), new Vector3(-150.0f, 0.0f, 0.0f));
            staff1 = UpdateStaffCarInfo(MainScripts.playDataManage.company.staffList[StaffList[1]].m_BaseId, m_welfarePanel.transform.FindChild("bg/Welfare2"), new Vector3(150.0f, 0.0f, 0.0f));

        }
        yield return new WaitForSeconds(3.0f);
        if (staff0 != null)
        {
            Destroy(staff0);
        }

        if (staff1 != null)
        {
            Destroy(staff1);
        }
    }

    /// <summary>
    /// Builds a staff card from the GetStaffPanel resource under parter at pos and returns it so
    /// the caller decides when to destroy it. The background follows grade 3, 4 or 5, defaulting to
    /// cheng, and the number of lit stars equals the grade. Grades 4 and 5 also play a sound and
    /// attach effect1022 or effect1023. A temporary Staff built from baseId supplies the name
    /// formatting.
    /// </summary>
    public GameObject UpdateStaffCarInfo(int baseId, Transform parter, Vector3 pos)
    {
        GameObject obj = Resources.Load("Windows/Welfare/GetStaffPanel") as GameObject;
        GameObject staffInfoPanel = (GameObject)GameObject.Instantiate(obj);
        staffInfoPanel.transform.parent = parter;
        staffInfoPanel.transform.localPosition = pos;
        staffInfoPanel.transform.localScale = Vector3.one;
        BaseStaffTemplate baseStaff = MainScripts.GetDataBase.staff[baseId];
        Transform chooseRoot = staffInfoPanel.transform;
        chooseRoot.gameObject.SetActive(true);
        TweenScale tweenScale = chooseRoot.GetComponent<TweenScale>();
        tweenScale.from = new Vector3(1.0f, 1.0f, 1.0f);
        tweenScale.to = new Vector3(2.0f, 2.0f, 2.0f);
        TweenScale.Begin(chooseRoot.gameObject, 1.0f, new Vector3(2.0f, 2.0f, 2.0f));
        string bg = "z_rw_cheng";
        switch (baseStaff.m_grade)
        {
            case 3:
                bg = "z_rw_lan";
                break;
            case 4:
                bg = "z_rw_zhi"; break;
            case 5:
                bg = "z_rw_cheng"; break;
        }
        chooseRoot.FindChild("bg").GetComponent<UISprite>().spriteName = bg;
        chooseRoot.FindChild("role").GetComponent<UISprite>().spriteName = baseStaff.m_model;
        for (int i = 0; i < baseStaff.m_grade; i++)
        {
            chooseRoot.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
        }
        chooseRoot.FindChild("staffType").GetComponent<UISprite>().spriteName = "type" + baseStaff.m_type;
        Staff _staff = new Staff();
        _staff.SetBaseId(baseId);
        MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(chooseRoot.FindChild("Name"), _staff);
        if (_staff.grade == 4)
        {
            MainScripts.musicManage.PlaySingleMusic(eMusicState.music1018);
            StartCoroutine(LoadStaffEffect("effect1022", Vector3.zero, staffInfoPanel.transform));
        }
        else if (_staff.grade == 5)
        {
            MainScripts.musicManage.PlaySingleMusic(eMusicState.music1018);
            StartCoroutine(LoadStaffEffect("effect1023", Vector3.zero, staffInfoPanel.transform));
        }
        return staffInfoPanel;
    }

    /// <summary>
    /// Same download-then-instantiate pattern as LoadEffect, but parented to a given card so the
    /// effect is destroyed with that card.
    /// </summary>
    IEnumerator LoadStaffEffect(string name, Vector3 pos, Transform parter)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect));
        GameObject go = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name, parter, Resource_Type.Resource_Effect, true);
        go.transform.localPosition = pos;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    #endregion

    #region 签到请求
    /// <summary>
    /// Requests the sign-in dial data. It runs on every open and again after a successful sign-in.
    /// </summary>
    private void SendSiginInPanel()
    {
        ClientSocketData.welfare_Data.getSiginInPanel_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }


    /// <summary>
    /// Applies the sign-in panel reply. Not signed in turns on the main-view welfare dot and
    /// effect. Signed in turns them off only if the first-pay reward is not claimable, so a pending
    /// first-pay claim keeps the dot. That part runs even with the window closed; the rest needs
    /// the panel. The rest swaps the sign/done buttons, writes the day count and refreshes the
    /// lottery counter, slot icons and tab badges.
    /// </summary>
    public void UpdateDialInfo()
    {
        Welfare_Data.GetSiginInPanel_Read dataTmep = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        if (dataTmep.isSigin == 0)
        {
            UpdateLotteryIcon(true);
        }
        else if(dataTmep.isSigin == 1 && ClientSocketData.welfare_Data.firstPay_Read.result!=1){
            UpdateLotteryIcon(false);
        }
        if (m_welfarePanel == null)
        {
            return;
        }
        Transform dialRoot = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        if (dataTmep.isSigin == 0)
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/sigin").gameObject.SetActive(true);
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/donsigin").gameObject.SetActive(false);
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/sigin").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/donsigin").gameObject.SetActive(true);
        }

        m_welfarePanel.transform.FindChild("bg/Welfare2/Label/DayNum").GetComponent<UILabel>().text = dataTmep.siginDay.ToString();
        UpdateTurnTime();
        UpdateDialRewInfo();
        StartCoroutine(UpdateWelfareTab());
    }

    /// <summary>
    /// Refreshes the tab badges one second later, and stops if the window was closed in the
    /// meantime. The dial badge shows when not yet signed in or spins remain. The first-pay badge
    /// shows while the claim is open. The seven-day badge is only switched on here, when any of the
    /// first seven entries has status 1.
    /// </summary>
    IEnumerator UpdateWelfareTab()
    {
        yield return new WaitForSeconds(1.0f);
        if (m_welfarePanel == null)
        {
            yield break;
        }
        if (ClientSocketData.welfare_Data.getSiginInPanel_Read.isSigin == 0 || ClientSocketData.welfare_Data.getSiginInPanel_Read.lotteryTime > 0)
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/message").gameObject.SetActive(true);
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/message").gameObject.SetActive(false);
        }

        if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/message").gameObject.SetActive(true);
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/message").gameObject.SetActive(false);
        }

        if (ClientSocketData.welfare_Data.welfare_Read.welfareList != null)
        {
            for (int i = 0; i < 7; i++)
            {
                if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i].status == 1)
                {
                    m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/message").gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only turns the main-view indicator on; it never clears it.
    /// </summary>
    void UpdateLotteryMessage()
    {
        Welfare_Data.GetSiginInPanel_Read dataTmep = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        if (dataTmep.isSigin == 0)
        {
            UpdateLotteryIcon(true);
        }
    }

    /// <summary>
    /// Sets both the main view's welfare effect and its new-message dot to the same state.
    /// </summary>
    void UpdateLotteryIcon(bool isActive)
    {
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().showFirstPayEff(isActive);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(isActive);
    }


    /// <summary>
    /// Enables or disables the pointer and the sign button together, so neither can start a request
    /// while a spin is in progress.
    /// </summary>
    private void SetLotteryButtonActive(bool isActive)
    {
        m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1").GetComponent<BoxCollider>().enabled = isActive;
        m_welfarePanel.transform.FindChild("bg/Welfare2/button/sigin").GetComponent<BoxCollider>().enabled = isActive;
    }

    /// <summary>
    /// Redraws the eight dial slots from each slot's current level. It assumes siginTypeList[i]
    /// belongs to grid i+1 and that every grid has one template at its level. The list is filled in
    /// grid order, so markList[i] goes to item(i+1); a missing template would shift later slots.
    /// </summary>
    private void UpdateDialRewInfo()
    {
        Transform dialRoot = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        Welfare_Data.GetSiginInPanel_Read dataTmep = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        List<BaseMarkTemplate> markList = new List<BaseMarkTemplate>();
        for (int i = 0; i < DIAL_COUNT; i++)
        {
            foreach (BaseMarkTemplate markTemplate in MainScripts.GetDataBase.mark.Values)
            {
                if (markTemplate.m_grid == i + 1 && markTemplate.m_level == dataTmep.siginTypeList[i].level)
                {
                    markList.Add(markTemplate);
                }
            }
        }

        for (int i = 0; i < markList.Count; i++)
        {
            Transform item = dialRoot.transform.FindChild("item" + (i + 1));
            UpdateTurnTableItem(item, markList[i]);
        }
    }

    /// <summary>
    /// Updates the spin counter and pointer. One or more spins shows the active pointer labelled
    /// "X" plus the count; zero shows the locked pointer. Right after a sign-in, isSign diverts
    /// this call into the unlock effect, which calls back here once the flag is cleared, so the
    /// counter updates after the animation.
    /// </summary>
    private void UpdateTurnTime()
    {
        if (isSign)
        {
            isSign = false;
            StartCoroutine(ShowOpenTrunLock());
            return;
        }
        Transform dialRoot = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        Welfare_Data.GetSiginInPanel_Read dataTmep = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        m_welfarePanel.transform.FindChild("bg/Welfare2/Label/CountNum").GetComponent<UILabel>().text = dataTmep.lotteryTime.ToString();
        if (dataTmep.lotteryTime > 0)
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1").gameObject.SetActive(true);
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1/count").GetComponent<UILabel>().text = "X" + dataTmep.lotteryTime;
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen2").gameObject.SetActive(false);
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen2").gameObject.SetActive(true);
        }
        StartCoroutine(UpdateWelfareTab());
    }

    /// <summary>
    /// 显示转盘解锁
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowOpenTrunLock()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1094", Resource_Type.Resource_Effect));
        Transform effectRoot = m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/effect1094");
        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1094", effectRoot, Resource_Type.Resource_Effect, true);
        effect.GetComponent<EffectHandle>().Auto_Destroy = true;
        yield return new WaitForSeconds(1.5f);
        UpdateTurnTime();
    }

    /// <summary>
    /// Sends the sign-in request. The reply is handled by SiginHandle.
    /// </summary>
    private void SendSiginIn()
    {
        ClientSocketData.welfare_Data.siginIn_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Set by a successful sign-in so the next UpdateTurnTime plays the unlock effect first.
    /// </summary>
    private bool isSign = false;
    /// <summary>
    /// On a successful sign-in reply it arms the unlock animation and re-requests the panel data,
    /// which brings the new sign-in state and spin count. A non-zero result changes nothing.
    /// </summary>
    public void SiginHandle()
    {
        if (ClientSocketData.welfare_Data.siginIn_Read.reslut != 0)
        {
            return;
        }
        isSign = true;
        SendSiginInPanel();
    }
    #endregion

    #region 抽奖请求
    /// <summary>
    /// Starts a spin request. isTrun is set and the buttons are disabled before the reply, so
    /// repeated clicks do not send more requests. The arrow from a previous two-pointer result is
    /// hidden.
    /// </summary>
    private void SendLottery()
    {
        isTrun = true;
        ClientSocketData.welfare_Data.lottery_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        SetLotteryButtonActive(false);
        m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/jiantou").gameObject.SetActive(false);

    }

    /// <summary>
    /// Dial slots won in the current draw, consumed one at a time by GetRewHandle.
    /// </summary>
    private List<int> lotteryRewList = null;
    private int ShowRewId = -1;
    /// <summary>
    /// Handles the lottery reply. A failed result only clears isTrun. On success it copies the
    /// result slots into lotteryRewList, spins straight to the slot for a single result, or to slot
    /// 2 for two or more so the type-0 mark there starts the two-pointer sequence. It then lowers
    /// the local spin count by one and redraws the counter.
    /// </summary>
    public void LotteryHandle()
    {
        if (ClientSocketData.welfare_Data.lottery_Read.reslut != 0)
        {
            isTrun = false;
            return;
        }
        lotteryRewList = new List<int>();
        for (int i = 0; i < ClientSocketData.welfare_Data.lottery_Read.lotteryList.Count; i++)
        {
            lotteryRewList.Add(ClientSocketData.welfare_Data.lottery_Read.lotteryList[i]);
        }
        if (ClientSocketData.welfare_Data.lottery_Read.Lotterlen == 1)
        {
            TurnAround(ClientSocketData.welfare_Data.lottery_Read.lotteryList[0]);
        }
        else if (ClientSocketData.welfare_Data.lottery_Read.Lotterlen >= 2)
        {
            TurnAround(2);//转到指针的指定位置
        }
        ClientSocketData.welfare_Data.getSiginInPanel_Read.lotteryTime--;
        UpdateTurnTime();
    }

    #endregion

    #region VIP等级奖励相关

    /// <summary>
    /// Set to 1 when login-reward data arrives while the VIP panel is already open, instead of
    /// opening the login reward panel on top of it.
    /// </summary>
    public int vipLoginFlag = 0;
    public void VipLoginRewHandle()
    {
        if (MainScripts.GetAnchor.GetComponent<VipHandle>().m_VipPanel == null)
        {
            MainScripts.GetAnchor.GetComponent<VipHandle>().LoginRewPanel();
        }
        else
        {
            vipLoginFlag = 1;
        }
    }

    /// <summary>
    /// Sends the login-reward claim and closes the login reward panel without waiting for the
    /// reply.
    /// </summary>
    private void SendGetLoginRew()
    {
        if (MainScripts.GetAnchor.GetComponent<EquipHandle>().CheckIfPackFull())
        {

        }
        ClientSocketData.welfare_Data.getLoginRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        MainScripts.GetAnchor.GetComponent<VipHandle>().CloseVipLoginRew();
    }


    /// <summary>
    /// Closes the login reward panel again in case it is still open, and on success pops two fixed
    /// reward messages.
    /// </summary>
    public void GetVipLoginRewHandle()
    {
        MainScripts.GetAnchor.GetComponent<VipHandle>().CloseVipLoginRew();
        if (ClientSocketData.welfare_Data.getLoginRew_Read.reslut == 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金*500万");
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("阅历*100");
        }
    }

    #endregion

    #region 激活码礼包相关操作
    /// <summary>
    /// Re-checks the claim button on every input change. EventDelegate.Add is meant to skip a
    /// second copy of the same delegate, so reopening the tab does not stack handlers on the same
    /// input.
    /// </summary>
    void LoadActiveRewPanel()
    {
        UIInput input = m_welfarePanel.transform.FindChild("bg/Welfare3/input/Input").GetComponent<UIInput>();
        EventDelegate.Add(input.onChange, this.CheckIsCanGetActiveRew);
    }
    /// <summary>
    /// Enables the claim button only for non-empty input. While the cooldown runs it returns at
    /// once, so typing cannot re-enable the button early. The button components are looked up on
    /// first use and cached.
    /// </summary>
    private void CheckIsCanGetActiveRew()
    {
        if (cdTime > 0)
        {
            return;
        }
        string str = m_welfarePanel.transform.FindChild("bg/Welfare3/input/Input").GetComponent<UIInput>().value;
        if (getBtnSprite == null)
        {
            getBtnSprite = m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn/Sprite").GetComponent<UISprite>();
            getActiveBtn = m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn").GetComponent<BoxCollider>();
        }
        if (str.Equals(string.Empty))
        {
            getBtnSprite.spriteName = "g_Button2";
            getActiveBtn.enabled = false;
        }
        else
        {
            getBtnSprite.spriteName = "g_Button1";
            getActiveBtn.enabled = true;
        }
    }
    /// <summary>
    /// The cached button parts belong to the current panel. After the panel is destroyed, Unity's
    /// overloaded null check reports them as null, so they are looked up again.
    /// </summary>
    private UISprite getBtnSprite = null;
    private BoxCollider getActiveBtn = null;
    /// <summary>
    /// Seconds left before another activation-code claim is allowed. ClickGetAcitveRew sets it to
    /// 10.
    /// </summary>
    private int cdTime = 0;

    /// <summary>
    /// Counts the cooldown down once per second by scheduling itself again. While time remains it
    /// keeps the button disabled and shows the number in the label. At zero it restores the button
    /// and the plain label. If the window closes mid-countdown, the count still runs and only the
    /// UI updates are skipped.
    /// </summary>
    private IEnumerator StartGetActiveCdTime()
    {
        yield return new WaitForSeconds(1);
        cdTime--;
        if (cdTime > 0)
        {
            if (m_welfarePanel != null)
			{
				if (getBtnSprite == null)
				{
					getBtnSprite = m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn/Sprite").GetComponent<UISprite>();
					getActiveBtn = m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn").GetComponent<BoxCollider>();
				}
                getBtnSprite.spriteName = "g_Button2";
                getActiveBtn.enabled = false;
                m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn/Label").GetComponent<UILabel>().text = "[004375]领取[fe3210](" + cdTime + ")";
            }
            StartCoroutine(StartGetActiveCdTime());
        }
        else
        {
            if (m_welfarePanel != null)
            {
                if (getBtnSprite == null)
                {
                    getBtnSprite = m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn/Sprite").GetComponent<UISprite>();
                    getActiveBtn = m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn").GetComponent<BoxCollider>();
                }
                getBtnSprite.spriteName = "g_Button1";
                getActiveBtn.enabled = true;
                m_welfarePanel.transform.FindChild("bg/Welfare3/getBtn/Label").GetComponent<UILabel>().text = "[004375]领  取";
            }
        }
    }

    /// <summary>
    /// Starts the 10-second cooldown before the code is checked, so rejected codes also wait. A
    /// code shorter than 18 characters, or one not starting with "dg", shows cue 10151 and is not
    /// sent. For example, a 17-character code is rejected even if it starts with "dg".
    /// </summary>
    public void ClickGetAcitveRew()
    {
        cdTime = 10;
        StartCoroutine(StartGetActiveCdTime());
        string str = m_welfarePanel.transform.FindChild("bg/Welfare3/input/Input").GetComponent<UIInput>().value;
        Debug.Log(str);
        if (str.Length < 18 || !str.Substring(0, 2).Equals("dg"))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10151].m_text);
            return;
        }
        SendGetActiveRew(str);
    }

    /// <summary>
    /// On a successful activation reply, pops one message per gift item. Resource slot i pairs its
    /// amount with the i-th name in countStr, and zero amounts are skipped. Each staff id that
    /// exists in the staff table gets a grade-specific cue: 10148 for grade 3, 10149 for grade 4,
    /// 10150 for grade 5, and 10148 for any other grade. Gift items are parsed but not announced.
    /// </summary>
    public void ShowGetActiveRewInfo()
    {
        if (ClientSocketData.welfare_Data.getActivateRew_Read.reslut != 0)
        {
            return;
        }
        string[] countStr = { "钻石", "资金", "人气", "阅历", "体力" };
        int giftId = ClientSocketData.welfare_Data.getActivateRew_Read.id;
        BaseGiftTemplate gift = MainScripts.GetDataBase.gift[giftId];
        int[] resource = CommonFunction.StringToIntArray2(gift.m_resource);
        int[] staff = CommonFunction.StringToIntArray2(gift.m_staff);
        int[,] equip = CommonFunction.StringToIntArray3(gift.m_item);
        for (int i = 0; i < resource.Length; i++)
        {
            if (resource[i] > 0)
            {
                string count = resource[i] + countStr[i];
                string info = CommonFunction.StringWithParameter(MainScripts.GetDataBase.cues[10147].m_text, new string[] { count });
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(info);
            }
        }
        for (int i = 0; i < staff.Length; i++)
        {
            if (staff[i] > 0 && MainScripts.GetDataBase.staff.ContainsKey(staff[i]))
            {
                int grade = MainScripts.GetDataBase.staff[staff[i]].m_grade;
                string name = MainScripts.GetDataBase.staff[staff[i]].m_name;
                int cueId = 10148;
                switch (grade)
                {
                    case 3:
                        cueId = 10148;
                        break;
                    case 4:
                        cueId = 10149;
                        break;
                    case 5:
                        cueId = 10150;
                        break;
                }
                string text = MainScripts.GetDataBase.cues[cueId].m_text;
                string newInfo = CommonFunction.StringWithParameter(text, new string[] { name });
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(newInfo);
            }
        }
    }

    /// <summary>
    /// Stores the code on the request object before sending, because Send serialises the object's
    /// fields.
    /// </summary>
    private void SendGetActiveRew(string str)
    {
        ClientSocketData.welfare_Data.getActivateRew_Write.str = str;
        ClientSocketData.welfare_Data.getActivateRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    #endregion


    #region 充值奖励
    /// <summary>
    /// 更新充值统计
    /// </summary>
    private void UpdateRecharge()
    {
        MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPayCheckArea();
        Transform rewList = m_welfarePanel.transform.FindChild("bg/Welfare4/rewList/list");
        GameObject item = rewList.FindChild("item").gameObject;
        Welfare_Data.RechargeInfo_Read recharge = ClientSocketData.welfare_Data.rechargeInfo_Read;
        // 不同的渠道号 可能充值额度需要变化
        for (int i = 0; i < recharge.stateLen; i++)
        {
            int rechargeId = recharge.rechargeStateList[i].rewId;
            GameObject rewItem;
            if (rewList.FindChild("item" + rechargeId) == null)
            {
                rewItem = (GameObject)GameObject.Instantiate(item);
                rewItem.transform.parent = item.transform.parent;
                rewItem.transform.localScale = item.transform.localScale;
                rewItem.transform.localPosition = new Vector3(0, i * -107, 0);
                rewItem.name = "item" + rechargeId;
            }
            else
            {
                rewItem = rewList.FindChild("item" + rechargeId).gameObject;
            }
            rewItem.gameObject.SetActive(true);
            Transform itemRoot = rewItem.transform;
            Welfare_Data.RechargeState rechargeState = recharge.rechargeStateList[i];
            int rechargeNumber = 0;
            int area = MainScripts.playDataManage.company.companyInfo.area;
            string bitName = string.Empty;
            // Only the first table row for this reward id supplies the threshold, because the loop
            // breaks after it.
            foreach (BaseRechargeTemplate rechargeTemplate in MainScripts.GetDataBase.recharge.Values)
            {
                if (rechargeTemplate.m_type == rechargeId)
                {
                    if (area <= 1)
                    {
                        rechargeNumber = rechargeTemplate.m_level;
                        bitName = "rmb";
                    }
                    else if (area == 2)
                    {
                        rechargeNumber = rechargeTemplate.m_level1;
                        bitName = "NT$";
                    }
                    else if (area == 3)
                    {
                        rechargeNumber = rechargeTemplate.m_level2;
                        bitName = "HK$";
                    }
                    else if (area == 4)
                    {
                        rechargeNumber = rechargeTemplate.m_level3;
                        bitName = "S$";
                    }
                    break;
                }
            }

            m_welfarePanel.transform.FindChild("bg/Welfare4/bg/huobi").GetComponent<UISprite>().spriteName = bitName;
            m_welfarePanel.transform.FindChild("bg/Welfare4/bg/huobi").GetComponent<UISprite>().MakePixelPerfect();

            itemRoot.FindChild("bg/huobi").GetComponent<UISprite>().spriteName = bitName;
            itemRoot.FindChild("bg/huobi").GetComponent<UISprite>().MakePixelPerfect();

            itemRoot.FindChild("pay").GetComponent<UILabel>().text = rechargeNumber.ToString();
            // 需要拼接在一起
            string desc = string.Empty;
            int staffId = 0;
            // All rows with this reward id add their description, one per line. The staff shown is
            // the last row with a non-zero m_staffid.
            foreach (BaseRechargeTemplate rechargeTemplate in MainScripts.GetDataBase.recharge.Values)
            {
                if (rechargeTemplate.m_type == rechargeId)
                {
                    if (desc != string.Empty)
                    {
                        desc += "\n";
                    }
                    desc += rechargeTemplate.m_description;
                    if (rechargeTemplate.m_staffid != 0)
                    {
                        staffId = rechargeTemplate.m_staffid;
                    }
                }
            }
            desc = ToolSet.GetTextWithNewLine(desc);
            itemRoot.FindChild("text/Label").GetComponent<UILabel>().text = desc;
            if (staffId > 0)
            {

                BaseStaffTemplate staffInfo = MainScripts.GetDataBase.staff[staffId];
                Transform staffRoot = itemRoot.FindChild("staff");
                staffRoot.gameObject.SetActive(true);
                staffRoot.FindChild("icon").GetComponent<UISprite>().spriteName = staffInfo.m_model;
                // The staff icon's button index is the staff base id, which RechargeShowStaffInfo
                // receives.
                staffRoot.GetComponent<UIGameButtonMessage>().index = staffId;
            }
            SetButtonState(itemRoot.FindChild("btn"), rechargeState.state, rechargeId);
        }
        float rValue = float.Parse(recharge.payVaule);
        if (rValue > (int)rValue)
        {

        }
        else
        {
            rValue = (int)rValue;
        }
        m_welfarePanel.transform.FindChild("bg/Welfare4/info/pay").GetComponent<UILabel>().text = rValue.ToString();

    }

    /// <summary>
    /// Shows exactly one of three button states: 0 can't claim yet, 1 claimable, 2 already claimed.
    /// Only the claim button receives the reward id, for SendRechaegeRew. Any other state leaves
    /// the buttons as they were.
    /// </summary>
    private void SetButtonState(Transform btn, int state, int index)
    {
        Transform okBtn = btn.FindChild("get");
        Transform notGetBtn = btn.FindChild("canNotGet");
        Transform finished = btn.FindChild("getFinish");
        switch (state)
        {
            case 0:
                okBtn.gameObject.SetActive(false);
                notGetBtn.gameObject.SetActive(true);
                finished.gameObject.SetActive(false);
                break;
            case 1:
                okBtn.gameObject.SetActive(true);
                notGetBtn.gameObject.SetActive(false);
                finished.gameObject.SetActive(false);
                okBtn.GetComponent<UIGameButtonMessage>().index = index;
                break;
            case 2:
                okBtn.gameObject.SetActive(false);
                notGetBtn.gameObject.SetActive(false);
                finished.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Opens the staff file view for a preview Staff built from baseId, with every other field zero
    /// except the 1800 argument.
    /// </summary>
    private void RechargeShowStaffInfo(int baseId)
    {
        Staff staff = new Staff();
        int[] arrayInt = new int[3];
        staff.SetStaffData(0, baseId, 0, 0, 0, 0, 0, 0, 0, 0, arrayInt, 0, 1800, null);
        MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFramRecharge(staff);

    }

    /// <summary>
    /// Claims recharge reward index. The matching reward row has type 5 and subid equal to index.
    /// If its items need more bag slots than are free, a prompt is shown and nothing is sent. For
    /// example, three item rows with positive ids against two free slots blocks the claim. The id
    /// is sent as a byte, so it must fit in 0 to 255.
    /// </summary>
    private void SendRechaegeRew(int index)
    {
        //新加ID 查找BaseRewardTemplate
        BaseRewardTemplate rewardTmep = null;
        foreach (BaseRewardTemplate baseReward in MainScripts.GetDataBase.reward.Values)
        {
            if (baseReward.m_type == 5 && baseReward.m_subid == index)
            {
                rewardTmep = MainScripts.GetDataBase.reward[baseReward.m_Id];
                break;
            }
        }
        if (rewardTmep != null)
        {
            int rewardVaule = 0;
            int[,] equip = CommonFunction.StringToIntArray3(rewardTmep.m_item);
            if (equip != null)
            {
                for (int i = 0; i < equip.GetLength(0); i++)
                {
                    if (equip[i, 0] > 0)
                        rewardVaule++;
                }
            }
            int surplusNumber = MainScripts.GetAnchor.GetComponent<EquipHandle>().SurPackNum();
            if (rewardVaule > surplusNumber)
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("背包不足，请清理背包再尝试领取奖励", "背包不足，请清理背包再尝试领取奖励", TipClickOk_Type.type_none, false);
                return;
            }
        }
        ClientSocketData.welfare_Data.rechargeRew_Write.rewId = (byte)index;
        ClientSocketData.welfare_Data.rechargeRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Handles a successful claim. It marks the state claimed locally, then applies the reward's
    /// effects to the local recharge data. Discount uses and boss-skill and income bonuses add on.
    /// Channel sales keeps the larger of the old and new values. It then announces the reward,
    /// rebuilds the page and refreshes the badges.
    /// </summary>
    public void GetRechargeRewHandle()
    {
        if (ClientSocketData.welfare_Data.rechargeRew_Read.result != 0)
        {
            return;
        }
        for (int i = 0; i < ClientSocketData.welfare_Data.rechargeInfo_Read.rechargeStateList.Count; i++)
        {
            if (ClientSocketData.welfare_Data.rechargeInfo_Read.rechargeStateList[i].rewId == ClientSocketData.welfare_Data.rechargeRew_Read.rewId)
            {
                ClientSocketData.welfare_Data.rechargeInfo_Read.rechargeStateList[i].state = 2;
            }
        }
        int baseId = baseIdByRechargeId(ClientSocketData.welfare_Data.rechargeRew_Read.rewId);
        BaseRewardTemplate rewardTmep = MainScripts.GetDataBase.reward[baseId];
        if (rewardTmep.m_discount > 0)
        {
            ClientSocketData.welfare_Data.rechargeInfo_Read.discountBuyMoney += rewardTmep.m_discount;
        }
        if (rewardTmep.m_channelsale > 0 && rewardTmep.m_channelsale > ClientSocketData.welfare_Data.rechargeInfo_Read.salesAdd)
        {
            ClientSocketData.welfare_Data.rechargeInfo_Read.salesAdd = (byte)rewardTmep.m_channelsale;
        }
        if (rewardTmep.m_bossskill > 0)
        {
            ClientSocketData.welfare_Data.rechargeInfo_Read.bossSkillAdd += (byte)rewardTmep.m_bossskill;
        }
        if (rewardTmep.m_earnings > 0)
        {
            ClientSocketData.welfare_Data.rechargeInfo_Read.incomeAdd += (byte)rewardTmep.m_earnings;
        }
        ShowGetRewHandle(baseId);
        UpdateRecharge();
        UpdateRechargeFlag();
    }

    /// <summary>
    /// Returns the id of the first type-5 reward row whose subid equals index, or 0 if none
    /// matches.
    /// </summary>
    private int baseIdByRechargeId(int index)
    {
        int baseId = 0;
        foreach (BaseRewardTemplate baseReward in MainScripts.GetDataBase.reward.Values)
        {
            if (baseReward.m_type == 5 && baseReward.m_subid == index)
            {
                baseId = baseReward.m_Id;
                break;
            }
        }
        return baseId;
    }
    /// <summary>
    /// 更新充值标示
    /// </summary>
    private void UpdateRechargeFlag()
    {
        bool canGet = canGetRechargeRew();
        m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare4/message").gameObject.SetActive(canGet);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(canGet);
    }
    /// <summary>
    /// True if any recharge reward has state 1, meaning it can be claimed now.
    /// </summary>
    private bool canGetRechargeRew()
    {
        List<Welfare_Data.RechargeState> states = ClientSocketData.welfare_Data.rechargeInfo_Read.rechargeStateList;
        bool bFlag = false;
        for (int i = 0; i < states.Count; i++)
        {
            if (states[i].state == 1)
            {
                bFlag = true;
                break;
            }
        }
        return bFlag;
    }
    /// <summary>
    /// Only raises the main-view dot when a reward is claimable and never clears it, so it is
    /// usable while the window is closed.
    /// </summary>
    public void GetRechargeMessage()
    {
        bool canGet = canGetRechargeRew();
        if (canGet)
        {
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(canGet);
        }
    }


    /// <summary>
    /// Pops one message per non-zero currency field of reward baseId. A staff reward gets a card at
    /// the panel centre, destroyed after 3 seconds.
    /// </summary>
    private void ShowGetRewHandle(int baseId)
    {
        BaseRewardTemplate rewardTemplate = MainScripts.GetDataBase.reward[baseId];
        if (rewardTemplate.m_physical > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("体力+" + rewardTemplate.m_physical);
        }
        if (rewardTemplate.m_money > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金+" + ToolSet.RegularizationIntValue(rewardTemplate.m_money));
        }
        if (rewardTemplate.m_diamond > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("钻石+" + rewardTemplate.m_diamond);
        }
        if (rewardTemplate.m_experience > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("阅历" + rewardTemplate.m_experience);
        }
        if (rewardTemplate.m_fans > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("粉丝" + rewardTemplate.m_fans);
        }
        int[,] equipTmep = CommonFunction.StringToIntArray3(rewardTemplate.m_item);
        if (rewardTemplate.m_staff > 0)
        {
            GameObject staff = UpdateStaffCarInfo(rewardTemplate.m_staff, m_welfarePanel.transform, Vector3.zero);
            Destroy(staff, 3.0f);
        }
    }
    #endregion

    #region 钻石购买绑钻
    /// <summary>
    /// Separate panel for buying money with diamonds, created on demand and not tied to the welfare
    /// panel's lifetime.
    /// </summary>
    private GameObject m_buyMoneyPanel = null;

    private void OpenBuyMoneyPanel()
    {
        if (m_buyMoneyPanel == null)
        {
            LoadingResourceType.GetResourceLoad(out m_buyMoneyPanel, "Windows/Welfare/buyMoneyPanel", MainScripts.GetAnchor.transform, true);

        }
        UpdateBuyMoneyPanel();
    }

    private void CloseBuyMoneyPanel()
    {
        LoadingResourceType.DestoryObject(m_buyMoneyPanel);
    }

    /// <summary>
    /// Draws the money-buy offer. The amount is company level × 300000, so level 5 gives 1,500,000.
    /// The diamond cost is (purchases so far + 1) × 2, so after 3 purchases it is 8. While
    /// discounted purchases remain (discountMoneyTime below discountBuyMoney), the halved cost and
    /// the discount button and marker are shown instead; for example 8 becomes 4.
    /// </summary>
    private void UpdateBuyMoneyPanel()
    {
        Welfare_Data.RechargeInfo_Read dataTmep = ClientSocketData.welfare_Data.rechargeInfo_Read;
        int buyTime = dataTmep.BuyMoneyTime;
        Transform cost = m_buyMoneyPanel.transform.FindChild("item/cost/cost");
        Transform buyMoneyVaule = m_buyMoneyPanel.transform.FindChild("buyMoneyVaule");
        Transform costDia = m_buyMoneyPanel.transform.FindChild("cost");
        int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * 300000;
        buyMoneyVaule.GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(companyLevel);
        int costD = (buyTime + 1) * 2;
        if (ClientSocketData.welfare_Data.rechargeInfo_Read.discountMoneyTime < dataTmep.discountBuyMoney)
        {
            cost.GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(costD / 2).ToString();
            costDia.GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(costD / 2).ToString();
            m_buyMoneyPanel.transform.FindChild("btn/buyBtn").gameObject.SetActive(false);
            m_buyMoneyPanel.transform.FindChild("btn/discountBuy").gameObject.SetActive(true);
            m_buyMoneyPanel.transform.FindChild("item/discount").gameObject.SetActive(true);
        }
        else
        {
            cost.GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(costD);
            costDia.GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(costD);
            m_buyMoneyPanel.transform.FindChild("btn/buyBtn").gameObject.SetActive(true);
            m_buyMoneyPanel.transform.FindChild("btn/discountBuy").gameObject.SetActive(false);
            m_buyMoneyPanel.transform.FindChild("item/discount").gameObject.SetActive(false);
        }
    }

    private void SendBuyMoneyMessage()
    {
        ClientSocketData.welfare_Data.buyMoney_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// After a successful purchase, raises the local purchase count and uses up one discounted
    /// purchase if any remain, then redraws so the next cost and discount state show without a new
    /// recharge-info reply.
    /// </summary>
    public void BuyMoneyHandle()
    {
        if (ClientSocketData.welfare_Data.buyMoney_Read.result != 0)
        {
            return;
        }
        Welfare_Data.RechargeInfo_Read dataTmep = ClientSocketData.welfare_Data.rechargeInfo_Read;
        Debug.LogError(ClientSocketData.welfare_Data.rechargeInfo_Read.BuyMoneyTime);
        dataTmep.BuyMoneyTime++;
        Debug.LogError(ClientSocketData.welfare_Data.rechargeInfo_Read.BuyMoneyTime);
        if (dataTmep.discountMoneyTime < dataTmep.discountBuyMoney)
        {
            dataTmep.discountMoneyTime++;
        }
        UpdateBuyMoneyPanel();
    }


    #endregion
    #endregion
    #endregion
}
