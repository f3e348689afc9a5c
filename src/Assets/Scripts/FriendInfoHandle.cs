/*
 * Runs the friend window and the gift panel. In the editor it loads both from Resources; otherwise
 * it downloads asset bundles before making instances. The friend window has three tabs that share
 * one row prefab: 0 for friends, 1 for suggested players or a search result, and 2 for incoming
 * requests. Rows are built from lists already stored in ClientSocketData.friend_Data, and actions
 * go out as socket requests. A row button click stores playerID, subItem and selectStatus, and the
 * confirm button of the message panel reads them later, so the two clicks must happen in that
 * order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 好友信息处理
/// </summary>
public class FriendInfoHandle : MonoBehaviour
{
    #region 公共变量
    //好友信息面板
    public GameObject m_friendInfoPanel;
    //赠送好友面板
    GameObject m_lendFriendPanel;
    #endregion
    #region 私有变量
    //当前面板
    int currentPanel = 0;
    //条目
    GameObject item;
    //条目列表
    Transform itemList;
    //好友信息列表
    List<Friend_Data.FriendInfo> dataList;
    //操作用户ID
    int playerID;
    //操作状态
    int selectStatus = 0;
    //条目索引
    int subItem = 0;
    #endregion
    #region 系统函数
    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {

    }
    void Update()
    {

    }
    #region 好友面板
    #region 响应事件
    /// <summary>
    /// 打开好友信息面板
    /// </summary>
    public void OpenFriendInfoHandle()
    {
        // Turns on the shared background mask behind the window; CloseFriendInfoView turns it off
        // again.
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
        // In the editor, assets come straight from Resources; other builds go through the asset
        // bundle coroutine, which ends with the same setup steps.
        if (MainScripts.isEditor)
        {
            // The panel is built only if none exists yet, so reopening reuses the current instance
            // and only refreshes it.
            if (m_friendInfoPanel == null)
            {
                LoadingResourceType.GetResourceLoad(out m_friendInfoPanel, "Windows/FriendView/FriendInfoPanel", MainScripts.GetAnchor.transform.FindChild("FriendPanel"), true);
                
            }
            
                // Loads the prefab asset itself, not an instance; UpdateFriendInfoList and
                // QueryInfoCallBack clone it once per row.
                item = Resources.Load("Windows/FriendView/FriendInfoItem") as GameObject;
                // Clears the remembered row so an earlier selection does not carry over into the
                // reopened window.
                subItem = 0;
                
                m_friendInfoPanel.transform.localScale = Vector3.one;
                Debug.LogError("ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount =" + ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount);
                
                // Only shows the badge here and never hides it; GetFriendInvitation handles both
                // cases.
                if (ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount > 0)
                {
                    m_friendInfoPanel.transform.FindChild("newMessage/newMessageLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount.ToString();
                    m_friendInfoPanel.transform.FindChild("newMessage").gameObject.SetActive(true);
                }
            // Opening on tab 0 only sends the friend list request; the rows appear once
            // GetFriendInfo runs on the stored reply.
            ClickChooseFriend(0);
            }
            else
            {
                StartCoroutine(LoadFriendInfoPanel(0));
            }
        }
    IEnumerator LoadFriendInfoPanel (int temp)
	{
		// Each yield waits for its download coroutine to finish, so both bundles are ready before
		// InstanceObject is called below.
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty , "FriendInfoPanel" , Resource_Type.Resource_Windows));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty , "FriendInfoItem" , Resource_Type.Resource_Windows));

		
		m_friendInfoPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FriendInfoPanel" , MainScripts.GetAnchor.transform.FindChild("FriendPanel"), Resource_Type.Resource_Windows , true);
		// The row is made as a loose instance with no parent and then serves as the template that
		// later rows are cloned from.
		item = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FriendInfoItem" , null, Resource_Type.Resource_Windows , true);
        m_friendInfoPanel.transform.localScale = Vector3.one;
                subItem = 0;
        Debug.LogError("ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount =" + ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount);
                
        if (ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount > 0)
        {
            m_friendInfoPanel.transform.FindChild("newMessage/newMessageLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount.ToString();
            m_friendInfoPanel.transform.FindChild("newMessage").gameObject.SetActive(true);
        }
        ClickChooseFriend(0);
    }
    /// <summary>
    /// Selects the friends tab, the same last step that both open paths take.
    /// </summary>
    void LoadWindowsOnFinished()
    {
        ClickChooseFriend(0);
    }

    #endregion
    #endregion
    #region 礼物赠送
    #region 响应事件
    /// <summary>
    /// 打开赠送礼物面板
    /// </summary>
    public void OpenLendFriendPanel()
    {
        // The gift panel is loaded again on every call, with no check for an existing instance,
        // and it hangs under the anchor root rather than under FriendPanel.
        if (MainScripts.isEditor)
        {
            LoadingResourceType.GetResourceLoad(out m_lendFriendPanel, "Windows/FriendView/LendFriendPanel", MainScripts.GetAnchor.transform, true);
            MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
            UpdateLendFriendPanel();
        }
        else
        {
            StartCoroutine(LoadLendFriendPanel(1));
        }
    }
    IEnumerator LoadLendFriendPanel (int temp)
	{
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty , "LendFriendPanel" , Resource_Type.Resource_Windows));
		
		m_lendFriendPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("LendFriendPanel",  MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
        UpdateLendFriendPanel();
    }
 
    #region 局部函数
    /// <summary>
    /// 刷新赠送面板
    /// </summary>
    void UpdateLendFriendPanel()
    {
        // Entry i fills the child named "Rewards" + (i + 1), so entry 0 goes to
        // "Rewards1/num/Num". If infoList is empty, nothing is written, not even lendCount.
        for (int i = 0; i < ClientSocketData.friend_Data.lendFriend_Read.infoList.Count; i++)
        {
            ToolSet.setTextNumToPicture(m_lendFriendPanel.transform.FindChild("Rewards" + (i + 1) + "/num/Num").gameObject, ToolSet.RegularizationIntValue((int)ClientSocketData.friend_Data.lendFriend_Read.infoList[i].count), 25);
            // Sits inside the loop, so it writes the same inviteCount once per entry.
            m_lendFriendPanel.transform.FindChild("lendCount").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.lendFriend_Read.inviteCount.ToString();
        }
    }
    /// <summary>
    /// 发送领取赠送品请求
    /// </summary>
    void ClickGetLendFriendReward()
    {
        Debug.Log("ClickGetLendFriendReward");
        // Sends only the window and command ids through the shared write cache. The reply is
        // handled by GetLendFriendRewardCallBack.
        ClientSocketData.friend_Data.getLendFriend_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_LEND_GIVE, ClientSocketData.clientTcp_Game.clientTcp.writeCache);//礼物赠送协议
    }
    /// <summary>
    /// 领取赠送品返回
    /// </summary>
    public void GetLendFriendRewardCallBack()
    {
        // Hides the mask, shows a success message and destroys the gift panel, which
        // OpenLendFriendPanel builds again the next time.
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("领取成功!!", true, null, null));
        LoadingResourceType.DestoryObject(m_lendFriendPanel);
    }
    #endregion

    #endregion
    #endregion
    #endregion
    #region 局部函数
    /// <summary>
    /// 选择朋友类型
    /// </summary>
    void ClickChooseFriend(int index)
    {
        // The tab saved here decides what FriendBtn1Click and FriendBtn2Click do with a row.
        currentPanel = index;
        Transform its;
        // Tab 1 has its own container, while tabs 0 and 2 share the "list" container.
        if (index == 1)
        {
            its = m_friendInfoPanel.transform.FindChild("MakeFriend/ItemListPanel");
        }
        else
        {
            its = m_friendInfoPanel.transform.FindChild("list/ItemListPanel");
        }
        //删除 之前item
        for (int i = 0; i < its.childCount; i++)
        {
            GameObject its_item = its.GetChild(i).gameObject;
            Destroy(its_item);
        }

        // The selected tab's label gets the light color and the other two get the dark blue, so
        // exactly one label stands out for index 0 to 2.
        m_friendInfoPanel.transform.FindChild("Button/ChooseButton/MyFriend/name").gameObject.GetComponent<UILabel>().color = index == 0 ? new Color(234f / 255f, 246f / 255f, 253f / 255f) : new Color(0, 67f / 255f, 116f / 255f);
        m_friendInfoPanel.transform.FindChild("Button/ChooseButton/MakeFriend/name").gameObject.GetComponent<UILabel>().color = index == 1 ? new Color(234f / 255f, 246f / 255f, 253f / 255f) : new Color(0, 67f / 255f, 116f / 255f);
        m_friendInfoPanel.transform.FindChild("Button/ChooseButton/FriendInvite/name").gameObject.GetComponent<UILabel>().color = index == 2 ? new Color(234f / 255f, 246f / 255f, 253f / 255f) : new Color(0, 67f / 255f, 116f / 255f);
        // Tabs are hidden by setting their scale to zero, not by deactivating them. Tab 0 sends a
        // request and waits for GetFriendInfo, while tabs 1 and 2 draw at once from data already
        // stored.
        switch (index)
        {
            case 0:
                m_friendInfoPanel.transform.FindChild("Button/ChooseButton/MyFriend/MyFriend").gameObject.GetComponent<UIToggle>().isChecked = true;
                m_friendInfoPanel.transform.FindChild("MakeFriend").localScale = new Vector3(0, 0, 0);
                m_friendInfoPanel.transform.FindChild("list").localScale = Vector3.one;
                ClientSocketData.friend_Data.friendList_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_SHEQUN_FRIEND, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                break;
            case 1:
                m_friendInfoPanel.transform.FindChild("list").localScale = new Vector3(0, 0, 0);
                m_friendInfoPanel.transform.FindChild("Button/ChooseButton/MakeFriend/MakeFriend").gameObject.GetComponent<UIToggle>().isChecked = true;
                m_friendInfoPanel.transform.FindChild("MakeFriend").localScale = Vector3.one;
                UpdateFriendInfoList(index);
                break;
            case 2:
                Transform invitation = its.transform.FindChild(index.ToString());
                m_friendInfoPanel.transform.FindChild("Button/ChooseButton/FriendInvite/FriendInvite").gameObject.GetComponent<UIToggle>().isChecked = true;
                m_friendInfoPanel.transform.FindChild("MakeFriend").localScale = Vector3.zero;
                m_friendInfoPanel.transform.FindChild("list").localScale = Vector3.one;
                UpdateFriendInfoList(index);
                break;
        }
    }
    public void SendFriendInfo()
    {
        ClientSocketData.friend_Data.friendList_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_SHEQUN_FRIEND, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    /// <summary>
    /// 好友信息返回
    /// </summary>
    public void GetFriendInfo()
    {
        // Replies that arrive after the window has closed are ignored.
        if (m_friendInfoPanel == null)
        {
            return;
        }
        // Shows the stored friend count against a fixed cap, for example "12/30".
        m_friendInfoPanel.transform.FindChild("MyFriend/MyFriendTxt").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.friendList_Read.friendCount +"/30";
        UpdateFriendInfoList(0);
    }
    /// <summary>
    /// 更新好友信息列表
    /// </summary>
    void UpdateFriendInfoList(int index)
    {
        Debug.Log("index =" + index);
        // Chooses the container and data list for the tab. The two are kept in itemList and
        // dataList so that the click handlers and RemoveItemAt index the same rows.
        switch (index)
        {
            case 0:
                itemList = m_friendInfoPanel.transform.FindChild("list/ItemListPanel");
                // Only the reference is copied, so dataList is the same list object that
                // friend_Data holds, and RemoveAt later on changes that list as well.
                dataList = ClientSocketData.friend_Data.friendList_Read.friendList;
                m_friendInfoPanel.transform.FindChild("bg/Sprite").gameObject.SetActive(true);
                break;
            case 1:
                itemList = m_friendInfoPanel.transform.FindChild("MakeFriend/ItemListPanel");
                m_friendInfoPanel.transform.FindChild("bg/Sprite").gameObject.SetActive(false);
                dataList = ClientSocketData.friend_Data.randomFriendList_Read.randomFriendList;

                break;
            case 2://最近添加过自己得用户
                m_friendInfoPanel.transform.FindChild("bg/Sprite").gameObject.SetActive(true);
                itemList = m_friendInfoPanel.transform.FindChild("list/ItemListPanel");
                dataList = ClientSocketData.friend_Data.addFriend_Read.friendInvitationList;

                break;

        }
        // If a list is null, no rows are drawn, though the old rows may already have been cleared
        // by ClickChooseFriend.
        if (dataList == null)
        {
            Debug.Log("dataList == null");
            return;
        }
        GameObject obj = null;
        int i = 0;
        // i is declared outside the loop so that the row count is still available for the padding
        // check after it.
        for (; i < dataList.Count; i++)
        {
            obj = Instantiate(item) as GameObject;
            Friend_Data.FriendInfo info = dataList[i];
            obj.transform.parent = itemList;
            // Rows are spaced 66 units apart starting at -190, so row 0 sits at y -190 and row 2
            // at -322. RemoveItemAt shifts rows by the same 66.
            obj.transform.localPosition = new Vector3(13.5f, i * -66 - 190, 0);
            obj.transform.localScale = Vector3.one;
            switch (index)
            {
                case 0://好友列表
                    obj.transform.FindChild("btn1").gameObject.GetComponent<UISprite>().spriteName = "h-y";
                    obj.transform.FindChild("btn1").gameObject.GetComponent<UISprite>().SetDimensions(44, 30);
                    obj.transform.FindChild("btn2").gameObject.GetComponent<UISprite>().spriteName = "h-jz";
                    break;
                case 1://推荐添加好友列表
                    obj.transform.FindChild("btn1").gameObject.GetComponent<UISprite>().spriteName = "h-y";
                    obj.transform.FindChild("btn1").gameObject.GetComponent<UISprite>().SetDimensions(44, 30);
                    obj.transform.FindChild("btn2").gameObject.GetComponent<UISprite>().spriteName = "h-j";
                    break;
                case 2://最近申请者
                    obj.transform.FindChild("btn1").gameObject.GetComponent<UISprite>().spriteName = "h-g";
                    obj.transform.FindChild("btn1").gameObject.GetComponent<UISprite>().SetDimensions(34, 34);
                    obj.transform.FindChild("btn2").gameObject.GetComponent<UISprite>().spriteName = "h-jz ";
                    break;

            }
            // Each button stores its row index, which FriendBtn1Click and FriendBtn2Click use to
            // find the entry in dataList.
            obj.transform.FindChild("btn1").gameObject.GetComponent<UIGameButtonMessage>().index = i;
            obj.transform.FindChild("btn2").gameObject.GetComponent<UIGameButtonMessage>().index = i;
            // Status 0 shows an offline label in a muted blue, and any other value shows online.
            if (info.status == 0)
            {
                obj.transform.FindChild("status").gameObject.GetComponent<UILabel>().text = "离线";
				obj.transform.FindChild("status").gameObject.GetComponent<UILabel>().color =new Color(147f/255,188f/255,230f/255);
				obj.transform.FindChild("lv").gameObject.GetComponent<UILabel>().text = info.lv.ToString();
            }
            else
            {
                    obj.transform.FindChild("status").gameObject.GetComponent<UILabel>().text = "在线";
				obj.transform.FindChild("lv").gameObject.GetComponent<UILabel>().text = info.lv.ToString();
                
                
            }
            // On the friends tab, the status text is replaced with the time since last login. The
            // unix time is turned into a DateTime and the seconds elapsed up to now are passed on
            // as an int.
            if(index == 0)
            {
                
                Debug.Log("lastLoginTime =" + info.lastLoginTime);
                DateTime time = ToolSet.FROM_UNIXTIME(info.lastLoginTime);
                Debug.Log("lastLoginTime =" + time);
                double duration = (DateTime.Now - time).TotalSeconds;
                Debug.Log("duration =" + duration);
               obj.transform.FindChild("status").gameObject.GetComponent<UILabel>().text = ToolSet.RegularizationTime2((int)duration);
                
            }
            obj.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = info.name;
            obj.transform.FindChild("icon").gameObject.GetComponent<UISprite>().spriteName = info.logo.ToString();

            // Naming each row by its index lets FindChild(index.ToString()) find it later.
            // RemoveItemAt keeps names matching dataList positions.
            obj.transform.name = i.ToString();



        }
        // When there are one to four rows, an extra zero-scale row is added at y -475, below where
        // the fourth row sits (-388). With five or more rows, or none, it is left out.
        if (i > 0 && i < 5)
        {
            obj = Instantiate(item) as GameObject;
            obj.transform.parent = itemList;
            obj.transform.localPosition = new Vector3(13.5f, -475, 0);
            obj.transform.localScale = Vector3.zero;
        }

        // Resets the scroll view once all rows are in place so the list starts at its top.
        itemList.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }
    //查询用户信息
    void SearchUserInfo()
    {
        string name = m_friendInfoPanel.transform.FindChild("MakeFriend/Input/Label").gameObject.GetComponent<UILabel>().text;
        // An empty search field opens the message panel with only btn0 showing and sends no
        // request.
        if (name.Length == 0)
        {
            Transform temp = m_friendInfoPanel.transform.FindChild("messagePanel");
            temp.FindChild("Label").gameObject.GetComponent<UILabel>().text = "输入字符不能为空";

            temp.localScale = Vector3.one;
            temp.FindChild("btn1").gameObject.SetActive(false);
            temp.FindChild("btn2").gameObject.SetActive(false);
            temp.FindChild("btn0").gameObject.SetActive(true);
            return;
        }
        // Clears the field before sending; the result arrives through QueryInfoCallBack.
        m_friendInfoPanel.transform.FindChild("MakeFriend/Input/Label").gameObject.GetComponent<UILabel>().text = string.Empty;
        ClientSocketData.friend_Data.queryFriend_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_SHEQUN_PLAYER, name, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    /// <summary>
    /// 各类型第一按钮调用函数 
    /// </summary>
    /// <param name="index">索引</param>
    void FriendBtn1Click(int index)
    {
        // Stores the player and row here because the confirm button in the message panel uses them
        // later.
        playerID = dataList[index].id;
        subItem = index;
        switch (currentPanel)
        {
            case 0:
                // Tabs 0 and 1 hide the whole friend window by scaling its parent to zero and open
                // the player detail view; RecoveryFriendInfoPanel brings the window back.
                m_friendInfoPanel.transform.parent.localScale = Vector3.zero;
				
                MainScripts.GetAnchor.GetComponent<PlayerDetailInfoHandle>().OpenPlayerDetailInfoViewHandle(-1, playerID);
                break;
            case 1:
                m_friendInfoPanel.transform.parent.localScale = Vector3.zero;
                MainScripts.GetAnchor.GetComponent<PlayerDetailInfoHandle>().OpenPlayerDetailInfoViewHandle(-1, playerID);
                break;
            case 2:
                Transform temp = m_friendInfoPanel.transform.FindChild("messagePanel");
                temp.FindChild("Label").gameObject.GetComponent<UILabel>().text = "确认通过此好友请求？";

                temp.localScale = Vector3.one;
                Vector3 pos = itemList.FindChild(index.ToString()).TransformPoint(Vector3.zero);
                Vector3 pos2 = m_friendInfoPanel.transform.InverseTransformPoint(pos);
                Debug.Log("pos2 =" + pos2);

                // Status 3 marks accepting a request. It comes only from this button on tab 2,
                // while FriendBtn2Click sets 0 to 2.
                selectStatus = 3;
                temp.FindChild("btn1").gameObject.SetActive(true);
                temp.FindChild("btn2").gameObject.SetActive(true);
                temp.FindChild("btn0").gameObject.SetActive(false);
                break;

        }
    }
    /// <summary>
    /// 各类型第二按钮调用函数
    /// </summary>
    /// <param name="index"></param>
    void FriendBtn2Click(int index)
    {
        // Stores the target player and row for FriendItemBtn1Click, as in FriendBtn1Click.
        playerID = dataList[index].id;
        subItem = index;
        string tempStr = null;
        switch (currentPanel)
        {
            case 0:
                tempStr = "确认删除此好友？";
                break;
            case 1:
                tempStr = "确认添加此好友？";
                break;
            case 2:
                tempStr = "确认拒绝此好友请求？";
                break;
        }
        // Makes the prompt match the tab: 0 deletes, 1 adds and 2 rejects a request.
        // FriendItemBtn1Click switches on this value.
        selectStatus = currentPanel;
        Transform temp = m_friendInfoPanel.transform.FindChild("messagePanel");
        temp.FindChild("Label").gameObject.GetComponent<UILabel>().text = tempStr;

        temp.localScale = Vector3.one;
        Vector3 pos = itemList.FindChild(index.ToString()).TransformPoint(Vector3.zero);
        Vector3 pos2 = m_friendInfoPanel.transform.InverseTransformPoint(pos);
        Debug.Log("pos2 =" + pos2);

        temp.FindChild("btn1").gameObject.SetActive(true);
        temp.FindChild("btn2").gameObject.SetActive(true);
        temp.FindChild("btn0").gameObject.SetActive(false);

    }
    /// <summary>
    /// 关闭好友面板
    /// </summary>
    void CloseFriendInfoView()
    {
        // Clears the mask and destroys the panel, so the next open builds it again.
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        LoadingResourceType.DestoryObject(m_friendInfoPanel);
    }
    /// <summary>
    /// 提示框按钮1
    /// </summary>
    /// <param name="obj"></param>
    void FriendItemBtn1Click(GameObject obj)
    {
        Debug.Log("selectStatus =" + selectStatus);
        Debug.Log("playerID = " + playerID);
        // Sends the request that selectStatus names. Cases 2 and 3 both answer an invitation and
        // differ only in the fourth argument; afterwards GetFriendInvitation redraws the badges
        // from the counts stored now.
        switch (selectStatus)
        {
            case 0:
                ClientSocketData.friend_Data.deleteFriend_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_DELETE, playerID, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                // Writes the friend count that is stored at this moment, before any reply to the
                // delete request.
                m_friendInfoPanel.transform.FindChild("MyFriend/MyFriendTxt").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.friendList_Read.friendCount +"/30";
                break;
            case 1:
                ClientSocketData.friend_Data.addFriend_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_FRIEND, playerID, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                break;
            case 2:
                ClientSocketData.friend_Data.friendInvitationUndertake_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_ADD, playerID, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                GetFriendInvitation();
                break;
            case 3:
                ClientSocketData.friend_Data.friendInvitationUndertake_Write.Send((int)window.SHEQUN, (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_ADD, playerID, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                GetFriendInvitation();
                break;
        }
        // Deleting, rejecting or accepting removes the row. Adding keeps it but turns off the add
        // button's collider and dims it, so that row cannot send a second add.
        if (selectStatus != 1)
        {
            RemoveItemAt(subItem);
        }
        else
        {
            GameObject its = itemList.FindChild(subItem.ToString()).gameObject;

            its.transform.FindChild("btn2").gameObject.GetComponent<BoxCollider>().enabled = false;
            its.transform.FindChild("btn2").gameObject.GetComponent<UISprite>().color = new Color(75 / 255f, 171 / 255f, 171 / 255f, 71 / 255f);
        }
        // obj is a message panel button, so scaling its parent to zero closes the dialog.
        obj.transform.parent.localScale = Vector3.zero;
    }
    /// <summary>
    /// 提示框按钮2
    /// </summary>
    /// <param name="obj"></param>
    void FriendItemBtn2Click(GameObject obj)
    {
        // Cancel only closes the dialog. The stored playerID and selectStatus stay as they are
        // until the next row click.
        obj.transform.parent.localScale = Vector3.zero;

    }
    /// <summary>
    /// 查询用户返回
    /// </summary>
    public void QueryInfoCallBack()
    {
        m_friendInfoPanel.transform.FindChild("MakeFriend/Label").gameObject.GetComponent<UILabel>().text = "搜索结果";
        // A status other than 1 is treated as no match, and the single-button message panel is
        // shown.
        if (ClientSocketData.friend_Data.queryFriend_Read.playInfo.status != 1)
        {
            Transform temp = m_friendInfoPanel.transform.FindChild("messagePanel");
            temp.FindChild("Label").gameObject.GetComponent<UILabel>().text = "没有查询到相关用户";

            temp.localScale = Vector3.one;
            temp.FindChild("btn1").gameObject.SetActive(false);
            temp.FindChild("btn2").gameObject.SetActive(false);
            temp.FindChild("btn0").gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("..........");

            //删除 之前item
            for (int i = 0; i < itemList.childCount; i++)
            {
                GameObject item = itemList.GetChild(i).gameObject;
                Destroy(item);
            }
            // dataList becomes a new one-element list, so index 0 on the new row's buttons points
            // to the search result.
            dataList = new List<Friend_Data.FriendInfo>();
            dataList.Add(ClientSocketData.friend_Data.queryFriend_Read.playInfo);
            GameObject obj = Instantiate(item) as GameObject;
            obj.transform.parent = itemList;
            obj.transform.localPosition = new Vector3(13.5f, -190, 0);
            obj.transform.localScale = Vector3.one;
            //添加好友默认部分内容
            obj.transform.FindChild("btn1").gameObject.GetComponent<UISprite>().spriteName = "h-y";
            obj.transform.FindChild("btn2").gameObject.GetComponent<UISprite>().spriteName = "h-j";
            obj.transform.FindChild("btn1").gameObject.GetComponent<UIGameButtonMessage>().index = 0;
            obj.transform.FindChild("btn2").gameObject.GetComponent<UIGameButtonMessage>().index = 0;
            obj.transform.name = string.Empty + 0;
            obj.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = dataList[0].name;
            obj.transform.FindChild("icon").gameObject.GetComponent<UISprite>().spriteName = dataList[0].logo.ToString();
			obj.transform.FindChild("lv").gameObject.GetComponent<UILabel>().text = dataList[0].lv.ToString();
        }
    }
    /// <summary>
    /// 好友申请列表返回
    /// </summary>
    public void GetFriendInvitation()
    {
        // The badge is shown when invitations plus invite boxes is above zero. The window badge
        // shows only the invitations, while the main button shows the sum: with 2 invitations and
        // 1 box they read "2" and "3".
        if (ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount + ClientSocketData.friend_Data.inviteCode_Read.boxs > 0)
        {
            if (m_friendInfoPanel != null)
            {
                m_friendInfoPanel.transform.FindChild("newMessage/newMessageLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount.ToString();
                m_friendInfoPanel.transform.FindChild("newMessage").gameObject.SetActive(true);
            }
            if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null)
            {
                Transform show = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn/newMessage");

                show.gameObject.SetActive(true);
                show.FindChild("newMessageLabel").gameObject.GetComponent<UILabel>().text = (ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount + ClientSocketData.friend_Data.inviteCode_Read.boxs).ToString();
            }
        }
        else
        {
            if (m_friendInfoPanel != null)
            {
                m_friendInfoPanel.transform.FindChild("newMessage").gameObject.SetActive(false);
            }
            if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null)
            {
                Transform show = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn/newMessage");

                show.gameObject.SetActive(false);
            }

        }
        // The invite friend view is refreshed every time, whichever branch ran.
        MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().UpdateInviteFriendView();
    }

    /// <summary>
    /// 移除指定条目
    /// </summary>
    void RemoveItemAt(int index)
    {
        if (dataList == null)
        {
            Debug.LogError("dataList == null!");
        }
        // Finds the row by its index name and destroys it. The removal takes effect at the end of
        // the frame.
        GameObject tempObj = itemList.FindChild(index.ToString()).gameObject;
        Destroy(tempObj);

        Debug.Log("dataList.Count =" + dataList.Count);
        // Moves each later row up 66 and lowers its name and button indexes by one. For example,
        // removing row 1 of 4 moves rows 2 and 3 to names 1 and 2 at y -256 and -322.
        for (int i = index + 1; i < dataList.Count; i++)
        {
            Debug.Log("i ==" + i);
            Transform tempTsf = itemList.FindChild(i.ToString());
            tempTsf.localPosition += new Vector3(0, 66, 0);
            tempTsf.name = (i - 1).ToString();
            tempTsf.transform.FindChild("btn1").gameObject.GetComponent<UIGameButtonMessage>().index = i - 1;
            tempTsf.transform.FindChild("btn2").gameObject.GetComponent<UIGameButtonMessage>().index = i - 1;

        }
        // This runs after the loop, because the loop bound relies on the old Count to reach the
        // last row.
        dataList.RemoveAt(index);
    }
    public void RecoveryFriendInfoPanel()
    {
        // Restores the scale that FriendBtn1Click set to zero when it opened the player detail
        // view.
        m_friendInfoPanel.transform.parent.localScale = Vector3.one;
    }
    #endregion
}
