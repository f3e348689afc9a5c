/*
 * Lets the player pick one of three randomly drawn promotion options, prices it, and sends the
 * choice to the server. OpenPopularizeSelectHandle prepares the make-game mode, resets the shared
 * isNeedPopularizeStyle and the selection, then loads the panel. initSelectViewData draws the
 * options with InitSubArray and fills the labels. PopularizeItemSelectClick keeps at most one
 * selection and recomputes the cost. PopularizeSelectOkBtnClick checks funds before
 * PopularizeSelectOk sends the list. When a selected option matches the theme's best-scored type,
 * checkIfSlectRightStyle stores that type in isNeedPopularizeStyle so the result panel plays its
 * animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 游戏推广模式选择相关
/// </summary>
public class PopularizeSelectHandle : MonoBehaviour {


    /// <summary>
    /// Number of option slots. subArray, the PopularizeItem0 to PopularizeItem2 children and the
    /// 1-based selection values all assume three.
    /// </summary>
    const int SELECT_NUM = 3;

    GameObject m_PopularizeSelectPanel;     //面板
    /// <summary>
    /// Drawn options in slot order: index 0 comes from type 1 entries, 1 from type 2 and 2 from
    /// type 3. A selection value idx refers to subArray[idx - 1].
    /// </summary>
    BasePopularizeextend[] subArray;
    /// <summary>
    /// Base money cost before the option coefficient: the level's popularize value times the
    /// selection count.
    /// </summary>
    int needMoney;
    int lev;   //公司等级
    double cost;//最终花费的游戏币或者钻石
    /// <summary>
    /// By the code, 1 means game money, checked against CompanyFund, and 2 means diamonds, checked
    /// against CompanyMasonry. It is 0 when nothing is selected.
    /// </summary>
    int costType;   //资源类型一 钻石 二 游戏币
    /// <summary>
    /// Sprite objects created for the cost digits. They are destroyed and replaced on each
    /// selection change.
    /// </summary>
    List<GameObject> numList;//显示游戏币花费的图片
    /// <summary>
    /// 1-based numbers of the selected slots. PopularizeItemSelectClick keeps at most one entry,
    /// and an empty list means no promotion.
    /// </summary>
    List<int> sytleList = new List<int>();

    /// <summary>
    /// Countdown and waiting label, found when the panel is filled. StartWaitting keeps running
    /// while it is not null.
    /// </summary>
    Transform tips;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 打开推广选择画面
    /// </summary>
    public void OpenPopularizeSelectHandle()
    {
        //设置引擎计划时间暂停-pvp模式
        if (CommonFunction.MakeGameType() == 2)
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().initScenePlayer();
        }
        if (CommonFunction.MakeGameType() == 1) {

            ClientSocketData.decisionData.engineInfo_Write.Send(16,2,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        
        }
        //推广成功标志
        needMoney = 0;
        // Reset before any choice, so the result panel plays nothing unless checkIfSlectRightStyle
        // later finds a match. Neither -1 nor 0 passes the result panel's isShowType > 0 test.
        ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle = -1;
        sytleList.Clear();
        if (ToolSet.getStaffList(4).Count >= 0)
        {
            //需要推广成功动画界面显示
            ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle = 0;
            // When a panel already exists, nothing is loaded or refilled.
            if (m_PopularizeSelectPanel == null)
            {
                if (MainScripts.isEditor)
                {
                    PopularizeSelectPanel_editor();
                }
                else
                {
                    StartCoroutine(PopularizeSelectPanel_Ie());
                }
            }
        }
        else
        {
            // Confirms directly. Because the selection was just cleared, this ends at the
            // empty-choice tip.
            PopularizeSelectOkBtnClick();
        }
    }

    /// <summary>
    /// 游戏推广方式选择
    /// </summary>
    void PopularizeSelectPanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_PopularizeSelectPanel, "Windows/MakeGameView/PopularizeSelectPanel", MainScripts.GetAnchor.transform, true);

        
        initSelectViewData();

    }

    /// <summary>
    /// 游戏推广方式选择
    /// </summary>
    IEnumerator PopularizeSelectPanel_Ie()
    {

        //需要加载资源时
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "PopularizeSelectPanel", Resource_Type.Resource_Windows));

        m_PopularizeSelectPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("PopularizeSelectPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initSelectViewData();
    }

    void initSelectViewData()
    {
		// Guards against a failed load, since every step below looks up children under the panel.
		if (m_PopularizeSelectPanel == null) {
			return;
		}
        // Options are redrawn each time the panel is filled, so reopening can show different
        // choices.
        InitSubArray();
        m_PopularizeSelectPanel.transform.Find("contents/gameNameTxt").GetComponent<UILabel>().text = "— "+ClientSocketData.createGameData.newGameDataManager.curGameName+" —";

        m_PopularizeSelectPanel.transform.Find("contents/popularizeMoneyValue").GetComponent<UISprite>().spriteName = "t_36pdi_0";

        m_PopularizeSelectPanel.transform.Find("contents/commentValue").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.gamePoint + "分";

        // All selection marks start hidden, matching the selection list cleared on open.
        for (int i = 0; i < SELECT_NUM; i++)
        {
            m_PopularizeSelectPanel.transform.Find("contents/Popularizes/PopularizeItem" + i + "/selectIcon").gameObject.SetActive(false);
            m_PopularizeSelectPanel.transform.Find("contents/Popularizes/PopularizeItem" + i + "/Subname").GetComponent<UILabel>().text = subArray[i].m_name;
        }
        if (CommonFunction.MakeGameType() == 2)
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeTopVsIcon("icon1127");
        }
        tips = m_PopularizeSelectPanel.transform.FindChild("contents/jiezhi/time");

        //如果是竞争模式则开启30秒倒计时自动发布游戏
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
        {
            // Started by name so that PopularizeSelectOk can stop it with
            // StopCoroutine("StartAutoPlay"). A coroutine started by reference cannot be stopped
            // by name.
            StartCoroutine("StartAutoPlay");
        }

        //设置默认推广方式-单机模式下
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 0 && MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord.market > 0)
        {
            // market holds the 1-based slot recorded by PopularizeSelectOk last time, so the same
            // slot is preselected and priced. The option in that slot may differ, because the
            // options were just redrawn.
            PopularizeItemSelectClick(MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord.market);
        }
       
    }

    /// <summary>
    /// 随机取出一个子对象，每次随机都要刷新子id
    /// </summary>
    void InitSubArray()
    {
        // Entries are split by m_type into three lists, and types other than 1 to 3 are ignored.
        subArray = new BasePopularizeextend[3];
        List<BasePopularizeextend> ptyArray = new List<BasePopularizeextend>();
        List<BasePopularizeextend> hdArray = new List<BasePopularizeextend>();
        List<BasePopularizeextend> tyArray = new List<BasePopularizeextend>();
        for (int i = 0; i < MainScripts.GetDataBase._popularizeextend.Length;i++)
        {
            switch (MainScripts.GetDataBase._popularizeextend[i].m_type)
            {
                case 1:
                    ptyArray.Add(MainScripts.GetDataBase._popularizeextend[i]);
                    break;
                case 2:
                    hdArray.Add(MainScripts.GetDataBase._popularizeextend[i]);    
                    break; 
                case 3:
                     tyArray.Add(MainScripts.GetDataBase._popularizeextend[i]);
                    break;
            
            }        
        }
       
        // Random.Range with int arguments excludes the upper bound, so index runs from 0 to Count
        // - 1. Each type needs at least one entry, because for an empty list Range returns 0 and
        // the lookup throws.
        int index = UnityEngine.Random.Range(0, ptyArray.Count);
        subArray[0] = ptyArray[index];

        index = UnityEngine.Random.Range(0, hdArray.Count);
        subArray[1] = hdArray[index];

        index = UnityEngine.Random.Range(0, tyArray.Count);
        subArray[2] = tyArray[index];

        //相同类型的
        if (subArray[0].m_costtype == 2 && subArray[1].m_costtype == 2 && subArray[2].m_costtype == 2)
        {
            for (int i = 0; i < tyArray.Count; i++)
            {
                if (tyArray[i].m_costtype == 1)
                {
                    subArray[2] = tyArray[i];
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 清除所有推广方式选择
    /// </summary>
    void ClearAllSelectHandle()
    {
        // Hides every selection mark and empties the selection list. Nothing happens when the
        // panel is gone.
        if (m_PopularizeSelectPanel != null)
        {
            for (int i = 0; i < SELECT_NUM; i++)
            {
                m_PopularizeSelectPanel.transform.Find("contents/Popularizes/PopularizeItem" + i + "/selectIcon").gameObject.SetActive(false);
                sytleList.Clear();
                
            }

        }
    }
   

    /// <summary>
    /// 推广选择按钮单击响应
    /// </summary>
    /// <param name="idx"></param>
    void PopularizeItemSelectClick(int idx)
    {
        needMoney = 0;
        // Clicking the selected slot again deselects it. Clicking another slot replaces the
        // selection, so sytleList never holds more than one value.
        if (sytleList.Contains(idx))
        {
            ClearAllSelectHandle();

        }
        else
        {
            ClearAllSelectHandle();
            // idx is 1-based, while the item children are numbered from 0.
            m_PopularizeSelectPanel.transform.Find("contents/Popularizes/PopularizeItem" + (idx - 1) + "/selectIcon").gameObject.SetActive(true);
            sytleList.Add(idx);
        }
        //消耗计算方式
        cost = 0;
        if (sytleList.Count > 0)
        {
            lev = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
            // The company level is clamped to 1..popularize.Count before indexing. Level 0, for
            // example, uses entry 1, and a level above the table size uses the last entry.
            if (lev < 1)
            {
                lev = 1;
            }
            if (lev > MainScripts.GetDataBase.popularize.Count)
            {
                lev = MainScripts.GetDataBase.popularize.Count;
            }
            // With one selection this is just the level's popularize value; a value of 799 gives
            // needMoney 799.
            needMoney = MainScripts.GetDataBase.popularize[lev].m_popularize * sytleList.Count;
            BasePopularizeextend baseP = subArray[idx - 1];
            if (baseP.m_costtype == 1)
            {
                costType = 1; //游戏币
                // For example, needMoney 799 with coefficient 1.25 gives 998.75, which is rounded
                // up to 999.
                cost = System.Math.Ceiling(needMoney * baseP.m_coefficient); //向上取整
                m_PopularizeSelectPanel.transform.Find("contents/bgs/momeyIcon").GetComponent<UISprite>().spriteName = "icon1129";
            }
            else if (baseP.m_costtype == 2)
            {
                costType = 2;//钻石
                // The diamond cost ignores needMoney and uses the unclamped company level. Level 3
                // with coefficient 1.5 gives 4.5, which is rounded up to 5.
                cost = System.Math.Ceiling(MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * baseP.m_coefficient); //向上取整
                m_PopularizeSelectPanel.transform.Find("contents/bgs/momeyIcon").GetComponent<UISprite>().spriteName = "icon1131";
            }
        }
        else
        {
            // After a deselection the displayed cost becomes 0, and confirming leads to the
            // empty-choice tip.
            cost = 0;
            costType = 0;
        }

        //删除原格式数字图片
        if (numList != null && numList.Count>0)
        {
            // The old digit sprites are destroyed so that only the current cost's digits remain
            // under the value sprite.
            foreach (GameObject child in numList)
            {
                Destroy(child);
            }
        }

        // The cast to int loses nothing, since cost was already rounded up to a whole number.
        numList = ToolSet.setTextNumToPicture(m_PopularizeSelectPanel.transform.Find("contents/popularizeMoneyValue").gameObject, ToolSet.RegularizationIntValue((int)cost), 25);

    }

    /// <summary>
    /// 选择完推广方式点击OK按钮
    /// </summary>
    void PopularizeSelectOkBtnClick()
    {
        // Confirmation is refused with a tip when nothing is selected, or with a short message
        // when the matching resource is below cost. Only after both checks pass does
        // PopularizeSelectOk run.
        Debug.LogError("PopularizeSelectOkBtnClick");

        //消耗是游戏币还是钻石
        if (sytleList.Count <= 0)
        {
            //推广方式是空选择
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow(MainScripts.GetDataBase.cues[10120].m_text, "PopularizeSelectOk", TipClickOk_Type.type_none, string.Empty, string.Empty);
            return;
        }
        //以下验证消耗
        //公司资源是否够

        if (costType == 1)
        {
            // Money options are compared with CompanyFund and diamond options with CompanyMasonry.
            if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] < cost)
            {
                StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("资金不足", true, null, null));
                return;
            }
        }
        else if (costType == 2 && MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry] < cost)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("钻石不足", true, null, null));
            return;
        }

        PopularizeSelectOk();
    }
    /// <summary>
    /// 游戏推广方式选择确认
    /// </summary>
    void PopularizeSelectOk()
    {
        //停止倒计时
        this.StopCoroutine("StartAutoPlay");
        //游戏随机选择的推广服务
        ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Clear();
        // PopularizeList gets one flag per slot: 1 for the selected slot and 0 otherwise.
        // Selecting slot 2, for example, sends 0,1,0 with subId taken from subArray[1].
        for (int i = 0; i < 3;i++)
        {
            //玩家选择推广形式
            if (sytleList.Contains(i+1))
            {
                ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Add(1);
                ClientSocketData.createGameData.popularizeGame_Write.subId = subArray[i].m_Id;

                //记录游戏推广方式用在数制作方式上
                if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 0)
                {
                    // Stored in single-player so that initSelectViewData can preselect this slot
                    // next time.
                    MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord.market = i + 1;
                }

            }
            else
            {
                ClientSocketData.createGameData.popularizeGame_Write.PopularizeList.Add(0);
            }
        
        }
        if (sytleList.Count > 0)
        {
            // Checked only when something is selected. Without a selection, isNeedPopularizeStyle
            // stays 0 and no result animation plays.
            checkIfSlectRightStyle();
        }
        // Sent in every case, including the all-zero list produced by AutoPlay.
        ClientSocketData.createGameData.popularizeGame_Write.Send(14, 6, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        //pvp模式下需要告知另一个玩家调整中
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8)
        {
            // In this mode the panel stays open with the OK button hidden and a waiting message
            // shown, until the public ClosePopularizeSelect is called.
            StartCoroutine(StartWaitting());
            m_PopularizeSelectPanel.transform.Find("contents/okBtn").gameObject.SetActive(false);
        }
        else
        {
            
            //返回继续制作游戏流程
            ClosePopularizeSelect();

        }
    }

    /// <summary>
    /// Resumes make-game timing, hides the stop buttons on both top bars and moves incidents on to
    /// stage flag7. It then clears the selection and destroys the panel, so the next open starts
    /// fresh.
    /// </summary>
    public void ClosePopularizeSelect()
    {
        //开始游戏制作计时
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().SetStopBtnVisible(false);
        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().SetStopBtnVisible(false);
        MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncidentHandle(UIIncidentHandle.incidentStage.flag7);
        sytleList.Clear();
        LoadingResourceType.DestoryObject(m_PopularizeSelectPanel);
        m_PopularizeSelectPanel = null;
    }

    IEnumerator StartAutoPlay()
    {
        
            // Counts down 30 one-second steps, showing 29 after the first second and 0 at the end,
            // then confirms automatically.
            int sence = 30;
        
        while (sence>0)
        {
            yield return new WaitForSeconds(1f);
            sence--;
            ShowTips(sence + "");
           
        }
        
        AutoPlay();
    }

    void AutoPlay()
    {
        // The selection is cleared first, so a timeout sends no promotion and bypasses the fund
        // check in PopularizeSelectOkBtnClick.
        sytleList.Clear();
        PopularizeSelectOk();
    }


    //添加等待对方选择
    IEnumerator StartWaitting()
    {
        m_PopularizeSelectPanel.transform.FindChild("contents/jiezhi/label").gameObject.SetActive(false);
        tips.localPosition = new Vector3(197f, -210f, 0);

        int count = 0;
        // Runs until tips compares equal to null, which in Unity happens once the panel and its
        // children are destroyed.
        while (tips != null)
        {
            // The dots cycle 1, 2, 3, 1 and so on: count 0 gives one dot, count 2 gives three and
            // count 3 gives one again.
            int dianCount = count % 3 + 1;
            string dianStr = string.Empty;
            for (int i = 0; i < dianCount; i++)
            {
                dianStr += ".";
            }

            ShowTips("等待对方调整" + dianStr);
            count++;
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Makes the jiezhi container visible and sets the label. tips must already have been found, so
    /// the panel must be loaded.
    /// </summary>
    void ShowTips(string tipstr)
    {
        m_PopularizeSelectPanel.transform.FindChild("contents/jiezhi").gameObject.SetActive(true);
        tips.GetComponent<UILabel>().text = tipstr;
    }

    //站早最匹配的游戏推广方式
    void checkIfSlectRightStyle()
    {
        //玩家属性值 以及题材风格的数据
        BaseTypeemphasisTemplate themeAndChanel = ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel;
        // The text is taken to be numbers separated by full-width commas, with one wrapping
        // character at each end that Substring strips. int.Parse throws on any piece that is not a
        // number.
        string str1 = themeAndChanel.m_popularize.Substring(1, themeAndChanel.m_popularize.Length - 2);
        string[] numInfo = str1.Split('，');
        if (representList == null)
        {
            representList = new List<RepresentSortItem>();
        }
        if (okList == null)
        {
            okList = new List<RepresentSortItem>();
        }
        representList.Clear();
        okList.Clear();
        RepresentSortItem sortItem = null;
        // The n-th number becomes the score of slot n, so types are 1-based like the values in
        // sytleList.
        for (int i = 0; i < numInfo.Length; i++)
        {
            sortItem = new RepresentSortItem();
            sortItem.num = int.Parse(numInfo[i]);
            sortItem.type = i + 1;
            representList.Add(sortItem);
        }
        //属性值从大到小排序
        representList.Sort(delegate(RepresentSortItem x, RepresentSortItem y)
        {
            // Sorted in descending order, so representList[0] holds the highest score.
            return y.num.CompareTo(x.num);
        });
        //获取最大值的匹配列表
        if (representList.Count > 0)
        {
            // Every tie at the top score is kept, so the unstable sort order does not matter.
            // Scores 3, 5, 5, for example, give types 2 and 3.
            okList = representList.FindAll(delegate(RepresentSortItem item)
           {
               return item.num == representList[0].num;
           });
            if (okList.Count > 0)
            {
                RepresentSortItem listItem = null;
                for (int i = 0; i < sytleList.Count; i++)
                {
                    // The first selected slot found among the top types becomes
                    // isNeedPopularizeStyle. With scores 3, 5, 5, choosing slot 3 sets 3, while
                    // choosing slot 1 leaves the value at 0.
                    listItem = okList.Find(delegate(RepresentSortItem item)
                    {
                        return item.type == sytleList[i];
                    });
                    if (listItem != null)
                    {
                        ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle = listItem.type;
                        break;
                    }
                }
            }
        }
    }

    //游戏推广方式与属性值
    class RepresentSortItem
    {
        /// <summary>
        /// type is the 1-based slot and num is its score from the theme.
        /// </summary>
        public int type;
        public int num;
    }
    /// <summary>
    /// Both lists are created on first use in checkIfSlectRightStyle and reused, cleared, on later
    /// calls.
    /// </summary>
    List<RepresentSortItem> representList;
    List<RepresentSortItem> okList;
}
