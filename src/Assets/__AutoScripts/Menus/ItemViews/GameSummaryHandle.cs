/*
 * Shows a summary panel for the company's games, one page per entry in the company games list,
 * with a paging control that reuses three frames. OpenGameSummaryPanelAt loads the panel straight
 * from Resources in the editor, or through asset-bundle downloads in a coroutine otherwise, and
 * then calls initGameSummaryList. That method caches the game list and the pager in fields, fills
 * up to three frames and the panel-wide labels, and schedules setCurrentPage. ShowGamePage3 and
 * the arrow handlers read those cached fields, so they depend on initGameSummaryList having run.
 * Closing destroys the panel and asks CompanyViewHanle to restore the company info panel.
 */
using UnityEngine;
using System.Collections;
using System;
using static Company_Data;

public class GameSummaryHandle : MonoBehaviour {
	
	private GameObject m_GameSummaryPanel;
	private GameObject m_dataList;
	/// <summary>
	/// Pager found under the panel; it is set only in initGameSummaryList.
	/// </summary>
	private UIMovePage m_GameUIMove;
	/// <summary>
	/// Every one-based page number indexes this list as page-1.
	/// </summary>
	private CompanyGames_Read GameList;
	/// <summary>
	/// One-based page asked for at open time, read later by setCurrentPage.
	/// </summary>
	private int initialPage;
	private int page;
	/// <summary>
	/// Item prefab loaded from Resources and instantiated only on the editor path.
	/// </summary>
	GameObject obj;
	void Start(){

	}

    void Update(){
    }
    /// <summary>
    /// open a game summary panel at a special frame 
    /// </summary>
    /// <param name="index"></param>
	public void OpenGameSummaryPanelAt(int index){

		if (MainScripts.isEditor) {
			// Panel and prefab are loaded once; later opens reuse them.
			if(m_GameSummaryPanel==null){
				LoadingResourceType.GetResourceLoad( out m_GameSummaryPanel , "Windows/CompanyView/GameSummaryPanel" ,MainScripts.GetAnchor.transform, true);
				obj = Resources.Load("Windows/CompanyView/GameSummaryItem") as GameObject;
			}
			initialPage=index+1;
			initGameSummaryList(index+1);
		} else {
			StartCoroutine(LoadWindows(index));
		}
	}
	
