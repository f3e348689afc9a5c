/*
 * Opens, fills and closes a company window with two tabs: a summary of company level, funds,
 * experience and totals, and a list of the company's games ranked by sales. OpenCompanyViewHandle
 * builds the panel from Resources in editor mode, or from asset bundles inside the loadWindows2
 * coroutine otherwise. Either way it scales the panel in, sends a request with the arguments 13
 * and 5, and selects the information tab. updateCompanyPanel and updateCompanyGames read
 * ClientSocketData.companyData and do nothing until the open step has set m_dataList. status
 * records where the window was opened from, and CloseCompanyView uses it to pick its close path.
 */
using UnityEngine;

using System.Collections;

public class CompanyViewHanle : MonoBehaviour
{
	//公司信息Panel
	GameObject m_companyPanel;
	//排行榜面板
	GameObject m_dataList;
	/// <summary>
	/// Row prefab. In editor mode every row is cloned from it; otherwise rows come from the bundle
	/// loader, and this object is only cloned for the trailing blank row.
	/// </summary>
	GameObject GradeObj;//排行榜每一行的数据
	Company_Data.CompanyGames_Read GameList;
	Company_Data.CompanyAdditionalInfo_Read companyAdditionalInfo;

	/// <summary>
	/// Holds -1 when the window was opened from the main screen and the caller's index otherwise.
	/// It is set at the end of both open paths.
	/// </summary>
	private int status;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	//打开公司面板
	//index==-1，则从首页打开
	//非从首页打开，点击赛事数据的事务处理记录
	public void OpenCompanyViewHandle (int index = -1)
	{
		// Editor mode loads synchronously. The bundle path needs a coroutine, so status is set and
		// the request is sent only once the downloads finish.
		if (MainScripts.isEditor) {

			Debug.LogError ("isEditor");
			if (m_companyPanel == null) {//创建Panel
				// The panel is created only when none is held, so later opens in editor mode reuse
				// it.
				LoadingResourceType.GetResourceLoad (out m_companyPanel, "Windows/CompanyView/CompanyPanel", MainScripts.GetAnchor.transform, true);
			}
			
			m_dataList = m_companyPanel.transform.Find ("Record/ItemListPanel").gameObject;
			TweenScale tWeenScale = m_companyPanel.GetComponent<TweenScale> ();
			if (tWeenScale == null) {
				m_companyPanel.AddComponent<TweenScale> ();
			}
			TweenScale.Begin (m_companyPanel, 0.3f, Vector3.one);//用缩放的方式打开Panel
			GradeObj = Resources.Load ("Windows/CompanyView/GameItem") as GameObject;
			// The request goes out before the information tab is selected; the labels stay as the
			// prefab set them until updateCompanyPanel runs.
			ClientSocketData.companyData.companyAdditionalInfo_Write.send (13, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			ChooseCompany ();
			status = index;
		} else {
			StartCoroutine (loadWindows2 (index));
		}
		
	}

	private IEnumerator loadWindows2 (int temp)
	{
		// Both bundles are downloaded, and GradeObj is created with no parent, only on the first
		// open when no panel is held.
		if (m_companyPanel == null) {
			yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "CompanyPanel", Resource_Type.Resource_Windows));
			yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "GameItem", Resource_Type.Resource_Windows));
			GradeObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("GameItem", null, Resource_Type.Resource_Windows, true);
		}
		m_companyPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("CompanyPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		m_dataList = m_companyPanel.transform.Find ("Record/ItemListPanel").gameObject;
		// Starts at zero scale so the 0.3 second tween grows it to full size.
		m_companyPanel.transform.localScale = Vector3.zero;
		TweenScale tWeenScale = m_companyPanel.GetComponent<TweenScale> ();
		if (tWeenScale == null) {
			m_companyPanel.AddComponent<TweenScale> ();
		}
		TweenScale.Begin (m_companyPanel, 0.3f, Vector3.one);//用缩放的方式打开Panel
		ClientSocketData.companyData.companyAdditionalInfo_Write.send (13, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		ChooseCompany ();
		status = temp;
	}

	//更新公司界面
	public void updateCompanyPanel ()
	{ 
		// m_dataList is set only by the open step, so data that arrives before the panel exists is
		// ignored.
		if (m_dataList != null) {
			companyAdditionalInfo = ClientSocketData.companyData.companyAdditionalInfo_Read;
			//设置等级，公司资金
			Transform tempTransform = m_companyPanel.transform.FindChild ("Information/data");
			int m_CompanyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			tempTransform.FindChild ("lv").gameObject.GetComponent<UILabel> ().text = m_CompanyLevel.ToString ();
			string fund = ToolSet.RegularizationValue (MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyFund], 2);
			tempTransform.FindChild ("fund").gameObject.GetComponent<UILabel> ().text = fund.ToString ();
			//用exp/下一级经验要求经验 设置经验进度条
			tempTransform.FindChild ("experiencePan/pan").gameObject.GetComponent<UISprite> ().fillAmount = (float)MainScripts.playDataManage.company.companyInfo.m_CompanyExp / (float)MainScripts.GetDataBase.lvup [m_CompanyLevel].m_exp;
			//设置总游戏数量，游戏类型数量，游戏主题数量，获得奖项数量
			tempTransform.FindChild ("games").gameObject.GetComponent<UILabel> ().text = companyAdditionalInfo.m_gameNum.ToString ();
			tempTransform.FindChild ("kind").gameObject.GetComponent<UILabel> ().text = companyAdditionalInfo.m_typeNum.ToString ();
			tempTransform.FindChild ("theme").gameObject.GetComponent<UILabel> ().text = companyAdditionalInfo.m_themeNum.ToString ();
			tempTransform.FindChild ("rewards").gameObject.GetComponent<UILabel> ().text = companyAdditionalInfo.m_rewardsNum.ToString ();
			tempTransform.FindChild ("channel").gameObject.GetComponent<UILabel> ().text = companyAdditionalInfo.m_ChannelNum.ToString ();
			// Shows the same ratio that drives the bar above as text. For example, 150 experience
			// against a level requirement of 600 reads "150/600" and fills the bar to 0.25.
			tempTransform.FindChild ("experiencePan/numLabel").gameObject.GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyExp + "/" + MainScripts.GetDataBase.lvup [m_CompanyLevel].m_exp;
			//设置总销量，服务用户数
			m_companyPanel.transform.FindChild ("Information/record/salas").gameObject.GetComponent<UILabel> ().text = companyAdditionalInfo.m_totalSalas.ToString () + "套";
			m_companyPanel.transform.FindChild ("Information/record/visits").gameObject.GetComponent<UILabel> ().text = companyAdditionalInfo.m_totalVisit.ToString () + "人";
			// The VIP badge is only switched on here. With no remaining VIP days it keeps whatever
			// state the prefab gives it.
			if (MainScripts.playDataManage.company.companyInfo.vipSurDay > 0) {
				m_companyPanel.transform.FindChild ("Information/isVip").gameObject.SetActive (true);
				int vipLevel = MainScripts.GetAnchor.GetComponent<VipHandle> ().VipLevle ();
				m_companyPanel.transform.FindChild ("Information/isVip").GetComponent<UISprite> ().spriteName = ToolSet.VipIcon (vipLevel);
			}
		}
	}
	//显示游戏统计
	public void updateCompanyGames ()
	{
		if (m_dataList == null)
			return;
		GameList = ClientSocketData.companyData.companyGames_Read;
		GameObject item = null;//游戏item
		int i = 0;
		// One row is created per entry in gameList, in list order. The rank shown is the list
		// position, so the order comes from the data as received.
		for (; i < GameList.gameList.Length; i++) {
			if (MainScripts.isEditor) {//editor
				item = GameObject.Instantiate (GradeObj) as GameObject;
				item.transform.parent = m_dataList.transform;
			} else {//包需要实例化ab包
				item = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("GameItem", m_dataList.transform, Resource_Type.Resource_Windows, true);
			}
			item.transform.localPosition = new Vector3 (16f, i * -64 - 190, 0);//设置游戏item位置(16,-190,0),(16,-254,0),(16,-318,0)……
			item.name = "ResearchLabelItem" + i;
			//设置排名，游戏名称，游戏销量信息
			item.transform.FindChild ("rank").gameObject.GetComponent<UILabel> ().text = (i + 1).ToString ("D2");
			item.transform.FindChild ("gameNameTxt").gameObject.GetComponent<UILabel> ().text = GameList.gameList [i].name;
			item.transform.FindChild ("salas").gameObject.GetComponent<UILabel> ().text = GameList.gameList [i].salas.ToString ();
			item.transform.localScale = Vector3.one;//设置缩放
			// Stores the row's list position on its button component, so a click can tell which
			// game was picked.
			item.transform.GetComponent<UIGameButtonMessage> ().index = i;//设置点击按钮参数
			//前3个item背景要特殊设置并显示
			if (i < 3) {
				// Only the first three rows get a rank badge, with sprite suffixes 1, 2 and 3.
				item.transform.FindChild ("rankbg").gameObject.GetComponent<UISprite> ().spriteName = "7_icon_no." + (i + 1);
				item.transform.FindChild ("rankbg").gameObject.SetActive (true);
			}
			//首位的item换个底纹
			if (i == 0) {
				item.transform.FindChild ("bg2").gameObject.GetComponent<UISprite> ().spriteName = "y_frame_number2a";
			}
		}
		
		// After the loop, i equals the number of rows created.
		Debug.Log ("i =" + i);
		// With 1 to 3 rows, one extra GradeObj clone is placed at y -460 at zero scale. With 0
		// rows or with 4 or more rows, none is added.
		if (i < 4 && i > 0) {//显示下空白item
			item = GameObject.Instantiate (GradeObj) as GameObject;
			item.transform.parent = m_dataList.transform;
			item.transform.localPosition = new Vector3 (16f, -460f, 0);
			item.transform.localScale = Vector3.zero;
		}
		
	}
	//切换公司界面
	void ChooseCompany ()
	{
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		Debug.Log ("ChooseCompany");
		if (m_companyPanel == null) {
			Debug.Log ("m_companyPanel == null");
		}
		// Highlights the information tab label in light blue and dims the record label. It checks
		// the information toggle, then shows the Information node and hides Record.
		Transform tempTransform = m_companyPanel.transform.FindChild ("Button/ChooseButton");
		tempTransform.Find ("CompanyInformtion/name").GetComponent<UILabel> ().color = new Color (233f / 255f, 246f / 255f, 253f / 255f);
		tempTransform.Find ("Record/name").GetComponent<UILabel> ().color = new Color (0 / 255f, 67 / 255f, 116 / 255f);
		UIToggle uiButton = tempTransform.Find ("CompanyInformtion/CompanyInformtion").GetComponent<UIToggle> ();
		uiButton.isChecked = true;
		Transform t1 = m_companyPanel.transform.FindChild ("Information");
		t1.gameObject.SetActive (true);
		Transform t2 = m_companyPanel.transform.FindChild ("Record");
		t2.gameObject.SetActive (false);
	}
	//切换游戏统计界面
	void ChooseRecord ()
	{
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		Debug.Log ("ChooseRecord");
		if (m_companyPanel == null) {
			Debug.Log ("m_companyPanel == null");
		}
		Transform tempTransform = m_companyPanel.transform.FindChild ("Button/ChooseButton");
		// Mirrors ChooseCompany: the record tab is highlighted and checked, and Record is shown
		// while Information is hidden.
		tempTransform.Find ("CompanyInformtion/name").GetComponent<UILabel> ().color = new Color (0 / 255f, 67 / 255f, 116 / 255f);
		tempTransform.Find ("Record/name").GetComponent<UILabel> ().color = new Color (233f / 255f, 246f / 255f, 253f / 255f);
		UIToggle uiButton = tempTransform.Find ("Record/Record").GetComponent<UIToggle> ();
		uiButton.isChecked = true;
		Transform t1 = m_companyPanel.transform.FindChild ("Information");
		t1.gameObject.SetActive (false);
		Transform t2 = m_companyPanel.transform.FindChild ("Record");
		t2.gameObject.SetActive (true);
	}
	//点击公司战绩
	void SelectGameItemClick (int index)
	{
		MainScripts.musicManage.PlaySingleMusic ("music1003");
		// Hides the panel by scaling it to zero rather than destroying it, so
		// RecovetyCompanyInfoPanel can bring it back by restoring scale one.
		m_companyPanel.transform.localScale = Vector3.zero;
		MainScripts.GetAnchor.GetComponent<GameSummaryHandle> ().OpenGameSummaryPanelAt (index);
	}

	public void RecovetyCompanyInfoPanel ()
	{
		m_companyPanel.transform.localScale = Vector3.one;
	}
	//更新游戏列表滑动条
	void upGameSalasList ()
	{
	}
	//关闭公司面板
	public void CloseCompanyView ()
	{
		if (m_companyPanel == null) {
			return;			
		}
		// When opened from the main screen, closing hides the main mask and plays the sound.
		// Otherwise the panel is destroyed and RankViewHandle is asked to restore its rank panel
		// with argument 3.
		if (status == -1) {
			MainScripts.GetAnchor.transform.FindChild ("MainPane/maskBg").gameObject.SetActive (false);

			MainScripts.musicManage.PlaySingleMusic ("music1003");
			LoadingResourceType.DestoryObject (m_companyPanel);
		} else {
			LoadingResourceType.DestoryObject (m_companyPanel);
			
			MainScripts.GetAnchor.GetComponent<RankViewHandle> ().RecovertyRankPanel (3);
		}
	}

}
