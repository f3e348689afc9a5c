/*
 * Runs the research window, where the player picks an unlocked type or theme and pays fund and
 * diamonds to research it. Both open paths (Resources in the editor, asset bundles otherwise)
 * reset the selection state, draw the fund amount and send the theme-list request.
 * initResearchList then builds typeAndThemeList and one row per entry, with unlocked themes and
 * types sorted by cost first and locked entries after them. SelectThemeItemClick toggles the
 * selection and ResearchTypeOrThemeClick checks the costs and sends the research request. On a
 * zero result ResearchSucced starts showResearchTopBarHandle and researchBegin, which animate,
 * remove the entry and shift the rows below it up. Rows are found by the name "ResearchLabelItem"
 * plus their list index, so names, button indexes and list positions must stay equal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class ResearchPanelHandle : MonoBehaviour
{
    /// <summary>
    /// Panel instance. While it is null, the editor path loads it and the bundle path downloads the
    /// bundles first.
    /// </summary>
    public GameObject m_researchPanel;

    /// <summary>
    /// The ItemListPanel child that parents every row; rows, the progress bar and the spare row are
    /// all looked up or placed under it.
    /// </summary>
    GameObject m_dataList;
    /// <summary>
    /// Unlocked themes by cost, then unlocked types by cost, then locked entries. An unlocked
    /// entry's index equals its row name suffix and its button index.
    /// </summary>
    List<TypeAndTheme> typeAndThemeList;
    GameObject m_researchTopBar;

    /// <summary>
    /// -1 means nothing is selected; otherwise it is an index into typeAndThemeList and into the
    /// row names.
    /// </summary>
    int m_selectedItem = -1;
    int companyLv = 1;
    float m_uiHeight, m_uiHeightCoefficient, m_uiWidth;
    /// <summary>
    /// True while researchBegin animates; selection and research clicks are ignored meanwhile.
    /// </summary>
    bool isProcessing;

    /// <summary>
    /// Set on any unlocked row click and cleared on open; the research click is ignored until it is
    /// set.
    /// </summary>
    bool canUpgrade;

    //新增一个类型或主题数目
    int newMessage;

    /// <summary>
    /// One list entry: the template plus flags. Locked entries only get the template and isLocked;
    /// server entries also get cost and isNew.
    /// </summary>
    class TypeAndTheme
    {
        public BaseTypeexpandTemplate typeexpandTemplate;
        public bool isType; //是否是类型
        public bool isNew;//是否新增
        public bool isLocked;//是否被锁
        /// <summary>
        /// Copied from m_costcash and used only as the sort key; locked entries keep 0 but are
        /// added after sorting.
        /// </summary>
        public int cost;//研究所花费现金
    }

    /// <summary>
    /// Matched against m_unlock to pick the locked-row condition text; any value other than 1 or 2
    /// gets the task text.
    /// </summary>
    public enum unlockedThemeConditions {
        unlockedThemeConditionLv = 1,  //公司等级
        unlockedThemeConditionEvent=2,//事件
        unlockedThemeConditionTask=3,//任务
    }

    //锁住项的个数
    int lockedItemCount;

    //研究id
    private int researchId;

    void Start()
    {

    }

    void Update()
    {

    }

    void Awake()
    {
        // UI is laid out for a 640-unit height. For example, on a 1280x720 screen the coefficient
        // is 0.5 and the width becomes 360.
        m_uiHeight = 640;
        m_uiHeightCoefficient = m_uiHeight / Screen.height;
        m_uiWidth = Screen.width * m_uiHeightCoefficient;
    }

    #region 窗体控制
    /// <summary>
    /// Opens the window. The editor path loads the prefab directly; other builds run LoadWindows,
    /// which does the same resets after instantiating.
    /// </summary>
    public void OpenResearchHandle()
    {
        ///测试流程可以不用AB包
        if (MainScripts.isEditor)
        {
            ///判断只用加载一次
            if (m_researchPanel == null)
            {
                // Loaded only when no panel is held, so a panel that is still held is reused on
                // the next open.
                LoadingResourceType.GetResourceLoad(out m_researchPanel, "Windows/DecisionView/ResearchPanel",
                    MainScripts.GetAnchor.transform.FindChild("DecisionPanel"), true);
            }

            // Hides the empty-list label; initResearchList and researchBegin turn it back on when
            // no entries remain.
            m_researchPanel.transform.FindChild("none").GetComponent<UILabel>().enabled = false;
            m_dataList = m_researchPanel.transform.Find("ItemListPanel").gameObject;

            companyLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;

            isProcessing = false;
            m_selectedItem = -1;
            lockedItemCount = 0;
            canUpgrade = false;

            // Takes the pending new-research count and clears the shared counter, so this window
            // now owns it.
            newMessage = MainScripts.playDataManage.MyNewResearch;
            MainScripts.playDataManage.MyNewResearch = 0;

            ToolSet.setTextNumToPicture(m_researchPanel.transform.FindChild("fund/fundNum").gameObject,
                ToolSet.RegularizationValue(
                    MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund], 2), 15);
          


            //发送cs_utfs.write_themelist 给服务器端主题列表
            ClientSocketData.decisionData.typeAndThemeList_Write.Send(16, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            
            ///以下为AB包加载方式
        }
        else
        {
            StartCoroutine(LoadWindows(1));
        }
    }
    /// <summary>
    /// Downloads the four prefab bundles only while no panel is held, then instantiates a fresh
    /// panel on every call and repeats the editor path's resets.
    /// </summary>
    IEnumerator LoadWindows(int temp)
    {
        if (m_researchPanel == null)
        {
            // Each download is awaited in turn, so all four bundles exist before InstanceObject.
            // The row and bar prefabs are later instantiated by name in initResearchList and
            // showResearchTopBarHandle.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "ResearchPanel", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "ResearchLabelItem0", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "LockedResearchLabelItem", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "ResearchItemBar", Resource_Type.Resource_Windows));
        }

        m_researchPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("ResearchPanel",
            MainScripts.GetAnchor.transform.FindChild("DecisionPanel"), Resource_Type.Resource_Windows, true);

        m_dataList = m_researchPanel.transform.Find("ItemListPanel").gameObject;

        // The panel starts at zero scale, so it stays invisible until something changes its scale.
        m_researchPanel.transform.localScale = Vector3.zero;

        ToolSet.setTextNumToPicture(m_researchPanel.transform.FindChild("fund/fundNum").gameObject, ToolSet.RegularizationValue(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund],2), 15);

        companyLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
        isProcessing = false;
        m_selectedItem = -1;

        lockedItemCount = 0;
        canUpgrade = false;

        newMessage = MainScripts.playDataManage.MyNewResearch;
        MainScripts.playDataManage.MyNewResearch = 0;
        ClientSocketData.decisionData.typeAndThemeList_Write.Send(16, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Sends the same theme-list request that both open paths send.
    /// </summary>
    void LoadWindowsOnfinished()
    {
        //发送cs_utfs.write_themelist 给服务器端主题列表
        ClientSocketData.decisionData.typeAndThemeList_Write.Send(16, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    #endregion
    /// <summary>
    /// Needs m_selectedItem to be a valid index. It destroys that row and puts a progress bar in
    /// the same slot, labelled with the entry's kind and name, then starts the fill animation.
    /// </summary>
    public void showResearchTopBarHandle()
    {
        Debug.Log("m_selectedItem =" +m_selectedItem);
        GameObject selectObj = m_researchPanel.transform.FindChild("ItemListPanel/ResearchLabelItem" + m_selectedItem).gameObject;

        LoadingResourceType.DestoryObject(selectObj);
        if (MainScripts.isEditor)
        {
            GameObject researchItemBar = Resources.Load("Windows/DecisionView/ResearchItemBar") as GameObject;
            m_researchTopBar = GameObject.Instantiate(researchItemBar) as GameObject;
        }
        else
        {
            m_researchTopBar = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("ResearchItemBar", null,
                Resource_Type.Resource_Windows, true);
        }

        m_researchTopBar.transform.parent = m_dataList.transform;
        // Same slot formula as the rows: for example, index 2 gives y = 2 * -65 - 170 = -300.
        m_researchTopBar.transform.localPosition = new Vector3(3, m_selectedItem * -65 - 170, 0);
        m_researchTopBar.transform.localScale = Vector3.one;

        //设置主题或类型标签
        if (typeAndThemeList[m_selectedItem].isType)
        {
            m_researchTopBar.transform.FindChild("contentTxt").gameObject.GetComponent<UILabel>().text = "类型";
            m_researchTopBar.transform.FindChild("contentBg").gameObject.GetComponent<UISprite>().spriteName = "j_frame_leixing";
        }
        else
        {
            m_researchTopBar.transform.FindChild("contentTxt").gameObject.GetComponent<UILabel>().text = "主题";
            m_researchTopBar.transform.FindChild("contentBg").gameObject.GetComponent<UISprite>().spriteName = "j_frame_zhuti";

        }

        m_researchTopBar.transform.FindChild("nameTxt").gameObject.GetComponent<UILabel>().text = typeAndThemeList[m_selectedItem].typeexpandTemplate.m_name;

        StartCoroutine(researchBegin(1.5f));
    }

    /// <summary>
    /// Fills the bar in steps of 0.02 / duration every 0.02 s. With 1.5 s that is about 0.0133 per
    /// step, roughly 75 steps, and frame timing can stretch it. After that it shows the complete
    /// state, waits 1 s, and closes the gap in the list.
    /// </summary>
    IEnumerator researchBegin(float duration)
    {
        bool judge = true;
        isProcessing = true;
        // Scrolling is frozen so the rows cannot move while the bar is placed by slot.
        m_dataList.GetComponent<UIScrollView>().enabled = false;

        float addPan = 0.02f / duration;  //1.5s
        while (judge)
        {
            if (m_researchTopBar.transform.FindChild("pan/pan").gameObject.GetComponent<UISprite>().fillAmount < 1)
            {
                m_researchTopBar.transform.FindChild("pan/pan").gameObject.GetComponent<UISprite>().fillAmount += addPan;
                yield return new WaitForSeconds(0.02f);
            }
            else
            {
                judge = false;
            }
        }

        m_researchTopBar.transform.FindChild("complete").gameObject.SetActive(true);
        m_researchTopBar.transform.FindChild("process").gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        // The bar is destroyed before the rows shift, so the gap it leaves is where the next row
        // moves in.
        Destroy(m_researchTopBar);
        isProcessing = false;

        Debug.Log("m_selectedItem ==" + m_selectedItem);
        // Moves each unlocked row below the finished one up a slot and renumbers its name and
        // button index. For example, finishing index 1 out of 4 unlocked rows turns rows 2 and 3
        // into 1 and 2.
        for (int i = m_selectedItem + 1; i < typeAndThemeList.Count - lockedItemCount; i++)
        {
            Debug.Log("i ==" + i);
            Transform m_selectedObj = m_dataList.transform.FindChild("ResearchLabelItem" + i);
            m_selectedObj.localPosition += new Vector3(0, 65, 0);

            m_selectedObj.name = "ResearchLabelItem" + (i - 1);
            m_selectedObj.gameObject.GetComponent<UIGameButtonMessage>().index = i - 1;
        }

        // Locked rows also move up 65 but keep their names, because they are never looked up by
        // index.
        foreach (Transform tran in m_dataList.transform)
        {
            if (tran.name.Contains("LockedResearchLabelItem"))
            {
                tran.localPosition += new Vector3(0, 65, 0);
            }
        }

        // Kept before the removal so the news text can still use its name and kind.
        TypeAndTheme typeIng = typeAndThemeList[m_selectedItem];

        //删掉列表中研究的项
        typeAndThemeList.RemoveRange(m_selectedItem, 1);

        //研究结束看看数目..
        newMessage--;
        GameObject Message = m_researchPanel.transform.parent.FindChild("ChooseButton/Research/newMessage").gameObject;
        if (newMessage > 0)
        {
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().setNewMessageData(newMessage);
        }
        else
        {
            Message.SetActive(false);
        }


        string type = null;
        Debug.Log("m_selectedItem" + m_selectedItem + "typeAndThemeList:" + typeAndThemeList.Count);
        // When the last entry is gone, the empty label is shown and the coroutine ends here,
        // skipping the news message and the rest of this method.
        if (typeAndThemeList.Count <= 0)
        {
            Debug.LogError("typeAndThemeList... is find.....");
            m_researchPanel.transform.FindChild("none").GetComponent<UILabel>().enabled = true;
            yield break;
        }

        if (typeIng.isType)
            type = "类型";
        else
            type = "主题";

        // News text: the bracketed name, then the kind word, then the word for obtained.
        string str = "[" + typeIng.typeexpandTemplate.m_name + "]" + (typeIng.isType ? "类型" : "主题") + "获得";
        m_dataList.GetComponent<UIScrollView>().enabled = true;
        StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds(str, true, null, null));



        //初始化项..
        m_selectedItem = -1;

        Debug.Log("typeAndThemeList.count =" + typeAndThemeList.Count);

        for (int j = 0; j < typeAndThemeList.Count - lockedItemCount; j++)
        {
            TypeAndTheme typeAndTheme = typeAndThemeList[j];
            if (typeAndTheme.typeexpandTemplate.m_costcash > MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund])
            {
                Debug.Log("j = " + j);
                Transform oo = m_dataList.transform.FindChild("ResearchLabelItem" + j);
            }
        }







        //清空之前的

        for (int i = 0; i < m_researchPanel.transform.FindChild("fund").childCount; i++)
        {
            GameObject go = m_researchPanel.transform.FindChild("fund").GetChild(i).gameObject;
            if (go.name != "fundNum")
            {
                Destroy(go);
            }
        }
        ToolSet.setTextNumToPicture(m_researchPanel.transform.FindChild("fund/fundNum").gameObject, ToolSet.RegularizationValue(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund], 2), 15);

    }

    /// <summary>
    /// Rebuilds typeAndThemeList and every row from the server lists and the typeexpand table. It
    /// needs the panel to be open, because the build runs only when m_dataList is set.
    /// </summary>
    public void initResearchList(int removedIndex = -1)
    {
        Debug.Log("初始化研究主题类型数据.......");


        if (m_dataList != null)
        {
            // Clears all existing rows, including locked ones and the spare row, before building
            // again.
            for (int i = 0; i < m_dataList.transform.childCount; i++)
            {
                GameObject go = m_dataList.transform.GetChild(i).gameObject;
                GameObject.Destroy(go);
            }

            TypeAndTheme lastTypeAndTheme = null;
            TypeAndTheme lastTypeAndTheme_theme = null;

            List<TypeAndTheme> _ThemeLists = new List<TypeAndTheme>();

            List<TypeAndTheme> _TypeList = new List<TypeAndTheme>();

            //////////////////////////////////////////////服务器数据

            foreach (var theme in ClientSocketData.decisionData.typeAndThemeList_Read.ThemeList)
            {
                TypeAndTheme xx = new TypeAndTheme();
                xx.typeexpandTemplate = MainScripts.GetDataBase.typeexpand[theme];
                xx.isType = false;
                xx.isNew = false;
                xx.isLocked = false;
                xx.cost = MainScripts.GetDataBase.typeexpand[theme].m_costcash;
                if (haveSeenTypeOrTheme(theme))
                {

                }
                else
                {
                    xx.isNew = true;
                }
                _ThemeLists.Add(xx);
            }

            //排序
            typeAndThemeList = _ThemeLists.OrderBy(s => s.cost).ToList();

            foreach (var type in ClientSocketData.decisionData.typeAndThemeList_Read.TypeList)
            {
                TypeAndTheme xx = new TypeAndTheme();
                xx.typeexpandTemplate = MainScripts.GetDataBase.typeexpand[type];
                xx.isType = true;
                xx.isNew = false;
                xx.isLocked = false;
                xx.cost = MainScripts.GetDataBase.typeexpand[type].m_costcash;
                if (haveSeenTypeOrTheme(type))
                {

                }
                else
                {
                    xx.isNew = true;
                }
                _TypeList.Add(xx);
            }

            //排序
            List<TypeAndTheme> _typeListCopy = new List<TypeAndTheme>();
            // Types are sorted the same way and appended after all themes.
            _typeListCopy = _TypeList.OrderBy(s => s.cost).ToList();

            typeAndThemeList.AddRange(_typeListCopy);
            /////////////////////////////////////////////////////////


            Decision_Data.CanUseTypeOrThemeResearch_Read gg = ClientSocketData.decisionData.canUseTypeOrThemeResearch_Read;



            //添加类型（达到条件锁住的） 
            for (int i = 0; i < MainScripts.GetDataBase._typeexpand.Length; i++)
            {
                BaseTypeexpandTemplate typeexpandTemplate = MainScripts.GetDataBase._typeexpand[i];
                if (typeexpandTemplate.m_openlv != 0 && typeexpandTemplate.m_openlv > MainScripts.playDataManage.company.companyInfo.m_CompanyLevel && typeexpandTemplate.m_type == 1)
                {
                    lastTypeAndTheme = new TypeAndTheme();
                    lastTypeAndTheme.typeexpandTemplate = typeexpandTemplate;
                    lastTypeAndTheme.isLocked = true;
                    lockedItemCount++;
                    typeAndThemeList.Add(lastTypeAndTheme);
                }



                //添加事件触发未解锁的 类型
                if (typeexpandTemplate.m_unlock == 2 && typeexpandTemplate.m_type == 1)
                {
                    // The server type list holds short ids, so the template id is cast for
                    // Contains.
                    if (gg.TypeList.Contains(typeexpandTemplate.m_Id) == false && ClientSocketData.decisionData.typeAndThemeList_Read.TypeList.Contains((short)typeexpandTemplate.m_Id) == false)
                    {
                        lastTypeAndTheme = new TypeAndTheme();
                        lastTypeAndTheme.typeexpandTemplate = typeexpandTemplate;
                        lastTypeAndTheme.isLocked = true;
                        lockedItemCount++;
                        typeAndThemeList.Add(lastTypeAndTheme);
                    }
                }
            }

            // Same two checks for themes (m_type 2), so locked themes follow locked types.
            for (int i = 0; i < MainScripts.GetDataBase._typeexpand.Length; i++)
            {
                BaseTypeexpandTemplate typeexpandTemplate = MainScripts.GetDataBase._typeexpand[i];
                if (typeexpandTemplate.m_openlv != 0 && typeexpandTemplate.m_openlv > MainScripts.playDataManage.company.companyInfo.m_CompanyLevel && typeexpandTemplate.m_type == 2)
                {
                    lockedItemCount++;
                    lastTypeAndTheme_theme = new TypeAndTheme();
                    lastTypeAndTheme_theme.typeexpandTemplate = typeexpandTemplate;
                    lastTypeAndTheme_theme.isLocked = true;
                    typeAndThemeList.Add(lastTypeAndTheme_theme);
                }

                //添加触发未解锁的 主题

                if (typeexpandTemplate.m_unlock == 2 && gg.ThemeList.Contains(typeexpandTemplate.m_Id) == false && ClientSocketData.decisionData.typeAndThemeList_Read.ThemeList.Contains(
                                            (short)typeexpandTemplate.m_Id) == false && typeexpandTemplate.m_type == 2)
                {
                    lockedItemCount++;
                    lastTypeAndTheme_theme = new TypeAndTheme();
                    lastTypeAndTheme_theme.typeexpandTemplate = typeexpandTemplate;
                    lastTypeAndTheme_theme.isLocked = true;
                    typeAndThemeList.Add(lastTypeAndTheme_theme);
                }

            }


            // Editor builds load the two prefabs once here; bundle builds instantiate them by name
            // for each row.
            GameObject researchLabelItem0 = null;
            GameObject researchLabelItem1 = null;

            if (MainScripts.isEditor)
            {
                researchLabelItem0 = Resources.Load("Windows/DecisionView/ResearchLabelItem0") as GameObject;
                researchLabelItem1 = Resources.Load("Windows/DecisionView/LockedResearchLabelItem") as GameObject;
            }


            GameObject m_ResearchLabelItem = null;
            if (MainScripts.GetDataBase.typeexpand == null)
            {
                Debug.LogError("typeexpand is null");
                return;
            }

            // Slot counter shared by all rows: y = slot * -65 - 170, so slot 0 sits at -170 and
            // slot 3 at -365.
            int topposition = 0;
            Debug.Log("typeAndThemeList:" + typeAndThemeList.Count);
            if (typeAndThemeList.Count <= 0)
            {
                m_researchPanel.transform.FindChild("none").GetComponent<UILabel>().enabled = true;
            }

            foreach (var v in typeAndThemeList)
            {
                // Locked rows are not clickable and are named "LockedResearchLabelItem" plus slot.
                // Their text states the unlock condition: company level m_openlv, an event, or
                // task chapter m_task.
                if (v.isLocked)
                {
                    if (MainScripts.isEditor)
                    {
                        m_ResearchLabelItem = GameObject.Instantiate(researchLabelItem1) as GameObject;
                    }
                    else
                    {
                        m_ResearchLabelItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(
                            "LockedResearchLabelItem", m_dataList.transform, Resource_Type.Resource_Windows, true);

                    }
                    //设置未解锁文案
                    if (v.typeexpandTemplate.m_unlock == (int)unlockedThemeConditions.unlockedThemeConditionLv)
                        m_ResearchLabelItem.transform.FindChild("coditionTxt").gameObject.GetComponent<UILabel>().text =
                             "（公司等级达到" + v.typeexpandTemplate.m_openlv + "级解锁）";
                    else if (v.typeexpandTemplate.m_unlock == (int)unlockedThemeConditions.unlockedThemeConditionEvent)
                        m_ResearchLabelItem.transform.FindChild("coditionTxt").gameObject.GetComponent<UILabel>().text =
                         "（通过培养员工触发解锁）";
                    else
                        m_ResearchLabelItem.transform.FindChild("coditionTxt").gameObject.GetComponent<UILabel>().text =
                            "（完成战略任务第"+ v.typeexpandTemplate.m_task + "章解锁）";



                    // Shifts the condition label right by 25 for each character past three. For
                    // example, a five-character name moves it by 50.
                    int numLength = v.typeexpandTemplate.m_name.Length;
                    if (numLength > 3)
                    {
                        m_ResearchLabelItem.transform.FindChild("coditionTxt").gameObject.transform.
                                localPosition += new Vector3((numLength - 3) * 25, 0f, 0f);
                    }

                    m_ResearchLabelItem.GetComponent<UIGameButtonMessage>().enabled = false;
                    m_ResearchLabelItem.name = "LockedResearchLabelItem" + topposition;

                    if (v.typeexpandTemplate.m_type == 1)
                    {
                        m_ResearchLabelItem.transform.FindChild("contentTxt").gameObject.GetComponent<UILabel>().text = "类型";
                        m_ResearchLabelItem.transform.FindChild("contentBg").gameObject.GetComponent<UISprite>().spriteName = "j_frame_leixing";
                    }
                    else
                    {
                        m_ResearchLabelItem.transform.FindChild("contentTxt").gameObject.GetComponent<UILabel>().text = "主题";
                        m_ResearchLabelItem.transform.FindChild("contentBg").gameObject.GetComponent<UISprite>().spriteName = "j_frame_zhuti";
                    }


                }
                else
                {
                    if (MainScripts.isEditor)
                    {
                        m_ResearchLabelItem = GameObject.Instantiate(researchLabelItem0) as GameObject;
                    }
                    else
                    {
                        m_ResearchLabelItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(
                            "ResearchLabelItem0", m_dataList.transform, Resource_Type.Resource_Windows, true);
                    }


                    if (v.typeexpandTemplate.m_type == 1)
                    {
                        m_ResearchLabelItem.transform.FindChild("contentTxt").gameObject.GetComponent<UILabel>().text = "类型";
                        m_ResearchLabelItem.transform.FindChild("contentBg").gameObject.GetComponent<UISprite>().spriteName = "j_frame_leixing";

                    }
                    else
                    {
                        m_ResearchLabelItem.transform.FindChild("contentTxt").gameObject.GetComponent<UILabel>().text = "主题";
                        m_ResearchLabelItem.transform.FindChild("contentBg").gameObject.GetComponent<UISprite>().spriteName = "j_frame_zhuti";

                    }

                    //判断是否为新主题
                    if (v.isNew == false)
                    {
                        m_ResearchLabelItem.transform.FindChild("new").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_researchPanel.transform.parent.FindChild("ChooseButton/Research/newMessage").gameObject.SetActive(true);
                    }

                    int numLength = v.typeexpandTemplate.m_name.Length;
                    if (numLength > 3)
                    {
                        m_ResearchLabelItem.transform.FindChild("new").gameObject.transform.
                                localPosition += new Vector3((numLength - 3) * 25, 0f, 0f);
                    }


                    m_ResearchLabelItem.transform.FindChild("pointTxt").gameObject.GetComponent<UILabel>().text =
                        ToolSet.RegularizationIntValue(v.typeexpandTemplate.m_costcash);
                    m_ResearchLabelItem.transform.FindChild("diamonTxt").gameObject.GetComponent<UILabel>().text =
                        ToolSet.RegularizationIntValue(v.typeexpandTemplate.m_costdiamond);

                    Debug.Log("typeAndTheme.typeexpandTemplate.m_costtec =" + v.typeexpandTemplate.m_costcash);
                    Debug.Log("MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyStudy] =" + MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]);


                    // For unlocked rows the slot equals the list index, because all unlocked
                    // entries come before the locked ones.
                    m_ResearchLabelItem.name = "ResearchLabelItem" + topposition;
                    m_ResearchLabelItem.GetComponent<UIGameButtonMessage>().index = topposition;

                }

                m_ResearchLabelItem.transform.FindChild("nameTxt").gameObject.GetComponent<UILabel>().text = v.typeexpandTemplate.m_name;
                m_ResearchLabelItem.transform.parent = m_dataList.transform;
                m_ResearchLabelItem.transform.localPosition = new Vector3(3, topposition * -65 - 170, 0);
                m_ResearchLabelItem.transform.localScale = Vector3.one;
                topposition++;
            }


            // With one to four rows, it adds a spare row that cannot be clicked and has zero
            // scale, at -430, the position of slot 4.
            if (topposition < 5&&(topposition>0))
            {
                if (MainScripts.isEditor)
                {
                    m_ResearchLabelItem = GameObject.Instantiate(researchLabelItem0) as GameObject;
                    m_ResearchLabelItem.transform.parent = m_dataList.transform;
                }
                else
                {
                    m_ResearchLabelItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(
                        "ResearchLabelItem0", m_dataList.transform, Resource_Type.Resource_Windows, true);
                }

                m_ResearchLabelItem.transform.localPosition = new Vector3(3, -430, 0);
                m_ResearchLabelItem.transform.localScale = Vector3.zero;
                //设为不可点击
                m_ResearchLabelItem.GetComponent<UIGameButtonMessage>().enabled = false;
            }
        }


        // Resets the scroll view's position after the rows are rebuilt.
        m_dataList.GetComponent<UIScrollView>().ResetPosition();


    }

    /// <summary>
    /// Hides the mask, destroys the panel and lets the main view recount its badge.
    /// </summary>
    void CloseResearchView()
    {
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        LoadingResourceType.DestoryObject(m_researchPanel);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().updateNewMessageData();


    }

    /// <summary>
    /// index is the row's button index. Clicks are ignored while the animation runs and on locked
    /// entries. The clicked row is highlighted and the previous one restored; clicking the selected
    /// row again clears the selection.
    /// </summary>
    void SelectThemeItemClick(int index)
    {
        if (isProcessing) return;

        if (typeAndThemeList[index].isLocked)
        {
            return;
        }


        MainScripts.musicManage.PlaySingleMusic("music1003");
        Transform m_selectedObj = m_researchPanel.transform.FindChild("ItemListPanel/ResearchLabelItem" + index);
        m_selectedObj.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "y_frame_title3";
        // When the same row is clicked again, this already undoes the highlight just set, and the
        // branch below then sets the selection back to -1.
        if (m_selectedItem != -1)
        {
            Transform m_selectedObj1 = m_researchPanel.transform.FindChild("ItemListPanel/ResearchLabelItem" + m_selectedItem);
            m_selectedObj1.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "y_frame_title1";
        }
        // Set even on deselect, but the research click still stops on m_selectedItem being -1.
        canUpgrade = true;
        if (m_selectedItem == index)
        {
            Transform m_selectedObj_1 = m_researchPanel.transform.FindChild("ItemListPanel/ResearchLabelItem" + m_selectedItem);
            m_selectedObj_1.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "y_frame_title1";
            m_selectedItem = -1;

        }
        else
        {
            m_selectedItem = index;
        }
    }

    void updateNewMessage()
    {
    }
    /// <summary>
    /// Checks in order: a selection exists, no animation is running, a row was clicked, fund covers
    /// m_costcash and diamonds cover m_costdiamond. A shortfall shows a tip and stops. No resource
    /// is changed here; only the id is stored and sent.
    /// </summary>
    void ResearchTypeOrThemeClick()
    {
        if (m_selectedItem < 0)
        {
            return;
        }
        if (isProcessing)
        {
            return;
        }
        if (!canUpgrade)
        {
            return;
        }
        if (typeAndThemeList[m_selectedItem].typeexpandTemplate.m_costcash > MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund])
        {
            // Fund shortfall text comes from cue 10121.
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips(MainScripts.GetDataBase.cues[10121].m_text, 2);
            return;
        }

        if (typeAndThemeList[m_selectedItem].typeexpandTemplate.m_costdiamond > MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry])
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips("钻石不足", 2);
            return;
        }


        MainScripts.musicManage.PlaySingleMusic("music1003");

        //扣除钱数 发送研究请求
        long temCash = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
        // Stored for ResearchSucced, which may run after the selection has changed.
        researchId = typeAndThemeList[m_selectedItem].typeexpandTemplate.m_Id;

        ClientSocketData.decisionData.typeOrThemeResearch_Write.Send(16, 4, typeAndThemeList[m_selectedItem].typeexpandTemplate.m_Id, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }


    //主题研究成功
    public void ResearchSucced()
    {
        // Only result 0 is handled. The id goes into the researched list by kind, and the entry is
        // found again by id, so the animation uses the researched row even if another row is now
        // selected.
        if (ClientSocketData.decisionData.typeOrThemeResearch_Read.result == 0)
        {
            BaseTypeexpandTemplate _temp = MainScripts.GetDataBase.typeexpand[researchId];
            Debug.Log("...研究成功..." + _temp.m_type + "researchId:" + researchId);

            //添加到可研究类型里
            if (_temp.m_type == 1)
            {
                ClientSocketData.decisionData.canUseTypeOrThemeResearch_Read.TypeList.Add(researchId);
            }
            else if (_temp.m_type == 2)
            {
                ClientSocketData.decisionData.canUseTypeOrThemeResearch_Read.ThemeList.Add(researchId);
            }
            m_selectedItem = typeAndThemeList.FindIndex(t => t.typeexpandTemplate.m_Id == researchId);
            showResearchTopBarHandle();


            //发送友盟标记..
            Umeng.Analytics.Event("button9");

            if (_temp != null)
            { Umeng.GA.Use("1017", 1, _temp.m_costcash); }
        }
    }


    /// <summary>
    /// Uses the PlayerPrefs key playerId + "newTypeOrTheme" + id. If the key exists, it is deleted
    /// and false (not seen) is returned, so each stored key marks an entry as new only once.
    /// Otherwise it returns true.
    /// </summary>
    bool haveSeenTypeOrTheme(int id)
    {
        if (PlayerPrefs.HasKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newTypeOrTheme" + id))
        {
            PlayerPrefs.DeleteKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId  + "newTypeOrTheme" + id);
            return false;//没看过
        }
        else
        {
            return true;//看过
        }

    }
}
