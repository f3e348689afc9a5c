/*
 * Opens the friend window and switches between its two tabs, the friend list and the invite page.
 * OpenFriendView loads the window from Resources in the editor, or from an asset bundle through
 * LoadDecisionView. Either way it stores the requested tab in currentIndex and starts a scale
 * tween. When the tween finishes, LoadWindowsOnfinished passes that index to ChooseFriend.
 * ChooseFriend hides the page shown before and opens or reshows the page held by FriendInfoHandle
 * or InviteFriendHandle. CloseFriendView hides the shared background mask and destroys the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 好友界面处理
/// </summary>
public class FriendViewHandle : MonoBehaviour 
{
	#region 界面

	/// <summary>
	/// 好友界面
	/// </summary>
	public GameObject m_friendView;

	/// <summary>
	/// 当前界面
	/// </summary>
	public GameObject m_currentView;
	
	#endregion

	#region 基本数据
	/// <summary>
	/// 当前页面索引
	/// </summary>
	public int currentIndex;
	#endregion
	

	public void OpenFriendView(int index = 0)
	{
		#region 编辑器加载
		if(MainScripts.isEditor)
		{
			// The background mask behind the window is shown on both load paths and hidden again
			// by CloseFriendView.
			MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
			if(m_friendView == null)
			{
				// The panel is loaded only when none is held, so reopening in the editor reuses
				// the existing object.
				LoadingResourceType.GetResourceLoad(out m_friendView, "Windows/FriendView/FriendPanel", MainScripts.GetAnchor.transform,true);
			}
			m_friendView.transform.name = "FriendPanel";

			//好友邀请是否有新的消息
			if(ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount > 0)
			{
				// The NewMassage marker is turned on only on the editor path when the invitation
				// count is positive, and nothing in this class turns it off.
				m_friendView.transform.FindChild("NewMassage").gameObject.SetActive(true);
			}

			#region 添加动画
			TweenScale scale = m_friendView.GetComponent<TweenScale>();
			if(scale == null)
			{
				scale = m_friendView.AddComponent<TweenScale>();
			}
			// currentIndex must be set before the tween starts, because the finish callback reads
			// it instead of receiving the index as an argument.
			currentIndex = index;
			TweenScale.Begin(m_friendView,0.3f,Vector3.one);
			EventDelegate.Add(scale.onFinished, LoadWindowsOnfinished);
			#endregion
		}
		#endregion

		#region 外地图加载
		else
		{
			StartCoroutine(LoadDecisionView(index));
		}
		#endregion
	}

	
	/// <summary>
	/// 动态加载界面
	/// </summary>
	/// <returns>The decision view.</returns>
	IEnumerator LoadDecisionView(int temp)
	{
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		yield return StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"FriendPanel",Resource_Type.Resource_Windows) );
		// Unlike the editor path, this creates a new window on every call, once the bundle
		// download coroutine has completed.
		m_friendView = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FriendPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		m_friendView.transform.name = "FriendPanel";
		
	
		#region 添加动画
		TweenScale scale = m_friendView.GetComponent<TweenScale>();
		if(scale == null)
		{
			scale = m_friendView.AddComponent<TweenScale>();
		}
		currentIndex = temp;
		TweenScale.Begin(m_friendView,0.3f,Vector3.one);
		EventDelegate.Add(scale.onFinished, LoadWindowsOnfinished);
		#endregion
	}
	
	
	
	/// <summary>
	/// 打开出现动画 在打开
	/// </summary>
	void LoadWindowsOnfinished()
	{
		// Runs from the tween's onFinished delegate, so the tab is chosen only after the window
		// has grown to full size.
		ChooseFriend(currentIndex);
	}
	

	/// <summary>
	/// 选择好友界面
	/// </summary>
	void ChooseFriend(int index)
	{
		if(m_currentView != null)
		{
			// The previous page is hidden by scaling it to zero rather than deactivating it, so it
			// keeps its state and can be shown again by scaling back to one.
			m_currentView.transform.localScale = Vector3.zero;
		}
		Debug.Log("ChooseIntelligence = " + index);
		Transform opts = m_friendView.transform.FindChild("ChooseButton");
		
		// The selected tab's label gets the light colour and the other gets the dark blue; index 0
		// lights FriendInfo and index 1 lights InviteFriend.
		opts.FindChild("FriendInfo/name").gameObject.GetComponent<UILabel>().color = (index == 0)? new Color(234f/255f,246f/255f,253f/255f) : new Color(0,67/255f,116f/255f);
		opts.FindChild("InviteFriend/name").gameObject.GetComponent<UILabel>().color = (index == 1)? new Color(234f/255f,246f/255f,253f/255f) : new Color(0,67/255f,116f/255f);
		
		// Only 0 and 1 are handled; for any other index no page is shown and m_currentView keeps
		// the page that was just hidden.
		switch (index)
		{
	    case 0:
		   opts.FindChild("FriendInfo/FriendInfo").gameObject.GetComponent<UIToggle>().isChecked = true;
			if(MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().m_friendInfoPanel == null)
			{
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().OpenFriendInfoHandle();
			}
			else{
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().m_friendInfoPanel.transform.localScale = Vector3.one;
			}
			m_currentView = MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().m_friendInfoPanel;
		break;
		
		case 1:
			opts.FindChild("InviteFriend/InviteFriend").gameObject.GetComponent<UIToggle>().isChecked = true;
			if(MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().m_inviteFriendPanel == null)
			{
				MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().OpenInviteFriendHandle();
			}
			else{
				MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().m_inviteFriendPanel.transform.localScale = Vector3.one;
			}
			m_currentView = MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().m_inviteFriendPanel;
		break;
		}
	}
	
	/// <summary>
	/// 关闭功能
	/// </summary>
	void CloseFriendView()
	{
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		LoadingResourceType.DestoryObject(m_friendView);
	}
}
