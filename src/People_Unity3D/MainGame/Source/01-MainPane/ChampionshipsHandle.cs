/*
 * Drives the championship entry on the main screen. It sets the entry icon and highlight effect
 * from activeType and playerState in ClientSocketData.championships_Data, and routes a click to
 * the pre-match window, the match window or a notice. The pre-match window is loaded, masked and
 * followed by a request. UpdateChampionships_Pre then fills it from the read data: it ranks
 * players by sales into at most 32 rows, shows the local company's own rank, and disables sign-up
 * when that company is listed. Finishing a game of type 7 or 8 under the matching conditions sets
 * playerState to 1 and refreshes the effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChampionshipsHandle : MonoBehaviour
{
	private GameObject m_Championships_Pre;

	public ChampionshipsHandle ()
	{
	}

	private void OpenChampionships_Pre ()
	{
		// The window is loaded only when no instance is held. The request is sent on every open.
		if (m_Championships_Pre == null) {
			//加载界面资源
			LoadingResourceType.GetResourceLoad (out m_Championships_Pre, "Windows/Championships/Championships_Pre", MainScripts.GetAnchor.transform, true);
		}
		MainScripts.GetAnchor.GetComponent<MainViewHandle> ().ShowMask ();
		SendChampionships_Pre ();
	}
	//发送赛事请求
	private void SendChampionships_Pre ()
	{
		ClientSocketData.championships_Data.championshipsPre_Write.Send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	//更新赛事数据
	public void UpdateChampionships_Pre ()
	{
		//赛事数据
		Championships_Data.ChampionshipsPre_Read cpr = ClientSocketData.championships_Data.championshipsPre_Read;
		// Both the type and the theme name come from the typeexpand table, indexed by the two
		// values in the read data.
		string typeName = MainScripts.GetDataBase.typeexpand [cpr.gameType].m_name;
		string themeName = MainScripts.GetDataBase.typeexpand [cpr.gameTheme].m_name;
		Transform BG = m_Championships_Pre.transform.FindChild ("Championships/info");
		BG.FindChild ("type/typeandtheme").GetComponent<UILabel> ().text = themeName + "+" + typeName;
		BG.FindChild ("info/num").GetComponent<UILabel> ().text = cpr.playerLen.ToString ();
		//按销量降序排列
		cpr.championshipsPrePlayerInfoList.Sort (delegate (Championships_Data.ChampionshipsPrePlayerInfo x, Championships_Data.ChampionshipsPrePlayerInfo y) {
				return y.companySales.CompareTo (x.companySales);
			});
		List<Championships_Data.ChampionshipsPrePlayerInfo> cpLi = cpr.championshipsPrePlayerInfoList;
		GameObject prefab = m_Championships_Pre.transform.FindChild ("Championships/rankList/list/item").gameObject;
		Transform list = m_Championships_Pre.transform.FindChild ("Championships/rankList/list");
		Championships_Data.ChampionshipsPrePlayerInfo myInfo = null;
		// Ranks are assigned after sorting, so each player's rank is its list position plus one,
		// and ties still get consecutive ranks.
		for (int i = 0; i < cpr.PlayerInfoLen; i++) {
			cpLi [i].rank = i + 1;
		}
		for (int i = 0; i < cpr.PlayerInfoLen; i++) {
			// At most 32 rows are shown. With 40 players, rows are created for ranks 1 to 32 only,
			// but all 40 keep their ranks.
			if (i >= 32) {
				Debug.LogError ("已经满了");
				break;
			}
			// Each row is a clone of the hidden template row, activated and placed 66 units below
			// the one before.
			GameObject item = GameObject.Instantiate (prefab) as GameObject;
			item.name = "item" + i;
			item.transform.parent = list;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = new Vector3 (0, i * -66, 0);
			item.SetActive (true);
			item.transform.FindChild ("info/rank/rank").GetComponent<UILabel> ().text = cpLi [i].rank.ToString ();
			if (cpLi [i].isVip > 0) {
				item.transform.FindChild ("isVip").gameObject.SetActive (true);
				item.transform.FindChild ("isVip").GetComponent<UISprite> ().spriteName = ToolSet.VipIconByCost (cpLi [i].isVip);
			}
			item.transform.FindChild ("info/companyName").GetComponent<UILabel> ().text = cpLi [i].companyName;
			item.transform.FindChild ("info/sales").GetComponent<UILabel> ().text = cpLi [i].companySales.ToString ();
			SetRank (item.transform.FindChild ("info/rank"), i + 1);
			if (cpLi [i].companyId == MainScripts.playDataManage.company.companyInfo.m_CompanyId) {
				myInfo = cpLi [i];
			}
		}
		// Searches the whole list, including players past the 32 shown rows, so the local company
		// is found at any rank. This result replaces the one set inside the loop.
		myInfo = cpr.championshipsPrePlayerInfoList.Find (
		             (Championships_Data.ChampionshipsPrePlayerInfo item) => {
				return item.companyId == MainScripts.playDataManage.company.companyInfo.m_CompanyId;
			}
		);
		if (myInfo != null) {
			Transform myRank = m_Championships_Pre.transform.FindChild ("Championships/shangbang");
			myRank.gameObject.SetActive (true);
			// A rank above 32 shows the "weishang" node instead of a number.
			if (myInfo.rank > 32) {
				myRank.FindChild ("weishang").gameObject.SetActive (true);
				myRank.FindChild ("rank").gameObject.SetActive (false);
			} else {
				myRank.FindChild ("weishang").gameObject.SetActive (false);
				SetRank (myRank.FindChild ("rank"), myInfo.rank);
			}
			myRank.FindChild ("Label").GetComponent<UILabel> ().text = myInfo.companyName;
			myRank.FindChild ("sales").GetComponent<UILabel> ().text = myInfo.companySales.ToString ();
			//如果已报名则不可再次报名
			Transform btn = m_Championships_Pre.transform.FindChild ("Championships/info/btn/Button");
			// Turning off the collider stops further clicks on the button. The grey sprite and the
			// label only change its look.
			btn.GetComponent<BoxCollider> ().enabled = false;
			btn.FindChild ("Background").GetComponent<UISprite> ().spriteName = "g_Button2";
			btn.FindChild ("Label").GetComponent<UILabel> ().text = "已参赛";
		} else {
			Transform myRank = m_Championships_Pre.transform.FindChild ("Championships/shangbang");
			myRank.gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// Writes the rank number. Ranks 1 to 3 use badge sprites "7_icon_no.1" to "7_icon_no.3", and
	/// any higher rank hides the icon node.
	/// </summary>
	private void SetRank (Transform rank, int rankNum)
	{
		rank.FindChild ("rank").GetComponent<UILabel> ().text = rankNum.ToString ();
		if (rankNum <= 3) {
			string sprName = "7_icon_no." + rankNum;
			rank.FindChild ("icon").GetComponent<UISprite> ().spriteName = sprName;
		} else {
			rank.FindChild ("icon").gameObject.SetActive (false);
		}
	}
	//进入赛事按钮
	private void EnterChampionshipsData_Click ()
	{
		Championships_Data.ChampionshipsPre_Read cpr = ClientSocketData.championships_Data.championshipsPre_Read;
		int type = cpr.gameType;
		int theme = cpr.gameTheme;
		// Opens game creation in match mode with 7 and the theme and type of this event, then
		// closes this window and its mask.
		MainScripts.GetAnchor.GetComponent<MakeNewGameHandle> ().OpenCreateNewGameInMatch (7, theme, type);

		CloseChampionships_Pre ();
	}

	private void CloseChampionships_Pre ()
	{
		MainScripts.GetAnchor.GetComponent<MainViewHandle> ().closeMask ();
		LoadingResourceType.DestoryObject (m_Championships_Pre);
	}
	//更新锦标赛状态
	public void UpdateChampionshipsState ()
	{
		SetChampionshipIcon ();
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		// The match window is reopened only if it already exists, so it picks up the new state.
		if (activeType > 1 && MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle> ().m_Championships_Match != null) {
			MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle> ().OpenChampionships_Match ();
		}
		UpdateChampionshipsEffect ();
		ShowEnterMatchTips ();
	}

	public void ChampionshipFinishMakeGame ()
	{
		//如果是海选或者冲刺赛则改变玩家锦标赛状态
		if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 7 && ClientSocketData.championships_Data.championships_Read.activeType == 1) {
			SetChampionShipState (1);
		}
		// Type 7 games count during activeType 1, and type 8 games count only during match time.
		if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8 && MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle> ().ifMatchTime ()) {
			SetChampionShipState (1);
		}
	}
	//改变锦标赛状态
	public void SetChampionShipState (byte state)
	{
		// Changes only the locally held state, then refreshes the main screen effect.
		ClientSocketData.championships_Data.championships_Read.playerState = state;
		UpdateChampionshipsEffect ();
	}
	//更新锦标赛特效
	public void UpdateChampionshipsEffect ()
	{
		//报名或决赛中
		if (MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle> ().ifMatchTime ()) {
			MainScripts.GetAnchor.GetComponent<MainViewHandle> ().showChamPionsEff (true);
		} else if (ClientSocketData.championships_Data.championships_Read.playerState == 0) {
			MainScripts.GetAnchor.GetComponent<MainViewHandle> ().showChamPionsEff (true);
		} else {
			MainScripts.GetAnchor.GetComponent<MainViewHandle> ().showChamPionsEff (false);
		}
	}
	//打开锦标赛活动
	public void OpenChamPionShipActive ()
	{
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		// activeType 1 opens the pre-match window, any value above 1 opens the match window, and 0
		// shows the notice text from cues entry 10158. A negative value does nothing.
		if (activeType == 1) {
			OpenChampionships_Pre ();
		} else if (activeType > 1) {
			MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle> ().OpenChampionships_Match ();
		} else if (activeType == 0) {
			MainScripts.GetAnchor.GetComponent<NewsHandle> ().PlayWindWorlds (MainScripts.GetDataBase.cues [10158].m_text);
		}
	}
	//设置锦标赛主界面入口图标
	private void SetChampionshipIcon ()
	{
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		// Starts at "1". Even types 2 to 10 use "8", and odd types 3 to 11 map to "3" through "7"
		// (for example, 7 gives "5"). Any other value keeps "1".
		string spriteRes = "1";
		switch (activeType) {
		case 1:
			spriteRes = "1";
			break;
		case 2:
			spriteRes = "8";
			break;
		case 3:
			spriteRes = "3";
			break;
		case 4:
			spriteRes = "8";
			break;
		case 5:
			spriteRes = "4";
			break;
		case 6:
			spriteRes = "8";
			break;
		case 7:
			spriteRes = "5";
			break;
		case 8:
			spriteRes = "8";
			break;
		case 9:
			spriteRes = "6";
			break;
		case 10:
			spriteRes = "8";
			break;
		case 11:
			spriteRes = "7";
			break;
		default:
			break;
		}
		Transform mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle> ().m_mainPane.transform;
		mainPane.FindChild ("Left-Btns/championshios/bg").GetComponent<UISprite> ().spriteName = spriteRes;
	}

	public void ShowEnterMatchTips ()
	{
		//如果是锦标赛已开启且没有报名则提示
		if (MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle> ().ifMatchTime () && ClientSocketData.championships_Data.championships_Read.playerState == 0) {
			// No prompt is shown while the current game progress is of type 8.
			if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8) {
				return;
			}
			MainScripts.GetAnchor.GetComponent<NewsHandle> ().ShowPrompt ("锦标赛已开启，请于2分钟内前往参赛", "锦标赛已开启，请于2分钟内前往参赛", TipClickOk_Type.type_none, false);
		}
	}
}
