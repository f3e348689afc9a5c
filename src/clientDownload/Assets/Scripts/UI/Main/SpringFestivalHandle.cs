/*
 * Drives a festival event window with two tabs of claimable packs, one built from reward templates
 * of type 3 (red packs) and one from type 2 (recharge tiers), plus the matching button on the main
 * panel. Opening the window loads its prefab, builds each pack's reward icons from the local
 * database and then sends a state request. The public Update...Handle methods apply the reply's
 * per-pack state codes to the buttons. Claiming goes through the Send...Rew methods with a byte
 * id. The ...RewHandle methods then mark the pack as claimed in the cached reply, show the gained
 * rewards and refresh. State lives in the shared ClientSocketData.springFestival_Data objects and
 * in m_springFestival, and methods that search the window's children need it loaded first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SpringFestivalHandle : MonoBehaviour {
    /// <summary>
    /// Eight day labels and eight day names, read by pack position in RoadRedRepack, so at most
    /// eight red-pack templates can be shown; a ninth would index past the arrays.
    /// </summary>
    string[] dayStr = { "1月27日", "1月28日", "1月29日", "1月30日", "1月31日", "2月1日", "2月2日", "2月3日" };
    string[] dayNameStr = { "除夕", "初一", "初二", "初三", "初四", "初五", "初六", "初七" };
    /// <summary>
    /// Instance of the festival window prefab; OpenSpringFestival loads it only when none is held,
    /// and most other methods search it by child path.
    /// </summary>
    GameObject m_springFestival;
    /// <summary>
    /// Type-3 reward templates keyed by m_subid, which serves as the 1-based pack number matching
    /// the RedPackItem children.
    /// </summary>
    Dictionary<int,BaseRewardTemplate> RedRepackTempalte;
    /// <summary>
    /// Type-2 reward templates keyed by m_subid, the 1-based tier number that matches the
    /// rechargeItem children and the key into the limit table.
    /// </summary>
    Dictionary<int, BaseRewardTemplate> rechargeReapckTempalte;
    /// <summary>
    /// Last effect instance created by either effect coroutine; each run overwrites it.
    /// </summary>
    GameObject m_firstPayEff;
	// Use this for initialization
	void Start () {

	}


    /// <summary>
    /// Masks the main view, shows the recharge tab, then fills both lists. Each fill ends by
    /// sending its state request, so button states appear only after the replies are read.
    /// </summary>
    void OpenSpringFestival(int type)
    {
        if (m_springFestival == null)
        {
            LoadingResourceType.GetResourceLoad(out m_springFestival, "Windows/SpringFestival/SpringFestival", MainScripts.GetAnchor.transform, true);
        }
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
        ChooseSpringTab(1);
        RoadRedRepack();
        RoadRechargeReapck();

    }
    void CloseSpringFestival()
    {
        LoadingResourceType.DestoryObject(m_springFestival);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
    }

    /// <summary>
    /// Index 0 shows the red-pack list and 1 the recharge list; any other index leaves both as they
    /// are.
    /// </summary>
    void ChooseSpringTab(int index)
    {

        switch (index)
        {

            case 0:
                m_springFestival.transform.FindChild("redRepack").gameObject.SetActive(true);
                m_springFestival.transform.FindChild("rechargeReapck").gameObject.SetActive(false);
            break;
            case 1:
                m_springFestival.transform.FindChild("redRepack").gameObject.SetActive(false);
                m_springFestival.transform.FindChild("rechargeReapck").gameObject.SetActive(true);
            break;
        }


    }

    /// <summary>
    /// Rebuilds the map from the whole reward table, then fills each RedPackItem slot by position.
    /// Example: templates with m_subid 1, 2, 3 give Count 3, and slot i reads key i + 1, so slot 0
    /// shows subid 1 with the first day label. Subids must run 1 to Count without gaps or the
    /// indexer throws KeyNotFoundException, and a repeated subid makes Add throw ArgumentException.
    /// </summary>
    public void RoadRedRepack()
    {
        RedRepackTempalte = new Dictionary<int, BaseRewardTemplate>();
        foreach (BaseRewardTemplate td in MainScripts.GetDataBase.reward.Values)
        {
            if (td.m_type == 3)
            {
                RedRepackTempalte.Add(td.m_subid, td);

            }
        }

        Transform redpackGrid = m_springFestival.transform.FindChild("redRepack/packList");


        for (int i = 0; i < RedRepackTempalte.Count; i++)
        {
            BaseRewardTemplate rr = RedRepackTempalte[i + 1];
            GameObject item1 = redpackGrid.FindChild("RedPackItem" + (i + 1)).gameObject;
            UpdateRew(item1.transform.FindChild("rew"), rr);
            item1.transform.FindChild("day").GetComponent<UILabel>().text = dayStr[i];
            item1.transform.FindChild("dayname").GetComponent<UILabel>().text = dayNameStr[i];
            // Stores the 1-based pack number on the get button's message component.
            item1.transform.FindChild("button/get").GetComponent<UIGameButtonMessage>().index = i + 1;
        }

        SendRedPackList();

    }

    /// <summary>
    /// Sends the red-pack state request through the game connection's write cache;
    /// UpdateRedPackListHandle reads the reply from springFestivalRedPack_Read.
    /// </summary>
    void SendRedPackList()
    {
        ClientSocketData.springFestival_Data.springFestivalRedPack_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Shows one of four buttons per pack from its state: 0 donGet, 1 get, 2 geted, 3 pastDue;
    /// other values leave the buttons untouched. The loop runs to st.len, so len must not exceed
    /// redPackStateList.Count, and each id must match a RedPackItem child or FindChild returns
    /// null.
    /// </summary>
    public void UpdateRedPackListHandle()
    {
        SpringFestival_Data.SpringFestivalRedPack_Read st = ClientSocketData.springFestival_Data.springFestivalRedPack_Read;
        Transform redpackGrid = m_springFestival.transform.FindChild("redRepack/packList");
        for (int i = 0; i < st.len; i++)
        {
            int id = st.redPackStateList[i].id;
            int state = st.redPackStateList[i].state;
            Transform item1 = redpackGrid.FindChild("RedPackItem" + id + "/button");

            switch (state)
            {
                case 0:
                    item1.FindChild("get").gameObject.SetActive(false);
                    item1.FindChild("pastDue").gameObject.SetActive(false);
                    item1.FindChild("geted").gameObject.SetActive(false);
                    item1.FindChild("donGet").gameObject.SetActive(true);
                break;
                case 1:
                    item1.FindChild("get").gameObject.SetActive(true);
                    item1.FindChild("pastDue").gameObject.SetActive(false);
                    item1.FindChild("geted").gameObject.SetActive(false);
                    item1.FindChild("donGet").gameObject.SetActive(false);
                break;
                case 2:
                    item1.FindChild("get").gameObject.SetActive(false);
                    item1.FindChild("pastDue").gameObject.SetActive(false);
                    item1.FindChild("geted").gameObject.SetActive(true);
                    item1.FindChild("donGet").gameObject.SetActive(false);
                break;
                case 3:
                    item1.FindChild("get").gameObject.SetActive(false);
                    item1.FindChild("pastDue").gameObject.SetActive(true);
                    item1.FindChild("geted").gameObject.SetActive(false);
                    item1.FindChild("donGet").gameObject.SetActive(false);
                break;

            }

        }
        // Refreshes the red-pack tab flag from the same states.
        UpdateRedPackFlag();
    }
    /// <summary>
    /// Sends the recharge state request; UpdateRechargeReapckHandle reads its reply from
    /// springFestivalRecharge_Read.
    /// </summary>
    void SendRechargeReapckList()
    {
        ClientSocketData.springFestival_Data.springFestivalRecharge_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Writes the reply's total into the header label, then sets each tier's buttons: 0 cannoGet, 1
    /// get, 2 geted. The staff reward effect stays visible until the tier is claimed (state 2).
    /// </summary>
    public void UpdateRechargeReapckHandle()
    {
        SpringFestival_Data.SpringFestivalRecharge_Read st = ClientSocketData.springFestival_Data.springFestivalRecharge_Read;
        Transform rechargeGrid = m_springFestival.transform.FindChild("rechargeReapck/packList");
        m_springFestival.transform.FindChild("rechargeReapck/bg/total").GetComponent<UILabel>().text = st.vaule.ToString();
        for (int i = 0; i < st.len; i++)
        {
            int id = st.rechargeStateList[i].id;
           
            int state = st.rechargeStateList[i].state;
            // The staff card under rew is a clone made in UpdateRew, and Unity names clones with a
            // (Clone) suffix, so the lookup path below is rew/StaffRew(Clone)/effect.
            Transform rechargePanel = rechargeGrid.FindChild("rechargeItem" + id);
            Transform item1 = rechargeGrid.FindChild("rechargeItem" + id + "/button");

         


            switch (state)
            {

                case 0:
                    item1.FindChild("get").gameObject.SetActive(false);
                    item1.FindChild("geted").gameObject.SetActive(false);
                    item1.FindChild("cannoGet").gameObject.SetActive(true);
                    SetStaffRewState(rechargePanel.transform.FindChild("rew/StaffRew(Clone)/effect"), true);
                break;
                case 1:
                    item1.FindChild("get").gameObject.SetActive(true);
                    item1.FindChild("geted").gameObject.SetActive(false);
                    item1.FindChild("cannoGet").gameObject.SetActive(false);
                    SetStaffRewState(rechargePanel.transform.FindChild("rew/StaffRew(Clone)/effect"), true);

                break;
                case 2:
                    item1.FindChild("get").gameObject.SetActive(false);
                    item1.FindChild("geted").gameObject.SetActive(true);
                    item1.FindChild("cannoGet").gameObject.SetActive(false);
                    SetStaffRewState(rechargePanel.transform.FindChild("rew/StaffRew(Clone)/effect"), false);
                break;

            }

        }

        // Both the tab flag and the main-button flag are recomputed after the states change.
        UpdateRechargePackFlag();

        CheckAndUpdateIconEffect();
    }
    /// <summary>
    /// Same pattern as RoadRedRepack for type-2 templates. The tier threshold label comes from the
    /// limit table at key i + 1, so limit needs an entry for every tier number.
    /// </summary>
    public void RoadRechargeReapck()
    {
        rechargeReapckTempalte = new Dictionary<int, BaseRewardTemplate>();
        GameObject rechargeObj = Resources.Load("Windows/SpringFestival/rechargeItem") as GameObject;
        foreach (BaseRewardTemplate td in MainScripts.GetDataBase.reward.Values)
        {
            if (td.m_type == 2)
            {
                rechargeReapckTempalte.Add(td.m_subid, td);
               
            }
        }

        Transform rechargeGrid = m_springFestival.transform.FindChild("rechargeReapck/packList");


        for (int i = 0; i < rechargeReapckTempalte.Count; i++)
        {
            BaseRewardTemplate rr = rechargeReapckTempalte[i + 1];
            GameObject item1 = rechargeGrid.FindChild("rechargeItem" +(i + 1)).gameObject;
            item1.transform.FindChild("vaule").GetComponent<UILabel>().text = MainScripts.GetDataBase.limit[i + 1].m_rmb.ToString();
            UpdateRew(item1.transform.FindChild("rew"), rr);
            item1.transform.FindChild("button/get").GetComponent<UIGameButtonMessage>().index = i + 1;
        }
        SendRechargeReapckList();

    }

    /// <summary>
    /// Clones the hidden template children resRew, ItemRew and StaffRew under rew, one per non-zero
    /// reward part, in a fixed order: money, diamond, physical, experience, fans, items, staff. Num
    /// counts the placed icons and sets x to Num * 65. For example, money, diamond and one item
    /// land at x 0, 65 and 130. The staff card is shifted right by 10 and down by 6.23.
    /// </summary>
    void UpdateRew(Transform rew, BaseRewardTemplate rewardTemplate)
    {
        int Num = 0;

        Transform rew1 = rew.FindChild("resRew");
        Transform rew2 = rew.FindChild("ItemRew");
        Transform rew3 = rew.FindChild("StaffRew");
        if (rewardTemplate.m_money > 0)
        {
            GameObject item = UnityEngine.Object.Instantiate(rew1.gameObject) as GameObject;
            item.gameObject.SetActive(true);
            item.transform.parent = rew;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(Num * 65, 0, 0);
            item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1010-1";
            item.transform.FindChild("Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(rewardTemplate.m_money);
            Num++;
        }
        if (rewardTemplate.m_diamond > 0)
        {

            GameObject item = UnityEngine.Object.Instantiate(rew1.gameObject) as GameObject;
            item.gameObject.SetActive(true);
            item.transform.parent = rew;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(Num * 65, 0, 0);
            item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1011_1";
            item.transform.FindChild("Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(rewardTemplate.m_diamond);
            Num++;
        }

        if (rewardTemplate.m_physical > 0)
        {

            GameObject item = UnityEngine.Object.Instantiate(rew1.gameObject) as GameObject;
            item.gameObject.SetActive(true);
            item.transform.parent = rew;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(Num * 65, 0, 0);
            item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1009_1";
            item.transform.FindChild("Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(rewardTemplate.m_physical);
            Num++;
        }

        if (rewardTemplate.m_experience > 0)
        {

            GameObject item = UnityEngine.Object.Instantiate(rew1.gameObject) as GameObject;
            item.gameObject.SetActive(true);
            item.transform.parent = rew;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(Num * 65, 0, 0);
            item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "z_ico_jy";
            item.transform.FindChild("Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(rewardTemplate.m_experience);
            Num++;
        }

        if (rewardTemplate.m_fans > 0)
        {

            GameObject item = UnityEngine.Object.Instantiate(rew1.gameObject) as GameObject;
            item.gameObject.SetActive(true);
            item.transform.parent = rew;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(Num * 65, 0, 0);
            item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "z_ico_Fans";
            item.transform.FindChild("Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(rewardTemplate.m_fans);
            Num++;
        }

        // Each row holds an item id in column 0 and a count in column 1. A null result means no
        // items, and rows with count 0 are skipped without advancing Num.
        int[,] rewardItemArr = CommonFunction.StringToIntArray3(rewardTemplate.m_item);

        if (rewardItemArr != null)
        {
            for (int i = 0; i < rewardItemArr.GetLength(0); i++)
            {
                if (rewardItemArr[i, 1] == 0)
                {
                    continue;
                }
                GameObject item = UnityEngine.Object.Instantiate(rew2.gameObject) as GameObject;
                item.gameObject.SetActive(true);
                item.transform.parent = rew;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(Num * 65, 0, 0);
                // The icon comes from the item table, so every item id in m_item needs an entry
                // there.
                item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = MainScripts.GetDataBase.item[rewardItemArr[i, 0]].m_icon;
                item.transform.FindChild("Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(rewardItemArr[i, 1]);
                Num++;
            }
        }



        if (rewardTemplate.m_staff > 0)
        {

            GameObject item = UnityEngine.Object.Instantiate(rew3.gameObject) as GameObject;
            item.gameObject.SetActive(true);
            item.transform.parent = rew;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(Num * 65 + 10, -6.23f, 0);
            item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = MainScripts.GetDataBase.staff[rewardTemplate.m_staff].m_model;
            // The staff card carries the staff id on its button message.
            item.GetComponent<UIGameButtonMessage>().index = rewardTemplate.m_staff;
            // The effect starts hidden; UpdateRechargeReapckHandle shows it for unclaimed tiers.
            item.transform.FindChild("effect").gameObject.SetActive(false);
            Num++;
        }


    }

    /// <summary>
    /// Waits for the effect1083 bundle download, then instantiates it under partner and keeps it in
    /// m_firstPayEff.
    /// </summary>
    IEnumerator LoaRewStaffPanelEff(Transform partner)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(@"Effect/Object/", "effect1083", Resource_Type.Resource_Effect));
        m_firstPayEff =  MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1083", partner , Resource_Type.Resource_Effect, true);
    }

    void SetStaffRewState(Transform partner,bool isActive)
    {
        partner.gameObject.SetActive(isActive);

    }


    /// <summary>
    /// The id is cast to byte, so only values 0 to 255 are sent unchanged; 256 would go out as 0.
    /// </summary>
    void SendGetRechargeRew(int index)
    {
        SpringFestival_Data.SpringFestivalRechargeRew_Write wt = ClientSocketData.springFestival_Data.springFestivalRechargeRew_Write;
        wt.getId = (byte)index;
        wt.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }


    /// <summary>
    /// Ignores any non-zero result. On success it marks the matching entry as claimed (state 2) in
    /// the cached recharge reply, without asking the server again. It then looks up the reward's
    /// table id, plays the reward text, and redraws the list, the icon flag and the tab flag.
    /// </summary>
    public void RechargeRewHandle()
    {
        
        SpringFestival_Data.SpringFestivalRechargeRew_Read st = ClientSocketData.springFestival_Data.springFestivalRechargeRew_Read;
        if (st.result != 0)
        {
            return;
        }
        
        int id = st.id;
        SpringFestival_Data.SpringFestivalRecharge_Read rt = ClientSocketData.springFestival_Data.springFestivalRecharge_Read;
        for (int i = 0; i < rt.rechargeStateList.Count; i++)
        {
            
            if (rt.rechargeStateList[i].id == id )
            {
                rt.rechargeStateList[i].state = 2;
                break;
            }
            

        }
        int reapckBaseId = 0;
        // There is no break, so if several type-2 templates share the subid, the last one
        // enumerated wins. A result of 0 means no match, and no reward text is shown.
        foreach (BaseRewardTemplate td in MainScripts.GetDataBase.reward.Values)
        {
            if (td.m_type == 2 && td.m_subid == id)
            {
                reapckBaseId = td.m_Id;
            }
        }

        if (reapckBaseId > 0)
        {
            ShowGetRewHandle(reapckBaseId);
        }
        UpdateRechargeReapckHandle();
        CheckAndUpdateIconEffect();
        UpdateRedPackFlag();

    }

    void SendRedPackRew(int index)
    {
        SpringFestival_Data.SpringFestivalRedPackRew_Write wt = ClientSocketData.springFestival_Data.springFestivalRedPackRew_Write;
        wt.getId = (byte)index;
        wt.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Mirror of RechargeRewHandle for red packs, using type-3 templates and the cached red-pack
    /// reply.
    /// </summary>
    public void RedPackRewHandle()
    {
        SpringFestival_Data.SpringFestivalRedPackRew_Read st = ClientSocketData.springFestival_Data.springFestivalRedPackRew_Read;
        if (st.result != 0)
        {
            return;
        }

        int id = st.id;
        SpringFestival_Data.SpringFestivalRedPack_Read rt = ClientSocketData.springFestival_Data.springFestivalRedPack_Read;
        for (int i = 0; i < rt.redPackStateList.Count; i++)
        {

            if (rt.redPackStateList[i].id == id)
            {
                rt.redPackStateList[i].state = 2;
                break;
            }


        }
        int reapckBaseId = 0;
        foreach (BaseRewardTemplate td in MainScripts.GetDataBase.reward.Values)
        {
            if (td.m_type == 3 && td.m_subid == id)
            {
                reapckBaseId = td.m_Id;
            }
        }

        if (reapckBaseId > 0)
        {
            ShowGetRewHandle(reapckBaseId);
        }
        UpdateRedPackListHandle();
        CheckAndUpdateIconEffect();
        UpdateRedPackFlag();

    }
    /// <summary>
    /// Reads the event state: 0 shows the button and its effect with the new-message flag off, 1 to
    /// 3 show both with the flag on, 4 hides the button, and any other value changes nothing.
    /// </summary>
    public void ShowSpringFestivelIcon()
    {
        int state = ClientSocketData.springFestival_Data.springFestivalState_Read.state;
        Transform springFestivalBtn = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/springFestivalBtn");
        switch (state)
        {

            case 0:
                springFestivalBtn.gameObject.SetActive(true);

                StartCoroutine(LoadFirstPayEff(springFestivalBtn));
                SetFuliEffectActive(false);
                break;

            case 1:
            case 2:
            case 3:
                springFestivalBtn.gameObject.SetActive(true);

                StartCoroutine(LoadFirstPayEff(springFestivalBtn));
                SetFuliEffectActive(true);
                break;

            case 4:
                springFestivalBtn.gameObject.SetActive(false);
                break;

        }

        

    }

    /// <summary>
    /// Loads effect1084 under the button's firstPayEff child and sets its local z to -100. A null
    /// parter does nothing. The early exit keeps repeat calls from adding another copy once a child
    /// exists at that path.
    /// </summary>
    IEnumerator LoadFirstPayEff(Transform parter)
    {
        if (parter != null)
        {
            if (parter.transform.FindChild("firstPayEff/effect1084") != null)
            {
                yield break;
            }
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(@"Effect/Object/", "effect1084", Resource_Type.Resource_Effect));
            m_firstPayEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1084", parter.transform.FindChild("firstPayEff"), Resource_Type.Resource_Effect, true);
            m_firstPayEff.transform.localPosition = new Vector3(0, 0, -100);
        }
    }

    /// <summary>
    /// Only forwards to SetSpringFestivalIconFlag, which toggles the newMessage marker on the main
    /// button.
    /// </summary>
    void SetFuliEffectActive(bool isActive)
    {
        SetSpringFestivalIconFlag(isActive);
    }
    /// <summary>
    /// The new-message flag is on when any recharge or red-pack entry is claimable (state 1). When
    /// none is, SetSpringFestivalIconEffect decides whether the icon effect can also go. Example:
    /// recharge states 2, 2, 0 with all red packs at 2 turn the flag off but keep the effect,
    /// because a state 0 remains.
    /// </summary>
    void CheckAndUpdateIconEffect()
    {
        SpringFestival_Data.SpringFestivalRecharge_Read st = ClientSocketData.springFestival_Data.springFestivalRecharge_Read;
        SpringFestival_Data.SpringFestivalRedPack_Read st1 = ClientSocketData.springFestival_Data.springFestivalRedPack_Read;
        bool isActiveEffect = false;
        foreach(SpringFestival_Data.SpringFestivalState sfs in st.rechargeStateList)
        {
            if(sfs.state == 1)
            {
                isActiveEffect = true;
                break;

            }
        }


        foreach (SpringFestival_Data.SpringFestivalState sfs in st1.redPackStateList)
        {
            if (sfs.state == 1)
            {
                isActiveEffect = true;
                break;

            }
        }

        SetFuliEffectActive(isActiveEffect);
        if (!isActiveEffect)
        {
            SetSpringFestivalIconEffect();
        }
    }

    /// <summary>
    /// Builds a throwaway Staff from a base id with zero attributes, free state and NormalStaff
    /// type, and opens the staff file view for it.
    /// </summary>
    void SpringFestivalShowStaffInfo(int baseId)
    {
        Staff td = new Staff();
        int[] atttr = new int[3] { 0, 0, 0 };
        td.SetStaffData(0, baseId, 0, 0, 0, 0, 0, 0, (byte)StaffState.StaffFree, (byte)StaffType.NormalStaff, atttr, 0, 1800, null);
        MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(td, false);

    }


    /// <summary>
    /// Flag on the red-pack tab button, lit when any red pack has state 1.
    /// </summary>
    void UpdateRedPackFlag()
    {
        SpringFestival_Data.SpringFestivalRedPack_Read st1 = ClientSocketData.springFestival_Data.springFestivalRedPack_Read;

        bool isActiveEffect = false;
        foreach (SpringFestival_Data.SpringFestivalState sfs in st1.redPackStateList)
        {
            if (sfs.state == 1)
            {
                isActiveEffect = true;
                break;

            }
        }
        Transform effect = m_springFestival.transform.FindChild("mainpanel/left/chooseButton/redPacked/flag");
        effect.gameObject.SetActive(isActiveEffect);
    }

    /// <summary>
    /// Same as UpdateRedPackFlag, for the recharge tab button.
    /// </summary>
    void UpdateRechargePackFlag()
    {
        SpringFestival_Data.SpringFestivalRecharge_Read st = ClientSocketData.springFestival_Data.springFestivalRecharge_Read;

        bool isActiveEffect = false;
        foreach (SpringFestival_Data.SpringFestivalState sfs in st.rechargeStateList)
        {
            if (sfs.state == 1)
            {
                isActiveEffect = true;
                break;

            }
        }
        Transform effect = m_springFestival.transform.FindChild("mainpanel/left/chooseButton/rechargePacket/flag");
        effect.gameObject.SetActive(isActiveEffect);
    }

    /// <summary>
    /// Hides the main button's firstPayEff child only when no entry in either list is in state 0 or
    /// 1, that is, every pack is at 2 or 3. It never turns the effect back on.
    /// </summary>
    void SetSpringFestivalIconEffect()
    {
        bool isActive = false;
        SpringFestival_Data.SpringFestivalRecharge_Read rt = ClientSocketData.springFestival_Data.springFestivalRecharge_Read;
        foreach(SpringFestival_Data.SpringFestivalState rs in rt.rechargeStateList)
        {
            if (rs.state == 1 || rs.state == 0)
            {
                isActive = true;
                break;
            }
        }


        SpringFestival_Data.SpringFestivalRedPack_Read st1 = ClientSocketData.springFestival_Data.springFestivalRedPack_Read;

        foreach (SpringFestival_Data.SpringFestivalState sfs in st1.redPackStateList)
        {
            if (sfs.state == 1 || sfs.state == 0)
            {
                isActive = true;
                break;
            }
        }

        if (!isActive)
        {
            Transform effect =  MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/springFestivalBtn/firstPayEff");
            if (effect != null) {

                effect.gameObject.SetActive(false);
            
            }

        }


    }

    /// <summary>
    /// Shows or hides the newMessage child of the main festival button; the path must exist or
    /// FindChild returns null.
    /// </summary>
    void SetSpringFestivalIconFlag(bool isActive)
    {

        string Path = "Right-Btns/springFestivalBtn/newMessage";
        Transform springFestivalBtn = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild(Path);
        (springFestivalBtn as Transform).gameObject.SetActive(isActive);
    }


    /// <summary>
    /// Plays one floating message per non-zero reward part of reward entry baseId, in the order
    /// physical, money, diamond, experience, fans, items. A staff reward instead gets a card from
    /// WelfareViewHandle, placed under the window and destroyed after three seconds.
    /// </summary>
    void ShowGetRewHandle(int baseId)
    {
        BaseRewardTemplate br = MainScripts.GetDataBase.reward[baseId];
        if (br.m_physical > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("体力+" + br.m_physical);
        }
        if (br.m_money > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金+" + br.m_money);
        }
        if (br.m_diamond > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("钻石+" + br.m_diamond);
        }

        if (br.m_experience > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("阅历" + br.m_experience);
        }
        if (br.m_fans > 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("粉丝" + br.m_fans);
        }

        int[,] rewardItemArr = CommonFunction.StringToIntArray3(br.m_item);

        if (rewardItemArr != null)
        {
            for (int i = 0; i < rewardItemArr.GetLength(0); i++)
            {
                if (rewardItemArr[i, 1] == 0)
                {
                    continue;
                }
                // The message joins the item table name and the row's count; for example, a count
                // of 5 gives the name followed by *5.
                ItemBase ib = MainScripts.GetDataBase.item[rewardItemArr[i, 0]];
                string name = ib.m_name + "*" + rewardItemArr[i, 1];
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得" + name);
            }
        }

        if (br.m_staff > 0)
        {
            GameObject economics = MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().UpdateStaffCarInfo(br.m_staff, m_springFestival.transform, Vector3.zero);
            Destroy(economics, 3f);
        }

    }
	
}
