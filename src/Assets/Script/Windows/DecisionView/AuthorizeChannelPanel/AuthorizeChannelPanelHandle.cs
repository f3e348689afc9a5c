/*
 * Drives a swipeable carousel panel that lists sales channels and lets the player buy one. Opening
 * the panel loads or instantiates it, then initChanmelList joins the database channel templates
 * with the server's channel status into channelList and fills five slots named ChannelItem0 to
 * ChannelItem4, where ChannelItem k sits at x = (k-2)*230 and slot 2 is the centre. A swipe over
 * ChannelList, or a left or right button, starts MoveBossPlay, which tweens and renames the slots,
 * refills the slot that wraps round, and after MoveTime refreshes the cost, diamond, condition and
 * page labels for the centred channel. moveFlag lets only one move run at a time, and
 * currentChannel is the 1-based position of the centred channel. The buy button sends a purchase
 * request once funds and diamonds suffice, and AuthorizeChannelSucceed rebuilds the list while the
 * panel is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 授权渠道模板.
/// </summary>
public class AuthorizeChannelPanelHandle : MonoBehaviour 
{
    /// <summary>
    /// One carousel entry: the database template plus whether the server reported it as unlocked.
    /// </summary>
    public class Channel
    {
        public BaseChanelTemplate channelTemplate;
        public bool isUnlocked;
    }
    public GameObject m_channelPanel;
    GameObject m_dataList;
    UIMovePage m_ChannelUIMove;
    private List<Channel> channelList;
	/// <summary>
	/// Set only when the mouse goes down on the ChannelList object, so a release elsewhere does not
	/// count as a swipe.
	/// </summary>
	bool isPress = false;
    int nowBossIndex = 0;                   //老板编号
    /// <summary>
    /// True while MoveBossPlay runs; Update and both button handlers refuse to start a second move
    /// until it is cleared.
    /// </summary>
    bool moveFlag = false;

    /// <summary>
    /// 1-based position in channelList of the centred channel, wrapping from Count to 1 and from 1
    /// to Count; ShowChannelPage2 alone stores a 0-based value here.
    /// </summary>
    private int currentChannel = 1;
    
    private Vector3 clickPos = Vector3.one;
	private int salas = 10000;	//渠道销售上限
	/// <summary>
	/// Tween duration in seconds, also the delay before MoveBossPlay refreshes the labels, so the
	/// two stay in step.
	/// </summary>
	private float MoveTime = 0.5f;
	void Update()
	{
		
		if(Input.GetMouseButtonDown(0))
		{
			// UICamera.lastHit is the object under the pointer; only a press that starts on
			// ChannelList arms a swipe.
			if(UICamera.lastHit.transform != null && UICamera.lastHit.transform.name == "ChannelList")
			{
				isPress = true;
				clickPos = Input.mousePosition;
                
			}
		}else if(Input.GetMouseButtonUp(0))
		{
			if (isPress == false)
			{
				return;
			}
            // isPress is cleared before the moveFlag check, so a swipe released during a move is
            // dropped rather than queued.
            isPress = false;
            // Horizontal drag in screen pixels; at least 35 to the right runs MoveBossPlay(1), at
            // least 35 to the left runs MoveBossPlay(0), and anything shorter is ignored.
            float lenth = Input.mousePosition.x - clickPos.x;
			
			if(moveFlag == true)return;

			if(lenth > 35.0f)
			{
				StartCoroutine(MoveBossPlay(1));
			}else if(lenth < -35.0f)
			{
				StartCoroutine(MoveBossPlay(0));
			}
		}
	}
	
	/// <summary>
	/// 移动老板.
	/// </summary>
	IEnumerator MoveBossPlay(int flag)
	{
		// With one channel nothing moves, and moveFlag is never set, so no reset is needed.
		if (channelList.Count == 1) 
		{
			yield break;
		}
		moveFlag = true;
		if(flag == 1)
		{
			//点击左移渠道
            if (channelList.Count == 2 && currentChannel == 1)
            {
                 moveFlag = false;
                 yield break;
            }
            Debug.Log("	if(flag == 1");
			
			TweenScale.Begin(m_channelPanel.transform.FindChild("ChannelList/ChannelItem2").gameObject,MoveTime,new Vector3(0.8f,0.8f,0.8f));
			TweenScale.Begin(m_channelPanel.transform.FindChild("ChannelList/ChannelItem1").gameObject,MoveTime,Vector3.one);
            Debug.Log("currentChannel = " + currentChannel);
			//------更新渠道信息------
			currentChannel--;
			if(currentChannel <= 0)
			{
                currentChannel = channelList.Count;
			}
            // Slot 4 leaves the right edge and is parked at x = -460 under the free name
            // ChannelItem5, so that name is not taken while the loop renames the other slots.
            m_channelPanel.transform.FindChild("ChannelList/ChannelItem4").name = "ChannelItem5";
            m_channelPanel.transform.FindChild("ChannelList/ChannelItem5").localPosition = new Vector3(-460, 0, 0);
            Transform tempItem;
			//--------------------
			for(int i = 3;i >= 0;i--)
			{
				tempItem = m_channelPanel.transform.FindChild("ChannelList/ChannelItem"+i);
				TweenPosition.Begin(tempItem.gameObject,MoveTime,new Vector3((i-1)*230,0,0));
				tempItem.name = "ChannelItem"+(i+1);
			}
			
			m_channelPanel.transform.FindChild("ChannelList/ChannelItem5").name = "ChannelItem0";
			// The new centre is the 0-based index currentChannel-1, so the slot two places to its
			// left shows currentChannel-3. Example with 5 channels and currentChannel 1: index -2
			// becomes 3 in SetChannelItem.
			SetChannelItem(m_channelPanel.transform.FindChild("ChannelList/ChannelItem0"),currentChannel-3);
			
		}else if(flag == 0)
		{
            if (channelList.Count == 2 && currentChannel == 2)
			{
                moveFlag = false;
                yield break;
			}
            Debug.Log("flag == 0");
			TweenScale.Begin(m_channelPanel.transform.FindChild("ChannelList/ChannelItem2").gameObject,MoveTime,new Vector3(0.8f,0.8f,0.8f));
			TweenScale.Begin(m_channelPanel.transform.FindChild("ChannelList/ChannelItem3").gameObject,MoveTime,Vector3.one);

			//---------更新渠道信息-------------
			currentChannel++;
			if(currentChannel > channelList.Count)
			{
				currentChannel = 1;
			}
            // The mirror of the flag 1 case: slot 0 leaves the left edge and is parked at x = 460
            // under the free name ChannelItem5.
            m_channelPanel.transform.FindChild("ChannelList/ChannelItem0").name = "ChannelItem5";
            m_channelPanel.transform.FindChild("ChannelList/ChannelItem5").localPosition = new Vector3(460, 0, 0);
			//--------------------------------
			Transform tempItem;
			// Runs upward so each name i-1 is already free; slot i tweens to (i-3)*230, the place
			// of slot i-1.
			for(int i = 1;i < 5;i++)
			{
				tempItem = m_channelPanel.transform.FindChild("ChannelList/ChannelItem"+i);
				TweenPosition.Begin(tempItem.gameObject,MoveTime,new Vector3((i-3)*230,0,0));
				tempItem.name = "ChannelItem"+(i-1);
			}
            m_channelPanel.transform.FindChild("ChannelList/ChannelItem5").name = "ChannelItem4";
			// currentChannel+1 is the 0-based index two places right of the new centre.
			// SetChannelItem wraps it with a modulo when it reaches Count.
			SetChannelItem(m_channelPanel.transform.FindChild("ChannelList/ChannelItem4"),currentChannel+1);
			
		}

		yield return new WaitForSeconds(MoveTime);
		// The panel may have been closed during the wait, since AuthorizeChannelCloseBtnClick
		// nulls m_channelPanel; stop here and release moveFlag.
		if(m_channelPanel == null)
		{
			moveFlag = false;
			yield break;
		}
		
		//--------清空原先信息-------
		for(int i = 0;i < m_channelPanel.transform.FindChild("cost").childCount;i++)
		{
			GameObject go = m_channelPanel.transform.FindChild("cost").GetChild(i).gameObject;
			if(go.name != "costNum" && go.name != "coin")
			{
				GameObject.Destroy(go);
			}
		}
        // The cost group shifts by the length of the formatted cost: 3 characters or fewer place
        // it at x = -30, longer strings at x = -52.
        if (ToolSet.RegularizationIntValue(channelList[currentChannel - 1].channelTemplate.m_costcash).Length <= 3)
		{
			m_channelPanel.transform.FindChild("cost").transform.localPosition = new Vector3(-30f,-133f,0f);
		}else
		{
			m_channelPanel.transform.FindChild("cost").transform.localPosition = new Vector3(-52f,-133f,0f);
		}
		ToolSet.setTextNumToPicture(m_channelPanel.transform.FindChild("cost/costNum").gameObject,ToolSet.RegularizationIntValue(channelList[currentChannel-1].channelTemplate.m_costcash),25);
		UpdateDiamLabel();
		m_channelPanel.transform.FindChild("condition").gameObject.GetComponent<UILabel>().text = "解锁条件:销量达到"+ToolSet.RegularizationIntValue(channelList[currentChannel-1].channelTemplate.m_sales);
		
		m_channelPanel.transform.Find("pageNum").transform.GetComponent<UILabel>().text = "("+currentChannel+"/"+channelList.Count+"）";
		// Cleared last, so another move can start only after every label shows the new centre.
		moveFlag = false;
	}

    /// <summary>
    /// Reads the centred channel through currentChannel-1, so currentChannel must already hold its
    /// 1-based value.
    /// </summary>
    private void UpdateDiamLabel()
    {
        int costdiamon = channelList[currentChannel - 1].channelTemplate.m_costdiamon;
        // A diamond cost of zero or less hides the whole diamond group instead of showing 0.
        if (costdiamon > 0)
        {
            //--------清空原先信息-------
            for (int i = 0; i < m_channelPanel.transform.FindChild("diamon").childCount; i++)
            {
                GameObject go = m_channelPanel.transform.FindChild("diamon").GetChild(i).gameObject;
                if (go.name != "diamonNum")
                {
                    GameObject.Destroy(go);
                }
            }
            ToolSet.setTextNumToPicture(m_channelPanel.transform.FindChild("diamon/diamonNum").gameObject, ToolSet.RegularizationIntValue(channelList[currentChannel - 1].channelTemplate.m_costdiamon), 25);
            m_channelPanel.transform.FindChild("diamon").gameObject.SetActive(true);
        }
        else
        {
            m_channelPanel.transform.FindChild("diamon").gameObject.SetActive(false);
        }

    }

	public void OpenChannelHandle()
	{
		// The editor loads the panel straight from resources. Other builds go through LoadWindows,
		// which downloads asset bundles first.
		if(MainScripts.isEditor)
		{
			if(m_channelPanel == null)
			{
				LoadingResourceType.GetResourceLoad(out m_channelPanel,"Windows/DecisionView/AuthorizeChannelPanelHandle",MainScripts.GetAnchor.transform.FindChild("DecisionPanel"),true);
			}
			// Opening the panel clears the new-channel count and hides the badge on the sibling
			// ChooseButton/AuthorizeChannel button.
			MainScripts.playDataManage.MyNewChannel = 0;
            m_channelPanel.transform.parent.FindChild("ChooseButton/AuthorizeChannel/newMessage").gameObject.SetActive(false);
			currentChannel = 1;
			initChanmelList();
		}else
		{
			StartCoroutine(LoadWindows(1));
		}
	}
	
	/// <summary>
	/// Downloads the panel and both channel item bundles one after another, each yield waiting for
	/// the previous download, and only while no panel exists. It then instantiates the panel under
	/// DecisionPanel and does the same reset as the editor path.
	/// </summary>
	IEnumerator LoadWindows(int temp)
	{
		if(m_channelPanel == null)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "AuthorizeChannelPanelHandle",Resource_Type.Resource_Windows));
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "UnlockedChannelItem",Resource_Type.Resource_Windows));
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "LockedChannelItem",Resource_Type.Resource_Windows));
		}
		m_channelPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("AuthorizeChannelPanelHandle",MainScripts.GetAnchor.transform.FindChild("DecisionPanel"),Resource_Type.Resource_Windows,true);
		m_channelPanel.transform.parent.FindChild("ChooseButton/AuthorizeChannel/newMessage").gameObject.SetActive(false);
		MainScripts.playDataManage.MyNewChannel = 0;
		currentChannel = 1;
		initChanmelList();
	}
	
    /// <summary>
    /// Rebuilds channelList, then lays out the slots and the labels for channel 1. Every caller
    /// shown sets currentChannel to 1 first.
    /// </summary>
    public void initChanmelList()
    {
        //------初始化渠道列表-------
        channelList = new List<Channel>();
		
        foreach(BaseChanelTemplate temp in  MainScripts.GetDataBase._channel)
		{
            // Each template is added as locked before the server list is checked, so templates
            // with no server entry stay in the list as locked.
            Channel channel = new Channel();
            channel.isUnlocked = false;
            channel.channelTemplate = temp;

            channelList.Add(channel);
            Debug.Log("channel =" + channel.channelTemplate.m_name);
            // If the server list is null, the method logs and returns after adding only the first
            // template, without setting any slot or label.
            if (ClientSocketData.createGameData.showChannel_Read.channelList == null)
            {
                Debug.LogError("ClientSocketData.createGameData.showChannel_Read.channelList == null");
                return;
            }
            foreach (CreateGame_Data.ChannelDatail tempChannel in ClientSocketData.createGameData.showChannel_Read.channelList)
            {
                if (channel.channelTemplate.m_Id == tempChannel.channelId)
                {
                    // A server entry with isBuy 0 marks the channel unlocked; any other isBuy
                    // value removes it from the carousel. Removing from channelList is allowed
                    // here because the loop walks the server list, not channelList.
                    if (tempChannel.isBuy == 0)
                    {
                        Debug.Log("channel.isUnlocked");
                        channel.isUnlocked = true;
                    }
                    else
                    {

                        channelList.Remove(channel);

                    }

                }
            }


			
		}
        Debug.LogError("channelList.Count = " + channelList.Count);
        // With no channels, every panel child except noChannel is destroyed and noChannel is
        // shown. Destruction waits until the end of the frame, so the lookups below still find
        // their objects, and the method returns at the Count <= 0 check.
        if (channelList.Count < 1)
        {
            for (int i = 0; i < m_channelPanel.transform.childCount; i++)
            {
                GameObject go = m_channelPanel.transform.GetChild(i).gameObject;
                if (go.name != "noChannel")
                {
                    GameObject.Destroy(go);
                }
                else
                {
                    go.SetActive(true);
                }

            }
        }
		
		//--------初始化渠道图标---------
		Transform raw_channelItem = m_channelPanel.transform.FindChild("ChannelList");
        for (var i = 0; i < channelList.Count; i++)
        {
            Debug.Log("channelList.name =" + channelList[i].channelTemplate.m_name);
        }
        // One channel shows only the centre slot, and two channels show the centre and its
        // right-hand neighbour. Slots 0 and 4 are filled only when there are three or more.
        if (channelList.Count == 1)
        {
            raw_channelItem.FindChild("ChannelItem1").gameObject.SetActive(false);
            raw_channelItem.FindChild("ChannelItem3").gameObject.SetActive(false);
            SetChannelItem(raw_channelItem.FindChild("ChannelItem2"), 0);
        }
        if (channelList.Count == 2)
        {
            raw_channelItem.FindChild("ChannelItem1").gameObject.SetActive(false);
            SetChannelItem(raw_channelItem.FindChild("ChannelItem3"), 1);
            SetChannelItem(raw_channelItem.FindChild("ChannelItem2"), 0);
        }
        // Centre is index 0, with neighbours 1 and Count-1 and outer slots 2 and Count-2. Example
        // with 3 channels: slots 0 to 4 show 1, 2, 0, 1, 2, so entries repeat when there are fewer
        // than five channels.
        if (channelList.Count > 2)
        {
            SetChannelItem(raw_channelItem.FindChild("ChannelItem3"), 1);
            SetChannelItem(raw_channelItem.FindChild("ChannelItem2"), 0);
            SetChannelItem(raw_channelItem.FindChild("ChannelItem1"), channelList.Count - 1);
            SetChannelItem(raw_channelItem.FindChild("ChannelItem0"), channelList.Count - 2);
            SetChannelItem(raw_channelItem.FindChild("ChannelItem4"), 2);
        }

		for(int i = 0;i < m_channelPanel.transform.FindChild("cost").childCount;i++)
		{
			GameObject go = m_channelPanel.transform.FindChild("cost").GetChild(i).gameObject;
			if(go.name != "costNum" && go.name != "coin")
			{
				GameObject.Destroy(go);
			}
		}
        if (channelList.Count <= 0)
        {
            return;
        }

        if (ToolSet.RegularizationIntValue(channelList[currentChannel - 1].channelTemplate.m_costcash).Length <= 3)
		{
			m_channelPanel.transform.FindChild("cost").transform.localPosition = new Vector3(-30f,-133f,0f);
		}else
		{
			m_channelPanel.transform.FindChild("cost").transform.localPosition = new Vector3(-52f,-133f,0f);
		}
		ToolSet.setTextNumToPicture(m_channelPanel.transform.FindChild("cost/costNum").gameObject,ToolSet.RegularizationIntValue(channelList[currentChannel-1].channelTemplate.m_costcash),25);
		
        UpdateDiamLabel();

		// channelList[0] is the same channel as currentChannel-1 only because callers reset
		// currentChannel to 1.
		m_channelPanel.transform.FindChild("condition").gameObject.GetComponent<UILabel>().text = "解锁条件:销量达到"+ToolSet.RegularizationIntValue(channelList[0].channelTemplate.m_sales);
		
		//------设置当前渠道页数---------
		m_channelPanel.transform.Find("pageNum").transform.GetComponent<UILabel>().text = "("+currentChannel+"/"+channelList.Count+"）";
    }

    /// <summary>
    /// Maps any index in the range -Count to Count-1, and larger positive ones, onto channelList,
    /// then shows either the channel icon or the lock. Example with 4 channels: -1 becomes 3, and 5
    /// becomes 1.
    /// </summary>
    private void SetChannelItem(Transform item,int index)
    {

        Debug.Log("index = " + index);
        if (index < 0)
        {
            index = channelList.Count + index;
        }
        index = index % channelList.Count;
        if (channelList[index].isUnlocked)
        {
            item.FindChild("channelIcon").gameObject.GetComponent<UISprite>().spriteName = channelList[index].channelTemplate.m_icon;
            item.FindChild("channelIcon").gameObject.SetActive(true);
            item.FindChild("lock").gameObject.SetActive(false);
        }
        else
        {
            item.FindChild("channelIcon").gameObject.SetActive(false);
            item.FindChild("lock").gameObject.SetActive(true);
        }
        item.FindChild("Label").gameObject.GetComponent<UILabel>().text = " - " + channelList[index].channelTemplate.m_name + " - ";
        Debug.Log("channelList[index] =" + channelList[index].channelTemplate.m_name);
        Debug.Log("currentChannel =" + currentChannel);

    }
    private void SetPagePosition()
    {
        m_ChannelUIMove.SetPagePosition();
    }



    /// <summary>
    /// Takes a 1-based page, but stores the 0-based currentPanel-1 in currentChannel, which
    /// updateItem then reads as channelList[currentChannel].
    /// </summary>
    private void ShowChannelPage2(int currentPanel)
    {
        currentChannel = currentPanel - 1;
        updateItem(currentPanel, channelList[currentPanel - 1].channelTemplate);


        //------设置当前渠道页数---------
        m_channelPanel.transform.Find("pageNum").transform.GetComponent<UILabel>().text = "(" + currentPanel + "/" + m_ChannelUIMove.m_nPageCount + "）";

        // The left arrow is hidden on the first page and the right arrow on the last page of
        // m_ChannelUIMove.m_nPageCount.
        if (currentPanel == 1)
        {
            m_channelPanel.transform.FindChild("bgs/left").gameObject.SetActive(false);
        }
        else
        {
            m_channelPanel.transform.FindChild("bgs/left").gameObject.SetActive(true);
        }
        if (currentPanel == m_ChannelUIMove.m_nPageCount)
        {
            m_channelPanel.transform.FindChild("bgs/right").gameObject.SetActive(false);
        }
        else
        {
            m_channelPanel.transform.FindChild("bgs/right").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Strips the first and last character of m_type and m_theme and splits the rest on the
    /// full-width comma '，'. Example: "(3，5)" gives m_type1 3 and m_type2 5. Fewer than two type
    /// parts, or three theme parts, leave those fields unchanged. Strings shorter than 2
    /// characters, or parts that are not numbers, throw.
    /// </summary>
    public void dataHandle(BaseChanelTemplate channelTem)
    {
        //类型处理
        string type = channelTem.m_type.Substring(1, channelTem.m_type.Length - 2);
        string[] type_Handle = type.Split('，');
        if (type_Handle.Length > 1)
        {
            channelTem.m_type1 = int.Parse(type_Handle[0]);
            channelTem.m_type2 = int.Parse(type_Handle[1]);
        }
        //主题处理
        string theme = channelTem.m_theme.Substring(1, channelTem.m_theme.Length - 2);
        string[] theme_Handle = theme.Split('，');
        if (theme_Handle.Length > 2)
        {
            channelTem.m_theme1 = int.Parse(theme_Handle[0]);
            channelTem.m_theme2 = int.Parse(theme_Handle[1]);
            channelTem.m_theme3 = int.Parse(theme_Handle[2]);
        }

    }
    private void updateItem(int currentPanel, BaseChanelTemplate channelTem)
    {
        //数据处理
        dataHandle(channelTem);

        // Three frames are reused in turn: page p uses frame (p-1)%3, so page 4 reuses frame 0.
        // Any item left there from before is destroyed.
        Transform raw_channelItem = m_channelPanel.transform.FindChild("ChannelPanel_ChannelMove/ChannelPanel_AllFrame/ChannelPanel_Frame" + (currentPanel - 1) % 3 + "/ChannelItem");
        if (raw_channelItem != null)
        {
            GameObject.Destroy(raw_channelItem.gameObject);
        }

        GameObject newGameObject = null;
        GameObject parent = m_ChannelUIMove.transform.FindChild("ChannelPanel_AllFrame/ChannelPanel_Frame" + (currentPanel - 1) % 3).gameObject;

        Channel channel = channelList[currentChannel];
        updateNewMessage();
        if (channel.isUnlocked)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out newGameObject, "Windows/DecisionView/UnlockedChannelItem", parent.transform, true);
            }
            else
            {
                newGameObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("UnlockedChannelItem", parent.transform, Resource_Type.Resource_Windows, true);
            }

            m_channelPanel.transform.Find("ChannelName").transform.GetComponent<UILabel>().text = channelTem.m_name;

            newGameObject.transform.FindChild("MoneyTxt").transform.GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(channelTem.m_costcash);

            Debug.Log("channelTem.m_portion =" + channelTem.m_portion);

            // Market share and profit come from the server entry with the same id, not from the
            // template; with no match, the prefab's own text stays.
            foreach (CreateGame_Data.ChannelDatail tempChannel in ClientSocketData.createGameData.showChannel_Read.channelList)
            {
                if (tempChannel.channelId == channelTem.m_Id)
                {
                    newGameObject.transform.FindChild("marketTxt").transform.GetComponent<UILabel>().text = tempChannel.portion + "%";
                    newGameObject.transform.FindChild("profitTxt").transform.GetComponent<UILabel>().text = tempChannel.profit + "%";
                }
            }

            newGameObject.transform.FindChild("channelIcon").gameObject.GetComponent<UISprite>().spriteName = channelTem.m_icon;
            //------按钮选择----------

            m_channelPanel.transform.FindChild("okBtn").gameObject.SetActive(false);
            m_channelPanel.transform.FindChild("buyBtn").gameObject.SetActive(true);

        }
        else
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out newGameObject, "Windows/DecisionView/LockedChannelItem", parent.transform, true);
            }
            else
            {
                newGameObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("LockedChannelItem", parent.transform, Resource_Type.Resource_Windows, true);
            }

            newGameObject.transform.FindChild("condition").transform.GetComponent<UILabel>().text = "解锁条件：销量达到" + ToolSet.RegularizationIntValue(channelTem.m_sales);
            m_channelPanel.transform.FindChild("ChannelName").transform.GetComponent<UILabel>().text = channelTem.m_name + "(未解锁)";


            //------按钮选择----------
            m_channelPanel.transform.FindChild("okBtn").gameObject.SetActive(true);
            m_channelPanel.transform.FindChild("buyBtn").gameObject.SetActive(false);
        }



        // Renamed so the next updateItem on this frame finds and destroys it.
        newGameObject.transform.name = "ChannelItem";


        haveSeenChannel(channel.channelTemplate.m_Id);

    }
    /// <summary>
    /// Buys the centred channel. Both the fund and diamond balances must cover the template costs
    /// before the request carrying the channel id is sent; otherwise a short message is shown and
    /// nothing is sent.
    /// </summary>
    private void AuthorizeChannelOkBtnClick()
    {
        if (channelList.Count == 0)
        {
            return;
        }
        Channel channel = channelList[currentChannel - 1];
        if (channel.isUnlocked)
        {
            long fundAll = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
            if (fundAll < channel.channelTemplate.m_costcash)
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金不足");
                return;
            }
            long masonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
            if (masonry < channel.channelTemplate.m_costdiamon)
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("钻石不足");
                return;
            }
            ClientSocketData.createGameData.channelBuy_Write.channelId = channel.channelTemplate.m_Id;
            ClientSocketData.createGameData.channelBuy_Write.Send(14, 9, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
        else
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("渠道未解锁", true, null, null));
            Debug.LogError("channel is locked!!");
        }
    }

    /// <summary>
    /// Destroys the panel and sets m_channelPanel to null. A running MoveBossPlay checks this after
    /// its wait, and AuthorizeChannelSucceed skips the rebuild, while the next open loads the panel
    /// again.
    /// </summary>
    public void AuthorizeChannelCloseBtnClick()
    {
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        MainScripts.musicManage.PlaySingleMusic("music1003");
        LoadingResourceType.DestoryObject(m_channelPanel);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().updateNewMessageData();
        m_channelPanel = null;
    }
    /// <summary>
    /// Called after a purchase; rebuilds the list from the first channel, but only while the panel
    /// is still open.
    /// </summary>
    public void AuthorizeChannelSucceed()
    {
        if (m_channelPanel != null)
        {
            currentChannel = 1;
            initChanmelList();
        }
    }


#region BUTTONCLICK
    /// <summary>
    /// Plays the click sound even when a move is running, then moves the same way as a swipe to the
    /// right.
    /// </summary>
    private void AuthorizeChannelRightBtnClick()
    {
#region 音乐
        //响
        MainScripts.musicManage.PlaySingleMusic("music1003");
#endregion
        if (moveFlag == true)return;
		
        StartCoroutine(MoveBossPlay(1));
    }
    /// <summary>
    /// Mirror of the right button, matching a swipe to the left.
    /// </summary>
    private void AuthorizeChannelLeftBtnClick()
    {
#region 音乐
        //响
        MainScripts.musicManage.PlaySingleMusic("music1003");
#endregion
        if (moveFlag == true)return;
		
        StartCoroutine(MoveBossPlay(0));
    }
#endregion
    /// <summary>
    /// 查看新渠道刷新消息数量 //查看是否有新渠道  
    /// </summary>
    /// <returns></returns>
    private bool haveSeenChannel(int id)
    {

        // The key joins the player id, "newChannel" and the channel id, so seen state is kept per
        // player and per channel. A stored 0 means not yet seen: it becomes 1, MyNewChannel drops
        // by one, and false is returned. A stored non-zero value, or no key, returns true and
        // changes nothing.
        if (PlayerPrefs.HasKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel" + id))
        {
            Debug.LogError("PlayerPrefs.HasKey(newChannel");
            if (PlayerPrefs.GetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel" + id) == 0)
            {
                PlayerPrefs.SetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel" + id, 1);
                MainScripts.playDataManage.MyNewChannel--;
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            Debug.LogError("PlayerPrefs.HasnoKey(newChannel");
            return true;
        }
    }


    /// <summary>
    /// The badge shows MyNewChannel when it is above zero and is hidden otherwise.
    /// </summary>
    private void updateNewMessage()
    {
        Transform newMessage = m_channelPanel.transform.FindChild("newMessage");
        if (MainScripts.playDataManage.MyNewChannel > 0)
        {
            Debug.Log("MyNewChannel = " + MainScripts.playDataManage.MyNewChannel);
            newMessage.FindChild("newMessageLabel").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.MyNewChannel.ToString();
            newMessage.gameObject.SetActive(true);
        }
        else
        {
            newMessage.gameObject.SetActive(false);
        }
    }
}
