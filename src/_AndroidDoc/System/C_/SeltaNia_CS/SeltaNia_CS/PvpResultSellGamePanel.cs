/*
 * Builds and plays the end-of-match screen that sets the player's sales count against an
 * opponent's. Opening loads the panel prefab, straight from resources in the editor or from an
 * asset bundle otherwise. initViewData then reads the game type from socket data and fills the
 * panel through one of three branches: city, exam or type 8. Each branch hides the parts that will
 * be revealed, fills labels, picks win or loss icons by comparing mySellNum with pvpSellNum, and
 * starts ShowPvpResultAnimation2 to reveal the parts on a timer. The fields carry that state on to
 * HidePvpResultSellGameHandle, which reports the outcome, destroys the panel and leaves the match
 * scene.
 */
using System;
using UnityEngine;
public class PvpResultSellGamePanel : MonoBehaviour {
	
	/// <summary>
	/// Root of the loaded panel. It is null until loading finishes and again after hiding, and that
	/// null is what lets OpenPvpResultSellGameHandle build the panel anew.
	/// </summary>
	private GameObject m_PvpResultSellGamePanel = null;
	/// <summary>
	/// Checkpoint id chosen in CityInitData. HidePvpResultSellGameHandle later passes it back for
	/// the PVE and PVP types.
	/// </summary>
	private int cityId = 0;
	private BaseCopyCityTemplate currenCity = null;
	private int mySellNum = 0;
	private int pvpSellNum = 0;
	/// <summary>
	/// Number of reward item clones built, named item0, item1 and so on. CityInitData counts them,
	/// and ShowPvpResultAnimation2 and LoadGoodItemEff find the clones by those names. Only the
	/// city branch raises it, so the exam and type 8 screens always show zero goods.
	/// </summary>
	private int goodNum = 0;
	/// <summary>
	/// Holds only the effect created last, because each pass of the LoadGoodItemEff loop overwrites
	/// it.
	/// </summary>
	private GameObject m_goodItemEff = null;
	/// <summary>
	/// Win and loss sprite names share one index, winLostIndex: 0 in the city branch, 1 for exams
	/// and 2 for type 8.
	/// </summary>
	private string[] winIconArray = new string[]{"g-sl","y-tg","j-jj"};
	private string[] lostIconArray = new string[]{"g-sb","y-bjg","j-tt"};
	
	public void OpenPvpResultSellGameHandle ()
	{
		// Opening is skipped while a panel already exists, so a second call on an open screen does
		// nothing.
		if (m_PvpResultSellGamePanel == null) {
			if (MainScripts.isEditor) {
				PvpResultSellGamePanel_editor ();
			} else {
				StartCoroutine (PvpResultSellGamePanel_Ie ());
			}
		}
	}
	
