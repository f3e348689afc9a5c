/*
 * Shows the sales-result window after a game is made, fills it from the shared ClientSocketData
 * state, and closes it when the player confirms. OpenResultSalesHandle loads the panel from
 * Resources in the editor, or from an asset bundle in a coroutine otherwise, and then
 * initResultSaleData fills it. OpenFailResultSalesHandle fills the same panel with zero sales and
 * a loss equal to the cost. m_ResultSalesPanel is the shared handle: it is non-null while the
 * window exists and is set back to null in ResultSalesCloseViewHandle, which lets the window open
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultSalesHandle : MonoBehaviour
{
    private GameObject m_ResultSalesPanel;
    private BaseTypeemphasisTemplate template;
    /// <summary>
    /// Extra cost added on top of ToolSet.getMakeGameNeedMoney() in both result views.
    /// </summary>
    public int addYanfaCost;

    /// <summary>
    /// Copy of the game score taken in showResultIcon to choose the result face and text.
    /// </summary>
    private int gamePoint;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Does nothing while a panel is still held, so repeated calls do not stack windows.
    /// </summary>
    public void OpenResultSalesHandle()
    {
        if (m_ResultSalesPanel == null)
        {
            if (MainScripts.isEditor)
            {
                ResultSalesPane_editor();
            }
            else
            {
                // The panel field is only assigned after the bundle download finishes, so it stays
                // null until then.
                StartCoroutine(ResultSalesPane_Ie());
            }
        }
    }
    /// <summary>
    /// from Editor
    /// </summary>
    void ResultSalesPane_editor()
    {
        // Loads synchronously, so the panel can be filled on the next line.
        LoadingResourceType.GetResourceLoad(out m_ResultSalesPanel, "Windows/MakeGameView/ResultSalesPane", MainScripts.GetAnchor.transform, true);
        initResultSaleData();
    }
    /// <summary>
    /// from ab
    /// </summary>
    /// <returns></returns>
    IEnumerator ResultSalesPane_Ie()
    {
        // Waits for the bundle download before instancing, because InstanceObject needs the loaded
        // bundle.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "ResultSalesPane", Resource_Type.Resource_Windows));
        m_ResultSalesPanel = (GameObject)MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("ResultSalesPane", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initResultSaleData();
    }
    /// <summary>
    /// Adds to the current value rather than replacing it, so calls with 100 and then 50 add 150 to
    /// the displayed cost.
    /// </summary>
    public void SetAddYanfaCost(int cost)
    {
        addYanfaCost += cost;
    }
    /// <summary>
    /// Fills every label of the success view from the current game's data and then sets the score
    /// icons, the help tip and the recharge bonus line.
    /// </summary>
    void initResultSaleData()
    {
        // The bundle path can leave the panel null, and every Find below would then throw.
        if (m_ResultSalesPanel != null)
        {
            // Guide step 3 runs when the result view is filled, and step 4 runs when it is
            // confirmed in ResultSalesOkBtnClick.
            MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(3);
            // The sales count is drawn as digit pictures rather than as label text, and 25 is
            // passed through to setTextNumToPicture.
            ToolSet.setTextNumToPicture(m_ResultSalesPanel.transform.Find("contents/salesNum").gameObject,ToolSet.RegularizationIntValue(ClientSocketData.createGameData.saleGame_Read.saleNum), 25);
            m_ResultSalesPanel.transform.Find("contents/gameNameTxt").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curGameName;
            m_ResultSalesPanel.transform.Find("contents/themeAndStyleValue").GetComponent<UILabel>().text = "(" + ClientSocketData.createGameData.newGameDataManager.curTheme.m_name + "+" + ClientSocketData.createGameData.newGameDataManager.curStyle.m_name + ")";
            // For example, a base cost of 2000 and an addYanfaCost of 300 show 2300.
            int gameCost = ToolSet.getMakeGameNeedMoney()+addYanfaCost;
            m_ResultSalesPanel.transform.Find("contents/Items/Item1/yanfanValue").GetComponent<UILabel>().text =ToolSet.RegularizationIntValue(gameCost);
            
            // The promotion cost is shown only when PopularizeList holds 1, and it is looked up in
            // the popularize table by the company's level. Otherwise the view shows 0.
            if (ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Contains(1))
            {
                m_ResultSalesPanel.transform.Find("contents/Items/Item3/popuValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(MainScripts.GetDataBase.popularize[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_popularize);
            }
            else
            {
                m_ResultSalesPanel.transform.Find("contents/Items/Item3/popuValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(0);
            }

            m_ResultSalesPanel.transform.Find("contents/Items/Item0/commentValue").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.gamePoint.ToString();
            m_ResultSalesPanel.transform.Find("contents/Items/Item4/profitValue").GetComponent<UILabel>().text =ToolSet.RegularizationIntValue(ClientSocketData.createGameData.saleGame_Read.profitNum);
            
            // Two different indices in the range 0 to 2, so the two summary lines never repeat the
            // same comment.
            int[] numText = RandomSummarizeTips();
            m_ResultSalesPanel.transform.Find("contents/summarizeValue1").GetComponent<UILabel>().text = ToolSet.getFristComment(ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel, numText[0]);
            m_ResultSalesPanel.transform.Find("contents/summarizeValue2").GetComponent<UILabel>().text = ToolSet.getFristComment(ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel, numText[1]);
            showResultIcon();
            // The threshold of 16 matches the low-score band in showResultIcon, where scores below
            // 17 get the low-score faces.
            if (ClientSocketData.createGameData.newGameDataManager.gamePoint<=16)
            {
                m_ResultSalesPanel.transform.FindChild("contents/HelpTips").gameObject.SetActive(true);
            }
            // The privilege line appears only for a positive incomeAdd, and an incomeAdd of 20
            // gives text ending in "+20%".
            if (ClientSocketData.welfare_Data.rechargeInfo_Read.incomeAdd>0)
            {
                m_ResultSalesPanel.transform.FindChild("contents/privilege").gameObject.SetActive(true);
                string str = "收益+"+ClientSocketData.welfare_Data.rechargeInfo_Read.incomeAdd+"%";
                m_ResultSalesPanel.transform.FindChild("contents/privilege/Label").GetComponent<UILabel>().text = str;
            }
        }
    }
    /// <summary>
    /// Always loads from Resources, without the editor or bundle branch and without the null check
    /// of OpenResultSalesHandle.
    /// </summary>
    public void OpenFailResultSalesHandle()
    {
        LoadingResourceType.GetResourceLoad(out m_ResultSalesPanel, "Windows/MakeGameView/ResultSalesPane", MainScripts.GetAnchor.transform, true);
        initFailResultData();
    }
    /// <summary>
    /// Builds the failed-game view: sales are 0 and profit is the negative of the cost. The score
    /// icons, bonus line and help tip used by the success view are not set here.
    /// </summary>
    void initFailResultData()
    {
        if (m_ResultSalesPanel != null)
        {
            ToolSet.setTextNumToPicture(m_ResultSalesPanel.transform.Find("contents/salesNum").gameObject,ToolSet.RegularizationIntValue(0), 25);
            m_ResultSalesPanel.transform.Find("contents/gameNameTxt").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curGameName;
            m_ResultSalesPanel.transform.Find("contents/themeAndStyleValue").GetComponent<UILabel>().text = "(" + ClientSocketData.createGameData.newGameDataManager.curTheme.m_name + "+" + ClientSocketData.createGameData.newGameDataManager.curStyle.m_name + ")";
            // Computed the same way as in initResultSaleData, so both views show the same cost.
            int gameCost = ToolSet.getMakeGameNeedMoney() + addYanfaCost;
            m_ResultSalesPanel.transform.Find("contents/Items/Item1/yanfanValue").GetComponent<UILabel>().text =ToolSet.RegularizationIntValue(gameCost);

            if (ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Contains(1))
            {
                m_ResultSalesPanel.transform.Find("contents/Items/Item3/popuValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(MainScripts.GetDataBase.popularize[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_popularize);
            }
            else
            {
                m_ResultSalesPanel.transform.Find("contents/Items/Item3/popuValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(0);
            }

            m_ResultSalesPanel.transform.Find("contents/Items/Item0/commentValue").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.gamePoint.ToString();
            // The loss equals the full cost, so a cost of 2300 is shown as "-" followed by the
            // formatted 2300.
            m_ResultSalesPanel.transform.Find("contents/Items/Item4/profitValue").GetComponent<UILabel>().text = "-" + ToolSet.RegularizationIntValue(gameCost);

            int[] numText = RandomSummarizeTips();
            m_ResultSalesPanel.transform.Find("contents/summarizeValue1").GetComponent<UILabel>().text = ToolSet.getFristComment(ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel, numText[0]);
            m_ResultSalesPanel.transform.Find("contents/summarizeValue2").GetComponent<UILabel>().text = ToolSet.getFristComment(ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel, numText[1]);

            // The help tip is swapped for the tisheng object, which replaces the tip shown at low
            // scores in the success view.
            m_ResultSalesPanel.transform.FindChild("contents/HelpTips").gameObject.SetActive(false);
            m_ResultSalesPanel.transform.FindChild("contents/tisheng").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so both values fall in 0 to 2.
    /// </summary>
    int[] RandomSummarizeTips()
    {
        int[] intList = new int[2];
        int num = Random.Range(0, 3);
        intList[0] = num;
        // Redraws until the second value differs from the first. For example, a first value of 1
        // rejects a draw of 1 and accepts a later draw of 2, giving {1, 2}.
        while (true)
        {
            int x = Random.Range(0, 3);
            if (x != num)
            {
                intList[1] = x;
                break;
            }
        }
        return intList;
    }
    /// <summary>
    /// Sets the best-sale badge and picks the face and text sprites by score band. Scores above 34
    /// use one of three high sprites and show ResultsShow, and scores below 17 use one of three low
    /// sprites and hide it. Scores from 17 to 34 hide all three objects.
    /// </summary>
    void showResultIcon()
    {
        // The badge needs sales above the previous maximum and more than one game made, so a first
        // game never gets it.
        if (ClientSocketData.createGameData.saleGame_Read.saleNum > ClientSocketData.createGameData.hasGameDetail_Read.saleMax && ClientSocketData.createGameData.hasGameDetail_Read.gameNum > 1)
        {
            m_ResultSalesPanel.transform.Find("contents/BestSaleIcon").gameObject.SetActive(true);
        }

        gamePoint = ClientSocketData.createGameData.newGameDataManager.gamePoint;  
        if (m_ResultSalesPanel != null)
        {
            // Inside this band, scores above 39 get the top sprites, 38 and 39 the middle ones,
            // and 35 to 37 the lowest.
            if (gamePoint > 34)
            {
                if (gamePoint > 39)
                {
                    // This branch sets no dimensions, so the sprites keep whatever size they
                    // already have.
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_szbq";                    
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_sz";                    
                }
                else if (gamePoint > 37)
                {
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_dtjbq";
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().SetDimensions(117, 93);
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_dtj";
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(139, 83);
                }
                else
                {
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_bjjbq";
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().SetDimensions(110, 93);
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_bjj";
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(139, 83);
                }
                m_ResultSalesPanel.transform.Find("contents/ResultsShow").gameObject.SetActive(true);
                m_ResultSalesPanel.transform.Find("contents/ResultsFace").gameObject.SetActive(true);
                m_ResultSalesPanel.transform.Find("contents/ResultsTxt").gameObject.SetActive(true);
            }
            else if (gamePoint < 17)
            {
                if (gamePoint > 12)
                {
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_zzbq";
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().SetDimensions(96, 88);
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_zz";
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(100, 65);
                    // Each low band also moves ResultsTxt to the same fixed local position.
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.localPosition = new Vector3(403f, 178f, 0f);
                }
                else if (gamePoint > 8)
                {
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_czbq";
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().SetDimensions(96, 130);
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_cz";
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(100, 65);
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.localPosition = new Vector3(403f, 178f, 0f);
                }
                else
                {
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().spriteName = "p_lzbq";
                    m_ResultSalesPanel.transform.Find("contents/ResultsFace").transform.GetComponent<UISprite>().SetDimensions(96, 88);
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().spriteName = "p_lz";
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.GetComponent<UISprite>().SetDimensions(100, 65);
                    m_ResultSalesPanel.transform.Find("contents/ResultsTxt").transform.localPosition = new Vector3(403f, 178f, 0f);
                }
                m_ResultSalesPanel.transform.Find("contents/ResultsShow").gameObject.SetActive(false);
                m_ResultSalesPanel.transform.Find("contents/ResultsFace").gameObject.SetActive(true);
                m_ResultSalesPanel.transform.Find("contents/ResultsTxt").gameObject.SetActive(true);
            }
            else
            {
                m_ResultSalesPanel.transform.Find("contents/ResultsShow").gameObject.SetActive(false);
                m_ResultSalesPanel.transform.Find("contents/ResultsFace").gameObject.SetActive(false);
                m_ResultSalesPanel.transform.Find("contents/ResultsTxt").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Confirms the result. It notifies the match handler and the championship handler, closes the
    /// panel, runs guide step 4, and then opens incident flag10 if it is pending and the task
    /// section is not 0. Otherwise it continues the post-make-game guide.
    /// </summary>
    public void ResultSalesOkBtnClick()
    {
        MainScripts.GetAnchor.GetComponent<UIGameMatchHandle>().MakeGameFinishHandle();
        MainScripts.GetAnchor.GetComponent<ChampionshipsHandle>().ChampionshipFinishMakeGame();
        ResultSalesCloseViewHandle();
        MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(4);
        // Both conditions must hold for the incident to open, and the guide path is the fallback.
        if (MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().IsHaveFlagIncident(UIIncidentHandle.incidentStage.flag10) && MainScripts.playDataManage.taskManage.section != 0)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncident(0f, UIIncidentHandle.incidentStage.flag10));
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<UIGuideHandle>().AfterMakeGameGuide();
        }
    }

    /// <summary>
    /// Runs the full confirm flow first, which destroys the result panel, and then opens the
    /// TiShengPingJiTips window.
    /// </summary>
    public void UpGradeLevel()
    {
        ResultSalesOkBtnClick();
        // The loaded tips panel is kept only in this local variable, so this class holds no
        // reference to it.
        GameObject m_TiShengPingJiPanel;
        LoadingResourceType.GetResourceLoad(out m_TiShengPingJiPanel, "Windows/Tips/TiShengPingJiTips", MainScripts.GetAnchor.transform, true);
    }
    /// <summary>
    /// Hides the top bar and switches the background music before destroying the panel.
    /// </summary>
    void ResultSalesCloseViewHandle()
    {
        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().hideMakeGameTopBarHandle();
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1002, true);

        LoadingResourceType.DestoryObject(m_ResultSalesPanel);
        // Clearing the field lets OpenResultSalesHandle create the panel again next time.
        m_ResultSalesPanel = null;
    }
}
