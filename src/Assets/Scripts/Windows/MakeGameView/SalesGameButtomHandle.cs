/*
 * Splits a predicted sales count and profit into ten shares and shows them as a bar chart, one
 * animated column at a time. showSalesGameButtomHandle resets the lists, picks a weight row from
 * ConfigurationChange.SALES_CASE, computes each column's share, loads the bar once and starts
 * begenShowSaleAnimation. That method schedules itself through Invoke every 1.5 seconds. While a
 * column's TweenHeight runs, LateUpdate turns its current height back into a sale count for the
 * labels. Before the third column it may pause for the popularize result view, which resumes
 * through continueShowSales; after the tenth it removes the bar and opens the sales result view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 展示游戏销售动画栏
/// </summary>
public class SalesGameButtomHandle : MonoBehaviour
{
    #region const

    /// <summary>
    /// 起始x坐标
    /// </summary>
    private const float POS_X = 40;

    /// <summary>
    /// 起始y坐标
    /// </summary>
    private const float POS_Y = -2.6f;

    /// <summary>
    /// 间距
    /// </summary>
    private const float GAP_WIDTH = 35;

    /// <summary>
    /// Base y used in LateUpdate to place a column's saleNum label; the label sits at this value
    /// plus the tween's current height plus 12.
    /// </summary>
    private const float COLUMN_Y = -44;

    /// <summary>
    /// Tween height given to the column with the largest share; every other column is scaled
    /// against it.
    /// </summary>
    private const float COLUMN_HEIGHT = 88;

    #endregion

    #region var

    /// <summary>
    /// 游戏销售栏
    /// </summary>
    private GameObject m_salesGameButtomBar = null;

    /// <summary>
    /// 游戏销售量列表
    /// </summary>
    public List<int> saleList = new List<int>();

    /// <summary>
    /// 游戏销售额列表
    /// </summary>
    public List<int> saleMoneyList = new List<int>();

    /// <summary>
    /// 累计销售量列表
    /// </summary>
    public List<int> totalSaleList = new List<int>();

    /// <summary>
    /// Target tween height of each column, filled in begenShowSaleAnimation; LateUpdate divides by
    /// it to turn tween height back into a sale count.
    /// </summary>
    public List<int> saleColumnHeightList = new List<int>();

    /// <summary>
    /// 柱状图列表
    /// </summary>
    public List<GameObject> saleItemList = new List<GameObject>();

    /// <summary>
    /// 销售表格类型
    /// </summary>
    private int caseIdx = 0;

    /// <summary>
    /// Sum of the ten weights in the chosen SALES_CASE row, used as the denominator for every
    /// share.
    /// </summary>
    private int allSale = 0;

    /// <summary>
    /// 预计销售量
    /// </summary>
    private int saleNum = 0;

    /// <summary>
    /// 预计收入
    /// </summary>
    private int saleMoney = 0;

    /// <summary>
    /// Index of the next column to show; once a column starts it points one past that column, which
    /// is why LateUpdate reads index curSaleIdx - 1.
    /// </summary>
    private int curSaleIdx = 0;

    /// <summary>
    /// Largest single column share, mapped to COLUMN_HEIGHT.
    /// </summary>
    private int maxSaleNum = 0;

    /// <summary>
    /// UI高度
    /// </summary>
    private float m_uiHeight = 0;

    /// <summary>
    /// UI高度倍数
    /// </summary>
    private float m_uiHeightCoefficient = 1.0f;

    /// <summary>
    /// UI宽度
    /// </summary>
    private float m_uiWidth = 0;

    /// <summary>
    /// 是否可以开始播放动画
    /// </summary>
    private bool isShowAnimation = false;

    /// <summary>
    /// Current tween height and the sale count derived from it, refreshed each LateUpdate.
    /// </summary>
    private float curSaleColumnValue;
    private int curSaleValue;

    /// <summary>
    /// Ensures the popularize check before the third column runs only once per showing.
    /// </summary>
    private bool isShowOpularize = false;

    #endregion

    #region Method

    void Awake()
    {
        // The UI is treated as 640 units tall; e.g. a 1280-pixel-high screen gives a coefficient
        // of 0.5, so a 1920-pixel width becomes 960 units.
        m_uiHeight = 640;
        m_uiHeightCoefficient = m_uiHeight / (float)Screen.height;
        m_uiWidth = (float)Screen.width * m_uiHeightCoefficient;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        // isShowAnimation is set only after curSaleIdx has been incremented, so index curSaleIdx -
        // 1 is the column currently tweening.
        if (isShowAnimation && saleItemList.Count > curSaleIdx - 1 && saleList.Count > curSaleIdx - 1 && saleColumnHeightList.Count > curSaleIdx - 1)
        {
            curSaleColumnValue = saleItemList[curSaleIdx - 1].transform.Find("column").GetComponent<TweenHeight>().value;
            // E.g. a tween at 44 of a target 88 for a 1000-sale column shows 500; a target of 0
            // shows the full sale at once.
            curSaleValue = saleColumnHeightList[curSaleIdx - 1] != 0 ? (int)(curSaleColumnValue * saleList[curSaleIdx - 1] / saleColumnHeightList[curSaleIdx - 1]) : saleList[curSaleIdx - 1];
            saleItemList[curSaleIdx - 1].transform.Find("saleNum").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(curSaleValue);
            saleItemList[curSaleIdx - 1].transform.Find("saleNum").localPosition = new Vector3(-4f, COLUMN_Y + curSaleColumnValue + 12, 0);
            if (curSaleIdx > 1)
            {
                // Adds this column's partial count to the finished total of the earlier columns,
                // so the progress label climbs smoothly.
                m_salesGameButtomBar.transform.Find("progressValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(totalSaleList[curSaleIdx - 2] + curSaleValue);
            }
            else
            {
                m_salesGameButtomBar.transform.Find("progressValue").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(curSaleValue);
            }
        }
    }

    public void showSalesGameButtomHandle()
    {
		MainScripts.musicManage.PlayBackMusic (eMusicState.music1023, true);
        // Stops LateUpdate from touching labels until the first column starts.
        isShowAnimation = false;
        isShowOpularize = false;
        ClientSocketData.createGameData.newGameDataManager.beginSaleGame();
        if (saleList == null) saleList = new List<int>();
        if (saleList != null) saleList.Clear();
        if (totalSaleList == null) totalSaleList = new List<int>();
        if (totalSaleList != null) totalSaleList.Clear();
        if (saleItemList == null) saleItemList = new List<GameObject>();
        if (saleItemList != null) saleItemList.Clear();
        if (saleColumnHeightList == null) saleColumnHeightList = new List<int>();
        if (saleColumnHeightList != null) saleColumnHeightList.Clear();

        if (saleMoneyList == null) saleMoneyList = new List<int>();
        saleMoneyList.Clear();

        // Row 3 is used when a popularize style is needed; otherwise the row comes from
        // Random.value * 3, truncated.
        if (ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle > 0)
        {
            caseIdx = 3;
        }
        else
            caseIdx = (int)(Random.value * 3);

        saleList.Clear();
        allSale = 0;
        saleNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
        saleMoney = ClientSocketData.createGameData.saleGame_Read.profitNum;
        int r = 0;
        int r1 = 0;
        curSaleIdx = 0;
        int total = 0;
        int totalMoney = 0;
        maxSaleNum = 0;
        for (int i = 0; i < 10; i++)
        {
            allSale += ConfigurationChange.SALES_CASE[caseIdx, i];
        }
        // The first nine shares use integer division; e.g. saleNum 1000, weight 15, allSale 100
        // gives 150. Truncation losses go to the tenth column.
        for (int i = 0; i < 9; i++)
        {
            r = (saleNum * ConfigurationChange.SALES_CASE[caseIdx, i]) / allSale;
            r1 = (saleMoney * ConfigurationChange.SALES_CASE[caseIdx, i]) / allSale;
            saleList.Add(r);
            saleMoneyList.Add(r1);
            total += r;
            totalMoney += r1;
            totalSaleList.Add(total);
            if (r > maxSaleNum) maxSaleNum = r;
        }
        // The tenth column gets the remainder, so the ten shares add up to saleNum and saleMoney
        // exactly.
        saleList.Add(saleNum - total);
        saleMoneyList.Add(saleMoney - totalMoney);
        totalSaleList.Add(saleNum);
        if (saleNum - total > maxSaleNum) maxSaleNum = saleNum - total;

        // The bar is loaded once and reused; its x scale is capped at 1 and it sits 61.5 units
        // above the bottom edge of the 640-unit UI.
        if (m_salesGameButtomBar == null)
        {
            LoadingResourceType.GetResourceLoad(out m_salesGameButtomBar, "Windows/MakeGameView/SalesGameButtomBar", new Vector3(0, -258.5f, 0), Vector3.one, "SalesGameButtomBar", MainScripts.GetAnchor.transform);
            m_salesGameButtomBar.transform.localScale = new Vector3(m_uiHeightCoefficient > 1 ? 1 : m_uiHeightCoefficient, 1, 1);
            m_salesGameButtomBar.transform.localPosition = new Vector3(0, -(m_uiHeight / 2.0f) + 61.5f, 0);
        }

        MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(1);

        initViewData();
        begenShowSaleAnimation();
    }

    /// <summary>
    /// 继续显示后续的销售展示
    /// </summary>
    public void continueShowSales()
    {
        begenShowSaleAnimation();
    }

    /// <summary>
    /// 开始执行动画
    /// </summary>
    private void begenShowSaleAnimation()
    {

        // Pauses before the third column for the popularize result. Returning without incrementing
        // lets continueShowSales resume at the same index, and isShowOpularize keeps the pause
        // from repeating.
        if (curSaleIdx == 2 && !isShowOpularize)
        {
            isShowOpularize = true;
            if (ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle > 0)
            {
                isShowAnimation = false;
                CancelInvoke("begenShowSaleAnimation");
                MainScripts.GetAnchor.GetComponent<PopularizeResultHandle>().OpenPopularizeResultHandle();
                return;
            }
        }

        if (m_salesGameButtomBar == null) return;
        // Feeds this column's share of the profit to the gold counter.
        StartCoroutine(MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeGoldEveryTime(saleMoneyList[curSaleIdx]));

        GameObject m_saleSlot = null;
        // Reuses a column already at this index; otherwise loads one GAP_WIDTH apart, e.g. index 3
        // at x = 40 + 3 * 35 = 145.
        if (saleItemList.Count > curSaleIdx)
        {
            m_saleSlot = saleItemList[curSaleIdx];

        }
        else
        {
            LoadingResourceType.GetResourceLoad(out m_saleSlot, "Windows/MakeGameView/SaleItem"
               , new Vector3(POS_X + curSaleIdx * GAP_WIDTH, POS_Y, 0), Vector3.one, "saleItem" + curSaleIdx
               , m_salesGameButtomBar.transform.Find("salePane"));

			if(m_saleSlot) m_saleSlot.SetActive(true);
            saleItemList.Add(m_saleSlot);

        }
        if (m_saleSlot != null)
        {
            m_saleSlot.transform.Find("column").GetComponent<TweenHeight>().from = 0;
            if (saleColumnHeightList.Count > curSaleIdx)
            {
                // E.g. a share of 500 with maxSaleNum 1000 gives 88 * 500 / 1000 = 44.
                saleColumnHeightList[curSaleIdx] = maxSaleNum != 0 ? (int)(COLUMN_HEIGHT * saleList[curSaleIdx] / maxSaleNum) : 0;
            }
            else
            {
                saleColumnHeightList.Add(maxSaleNum != 0 ? (int)(COLUMN_HEIGHT * saleList[curSaleIdx] / maxSaleNum) : 0);
            }
            m_saleSlot.transform.Find("column").GetComponent<TweenHeight>().to = saleColumnHeightList[curSaleIdx];
            m_saleSlot.transform.Find("column").GetComponent<TweenHeight>().duration = 1;
            m_saleSlot.transform.Find("column").GetComponent<TweenHeight>().PlayForward();
            m_saleSlot.transform.Find("saleNum").GetComponent<UILabel>().text = "0";
        }
        // Incremented before isShowAnimation is set, so LateUpdate tracks the column just started.
        curSaleIdx++;
        isShowAnimation = true;

        // After the tenth column, waits one second (the tween duration) before stopping updates
        // and hiding the bar.
        if (curSaleIdx >= 10)
        {
            CancelInvoke("begenShowSaleAnimation");
            Invoke("stopShowAnimation", 1.0f);
            Invoke("hideSalesGameButtomHandle", 1.0f);
        }
        else
        {
            Invoke("begenShowSaleAnimation", 1.5f);
        }
    }

    private void stopShowAnimation()
    {
        isShowAnimation = false;

    }

    //销售动画展示结束
    private void hideSalesGameButtomHandle()
    {
        // Ends the showing: clears isMakeGame, destroys the bar, shows the main bottom bar again
        // and opens the sales result view.
        ClientSocketData.createGameData.newGameDataManager.isMakeGame = false;
        isShowAnimation = false;
        LoadingResourceType.DestoryObject(m_salesGameButtomBar);
        m_salesGameButtomBar = null;
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().setMainButtomBarVisible(true);
        MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().OpenResultSalesHandle();

        if (saleItemList != null)
        {
            foreach (GameObject m_saleSlot in saleItemList)
            {
                Destroy(m_saleSlot);
            }

            // Empties the list so the next showing loads new columns.
            saleItemList.Clear();
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void initViewData()
    {
        if (m_salesGameButtomBar != null)
        {
            // Shows the game name between dashes and resets the cumulative counter to 0.
            m_salesGameButtomBar.transform.Find("gameNameTxt").GetComponent<UILabel>().text = "— " + ClientSocketData.createGameData.newGameDataManager.saleGameName + " —";
            m_salesGameButtomBar.transform.Find("progressValue").GetComponent<UILabel>().text = "0";
        }

    }


    #endregion
}
