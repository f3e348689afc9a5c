/*
 * Drives a game-show list window. Opening it sends a company info request, loads the panel (from
 * resources in the editor, from an asset bundle otherwise), then fills one cloned row per game
 * with rank, name and sales. Row clicks keep a single selected game index. The confirm handler
 * sends that game to the server either as a new activity (openType 0) or as a preinstall show with
 * the number of show girls bought (openType 1). Closing destroys the rows and the panel, so the
 * next open rebuilds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameShowListHandle : MonoBehaviour {
	
	
	//GameShowListPanel
	GameObject m_GameShowPanel;
	/// <summary>
	/// Template row found in the panel; its clones are placed under the same parent.
	/// </summary>
	GameObject rankObj;
	/// <summary>
	/// Cloned rows by list position, reused across refreshes while the panel lives and destroyed on
	/// close.
	/// </summary>
	List<GameObject> m_ClearList;
	
	
	/// <summary>
	/// 0 or 1; picks which request the confirm handler sends, and 1 also shows the preinstall cost
	/// section.
	/// </summary>
	int openType;
	Company_Data.CompanyGames_Read GameList;
	/// <summary>
	/// Holds at most one row index, the current selection.
	/// </summary>
	List<int> slectList=new List<int>();
	/// <summary>
	/// -10 means nothing is selected; no real index equals it, so the first click always selects.
	/// </summary>
	int lastIdx=-10;
	
	/// <summary>
	/// Show girls added for a preinstall show, kept between 0 and 10 and reset on each open.
	/// </summary>
	int buyShowGirl;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenGameShowListPaneHandle(int OpenType=0)
	{
		buyShowGirl =0;
		
		openType=OpenType;
		// Sent on every open, before either load path runs.
		ClientSocketData.companyData.companyAdditionalInfo_Write.send (13,5,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		if(MainScripts.isEditor)
		{
			OpenGameShowListPane_editor ();
		}
		else
		{
			StartCoroutine(OpenGameShowListPane_Ie());
		}
	}
	
	void OpenGameShowListPane_editor()
	{
		if (m_GameShowPanel == null) {
			LoadingResourceType.GetResourceLoad(out m_GameShowPanel,"Windows/TimingActivity/GameShow/GameShowListPanel",MainScripts.GetAnchor.transform,true);
		}
		initGameRankList ();
	}
	IEnumerator OpenGameShowListPane_Ie()
	{
		if (m_GameShowPanel == null) {
			// The bundle must finish downloading before InstanceObject can create the panel; both
			// steps are skipped when the panel already exists.
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"GameShowListPanel",Resource_Type.Resource_Windows));
			m_GameShowPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GameShowListPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		}
		initGameRankList ();
	}
	
	public void initGameRankList()
	{
		if (m_GameShowPanel != null) {
			if(m_ClearList==null)
			{
				m_ClearList = new List<GameObject>();
			}
			
			rankObj=m_GameShowPanel.transform.Find("contents/GameListPanel/gameShowRankInfo").gameObject;
			lastIdx=-10;
			slectList.Clear();
			
			GameList=ClientSocketData.companyData.companyGames_Read;
			GameObject tempRankViewObj=null;
			// Each new row sits 70 units per index below the template, so i=2 lands at template y
			// minus 140; a row already stored at that index is reused instead.
			for(int i=0;i<GameList.len;i++)
			{
				if(GameList.gameList[i]!=null)
				{
					if(i<m_ClearList.Count)
					{
						tempRankViewObj=m_ClearList[i];
					}
					else
					{
						tempRankViewObj=Instantiate(rankObj) as GameObject;
						tempRankViewObj.transform.parent=rankObj.transform.parent;
						tempRankViewObj.transform.localPosition=new Vector3(rankObj.transform.localPosition.x,-i*70+rankObj.transform.localPosition.y,0);
						tempRankViewObj.transform.localScale=Vector3.one;
						m_ClearList.Add(tempRankViewObj);
					}
					tempRankViewObj.SetActive(true);
					tempRankViewObj.transform.FindChild("rankNum").GetComponent<UILabel>().text=(i+1).ToString()+string.Empty;
					tempRankViewObj.transform.FindChild("gameName").GetComponent<UILabel>().text=GameList.gameList[i].name;
					tempRankViewObj.transform.FindChild("taoNum").GetComponent<UILabel>().text=GameList.gameList[i].salas.ToString();
					// The top three ranks get a medal sprite named by rank, so rank 2 uses
					// "7_icon_no.2"; lower ranks hide the icon.
					if((i+1)>3)
					{
						tempRankViewObj.transform.FindChild("rankIcon").gameObject.SetActive(false);
					}
					else
					{
						tempRankViewObj.transform.FindChild("rankIcon").gameObject.SetActive(true);
						tempRankViewObj.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName="7_icon_no."+(i+1);
					}
					tempRankViewObj.transform.GetComponent<UIGameButtonMessage>().index=i;
					tempRankViewObj.transform.FindChild("okIcon").gameObject.SetActive(false);
					tempRankViewObj.transform.GetComponent<BoxCollider>().enabled=true;
					// Games already used in a show get the marker text, and the selection handler
					// ignores clicks on them.
					if(GameList.gameList[i].isGameShow==1)
					{
						tempRankViewObj.transform.FindChild("yetUseTxt").gameObject.SetActive(true);
					}
					else
					{
						tempRankViewObj.transform.FindChild("yetUseTxt").gameObject.SetActive(false);
					}
				}
			}
		}
		if(openType==1)
		{
			m_GameShowPanel.transform.FindChild("contents/preinstall").gameObject.SetActive(true);
			
			int companyLevel=MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			// For level 7: 7*10/5 = 14, ceiling 14, /10 = 1.4, then 1.4^3*5000 = 13720. That
			// exceeds 10000, so integer division shows it as 1 with the ten-thousand suffix. Level
			// 3 gives 0.6 and 1080, shown as is.
			double BaoShi=(System.Math.Ceiling((MainScripts.playDataManage.company.companyInfo.m_CompanyLevel*10.0)/5.0)/10.0);
			
			BaoShi=System.Math.Pow(BaoShi, 3.0)*5000;
			
			
			string baoshiStr=BaoShi.ToString();
			
			if(BaoShi>10000)
			{
				baoshiStr=((int)BaoShi/10000)+"万".ToString();
			}
			
			m_GameShowPanel.transform.FindChild ("contents/preinstall/cost/cost1").GetComponent<UILabel>().text = baoshiStr;
		}
	}
	
	//选中某个游戏
	void GameShowSlectGameClickHandle(int idx)
	{
		if(GameList!=null && GameList.gameList.Length>idx)
		{
			if(GameList.gameList[idx].isGameShow==1)
			{
				return;
			}
		}
		
		// Clicking the already selected row does nothing; otherwise every tick is cleared and only
		// the new row is ticked.
		if(lastIdx!=idx)
		{
			lastIdx=idx;
			foreach(int i in slectList)
			{
				m_ClearList[i].transform.Find("okIcon").gameObject.SetActive(false);
			}
			slectList.Clear();
			m_ClearList[idx].transform.Find("okIcon").gameObject.SetActive(true);
			slectList.Add(idx);
		}
	}
	
	void GameShowSlectClickHandle()
	{
		// Nothing is sent without a selection; the server gets a 1-based game number, the row
		// index plus 1.
		if(slectList.Count>0)
		{
			
			
			if(openType==0)
			{
				ClientSocketData.gameShow_Data.addActivty_Write.gameIdx=(short)(slectList[0]+1);
				ClientSocketData.gameShow_Data.addActivty_Write.gameName=GameList.gameList[slectList[0]].name;
				ClientSocketData.gameShow_Data.addActivty_Write.Send(22,3,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			}
			else if(openType==1)
			{
				ClientSocketData.gameShow_Data.startPreinstallShow_Write.gameNum=(short)(slectList[0]+1);
				ClientSocketData.gameShow_Data.startPreinstallShow_Write.gameName=GameList.gameList[slectList[0]].name;
				ClientSocketData.gameShow_Data.startPreinstallShow_Write.girlNum=(byte)buyShowGirl;
				ClientSocketData.gameShow_Data.startPreinstallShow_Write.Send(22,6,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			}
		}
	}
	
	
	void AddShowGilrBtn()
	{
		
		// The cap of 10 keeps the count within the byte later sent as girlNum.
		if(buyShowGirl>=10)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("最多只能设置10个ShowGirl");
			return;
		}

		
		int unitPrice=2;
		long diamondNum=MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
		
		
		// The balance must cover all girls including the new one at 2 each: with 3 bought, the
		// fourth needs 8 diamonds. Nothing is deducted here.
		int needNum=(buyShowGirl+1)*unitPrice;
		
		if(needNum>diamondNum)
		{
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("钻石不足");
			return;
		}
		
		buyShowGirl++;
		
		UpdateBuyShowGirl();
	}
	
	void UpdateBuyShowGirl()
	{
		m_GameShowPanel.transform.FindChild("contents/preinstall/Button/showGirlNum").GetComponent<UILabel>().text=buyShowGirl.ToString();
		
		// Total cost uses the same unit price of 2 as the check in AddShowGilrBtn.
		m_GameShowPanel.transform.FindChild("contents/preinstall/cost/cost2").GetComponent<UILabel>().text=(buyShowGirl*2).ToString();
	}
	
	public void GameShowListPanelCloseClickHandle()
	{
		// Clearing the selection lets a reopened panel start with nothing picked.
		lastIdx=-10;
		if(m_ClearList!=null)
		{
			foreach(var game in m_ClearList)
			{
				Destroy(game);
			}
			m_ClearList.Clear();
		}
		
		LoadingResourceType.DestoryObject (m_GameShowPanel);
		m_GameShowPanel = null;
	}
	
	/// <summary>
	/// Only false changes the button: it sets the preset label, swaps the sprite and disables the
	/// collider. True leaves the button unchanged.
	/// </summary>
	public void SetGameShowListBtnActive(bool active)
	{
		//GameShowBtn
		if(!active)
		{
			m_GameShowPanel.transform.FindChild("contents/GameShowBtn/txt").GetComponent<UILabel>().text = "已经预设";
			m_GameShowPanel.transform.FindChild("contents/GameShowBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
			m_GameShowPanel.transform.FindChild("contents/GameShowBtn").GetComponent<BoxCollider>().enabled = active;
			
		}
	}
}
