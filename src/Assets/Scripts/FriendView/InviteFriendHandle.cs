/*
 * Runs the invite-friend page. The page shows the player's own invite code, three rows for invited
 * friends with five reward slots each, a window for entering another player's code, and a help
 * window. OpenInviteFriendHandle loads the page under FriendPanel, then ShowGetRewardsPanel and
 * UpdateInviteFriendView fill it from ClientSocketData.friend_Data and the invitation table.
 * GetRewards and GetReward send requests on the game socket. Their replies arrive through
 * GetRewardCallback and InputInviteCodeCallback, which rely on m_clickObj and clickRewardId set
 * when the request is sent. A PlayerPrefs flag per player records whether the code reward was
 * received.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 邀请好友界面处理控制
/// </summary>
public class InviteFriendHandle : MonoBehaviour 
{
	#region 界面
	
	/// <summary>
	/// 邀请好友界面(FriendPanel/FriendView/InviteFriendPanel)
	/// </summary>
	public GameObject m_inviteFriendPanel; 
	
	/// <summary>
	/// 领取奖励界面
	/// </summary>
	GameObject m_getRewardsPanel;

	/// <summary>
	/// 好友信息界面
	/// </summary>
	GameObject m_friendPanelInfoPanel;

	/// <summary>
	/// 好友帮助界面
	/// </summary>
	GameObject m_friendHelpPanel;
	
	/// <summary>
	/// 奖励界面
	/// </summary>
	GameObject item;
	
	/// <summary>
	/// 奖励界面
	/// </summary>
	GameObject itemBg;

	/// <summary>
	/// 点击的对象
	/// </summary>
	GameObject m_clickObj;

	/// <summary>
	/// 点击奖励的ID
	/// </summary>
	int clickRewardId;
	#endregion

	#region UnityCode
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	#endregion
	
	#region 打开界面	
	public void OpenInviteFriendHandle()
	{
		// The mask is shown even when the page already exists; everything else runs only on the
		// first open.
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		if(m_inviteFriendPanel == null)
		{
			if(MainScripts.isEditor)
			{
				// The page is parented under the anchor's FriendPanel child, so the friend window
				// must already exist. The RewardsItem prefab is then kept in the item field as the
				// row template.
				LoadingResourceType.GetResourceLoad(out m_inviteFriendPanel, "Windows/FriendView/InviteFriendPanel", MainScripts.GetAnchor.transform.FindChild("FriendPanel"),true);		
					//奖励界面
				item = Resources.Load("Windows/FriendView/RewardsItem")as GameObject;
				
				ShowGetRewardsPanel();
				UpdateInviteFriendView();
			}
			else
			{
				StartCoroutine(LoadFriendPanel(1));
			}
		}
	}
	
	IEnumerator LoadEffect(int temp)
	{
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1040_02",Resource_Type.Resource_Effect) );
	}

	IEnumerator LoadFriendPanel(int temp)
	{
		// All four bundles are downloaded one after another before anything is created.
		// FriendPanelInfo and ShowGetRewardsPanel later create FriendHelpPanel and GetRewardsPanel
		// without downloading them again.
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "FriendHelpPanel",Resource_Type.Resource_Windows));
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "GetRewardsPanel",Resource_Type.Resource_Windows));
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"InviteFriendPanel",Resource_Type.Resource_Windows) );
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"RewardsItem",Resource_Type.Resource_Windows) );
		
		// The RewardsItem instance created next, with no parent, is kept in the item field as the
		// template that UpdateInviteFriendView clones for missing rows.
		m_inviteFriendPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("InviteFriendPanel",MainScripts.GetAnchor.transform.FindChild("FriendPanel"),Resource_Type.Resource_Windows,true);	
			//奖励界面
		item = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RewardsItem",null,Resource_Type.Resource_Windows,true);
		
		ShowGetRewardsPanel();
		UpdateInviteFriendView();
	}
	
	
	/// <summary>
	/// 显示领取奖励界面
	/// </summary>
	void ShowGetRewardsPanel()
	{
		//设定了未领取奖励后 邀请码没有
		if(!haveGetRewards())
		{
			// Reached only while the per-player flag is not 1, so the code entry window keeps
			// appearing until InputInviteCodeCallback sets the flag.
			Debug.Log("haveNoGetRewards");

			// An existing window is left as it is, so repeated calls do not create more copies.
			if(m_getRewardsPanel == null)
			{
				if(MainScripts.isEditor)
				{
					LoadingResourceType.GetResourceLoad(out m_getRewardsPanel, "Windows/FriendView/GetRewardsPanel", MainScripts.GetAnchor.transform,true);
					// Both amounts come from invitation entry 6, the same entry that
					// InputInviteCodeCallback announces after a successful code.
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards1/num/Num").gameObject, ToolSet.RegularizationIntValue(MainScripts.GetDataBase.invitation[6].m_diamond), 25);
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards2/num/Num").gameObject, ToolSet.RegularizationIntValue(MainScripts.GetDataBase.invitation[6].m_money), 25);

					#region 添加动画
					TweenScale scale = m_getRewardsPanel.GetComponent<TweenScale>();
					if(scale == null)
					{
						m_getRewardsPanel.AddComponent<TweenScale>();
					}
					TweenScale.Begin(m_getRewardsPanel,0.3f,Vector3.one);
					#endregion
				}
				else
				{
					m_getRewardsPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GetRewardsPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
					// Starting at scale zero lets the 0.3 second tween grow the window to full
					// size.
					m_getRewardsPanel.transform.localScale = Vector3.zero;
					
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards1/num/Num").gameObject, ToolSet.RegularizationIntValue(MainScripts.GetDataBase.invitation[6].m_diamond), 25);
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards2/num/Num").gameObject, ToolSet.RegularizationIntValue(MainScripts.GetDataBase.invitation[6].m_money), 25);

					#region 添加动画
					TweenScale scale = m_getRewardsPanel.GetComponent<TweenScale>();
					if(scale == null)
					{
						m_getRewardsPanel.AddComponent<TweenScale>();
					}
					TweenScale.Begin(m_getRewardsPanel,0.3f,Vector3.one);
					#endregion
				}
			}
		}
	}

	/// <summary>
	/// 更新奖励info
	/// </summary>
	public void UpdateInviteFriendView()
	{
		// Returns without doing anything when the page is not loaded, so this can be called before
		// the page exists.
		if(m_inviteFriendPanel == null)
		{
			return;
		}

		//设置邀请码
		m_inviteFriendPanel.transform.FindChild("inviteCode").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.inviteCode_Read.inviteCode.ToString();
		
		//基本信息
		GameObject item = null;
		// There are always three rows, whatever the length of inviteList; rows past the end of the
		// list show a placeholder.
		for(int i = 0; i < 3; i++)
		{
			//创建收集列表
			if(m_inviteFriendPanel.transform.FindChild("ItemListPanel").FindChild(i.ToString()) != null)
			{
				// A row child already named by its index is reused. Otherwise the template in the
				// item field is cloned, which is why the code writes this.item: the local variable
				// of the same name hides the field.
				item = m_inviteFriendPanel.transform.FindChild("ItemListPanel").FindChild(i.ToString()).gameObject;
			}
			else{
				item =  GameObject.Instantiate(this.item)as GameObject;
			}
			item.transform.parent = m_inviteFriendPanel.transform.FindChild("ItemListPanel");
			// Rows sit 71 units apart starting at -347, so y is -347, -418 and -489 for rows 0, 1
			// and 2.
			item.transform.localPosition = new Vector3(0,(-347-71*i),0);
			item.transform.localScale = Vector3.one;
			// The name is the row index, and PressAtRewards, GetRewards and GetRewardCallback
			// parse it back from a button's ancestors.
			item.transform.name = i.ToString();
			
			if(i < ClientSocketData.friend_Data.inviteCode_Read.inviteList.Count)
			{
				Friend_Data.InviteInfo info = ClientSocketData.friend_Data.inviteCode_Read.inviteList[i];
				
				item.transform.FindChild("FriendName").gameObject.GetComponent<UILabel>().text = info.name;
				item.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = info.icon.ToString();
				
				item.transform.FindChild("activeprogress").gameObject.SetActive(true);
				// The progress bar is 234 wide at status 1 and grows by 122 for each further step,
				// for example 356 at status 2 and 478 at status 3.
				item.transform.FindChild("activeprogress/plan").gameObject.GetComponent<UISprite>().width = 234 + ( info.status-1)*122;
				item.transform.FindChild("defineIcon").gameObject.SetActive(false);
				item.transform.FindChild("Icon").gameObject.SetActive(true);
				
				//奖励情况
				for(int j = 0; j < 5;j++)
				{
					// Each row has five slots named Rewards1 to Rewards5, and statuList must hold
					// at least five entries.
					Transform RewardButton = item.transform.FindChild("Rewards" + (j+1));
					
					Debug.Log("info.statuList[j].statu =" + info.statuList[j].statu );
					// Status 0 shows unfinished, 1 shows the claim button getRew, and 2 shows
					// finished; any other value leaves the slot's children as they were.
					switch(info.statuList[j].statu)
					{
					case 0:
						RewardButton.FindChild("unfinished").gameObject.SetActive(true);
						RewardButton.FindChild("finished").gameObject.SetActive(false);
						RewardButton.FindChild("getRew").gameObject.SetActive(false);
						break;
					case 1:
						RewardButton.FindChild("unfinished").gameObject.SetActive(false);
						RewardButton.FindChild("finished").gameObject.SetActive(false);
						RewardButton.FindChild("getRew").gameObject.SetActive(true);
						break;
					case 2:
						RewardButton.FindChild("unfinished").gameObject.SetActive(false);
						RewardButton.FindChild("finished").gameObject.SetActive(true);
						RewardButton.FindChild("getRew").gameObject.SetActive(false);
						break;
					}
				}
			}
			else
			{
				// An empty row hides the progress bar, shows the default icon and marks every slot
				// unfinished.
				item.transform.FindChild("activeprogress").gameObject.SetActive(false);
				item.transform.FindChild("FriendName").gameObject.GetComponent<UILabel>().text = "?????";
				item.transform.FindChild("defineIcon").gameObject.SetActive(true);
				item.transform.FindChild("Icon").gameObject.SetActive(false);
				for(int j = 0; j < 5;j++)
				{
					Transform RewardButton = item.transform.FindChild("Rewards" + (j+1));
					RewardButton.FindChild("unfinished").gameObject.SetActive(true);
					RewardButton.FindChild("finished").gameObject.SetActive(false);
					RewardButton.FindChild("getRew").gameObject.SetActive(false);
				}
			}
		}
		
		//奖励设置
		Transform Rewards = m_inviteFriendPanel.transform.FindChild("Rewards");
		for(int i = 0; i < 5; i++)
		{
			// The labels rew1 to rew5 show the diamond amounts of invitation entries 1 to 5.
			int money  = MainScripts.GetDataBase.invitation[i + 1].m_diamond;
			Rewards.FindChild("rew" + (i+1) + "/Label").GetComponent<UILabel>().text = "X" + money.ToString();
		}
		
		// Once the server data reports that a code has been entered, the code entry window is
		// deactivated rather than destroyed.
		if(ClientSocketData.friend_Data.inviteCode_Read.isInput == 1 && m_getRewardsPanel != null)
		{
			m_getRewardsPanel.SetActive(false);
		}
	}
	#endregion

	#region 奖励点击

	/// <summary>
	/// 按下奖励 显示奖励信息
	/// </summary>
	void PressAtRewards(GameObject obj)
	{
		// The button's position is converted from world space into the page's local space, so the
		// info box can be placed 5 units to the left of it and 80 units above.
		Vector3 worldPos = obj.transform.TransformPoint(Vector3.zero);
		Vector3 localPos = m_inviteFriendPanel.transform.InverseTransformPoint(worldPos);
		int itemIndex = System.Convert.ToInt32(obj.transform.parent.name);
		Debug.Log("select at " + itemIndex);
		int rewardIndex = obj.GetComponent<UIGameButtonMessage>().index;
		Debug.Log("select detail at" + rewardIndex);
		Debug.Log("PressAtRewards");

		// The button's slot index maps to invitation entry index+1, matching the labels set in
		// UpdateInviteFriendView.
		int diamond = MainScripts.GetDataBase.invitation[rewardIndex + 1].m_diamond;
		int money = MainScripts.GetDataBase.invitation[rewardIndex + 1].m_money;
		m_inviteFriendPanel.transform.FindChild("RewardsInfo/Rewards1/num").gameObject.GetComponent<UILabel>().text = "X" + ToolSet.RegularizationIntValue(diamond);
		m_inviteFriendPanel.transform.FindChild("RewardsInfo/Rewards2/num").gameObject.GetComponent<UILabel>().text = "X" + ToolSet.RegularizationIntValue(money);
		m_inviteFriendPanel.transform.FindChild("RewardsInfo").localScale = Vector3.one;
		m_inviteFriendPanel.transform.FindChild("RewardsInfo").localPosition = new Vector3(localPos.x - 5f, localPos.y + 80f);
	}

	/// <summary>
	/// 松开奖励 隐藏奖励信息
	/// </summary>
	void RealeaseAtRewards(GameObject obj)
	{
		// Hiding by scale keeps the info box in the hierarchy, ready for the next press.
		m_inviteFriendPanel.transform.FindChild("RewardsInfo").localScale = Vector3.zero;
	}

	/// <summary>
	/// 领取奖励
	/// </summary>
	void GetRewards(GameObject obj)
	{
		itemBg = obj;
		Debug.Log("GetRewards");
		Debug.Log("obj =" + obj.name);
		// The button sits two levels below its row, so the grandparent's name is the row index.
		int itemIndex = System.Convert.ToInt32(obj.transform.parent.parent.name);
		int rewardIndex = obj.GetComponent<UIGameButtonMessage>().index;
		// The slot's status id is kept so that GetRewardCallback can look up the reward amounts in
		// the invitation table with it.
		clickRewardId = ClientSocketData.friend_Data.inviteCode_Read.inviteList[itemIndex].statuList[rewardIndex].id;
		// Sends the friend's id and the slot's status id, with fixed message codes, through the
		// game connection's write cache.
		ClientSocketData.friend_Data.getReward_Write.Send(24, 8, ClientSocketData.friend_Data.inviteCode_Read.inviteList[itemIndex].id,
		                                                  ClientSocketData.friend_Data.inviteCode_Read.inviteList[itemIndex].statuList[rewardIndex].id, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		Debug.Log("ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].id =" + ClientSocketData.friend_Data.inviteCode_Read.inviteList[itemIndex].id);
		Debug.Log("ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].statuList[j].id = " + ClientSocketData.friend_Data.inviteCode_Read.inviteList[itemIndex].statuList[rewardIndex].id);
		// m_clickObj lets the reply mark this button's slot as finished.
		m_clickObj = obj;
	}
	#endregion
	
	#region 关闭功能

	void CloseInviteFriendPanel()
	{
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		LoadingResourceType.DestoryObject(m_inviteFriendPanel);
	}
	#endregion
	
	#region 功能

	/// <summary>
	/// 是否已经领取奖励
	/// </summary>
	bool haveGetRewards()
	{
		// The key joins a fixed prefix with the logged-in player's id, so each account on the
		// device has its own flag.
		if(PlayerPrefs.HasKey("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId))
		{
			if(PlayerPrefs.GetInt("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId) == 1)
			{
				return true;
			}
			else{
				return false;
			}	
		}
		else{
			// A missing key is created with the value 0, so the first call both stores the flag
			// and reports the reward as not yet received.
			PlayerPrefs.SetInt("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId, 0);
			return false;
		}
	}


	/// <summary>
	/// 获得奖励下一步
	/// </summary>
	void GetRewardNext()
	{
		LoadingResourceType.DestoryObject(m_getRewardsPanel);
	}

	void GetReward()
	{
		string rew = m_getRewardsPanel.transform.FindChild("Input/Label").gameObject.GetComponent<UILabel>().text;
		Debug.Log("cd =" + rew);
		bool isNum = true;
		// Every character must be a digit. An empty string passes this loop, so the length check
		// below rejects it separately.
		for(int i = 0; i < rew.Length; i++)
		{
			if(!char.IsDigit(rew[i]))
			{
				isNum = false;
				break;
			}
		}
		
		if(rew.Length == 0)
		{
			isNum = false;
		}
		
		if(!isNum)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("邀请码输入有误","邀请码输入有误", TipClickOk_Type.type_none,false);
		}
		else{
			int invitationCode = System.Convert.ToInt32(m_getRewardsPanel.transform.FindChild("Input/Label").gameObject.GetComponent<UILabel>().text);
			// Entering the player's own code shows a cue message and sends nothing.
			if(invitationCode == ClientSocketData.friend_Data.inviteCode_Read.inviteCode)
			{
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10156].m_text);
				return;
			}
			// The server's reply is handled by InputInviteCodeCallback.
			ClientSocketData.friend_Data.inputInvite_Write.Send(24, 9,
			                                                    invitationCode, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		}
		
	}
	
	/// <summary>
	/// 点击奖励的邀请界面，
	/// </summary>
	void OpenInvitePanel()
	{
		MainScripts.GetAnchor.GetComponent<Share>().OpenShareView(1);
	}

	void FriendPanelInfo()
	{
		// The invite page is hidden by scale while help is open, and CloseFriendHelpPanel scales
		// it back.
		m_inviteFriendPanel.transform.localScale = Vector3.zero;
		if(m_friendHelpPanel == null)
		{
			if(MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out m_friendHelpPanel, "Windows/FriendView/FriendHelpPanel", MainScripts.GetAnchor.transform, true);
			}
			else{
				// The bundle is not downloaded here; LoadFriendPanel fetched it when the page was
				// loaded.
				m_friendHelpPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FriendHelpPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
			}
		}
	}

	void CloseInvitePanel()
	{
	}	


	/// <summary>
	/// 关闭信息帮助
	/// </summary>
	void CloseFriendHelpPanel()
	{
		LoadingResourceType.DestoryObject(m_friendHelpPanel);
		m_inviteFriendPanel.transform.localScale = Vector3.one;
	}

	#endregion

	//输入邀请码回调
	public void InputInviteCodeCallback()
	{
		Debug.Log("ClientSocketData.friend_Data.inputInvite_Read.result = " +ClientSocketData.friend_Data.inputInvite_Read.result  );
		//输入成功
		if(ClientSocketData.friend_Data.inputInvite_Read.result == 0)
		{
			// Result 0 means success. The entry-6 rewards are announced, the flag is set to 1 so
			// ShowGetRewardsPanel stops showing the window, and Invoke destroys the window one
			// second later.
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("成功领取奖励");
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得钻石" + MainScripts.GetDataBase.invitation[6].m_diamond);
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得资金" + CommonFunction.ResourceToStr(MainScripts.GetDataBase.invitation[6].m_money));
			PlayerPrefs.SetInt("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId,1);	
			Invoke("DestoryGetRewardsPanel",1.0f);


		}

		//邀请码不存在
		if(ClientSocketData.friend_Data.inputInvite_Read.result == 1)
		{
			// Result 1 means the code was not found and result 2 means it was already used three
			// times; any other result shows nothing.
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("邀请码不存在!","邀请码不存在!",TipClickOk_Type.type_none,false);
		}
		
		//该邀请码使用了3次
		if(ClientSocketData.friend_Data.inputInvite_Read.result == 2)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("该邀请码使用了3次!","该邀请码已经使用了3次，请填写其他邀请码!",TipClickOk_Type.type_none,false);
		}
	}

	void DestoryGetRewardsPanel()
	{
		LoadingResourceType.DestoryObject(m_getRewardsPanel);
	}

	#region 领取奖励界面
	#region 领取奖励动画

	/// <summary>
	/// 领取奖励回调
	/// </summary>
	public void GetRewardCallback()
	{
		Debug.Log("ClientSocketData.friend_Data.getReward_Read.result =" + ClientSocketData.friend_Data.getReward_Read.result );
		if(ClientSocketData.friend_Data.getReward_Read.result == 0)
		{
			// m_clickObj stays null until GetRewards has run. In that case the slot update and the
			// message are skipped, while the Bonus step below still runs.
			if(m_clickObj != null)
			{
				int type = System.Convert.ToInt32(m_clickObj.transform.parent.parent.name);
				Transform parent = m_clickObj.transform.parent;
				parent.FindChild("unfinished").gameObject.SetActive(false);
				parent.FindChild("finished").gameObject.SetActive(true);
				parent.FindChild("getRew").gameObject.SetActive(false);

				int rewardNum = MainScripts.GetDataBase.invitation[clickRewardId].m_diamond;

				//提醒获得钻石
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得钻石" + rewardNum);
			}



			// Bonus events are sent only when the reply carries a positive id and the table has an
			// entry for clickRewardId. Diamonds and money are reported separately, each only when
			// above zero.
			if(ClientSocketData.friend_Data.getReward_Read.id > 0 && MainScripts.GetDataBase.invitation[clickRewardId] != null)
			{
				
				int diamond = MainScripts.GetDataBase.invitation[clickRewardId].m_diamond;
				int money = MainScripts.GetDataBase.invitation[clickRewardId].m_money;

				if(diamond > 0)
				{
					Umeng.GA.Bonus((double)diamond, Umeng.GA.BonusSource.Source6);
				}

				if(money > 0)
				{
					Umeng.GA.Bonus("1007", 1, (double)money, Umeng.GA.BonusSource.Source10);
				}
			}
		}
	}
	/// <summary>
	/// 设置奖励飘出
	/// </summary>
	IEnumerator SetResourcePiao()
	{
		m_inviteFriendPanel.transform.FindChild("piao").gameObject.SetActive(true);
		// The floating reward group starts at the clicked button, and both of its items then
		// follow curve animations over the page.
		m_inviteFriendPanel.transform.FindChild("piao").transform.position = m_clickObj.transform.position;
		//播放曲线动画
		MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_inviteFriendPanel.transform.FindChild("piao/Rewards1").gameObject,m_inviteFriendPanel,4);
		MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_inviteFriendPanel.transform.FindChild("piao/Rewards2").gameObject,m_inviteFriendPanel,1);
		// After one second the main view's resource display is refreshed and the floating group is
		// hidden again.
		yield return new WaitForSeconds(1.0f);
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
		m_inviteFriendPanel.transform.FindChild("piao").gameObject.SetActive(false);
	}
	#endregion
	#endregion
	#region 消息界面

	/// <summary>
	/// 关闭消息界面
	/// </summary>
	void CloseInviteFriendPanelMessage()
	{
		m_inviteFriendPanel.transform.FindChild("messagePanel").localScale = Vector3.zero;
	}
	#endregion
}