	IEnumerator LoadWindows(int index)
	{
		if(m_GameSummaryPanel==null){
			// Each yield waits for its download coroutine to finish, so both bundles are in place
			// before the panel is instantiated.
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"GameSummaryPanel",Resource_Type.Resource_Windows));
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"GameSummaryItem",Resource_Type.Resource_Windows));
			m_GameSummaryPanel=MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GameSummaryPanel",
		                                                                                           MainScripts.GetAnchor.transform,
		                                                                                           Resource_Type.Resource_Windows,
		                                                                                           true);
		}
		initialPage=index+1;
		initGameSummaryList(index+1);
	}
	
	/// <summary>
	///  initial gameSummaryPanel at a special frame 
	/// </summary>
	/// <param name="currentPage"></param>
	void initGameSummaryList(int currentPage) 
	{
		GameList = ClientSocketData.companyData.companyGames_Read;
		if (null != m_GameSummaryPanel) {
			m_GameUIMove=m_GameSummaryPanel.transform.Find("GamePanel_GameMove").GetComponent<UIMovePage>();
			// Sets one page per game and resets the pager to its first panel before any frame is
			// filled.
			m_GameUIMove.m_nPageCount= GameList.gameList.Length;
			m_GameUIMove.m_nCurrentPanel=1;	

			GameObject Frame=null;
			GameObject gameSummaryItem=null;
			// At most three frames are filled; with two games only frames 0 and 1 get an item.
			int miniv = Mathf.Min(3,GameList.gameList.Length);
			for (int i=0;i<miniv;i++) 
			{
				Frame =m_GameUIMove.transform.Find("GamePanel_AllFrame/GamePanel_Frame"+i).gameObject;
				if(Frame==null){
					UnityEngine.Object.Destroy(gameSummaryItem);
				}else{
					if(MainScripts.isEditor){
						gameSummaryItem= Instantiate(obj) as GameObject;
						gameSummaryItem.transform.parent = Frame.transform;
					}else{
						gameSummaryItem=MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GameSummaryItem",
				                                            Frame.transform,
				                                            Resource_Type.Resource_Windows,
				                                            true);
					}	
					int staffGrade = ToolSet.getAllStaffGrade();
					// R&D value = ceil(level/4) × 500 × staffGrade^1.3. Level 5 gives 2, so grade
					// 1 shows 1000, and level 4 with grade 1 shows 500. The value is the same for
					// every game.
					double gameSummaryRD=Math.Ceiling((float)MainScripts.playDataManage.company.companyInfo.m_CompanyLevel/4);			
					gameSummaryRD=gameSummaryRD*500*Math.Pow((double)staffGrade,1.3);				
					gameSummaryItem.transform.Find("yanfanValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue((int)gameSummaryRD);
					// Popularity is indexed by company level, so it is also the same for every
					// game.
					gameSummaryItem.transform.Find("popuValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(MainScripts.GetDataBase.popularize[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_popularize);
					gameSummaryItem.transform.Find("commentValue").GetComponent<UILabel>().text = GameList.gameList[i].score.ToString();
					gameSummaryItem.transform.Find("profitValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(GameList.gameList[i].profit);
					// The template that matches both the game's theme and type supplies the two
					// comment lines.
					BaseTypeemphasisTemplate gameTemp=MainScripts.GetDataBase.typeemphasisList.Find(item=>(item.m_theme==GameList.gameList[i].themeId&&item.m_type==GameList.gameList[i].typeId));
					gameSummaryItem.transform.Find("commentValue1").GetComponent<UILabel>().text = ToolSet.getFristComment(gameTemp, 0); 
					gameSummaryItem.transform.Find("commentValue2").GetComponent<UILabel>().text = ToolSet.getSecondComment(gameTemp);
					// Reset after parenting so the item keeps the prefab scale and sits at the
					// frame's origin.
					gameSummaryItem.transform.localScale=Vector3.one;
				}
				gameSummaryItem.name="GameSummaryItem";
				gameSummaryItem.transform.localPosition=new Vector3(0,0,0);
			}
		}

		// Panel-wide labels show currentPage. The theme and type names both come from typeexpand,
		// indexed by themeId and typeId.
		m_GameSummaryPanel.transform.FindChild("gameNameTxt").gameObject.GetComponent<UILabel>().text = GameList.gameList[currentPage-1].name; 
		m_GameSummaryPanel.transform.FindChild("themeAndStyleValue").gameObject.GetComponent<UILabel>().text = "("+MainScripts.GetDataBase.typeexpand[GameList.gameList[currentPage-1].themeId].m_name +
			                                                                                                        "+"+	MainScripts.GetDataBase.typeexpand[(int)GameList.gameList[currentPage-1].typeId].m_name+")" ; //游戏主题和风格
		showResultIcon(currentPage);
		// Every child of salas except salesNum is destroyed before the sales figure is drawn
		// again. Destroy takes effect at the end of the frame, so childCount stays fixed while the
		// loop runs.
		for(int i=0;i<m_GameSummaryPanel.transform.FindChild("salas").childCount;i++)
		{
			GameObject tempChild=m_GameSummaryPanel.transform.FindChild("salas").GetChild(i).gameObject;
			if(tempChild.name!="salesNum")
			{
				UnityEngine.Object.Destroy(tempChild);
			}
		}
		string tempStr = ToolSet.RegularizationIntValue(GameList.gameList[currentPage-1].salas);
		ToolSet.setTextNumToPicture(m_GameSummaryPanel.transform.FindChild("salas/salesNum").gameObject,tempStr,25);
		// A sales string of up to five characters puts numStatic at x 62, and a longer one puts it
		// at x 92.
		if(tempStr.Length<=5)
		{
			m_GameSummaryPanel.transform.FindChild("bgs/numStatic").transform.localPosition=new Vector3(62,163,0);
		}
		else
		{
			m_GameSummaryPanel.transform.FindChild("bgs/numStatic").transform.localPosition=new Vector3(92,163,0);
		}

        // setCurrentPage runs 0.1 seconds later through Invoke and reads initialPage, which is set
        // before this method is called.
        Invoke("setCurrentPage", 0.1f);
	}
	
	/// <summary>
	/// fresh movePage
	/// </summary>
	void ShowGamePage3(int currentPanel){
		// Pages cycle through the three frames: page 4 uses frame 0 and page 5 uses frame 1. The
		// item must already exist under that frame, as created by initGameSummaryList.
		GameObject gameSummaryItem= m_GameUIMove.transform.Find("GamePanel_AllFrame/GamePanel_Frame"+(currentPanel-1)%3+"/GameSummaryItem").gameObject;
		GameObject Frame =m_GameUIMove.transform.Find("GamePanel_AllFrame/GamePanel_Frame"+(currentPanel-1)%3).gameObject;
		int staffGrade = ToolSet.getAllStaffGrade();
		double gameSummaryRD=Math.Ceiling((float)MainScripts.playDataManage.company.companyInfo.m_CompanyLevel/4);
		
		gameSummaryRD=gameSummaryRD*500*Math.Pow((double)staffGrade,1.3);
		
		gameSummaryItem.transform.Find("yanfanValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue((int)gameSummaryRD);
		gameSummaryItem.transform.Find("popuValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(MainScripts.GetDataBase.popularize[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_popularize);
		gameSummaryItem.transform.Find("commentValue").GetComponent<UILabel>().text = GameList.gameList[currentPanel-1].score.ToString();
		gameSummaryItem.transform.Find("profitValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(GameList.gameList[currentPanel-1].profit);
		gameSummaryItem.name="GameSummaryItem";
		for(int i=0;i<m_GameSummaryPanel.transform.FindChild("salas").childCount;i++){
			GameObject tempChild=m_GameSummaryPanel.transform.FindChild("salas").GetChild(i).gameObject;
			if(tempChild.name!="salesNum")
			{
				UnityEngine.Object.Destroy(tempChild);
			}
		}

		string tempStr = ToolSet.RegularizationIntValue(GameList.gameList[currentPanel-1].salas);
		ToolSet.setTextNumToPicture(m_GameSummaryPanel.transform.FindChild("salas/salesNum").gameObject,tempStr ,25);//游戏销量
		if(tempStr.Length<=5){
			m_GameSummaryPanel.transform.FindChild("bgs/numStatic").transform.localPosition=new Vector3(62,163,0);
		}else{
			m_GameSummaryPanel.transform.FindChild("bgs/numStatic").transform.localPosition=new Vector3(92,163,0);
		}
		m_GameSummaryPanel.transform.FindChild("gameNameTxt").gameObject.GetComponent<UILabel>().text = GameList.gameList[currentPanel-1].name;	             //游戏名字
		m_GameSummaryPanel.transform.FindChild("themeAndStyleValue").gameObject.GetComponent<UILabel>().text ="("+MainScripts.GetDataBase.typeexpand[GameList.gameList[currentPanel-1].themeId].m_name +
			"+"+	MainScripts.GetDataBase.typeexpand[(int)GameList.gameList[currentPanel-1].typeId].m_name+")" ; //游戏主题和风格
		BaseTypeemphasisTemplate gameTemp=MainScripts.GetDataBase.typeemphasisList.Find(item=>(item.m_theme==GameList.gameList[currentPanel-1].themeId&&item.m_type==GameList.gameList[currentPanel-1].typeId));
		gameSummaryItem.transform.Find("commentValue1").GetComponent<UILabel>().text = ToolSet.getFristComment(gameTemp, 0);
		gameSummaryItem.transform.Find("commentValue2").GetComponent<UILabel>().text = ToolSet.getSecondComment(gameTemp);
		showResultIcon(currentPanel);
		// The left arrow is hidden on the first page and the right arrow on the last, so with one
		// game both are hidden.
		if(currentPanel==1)
		{
			m_GameSummaryPanel.transform.FindChild("bgs/left").gameObject.SetActive(false);	
		}else{
			m_GameSummaryPanel.transform.FindChild("bgs/left").gameObject.SetActive(true);
		}
		if(currentPanel==GameList.gameList.Length)
		{
			m_GameSummaryPanel.transform.FindChild("bgs/right").gameObject.SetActive(false);	
		}else{
			m_GameSummaryPanel.transform.FindChild("bgs/right").gameObject.SetActive(true);	
		}
	}
	
	/// <summary>
	/// close the gameSummaryPanel
	/// </summary>
	public void GameSummaryCloseBtnClick()
	{
		// Returns early when no panel has been loaded.
		if(m_GameSummaryPanel==null)
		{
			return;
		}
		MainScripts.musicManage.PlaySingleMusic("music1003");
		LoadingResourceType.DestoryObject(m_GameSummaryPanel);
		//重新刷新公司信息
		MainScripts.GetAnchor.GetComponent<CompanyViewHanle>().RecovetyCompanyInfoPanel();
	}
	
	/// <summary>
	/// click the ok button
	/// </summary>
	void GameSummaryOKBtnClick () 
	{
		// Takes the same steps as the close handler.
		MainScripts.musicManage.PlaySingleMusic("music1003");
		LoadingResourceType.DestoryObject(m_GameSummaryPanel);
		MainScripts.GetAnchor.GetComponent<CompanyViewHanle>().RecovetyCompanyInfoPanel();
	}
	
	/// <summary>
	///  click the left button
	/// </summary>
	void GameSummaryLeftBtnClick () 
	{
		MainScripts.musicManage.PlaySingleMusic("music1003");
		// Paging goes through m_GameUIMove, which exists only after initGameSummaryList.
		m_GameUIMove.left();
	}
	
	/// <summary>
	///  click the right button
	/// </summary>
	void GameSummaryRightBtnClick () 
	{
		MainScripts.musicManage.PlaySingleMusic("music1003");
		m_GameUIMove.right();
	}

    //设置页码
    void setCurrentPage()
    {
        //设置页数
        if (initialPage == 1 && GameList.gameList.Length>1)
        {
            m_GameUIMove.SetPagePosition();
            m_GameSummaryPanel.transform.FindChild("bgs/left").gameObject.SetActive(false);
        }
        else
        {
            m_GameUIMove.SetCurrentPageAt(initialPage);
        }
    }

    /// <summary>
    /// chose the Assess Icon
    /// </summary>
    /// <param name="currentPanel"></param>
    private void showResultIcon(int currentPanel)
    {
        // All three result objects start hidden, so a score in the middle band leaves none of them
        // shown.
        m_GameSummaryPanel.transform.Find("ResultsShow").gameObject.SetActive(false);
        m_GameSummaryPanel.transform.Find("ResultsFace").gameObject.SetActive(false);
        m_GameSummaryPanel.transform.Find("ResultsTxt").gameObject.SetActive(false);
        int gameSummaryScore = GameList.gameList[currentPanel - 1].score;
        if (m_GameSummaryPanel != null)
        {
            // Above 39, 38–39 and 35–37 each get their own sprites and show all three objects.
            // 13–16, 9–12 and 8 or less get their own sprites but keep ResultsShow hidden. 17–34
            // shows nothing, and a score of 38 takes the second branch.
            if (gameSummaryScore > 34)
            {
                if (gameSummaryScore > 39)
                {
                    m_GameSummaryPanel.transform.Find("ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_szbq";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_sz";
                }
                else if (gameSummaryScore > 37)
                {
                    m_GameSummaryPanel.transform.Find("ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_dtjbq";
                    // The SetDimensions call after the sprite swap sets the size that remains, 139
                    // by 83.
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(117, 93);
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_dtj";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(139, 83);
                }
                else
                {
                    m_GameSummaryPanel.transform.Find("ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_bjjbq";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(110, 93);
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_bjj";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(139, 83);
                }
                m_GameSummaryPanel.transform.Find("ResultsShow").gameObject.SetActive(true);
                m_GameSummaryPanel.transform.Find("ResultsFace").gameObject.SetActive(true);
                m_GameSummaryPanel.transform.Find("ResultsTxt").gameObject.SetActive(true);
            }
            else if (gameSummaryScore < 17)
            {
                if (gameSummaryScore > 12)
                {
                    m_GameSummaryPanel.transform.Find("ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_zzbq";
                    // In each low-score branch the text sprite ends up at 100 by 65.
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(96, 88);
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_zz";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(100, 65);
                }
                else if (gameSummaryScore > 8)
                {
                    m_GameSummaryPanel.transform.Find("ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_czbq";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(93, 130);
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_cz";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(100, 65);
                }
                else
                {
                    m_GameSummaryPanel.transform.Find("ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_lzbq";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(96, 88);
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_lz";
                    m_GameSummaryPanel.transform.Find("ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(100, 65);
                }
                m_GameSummaryPanel.transform.Find("ResultsShow").gameObject.SetActive(false);
                m_GameSummaryPanel.transform.Find("ResultsFace").gameObject.SetActive(true);
                m_GameSummaryPanel.transform.Find("ResultsTxt").gameObject.SetActive(true);
            }
            else
            {
                m_GameSummaryPanel.transform.Find("ResultsShow").gameObject.SetActive(false);
                m_GameSummaryPanel.transform.Find("ResultsFace").gameObject.SetActive(false);
                m_GameSummaryPanel.transform.Find("ResultsTxt").gameObject.SetActive(false);
            }
        }
    }


}