	void PvpResultSellGamePanel_editor ()
	{
		// In the editor the prefab loads at once under the anchor, so the view data fills in the
		// same frame.
		LoadingResourceType.GetResourceLoad (out m_PvpResultSellGamePanel, "Windows/PvpMakeGame/PvpResultSellGamePanel", MainScripts.GetAnchor.transform, true);
		initViewData ();
	}
	
	
	System.Collections.IEnumerator PvpResultSellGamePanel_Ie ()
	{
		// Waits for the bundle download to finish before instancing, since InstanceObject needs
		// the loaded bundle.
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "PvpResultSellGamePanel", Resource_Type.Resource_Windows));
		m_PvpResultSellGamePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("PvpResultSellGamePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		initViewData ();
	}
	
	void initViewData ()
	{
		// A failed load leaves the field null. The method then returns and no branch or animation
		// runs.
		if (m_PvpResultSellGamePanel == null) {
			return;
		}
		
		// Resets the reward count before any branch runs. Otherwise clones counted on an earlier
		// opening would be looked up again by the animation.
		goodNum = 0;
		var makeGameType = ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
		Debug.LogError ("makeGameType" + makeGameType);
		// A game type that matches none of these cases leaves the loaded panel unfilled and never
		// starts the reveal animation.
		if (makeGameType == ConfigurationChange.PVE_STYLE || makeGameType == ConfigurationChange.PVP_STYLE) {
			CityInitData ();
		} else if (makeGameType == ConfigurationChange.MBA_STYLE || makeGameType == ConfigurationChange.ART_STYLE || makeGameType == ConfigurationChange.TEC_STYLE) {
			ExamInitData (makeGameType);
		} else if (makeGameType == 8) {
			ChamInitData ();
		}
	}
	
	void CityInitData ()
	{
		// A checkpoint id above zero from the outgoing request wins. Otherwise the city id comes
		// from the offline city info.
		if (ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId > 0) {
			cityId = ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId;
		} else {
			cityId = ClientSocketData.CopyCity_Data.offOnline_CityInfo_Read.cityId;
		}
		mySellNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
		// If no city id was found or the template is missing, nothing is filled and the animation
		// never starts.
		if (cityId > 0) {
			currenCity = (BaseCopyCityTemplate)MainScripts.GetDataBase.copycity [cityId];
			if (currenCity != null) {
				// These parts start hidden so that ShowPvpResultAnimation2 can reveal them one by
				// one.
				m_PvpResultSellGamePanel.transform.Find ("myResultIcon").gameObject.SetActive (false);
				m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").gameObject.SetActive (false);
				m_PvpResultSellGamePanel.transform.Find ("myInfo/info").gameObject.SetActive (false);
				m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info").gameObject.SetActive (false);
				
				m_PvpResultSellGamePanel.transform.Find ("ResultReward/info").gameObject.SetActive (false);
				m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").gameObject.SetActive (false);
				m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/items").gameObject.SetActive (false);
				m_PvpResultSellGamePanel.transform.Find ("ResultReward/title").gameObject.SetActive (false);
				
				m_PvpResultSellGamePanel.transform.Find ("myInfo/info/playerName").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
				m_PvpResultSellGamePanel.transform.Find ("myInfo/info/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
				
				pvpSellNum = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales;
				m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info/playerName").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
				m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString ();
				
				
				m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/cityNameTxt").GetComponent<UILabel> ().text = "攻略" + currenCity.m_placename;
				m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/playerName").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
				m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
				m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/playerName").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
				m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString ();
				m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/sellNum").GetComponent<UILabel> ().text = mySellNum.ToString ();
				m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/sellNum").GetComponent<UILabel> ().text = pvpSellNum.ToString ();
				
				int winLostIndex = 0;					
				// A strict comparison, so a tie counts as a loss. With 120 sales each, the player
				// gets the loss icon and a reward of "0".
				if (mySellNum > pvpSellNum) {
					m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().spriteName = winIconArray [winLostIndex];
					m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
					m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().spriteName = lostIconArray [winLostIndex];
					m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
					
					// Shows the city's money in units of ten thousand, rounded to two places. For
					// example, 123456 becomes 12.3456 and then shows as 12.35.
					m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/numTxt").GetComponent<UILabel> ().text = Math.Round ((currenCity.m_money / 10000f), 2) + string.Empty;
					m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").GetComponent<UILabel> ().text = currenCity.m_summary;
				} else {
					m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().spriteName = lostIconArray [winLostIndex];
					m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
					m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().spriteName = winIconArray [winLostIndex];
					m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
					
					m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/numTxt").GetComponent<UILabel> ().text = "0";
					m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").GetComponent<UILabel> ().text = "挑战失败，老板请再接再厉。";
				}
				
				// Reward items are built only when the server sent a goods list; otherwise goodNum
				// stays 0 and the animation shows noGoodTxt.
				if (ClientSocketData.CopyCity_Data.winOneCity_GoodsReward != null && ClientSocketData.CopyCity_Data.winOneCity_GoodsReward.goodsList != null) {
					string rewardGoodStr = currenCity.m_article;
					// Drops the first two characters and the last one of the article string, then
					// splits on '}'. A string shaped like {{1，1001}{1，1002}} gives "1，1001",
					// "{1，1002" and a trailing empty entry.
					string substr = rewardGoodStr.Substring (2, rewardGoodStr.Length - 3);
					string[] reward = substr.Split ('}');
					
					string[] goodStrArr;
					
					// Caps the loop at whichever is shorter, the parsed entries or the server's
					// count. Trailing empty entries past len are never read.
					int goodCount = Math.Min (reward.Length, ClientSocketData.CopyCity_Data.winOneCity_GoodsReward.len);
					int goodId = 0;
					BaseItemTemplate good = null;
					
					var item = m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/items/item").gameObject;
					GameObject itemClone = null;
					
					string goodStr;
					
					for (int i = 0; i < goodCount; i++) {
						// A goods list entry of zero or less skips that slot, while goodNum still
						// counts only the clones actually made.
						if (ClientSocketData.CopyCity_Data.winOneCity_GoodsReward.goodsList [i] > 0) {
							goodStr = reward [i].Replace ("{", string.Empty);
							// Splits on the full-width comma. A first field longer than two
							// characters is taken as the item id; otherwise the second field is.
							// With "1，1002" the first field "1" is short, so the id is 1002.
							goodStrArr = goodStr.Split ('，');
							if (goodStrArr [0].Length > 2) {
								goodId = int.Parse (goodStrArr [0]);
							} else {
								goodId = int.Parse (goodStrArr [1]);
							}
							good = (BaseItemTemplate)MainScripts.GetDataBase.item [goodId];
							if (good != null) {
								// Clones the template item under the same parent. goodNum places
								// each clone 75 units further along x, so clones 0, 1 and 2 sit at
								// x, x+75 and x+150.
								itemClone = (GameObject)Instantiate (item);
								itemClone.transform.parent = item.transform.parent;
								itemClone.transform.localScale = Vector3.one;
								itemClone.transform.FindChild ("icon").GetComponent<UISprite> ().spriteName = good.m_icon;
								itemClone.transform.localPosition = new Vector3 (item.transform.localPosition.x + goodNum * 75, item.transform.localPosition.y, 0);
								// This name is the key that ShowPvpResultAnimation2 and
								// LoadGoodItemEff use to find the clone and its icon.
								itemClone.name = "item" + goodNum;
								goodNum++;
							}
						}
					}
				}
				
				StartCoroutine (ShowPvpResultAnimation2 ());
			}			
			
		}
	}
	
	void ExamInitData (int gameType)
	{
		string[] examStr=new string[]{"MBA科考","MBA科考","技术科考"};
		// Indexes by gameType minus 4, so only game types 4 to 6 stay inside the three-entry
		// array.
		var gameTypeStr = examStr[gameType-4];
		mySellNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
		m_PvpResultSellGamePanel.transform.Find ("myResultIcon").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("myInfo/info").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/items").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/title").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("myInfo/info/playerName").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		m_PvpResultSellGamePanel.transform.Find ("myInfo/info/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
		
		pvpSellNum = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales;
		m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info/playerName").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
		m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString ();

		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/cityNameTxt").GetComponent<UILabel> ().text = string.Empty;
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/playerName").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/playerName").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString ();
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/sellNum").GetComponent<UILabel> ().text = mySellNum.ToString ();
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/sellNum").GetComponent<UILabel> ().text = pvpSellNum.ToString ();
		
		// Index 1 picks the exam column of the icon arrays.
		int winLostIndex =1 ;
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/bgs/wupingTxt").GetComponent<UILabel> ().text = "习得技能：";
		if (mySellNum > pvpSellNum) {
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().spriteName = winIconArray [winLostIndex];
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
			// The opponent icon is left blank in both exam outcomes, though the animation still
			// activates the object.
			m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().spriteName = string.Empty;
			
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/bgs/wupingTxt").GetComponent<UILabel> ().text = "习得技能：";
			// On a win, noGoodTxt carries the skill text. Because goodNum is 0 here, the animation
			// reveals noGoodTxt instead of items.
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/noGoodTxt").GetComponent<UILabel> ().text = MainScripts.GetAnchor.GetComponent<UIBossFosterHandle> ().BossLevelSkillStr ();
		} else {
			// Reports the failed exam to the boss handler before the loss visuals are set.
			MainScripts.GetAnchor.GetComponent<UIBossFosterHandle> ().ExamFailHandle(gameType);
			
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().spriteName = lostIconArray [winLostIndex];
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
			m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().spriteName = string.Empty;
			
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/numTxt").GetComponent<UILabel> ().text = "0";
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").GetComponent<UILabel> ().text = "挑战失败，老板请再接再厉。";
		}
		StartCoroutine (ShowPvpResultAnimation2 ());
	}
	
	
	void ChamInitData ()
	{
		
		mySellNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
		m_PvpResultSellGamePanel.transform.Find ("myResultIcon").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("myInfo/info").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/items").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/title").gameObject.SetActive (false);
		m_PvpResultSellGamePanel.transform.Find ("myInfo/info/playerName").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		m_PvpResultSellGamePanel.transform.Find ("myInfo/info/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
		
		pvpSellNum = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales;
		m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info/playerName").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
		m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString ();
		
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/cityNameTxt").GetComponent<UILabel> ().text = string.Empty;
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/playerName").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/playerName").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString ();
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/myInfo/sellNum").GetComponent<UILabel> ().text = mySellNum.ToString ();
		m_PvpResultSellGamePanel.transform.Find ("ButtomBar/info/pvpInfo/sellNum").GetComponent<UILabel> ().text = pvpSellNum.ToString ();
		
		// Hides the background group that holds wupingTxt, matching the animation, which skips the
		// title, number and that text for type 8.
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/bgs").gameObject.SetActive (false);
		// Index 2 picks the type 8 column of the icon arrays.
		int winLostIndex = 2;					
		if (mySellNum > pvpSellNum) {
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().spriteName = winIconArray [winLostIndex];
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
			m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().spriteName = lostIconArray [winLostIndex];
			m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
			// On a win, only the success text is set. numTxt keeps whatever the prefab holds, and
			// type 8 never reveals it.
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").GetComponent<UILabel> ().text = "成功晋级锦标赛。";
		} else {
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().spriteName = lostIconArray [winLostIndex];
			m_PvpResultSellGamePanel.transform.Find ("myResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
			m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().spriteName = winIconArray [winLostIndex];
			m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").GetComponent<UISprite> ().MakePixelPerfect ();
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/numTxt").GetComponent<UILabel> ().text = "0";
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").GetComponent<UILabel> ().text = "晋级失败。";
		}
		StartCoroutine (ShowPvpResultAnimation2 ());
	}
	
	
	
	
	
	
	/// <summary>
	/// Reveals the parts that the init branches hid, on a fixed timetable. For a non-8 type with
	/// goods, okBtn appears after 0.1+1.6+0.3+0.5+1+0.6+1+0.5 = 5.6 seconds. Without goods it takes
	/// 4.5 seconds, and for type 8 it takes 2.5 seconds.
	/// </summary>
	System.Collections.IEnumerator ShowPvpResultAnimation2 ()
	{
		// Reads the game type again here instead of receiving it, so it must still be unchanged
		// when the coroutine runs.
		var makeGameType = ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
		m_PvpResultSellGamePanel.transform.Find ("myResultIcon").gameObject.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		m_PvpResultSellGamePanel.transform.Find ("pvpResultIcon").gameObject.SetActive (true);
		// Hides the match top bar just after both result icons appear.
		MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle> ().hideMakeGameTopBarHandle ();
		yield return new WaitForSeconds (1.6f);
		m_PvpResultSellGamePanel.transform.Find ("myInfo/info").gameObject.SetActive (true);
		m_PvpResultSellGamePanel.transform.Find ("pvpInfo/info").gameObject.SetActive (true);
		if (makeGameType != 8) {
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/title").gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (0.3f);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info").gameObject.SetActive (true);
		if (makeGameType != 8) {
			yield return new WaitForSeconds (0.5f);
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/numTxt").gameObject.SetActive (true);
		}
		if (makeGameType != 8) {
			yield return new WaitForSeconds (1f);
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/bgs/wupingTxt").gameObject.SetActive (true);
		}
		if (goodNum > 0) {
			m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/items").gameObject.SetActive (true);
			// Started without waiting, so the effect bundle downloads while this coroutine goes on
			// to reveal the item icons after 0.6 seconds.
			StartCoroutine (LoadGoodItemEff ());
			yield return new WaitForSeconds (0.6f);
			for (int i = 0; i < goodNum; i++) {
				m_PvpResultSellGamePanel.transform.FindChild ("ResultReward/info/items/item" + i + "/icon").gameObject.SetActive (true);
			}
			yield return new WaitForSeconds (1f);
		} else {
			// Type 8 skips noGoodTxt and goes straight to the success text.
			if (makeGameType!=8) {
				m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/noGoodTxt").gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
			}
		}
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/succesTxt").gameObject.SetActive (true);
		
		yield return new WaitForSeconds (0.5f);
		m_PvpResultSellGamePanel.transform.Find ("ResultReward/info/okBtn").gameObject.SetActive (true);
	}
	
	
	/// <summary>
	/// Activates each reward clone and attaches one effect instance to it, once the effect bundle
	/// has downloaded.
	/// </summary>
	System.Collections.IEnumerator LoadGoodItemEff ()
	{
		// Skips everything if the panel is already gone, for example after hiding.
		if (m_PvpResultSellGamePanel != null) {
			yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1084_1", Resource_Type.Resource_Effect));
			
			for (int i = 0; i < goodNum; i++) {
				m_PvpResultSellGamePanel.transform.FindChild ("ResultReward/info/items/item" + i).gameObject.SetActive (true);
				m_goodItemEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1084_1", m_PvpResultSellGamePanel.transform.FindChild ("ResultReward/info/items/item" + i), Resource_Type.Resource_Effect, true);
				// Places the effect just below the item's centre and nearer the camera on z, so it
				// draws over the icon.
				m_goodItemEff.transform.localPosition = new Vector3 (0, -5f, -100f);
			}
		}
	}	
	
	
	
	
	/// <summary>
	/// Closes the screen. It first tells the owning mode the outcome, then tears down the panel,
	/// the match scene and the match data.
	/// </summary>
	public void HidePvpResultSellGameHandle ()
	{
		// The game type must be read before resetDataHandle below clears the match data.
		var makeGameType = ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
		if (makeGameType == ConfigurationChange.PVE_STYLE || makeGameType == ConfigurationChange.PVP_STYLE) {
		// The win flag uses the same strict comparison as the icons, so a tie is reported as a
		// loss.
		MainScripts.GetAnchor.GetComponent<InvasionCity>().InvasionCity_PVP_Return(cityId, mySellNum > pvpSellNum);
		}else if (makeGameType == ConfigurationChange.CHAM_STYLE)
		{
			MainScripts.GetAnchor.GetComponent<ChampionshipsHandle>().ChampionshipFinishMakeGame();
			MainScripts.GetAnchor.GetComponent<ChampionshipsHandle>().OpenChamPionShipActive();
		}
		
		LoadingResourceType.DestoryObject (m_PvpResultSellGamePanel);
		// Clearing the field allows a later OpenPvpResultSellGameHandle call to load a fresh
		// panel.
		m_PvpResultSellGamePanel = null;
		
		MainScripts.GetAnchor.GetComponent<PvpMakeGamePane> ().QuitPvpMakeGameScene ();
		MainScripts.GetAnchor.GetComponent<StaffActionEvent> ().AllStaffStopWork ();
		MainScripts.GetAnchor.GetComponent<StaffActionEvent> ().ReplyStaffModel ();
		// Resets the match data only after the scene exit and staff updates, which run on the data
		// as it stood.
		ClientSocketData.createGameData.newGameDataManager.resetDataHandle();

		// Refreshes the main view's resource display once the match state is cleared.
		MainScripts.GetAnchor.GetComponent<MainViewHandle> ().UpdateResourceInfo ();
	}
}
