/*
 * Runs an in-game chat panel that shows world chat, private chat and notices. OpenTalkPanel loads
 * the panel prefab and resets the layout state, then LoadTalkRecord replays the stored history.
 * Each LoadOne method stacks one entry downward in the scroll list using the shared heightPos and
 * indexId counters, and records the entry in talkGameObjectDic so a click on a name can find its
 * sender. Typed text goes out over the game TCP connection. The server's reply comes back through
 * WorldTalkHandle or PrivateTalkHandle, which add the entry, clear the input and, for world chat,
 * start a 10-second cooldown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITalkHandle : MonoBehaviour
{
	/// <summary>
	/// One rendered chat entry and the company behind it. ClickCompany reads it to target a private
	/// message, a friend request or a profile view. Notice entries keep the default CompanyId of 0.
	/// </summary>
	public class TalkGameObject
	{
		public GameObject obj;

		public int CompanyId;

		public string CompanyName;
	}

	private enum TalkType
	{
		WorldTalk,
		PrivateTalk
	}

	private GameObject m_TalkPanel;

	/// <summary>
	/// Selects the send path in SendTalk and whether the cooldown label may show.
	/// </summary>
	private UITalkHandle.TalkType nowTalkType;

	/// <summary>
	/// Keyed by indexId. The same key is written into each entry's name button, so a click passes
	/// it back to ClickCompany.
	/// </summary>
	private Dictionary<int, UITalkHandle.TalkGameObject> talkGameObjectDic;

	private UIScrollView scrollView;

	private UIScrollBar scrollBar;

	/// <summary>
	/// Seconds left before another world message may be sent. StartCountCdTime counts it down once
	/// per second.
	/// </summary>
	private int CdTime;

	private GameObject talkItem;

	private GameObject talknoticItem;

	/// <summary>
	/// Next dictionary key. It rises by one per entry and is reset with the dictionary, so
	/// Dictionary.Add never meets a duplicate key.
	/// </summary>
	private int indexId;

	private int clickIndex;

	private int clickCompanyId;

	private string clickCompanyName;

	public string talkStr = "1111111";

	public int talkId = 1;

	/// <summary>
	/// Local y of the next entry in the list. It starts at 0 and only decreases, because each entry
	/// is placed below the previous one.
	/// </summary>
	private int heightPos;

	private void Update()
	{
	}

	private void OpenTalkPanel()
	{
		bool flag = this.m_TalkPanel == null;
		if (flag)
		{
			// The prefab is loaded only when no panel exists. Every later FindChild path is
			// relative to this instance.
			LoadingResourceType.GetResourceLoad(out this.m_TalkPanel, "Windows/Talk/TalkPanel", MainScripts.GetAnchor.transform, true, null, null);
		}
		this.scrollView = this.m_TalkPanel.transform.FindChild("Talkpanel/talk/list").GetComponent<UIScrollView>();
		this.scrollBar = this.m_TalkPanel.transform.FindChild("Talkpanel/talk/Scroll_Bar").GetComponent<UIScrollBar>();
		// The dictionary, heightPos and indexId must be reset before LoadTalkRecord adds entries.
		// Stale keys or offsets would make Add throw or leave gaps in the layout.
		this.talkGameObjectDic = new Dictionary<int, UITalkHandle.TalkGameObject>();
		this.heightPos = 0;
		this.indexId = 0;
		// The talkItem and talknoticItem children serve as templates, which the LoadOne methods
		// clone with Instantiate.
		this.talkItem = this.m_TalkPanel.transform.FindChild("Talkpanel/talk/list/talkItem").gameObject;
		this.talknoticItem = this.m_TalkPanel.transform.FindChild("Talkpanel/talk/list/talknoticItem").gameObject;
		this.SetWorldTalk();
		base.StartCoroutine(this.LoadTalkRecord());
		// Opening the panel clears the new-message flag on the main view's talk button, which
		// PrivateTalkHandle sets while the panel is closed.
		this.SetTalkFlagActive(false);
	}

	private void CloseTalkPanel()
	{
		LoadingResourceType.DestoryObject(this.m_TalkPanel);
	}

	/// <summary>
	/// Coroutine that rebuilds the whole history. Type 0 is world chat, 1 is private chat and 2 is
	/// a notice; any other type is skipped.
	/// </summary>
	private IEnumerator LoadTalkRecord()
	{
		List<News_Data.TalkType> talkList = ClientSocketData.newData.talkList;
		Debug.LogError("talkList.count" + talkList.Count);
		for (int i = 0; i < talkList.Count; i++)
		{
			News_Data.TalkType ListInfo = talkList[i];
			bool flag = ListInfo.type == 0;
			if (flag)
			{
				this.LoadOneWorldTalk(ListInfo.talkWorld_Read);
			}
			else
			{
				bool flag2 = ListInfo.type == 1;
				if (flag2)
				{
					this.LoadOnePrivateTalk(ListInfo.talkPrivate_Read);
				}
				else
				{
					bool flag3 = ListInfo.type == 2;
					if (flag3)
					{
						this.LoadOneNotic(ListInfo.notice);
					}
				}
			}
		}
		this.scrollView.UpdateScrollbars(true);
		// Waits 0.1 s so the scroll view can settle its bounds before the scroll bar is moved to
		// the bottom with value 1. The bar is moved only when it is shown (alpha above zero).
		yield return new WaitForSeconds(0.1f);
		bool flag4 = this.scrollBar.alpha > 0f;
		if (flag4)
		{
			this.scrollBar.value = 1f;
		}
		yield break;
	}

	/// <summary>
	/// Only writes the request. The entry appears when the server echoes it back through
	/// WorldTalkHandle.
	/// </summary>
	private void SendWorldTalk(string Str)
	{
		ClientSocketData.newData.talkWorld_Write.str = Str;
		ClientSocketData.newData.talkWorld_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	private void SendPrivateTalk(string Str, int companyId)
	{
		ClientSocketData.newData.talkPrivate_Write.str = Str;
		ClientSocketData.newData.talkPrivate_Write.companyId = companyId;
		ClientSocketData.newData.talkPrivate_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// Index 0 highlights the world tab and any other value highlights the private tab. The child
	/// names differ in case between the two buttons, and FindChild matches them as written.
	/// </summary>
	private void setTalkTypeBtnState(int index)
	{
		Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/btn/world");
		Transform transform2 = this.m_TalkPanel.transform.FindChild("Talkpanel/btn/privateTalk");
		bool flag = index == 0;
		if (flag)
		{
			transform.FindChild("cleck").gameObject.SetActive(true);
			transform.FindChild("noCleck").gameObject.SetActive(false);
			transform2.FindChild("Cleck").gameObject.SetActive(false);
			transform2.FindChild("noCleck").gameObject.SetActive(true);
		}
		else
		{
			transform.FindChild("cleck").gameObject.SetActive(false);
			transform.FindChild("noCleck").gameObject.SetActive(true);
			transform2.FindChild("Cleck").gameObject.SetActive(true);
			transform2.FindChild("noCleck").gameObject.SetActive(false);
		}
	}

	private void SetWorldTalk()
	{
		// The cooldown label is shown again if a cooldown is still running, because SetPrivateTalk
		// hides it.
		bool flag = this.CdTime > 0;
		if (flag)
		{
			this.m_TalkPanel.transform.FindChild("Talkpanel/btn/send/cd").gameObject.SetActive(true);
		}
		this.setTalkTypeBtnState(0);
		this.ResetInputVaule();
		this.nowTalkType = UITalkHandle.TalkType.WorldTalk;
		Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/input/Input");
		// Restores the full-width input at x 0, undoing the shift that SetPrivateTalk applies.
		transform.localPosition = new Vector3(0f, -215f, 0f);
		transform.FindChild("Label").GetComponent<UILabel>().SetDimensions(420, 111);
		this.m_TalkPanel.transform.FindChild("Talkpanel/input/private").gameObject.SetActive(false);
		this.m_TalkPanel.transform.FindChild("Talkpanel/input/Type").GetComponent<UILabel>().text = "[C80082][世界]:";
	}

	private void SetPrivateTalk()
	{
		// A target of 0 means no company is picked; a notice entry also carries 0. In that case
		// the method only shows a cue text, and the mode stays unchanged.
		bool flag = this.clickCompanyId == 0;
		if (flag)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10155].m_text);
		}
		else
		{
			this.m_TalkPanel.transform.FindChild("Talkpanel/btn/send/cd").gameObject.SetActive(false);
			this.ResetInputVaule();
			this.setTalkTypeBtnState(1);
			int num = 450;
			this.nowTalkType = UITalkHandle.TalkType.PrivateTalk;
			this.m_TalkPanel.transform.FindChild("Talkpanel/input/Type").GetComponent<UILabel>().text = "[ff5a00][私聊]:";
			string text = "<你>对<" + this.clickCompanyName + ">说：";
			// The input is shifted right by the measured width of the plain prefix, minus 20, and
			// its width is cut by the same amount from 450. Example: a prefix measuring 200 gives
			// x 180 and width 270.
			int num2 = this.StrToLenth(text) - 20;
			this.m_TalkPanel.transform.FindChild("Talkpanel/input/private").gameObject.SetActive(true);
			// The measurement above uses the text without color tags, because the tags are not
			// drawn. The tagged version is the one displayed.
			text = "[fe3210]<你>[004374]对[410364]<" + this.clickCompanyName + ">[004374]说：";
			this.m_TalkPanel.transform.FindChild("Talkpanel/input/private").GetComponent<UILabel>().text = text;
			Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/input/Input");
			transform.localPosition = new Vector3((float)num2, -215f, 0f);
			transform.FindChild("Label").GetComponent<UILabel>().SetDimensions(num - num2, 111);
		}
	}

	/// <summary>
	/// Entry point for the send button. It routes on nowTalkType.
	/// </summary>
	private void SendTalk()
	{
		bool flag = this.nowTalkType == UITalkHandle.TalkType.WorldTalk;
		if (flag)
		{
			this.SentWorldTalk();
		}
		else
		{
			bool flag2 = this.nowTalkType == UITalkHandle.TalkType.PrivateTalk;
			if (flag2)
			{
				this.SentPrivateTalk();
			}
		}
	}

	private void SentPrivateTalk()
	{
		string value = this.m_TalkPanel.transform.FindChild("Talkpanel/input/Input").GetComponent<UIInput>().value;
		// Whitespace is not trimmed, so only a truly empty input is rejected. The input is not
		// cleared here; the server echo clears it.
		bool flag = value.Equals(string.Empty);
		if (flag)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("请说点东西啦");
		}
		else
		{
			this.SendPrivateTalk(value, this.clickCompanyId);
		}
	}

	private void SentWorldTalk()
	{
		string value = this.m_TalkPanel.transform.FindChild("Talkpanel/input/Input").GetComponent<UIInput>().value;
		for (int i = 0; i < value.Length; i++)
		{
			Debug.Log(value[i]);
		}
		// Newlines become spaces before the empty check, so a world message is sent as a single
		// line.
		value = value.Replace("\n", " ");
		bool flag = value.Equals(string.Empty);
		if (flag)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("请说点东西啦");
		}
		else
		{
			this.SendWorldTalk(value);
		}
	}

	private void ClickCompany(int Index)
	{
		// The index comes from the UIGameButtonMessage set when the entry was built. Clicking your
		// own name does nothing.
		UITalkHandle.TalkGameObject talkGameObject = this.talkGameObjectDic[Index];
		bool flag = talkGameObject.CompanyId == MainScripts.playDataManage.company.companyInfo.m_CompanyId;
		if (!flag)
		{
			this.clickCompanyId = talkGameObject.CompanyId;
			this.clickIndex = Index;
			this.clickCompanyName = talkGameObject.CompanyName;
			GameObject obj = talkGameObject.obj;
			Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/click");
			transform.gameObject.SetActive(true);
			// Converts the clicked name label's world position into the popup parent's space, so
			// the popup lines up vertically with that entry.
			Vector3 vector = transform.parent.InverseTransformPoint(talkGameObject.obj.transform.FindChild("talkName/Label").position);
			transform.localPosition = new Vector3(0f, vector.y, 0f);
			List<Friend_Data.FriendInfo> friendList = ClientSocketData.friend_Data.friendList_Read.friendList;
			// The add-friend button is shown only when the company is not already in the friend
			// list.
			Friend_Data.FriendInfo friendInfo = friendList.Find((Friend_Data.FriendInfo item) => item.id == this.clickCompanyId);
			bool flag2 = friendInfo == null;
			if (flag2)
			{
				transform.FindChild("click/friend").gameObject.SetActive(true);
			}
			else
			{
				transform.FindChild("click/friend").gameObject.SetActive(false);
			}
		}
	}

	private void PrivateTalk_Click()
	{
		this.HideClickPanel();
		this.SetPrivateTalk();
	}

	private void HideClickPanel()
	{
		this.m_TalkPanel.transform.FindChild("Talkpanel/click").gameObject.SetActive(false);
	}

	/// <summary>
	/// Self-rescheduling countdown. Each call shows "(n)", decrements CdTime and invokes itself
	/// again after 1 s; once CdTime reaches 0 it hides the label and stops. Example: from 10 it
	/// labels 10 down to 1 over ten seconds. The label is made visible only in world mode, and null
	/// checks let it run after the panel is destroyed.
	/// </summary>
	private void StartCountCdTime()
	{
		bool flag = this.CdTime <= 0;
		if (flag)
		{
			bool flag2 = this.m_TalkPanel != null;
			if (flag2)
			{
				Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/btn/send/cd");
				bool flag3 = transform != null;
				if (flag3)
				{
					transform.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			bool flag4 = this.m_TalkPanel != null;
			if (flag4)
			{
				Transform transform2 = this.m_TalkPanel.transform.FindChild("Talkpanel/btn/send/cd");
				bool flag5 = transform2 != null;
				if (flag5)
				{
					bool flag6 = this.nowTalkType == UITalkHandle.TalkType.WorldTalk;
					if (flag6)
					{
						transform2.gameObject.SetActive(true);
					}
					transform2.GetComponent<UILabel>().text = "(" + this.CdTime + ")";
				}
			}
			this.CdTime--;
			base.Invoke("StartCountCdTime", 1f);
		}
	}

	public void ResetInputVaule()
	{
		this.m_TalkPanel.transform.FindChild("Talkpanel/input/Input").GetComponent<UIInput>().value = string.Empty;
	}

	public void WorldTalkHandle()
	{
		bool flag = this.m_TalkPanel == null;
		if (!flag)
		{
			// Result 0 is success. Because every client receives the broadcast, the cooldown
			// starts and the input clears only when the sender is this company.
			bool flag2 = ClientSocketData.newData.talkWorld_Read.result == 0;
			if (flag2)
			{
				this.LoadOneWorldTalk(ClientSocketData.newData.talkWorld_Read);
				bool flag3 = ClientSocketData.newData.talkWorld_Read.companyId == MainScripts.playDataManage.company.companyInfo.m_CompanyId;
				if (flag3)
				{
					this.CdTime = 10;
					Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/btn/send/cd");
					transform.gameObject.SetActive(true);
					this.StartCountCdTime();
					this.ResetInputVaule();
				}
			}
			else
			{
				string str = string.Empty;
				// Codes 1 to 3 map to a popup text. Any other code shows an empty string.
				switch (ClientSocketData.newData.talkWorld_Read.result)
				{
				case 1:
					str = "发送失败";
					break;
				case 2:
					str = "你已经给禁言";
					break;
				case 3:
					str = "CD时间未到";
					break;
				}
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str);
			}
		}
	}

	private void SetTalkFlagActive(bool active)
	{
		Transform transform = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
		transform.FindChild("Left-Btns/talkBtn/newMessage").gameObject.SetActive(active);
	}

	/// <summary>
	/// With the panel closed, an incoming private message only lights the new-message flag. Its
	/// content is picked up later through the stored history in LoadTalkRecord.
	/// </summary>
	public void PrivateTalkHandle()
	{
		bool flag = this.m_TalkPanel == null;
		if (flag)
		{
			this.SetTalkFlagActive(true);
		}
		else
		{
			bool flag2 = ClientSocketData.newData.talkPrivate_Read.result == 0;
			if (flag2)
			{
				this.LoadOnePrivateTalk(ClientSocketData.newData.talkPrivate_Read);
				bool flag3 = ClientSocketData.newData.talkPrivate_Read.sendCompanyId == MainScripts.playDataManage.company.companyInfo.m_CompanyId;
				if (flag3)
				{
					this.ResetInputVaule();
				}
			}
			else
			{
				string str = string.Empty;
				switch (ClientSocketData.newData.talkPrivate_Read.result)
				{
				case 1:
					str = "发送失败";
					break;
				case 2:
					str = "你已经给禁言";
					break;
				// Result 3 also switches the input back to world mode, since the target cannot
				// receive messages.
				case 3:
					str = "对方不在线";
					this.SetWorldTalk();
					break;
				}
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str);
			}
		}
	}

	private void LoadOneWorldTalk(News_Data.TalkWorld_Read talkWorld)
	{
		UITalkHandle.TalkGameObject talkGameObject = new UITalkHandle.TalkGameObject();
		// The row width used for wrapping. The message area gets what is left after the name
		// prefix.
		int num = 522;
		Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/talk/list");
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.talkItem);
		gameObject.SetActive(true);
		Transform transform2 = gameObject.transform;
		talkGameObject.obj = gameObject;
		talkGameObject.CompanyId = talkWorld.companyId;
		talkGameObject.CompanyName = talkWorld.companyName;
		this.talkGameObjectDic.Add(this.indexId, talkGameObject);
		transform2.parent = transform;
		transform2.localScale = Vector3.one;
		transform2.localPosition = new Vector3(0f, (float)this.heightPos, 0f);
		transform2.FindChild("type").GetComponent<UILabel>().text = "[C80082][世界]";
		string text = "<" + talkWorld.companyName + ">说:";
		// The prefix is measured before the underline tags are added, because the tags are not
		// drawn.
		int num2 = this.StrToLenth(text);
		// Other companies' names are underlined as a click cue. Your own name is not underlined,
		// and ClickCompany ignores it.
		bool flag = talkWorld.companyId != MainScripts.playDataManage.company.companyInfo.m_CompanyId;
		if (flag)
		{
			text = "<[u]" + talkWorld.companyName + "[/u]>说:";
		}
		transform2.FindChild("talkName/Label").GetComponent<UILabel>().text = "[410364]" + text;
		transform2.FindChild("talkName/Label").GetComponent<UIGameButtonMessage>().index = this.indexId;
		transform2.FindChild("talkPanel").localPosition = new Vector3((float)num2, 0f, 0f);
		transform2.FindChild("talkPanel/Label").GetComponent<UILabel>().text = CommonFunction.GetValidWords(talkWorld.str);
		int num3 = num - num2;
		int num4 = this.StrToLenth(talkWorld.str);
		// Line count is the ceiling of the text width over the available width. Example: a prefix
		// of 104 leaves 418; a message measuring 900 gives 2 lines plus a remainder, so 3 lines.
		// The label is then 418×60, the bubble 448×84, and heightPos drops by 95.
		int num5 = num4 / num3;
		bool flag2 = num4 % num3 > 0;
		if (flag2)
		{
			num5++;
		}
		transform2.FindChild("talkPanel/Label").GetComponent<UILabel>().SetDimensions(num3, num5 * 20);
		transform2.FindChild("talkPanel/Sprite").GetComponent<UISprite>().SetDimensions(num3 + 30, 24 + num5 * 20);
		this.heightPos -= 35 + num5 * 20;
		this.indexId++;
		// Passing the sender's id lets UpdateScrollBar always jump to the bottom for your own
		// messages.
		this.UpdateScrollBar(talkWorld.companyId);
		bool flag3 = talkWorld.isVip > 0;
		if (flag3)
		{
			transform2.FindChild("talkName/vip").gameObject.SetActive(true);
			transform2.FindChild("talkName/vip").GetComponent<UISprite>().spriteName = ToolSet.VipIconByCost(talkWorld.isVip);
		}
	}

	public void LoadOneNotic(string str)
	{
		bool flag = this.m_TalkPanel == null;
		if (!flag)
		{
			UITalkHandle.TalkGameObject talkGameObject = new UITalkHandle.TalkGameObject();
			int num = 522;
			Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/talk/list");
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.talknoticItem);
			gameObject.SetActive(true);
			Transform transform2 = gameObject.transform;
			talkGameObject.obj = gameObject;
			this.talkGameObjectDic.Add(this.indexId, talkGameObject);
			transform2.parent = transform;
			transform2.localScale = Vector3.one;
			transform2.localPosition = new Vector3(0f, (float)this.heightPos, 0f);
			transform2.FindChild("Label").GetComponent<UILabel>().text = str;
			// Notices use a fixed height of 55 with no wrapping. Passing 0 as the id means a
			// notice scrolls the view only when the reader is already near the bottom.
			this.heightPos -= 55;
			this.indexId++;
			this.UpdateScrollBar(0);
		}
	}

	/// <summary>
	/// When the bar is shown, the view jumps to the bottom for your own message, or when the reader
	/// is already above 0.93 (near the bottom). Otherwise only the bars refresh, so the reader
	/// keeps their position.
	/// </summary>
	private void UpdateScrollBar(int TalkId)
	{
		bool flag = this.scrollBar.alpha > 0f;
		if (flag)
		{
			bool flag2 = TalkId == MainScripts.playDataManage.company.companyInfo.m_CompanyId;
			if (flag2)
			{
				this.scrollView.UpdatePosition();
				this.scrollView.verticalScrollBar.value = 1f;
			}
			else
			{
				bool flag3 = (double)this.scrollBar.value > 0.93;
				if (flag3)
				{
					this.scrollView.UpdatePosition();
					this.scrollView.verticalScrollBar.value = 1f;
				}
				else
				{
					this.scrollView.UpdateScrollbars(true);
				}
			}
		}
		else
		{
			this.scrollView.UpdatePosition();
		}
	}

	private void LoadOnePrivateTalk(News_Data.TalkPrivate_Read talkPrivate)
	{
		UITalkHandle.TalkGameObject talkGameObject = new UITalkHandle.TalkGameObject();
		int num = 522;
		Transform transform = this.m_TalkPanel.transform.FindChild("Talkpanel/talk/list");
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.talkItem);
		gameObject.SetActive(true);
		talkGameObject.obj = gameObject;
		talkGameObject.CompanyId = talkPrivate.sendCompanyId;
		talkGameObject.CompanyName = talkPrivate.sendCompanyName;
		this.talkGameObjectDic.Add(this.indexId, talkGameObject);
		Transform transform2 = gameObject.transform;
		transform2.parent = transform;
		transform2.localScale = Vector3.one;
		transform2.localPosition = new Vector3(0f, (float)this.heightPos, 0f);
		transform2.FindChild("type").GetComponent<UILabel>().text = "[ff5a00][私聊]";
		transform2.FindChild("talkPanel/Sprite").GetComponent<UISprite>().spriteName = "l-qp1";
		int hisCompanyId = MainScripts.playDataManage.company.companyInfo.m_CompanyId;
		string text = string.Empty;
		// The stored target ends up as the other party. The receiver is used when it is not you;
		// otherwise the sender is kept. A click therefore opens a reply to whoever is not you.
		bool flag = talkPrivate.sendCompanyId == hisCompanyId;
		if (flag)
		{
			text = "<我>";
		}
		else
		{
			text = "<" + talkPrivate.sendCompanyName + ">";
			talkGameObject.CompanyId = talkPrivate.sendCompanyId;
			talkGameObject.CompanyName = talkPrivate.sendCompanyName;
		}
		string text2 = string.Empty;
		bool flag2 = talkPrivate.getCompanyId == hisCompanyId;
		if (flag2)
		{
			text2 = "<我>";
		}
		else
		{
			text2 = "<" + talkPrivate.getCompanyName + ">";
			talkGameObject.CompanyId = talkPrivate.getCompanyId;
			talkGameObject.CompanyName = talkPrivate.getCompanyName;
		}
		// This untagged copy is used only to measure the prefix width. The tagged copy below is
		// displayed.
		string text3 = text + "对" + text2 + "说:";
		int num2 = this.StrToLenth(text3);
		bool flag3 = talkPrivate.sendCompanyId == hisCompanyId;
		if (flag3)
		{
			text = "[fe3210]<我>";
		}
		else
		{
			text = "[410364]<[u]" + talkPrivate.sendCompanyName + "[/u]>";
		}
		bool flag4 = talkPrivate.getCompanyId == hisCompanyId;
		if (flag4)
		{
			text2 = "[fe3210]<我>";
		}
		else
		{
			text2 = "[410364]<[u]" + talkPrivate.getCompanyName + "[/u]>";
		}
		text3 = text + "[004374]对" + text2 + "[004374]说:";
		transform2.FindChild("talkName/Label").GetComponent<UILabel>().text = text3;
		transform2.FindChild("talkName/Label").GetComponent<UIGameButtonMessage>().index = this.indexId;
		transform2.FindChild("talkPanel").localPosition = new Vector3((float)num2, 0f, 0f);
		transform2.FindChild("talkPanel/Label").GetComponent<UILabel>().text = CommonFunction.GetValidWords(talkPrivate.str);
		int num3 = num - num2;
		int num4 = this.StrToLenth(talkPrivate.str);
		int num5 = num4 / num3;
		bool flag5 = num4 % num3 > 0;
		if (flag5)
		{
			num5++;
		}
		transform2.FindChild("talkPanel/Label").GetComponent<UILabel>().SetDimensions(num3, num5 * 20);
		transform2.FindChild("talkPanel/Sprite").GetComponent<UISprite>().SetDimensions(num3 + 30, 24 + num5 * 20);
		this.heightPos -= 35 + num5 * 20;
		this.indexId++;
		// Keyed on the sender, so your own private messages always scroll into view.
		this.UpdateScrollBar(talkPrivate.sendCompanyId);
	}

	/// <summary>
	/// Estimates drawn width in pixels. It starts at 10 and adds 19 for each character from U+4E00
	/// to U+9FBB, 11 for '.', and 15 for digits and every other character. Example: "&lt;ab&gt;说:"
	/// gives 10 + 15×5 + 19 = 104.
	/// </summary>
	private int StrToLenth(string str)
	{
		int num = 10;
		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			bool flag = c >= '\u4E00' && c <= '\u9FBB';
			if (flag)
			{
				num += 19;
			}
			else
			{
				bool flag2 = char.IsNumber(str, i);
				if (flag2)
				{
					num += 15;
				}
				else
				{
					bool flag3 = c.Equals('.');
					if (flag3)
					{
						num += 11;
					}
					else
					{
						num += 15;
					}
				}
			}
		}
		return num;
	}

	private void TalkClick_AddFriend()
	{
		this.HideClickPanel();
		MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("已发送添加好友申请");
		ClientSocketData.friend_Data.addFriend_Write.Send(24, 2, this.clickCompanyId, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// Hides the chat panel before opening the detail view for the clicked company.
	/// </summary>
	private void TalkClick_Check()
	{
		this.HideClickPanel();
		this.ShowAndHideTalk(false);
		MainScripts.GetAnchor.GetComponent<PlayerDetailInfoHandle>().OpenPlayerDetailInfoViewHandle(-3, this.clickCompanyId);
	}

	public void ShowAndHideTalk(bool isShow)
	{
		this.m_TalkPanel.SetActive(isShow);
	}
}
