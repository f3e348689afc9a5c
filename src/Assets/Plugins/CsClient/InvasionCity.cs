/*
 * Runs the city-conquest screen. It loads a copy panel prefab once and fills it from the static
 * tables in MainScripts.GetDataBase and the latest reads in ClientSocketData.CopyCity_Data: a left
 * list of areas, a small map of tiles and places, a big map, and right-hand PvP lists. Progress is
 * shown by swapping NGUI sprites, colour tags and active children. Public handlers open the screen
 * (InvasionCity_IntoCity), fill PvP views (InvasionCity_pvp, InvasionCity_pvpOne), record a battle
 * result (InvasionCity_PVP_Return) and play a sweep result (CleanHandle); private Click* methods
 * send requests and toggle views. State is carried between calls in n_BigCheckPointed,
 * bPvp_Return, n_Pvp_ReturnID and lastPos, and ClickCloseCopyPanel resets these, apart from
 * lastPos, and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InvasionCity : MonoBehaviour {


    /// <summary>
    /// Left-list button that is currently highlighted. Its name is a copycity id that
    /// ClickPanelSelected and ClickPanelSelDesOne parse with int.Parse, so it must be set before
    /// ClickPanelSelDesOne runs.
    /// </summary>
    GameObject t_CurSelected;//点选的节点

    /// <summary>
    /// Set by ClickPanelSelDesOne or ClickCopyPanelRobList. ClickPanelSendChectPoint reads it as a
    /// copycity key, and CleanCitySend reads it as the sweep levelId.
    /// </summary>
    public int n_CheckpointId = 0;          //选择的城市ID
    /// <summary>
    /// Taken from the m_place of copycityui_Read.lastId in OpeninvasionCity, and zeroed by
    /// ClickCloseCopyPanel.
    /// </summary>
    public int n_ChenkPointPlance = 0;      //当前城市号
    /// <summary>
    /// copycity_Type value for the area of the last reached city. Ids below it count as finished,
    /// an equal id is the current area, and larger ids are locked; the left list,
    /// ClickPanelSelected and InvasionCity_pvp all compare against it.
    /// </summary>
    public int n_BigCheckPointed = 0;       //当前进行到的城市

    /// <summary>
    /// Created by IntoCity only while it is null, and destroyed in ClickCloseCopyPanel. Most
    /// methods here dereference it without a check, so they only work while the panel is open.
    /// </summary>
    public GameObject t_CopyPanel;
    /// <summary>
    /// Right-list rows cloned by InvasionCity_pvp. A non-empty list makes later calls skip the
    /// rebuild. ClickCloseCopyPanel only clears it, because the rows live under the panel that it
    /// destroys.
    /// </summary>
    List<Transform> t_copycityList = new List<Transform>();
    /// <summary>
    /// Frame copies made by CreateType7 under SmallMap/bantukuang. They are destroyed and the list
    /// is cleared on every CreateType7 call and in ClickCloseCopyPanel.
    /// </summary>
    List<Transform> t_copycityKuang = new List<Transform>();

    /// <summary>
    /// -1 when closed; otherwise the last id given to ClickCopyPanelPVPE (0 or 1). InvasionCity_pvp
    /// and ClickCopyPanelReturn branch on it.
    /// </summary>
    public int n_CopyPanelPVPID = -1;
    /// <summary>
    /// The value 2 is the start and post-close state, meaning no battle result has been recorded.
    /// In that state OpeninvasionCity skips the return animations and simply selects the current
    /// area.
    /// </summary>
    int bPvp_Return = 2;        //是否pvp出来 0 不是 1 是
    /// <summary>
    /// City id passed to InvasionCity_PVP_Return. When bPvp_Return is 0 or 1, OpeninvasionCity
    /// indexes copycity with it without ContainsKey, so it must be a valid key.
    /// </summary>
    int n_Pvp_ReturnID;
    /// <summary>
    /// Records how the screen was entered. ClickCopyPanelRobList sets pvpUI; it is provinceUI at
    /// start and after close. pvpUI makes InvasionCity_pvp play the capture effect and makes
    /// OpeninvasionCity switch straight into list mode.
    /// </summary>
    public enum Entrance
    {
        pvpUI,
        provinceUI,
    };
    Entrance entr = Entrance.provinceUI;
    int n_OnPointId;
    /// <summary>
    /// Holds the lastId seen at the end of the previous OpeninvasionCity call. The next call
    /// compares the new lastId with it to tell a one-step advance inside an area from a move into
    /// the next area.
    /// </summary>
    int lastPos = -2;          //记录之前的标记位置
    /// <summary>
    /// When copycityui_Read.lastId equals this id, InvasionCity_pvp leaves every right-list rob
    /// button enabled, including rows at or beyond n_BigCheckPointed.
    /// </summary>
    int BASELASTCITY_ID = 1030015; //真正攻略城池4-15

    #region VIEW的东西
    void Start()
    {
    }
    void Update()
    {

    }
    //占领1 如果状态为占领并需要进入 再占领时消息处理
    public void InvasionCity_Occupation()      //要连接
    {
        Debug.Log("占领的城市");
        // Only refreshes the main view's copy-city timer through MainViewHandle; no field or panel
        // state here is changed.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().MainPanel_CopyCity_Time();
    }

    //3进入被占领城市 攻占界面
    public void InvasionCity_IntoCity()    //要连接
    {
        // Started by name, so it is a string-started coroutine that StopCoroutine(string) can
        // address.
        StartCoroutine("IntoCity_IE");
    }

    /// <summary>
    /// Polls every 0.2 s while isMakeGame is true. Each retry starts a fresh instance and ends the
    /// current one, so only one instance waits at a time. The panel opens on the first check that
    /// finds the flag false.
    /// </summary>
    public IEnumerator IntoCity_IE()
    {
        if (ClientSocketData.createGameData.newGameDataManager.isMakeGame == true)
        {
            yield return new WaitForSeconds(0.2f);
            StartCoroutine("IntoCity_IE");
            yield break;
        }
        IntoCity();
    }

    void IntoCity()
    {
        Debug.Log("进入攻占大城市UI界面");
        // First open only. The prefab is parented to the anchor, and a CopyPanel component is
        // added to SmallMap with its t and info children wired before CopyPanel_Start. CreateInfo
        // later fetches this component with GetComponent, so it must be added here.
        if (t_CopyPanel == null)
        {
            //加载并初始化
            LoadingResourceType.GetResourceLoad(out t_CopyPanel, "Windows/Copy_MakeGame/CopyPanel", MainScripts.GetAnchor.transform, true);
            CopyPanel script = t_CopyPanel.transform.FindChild("SmallMap").gameObject.AddComponent<CopyPanel>();
            script.t = t_CopyPanel.transform.FindChild("SmallMap/0");
            script.info = t_CopyPanel.transform.FindChild("SmallMap/Info");
            script.CopyPanel_Start();
        }

        // OpeninvasionCity computes progress and builds the lists and map. SetMainUIInfo then
        // refreshes the top bar from company data. Both require t_CopyPanel, which is guaranteed
        // by the block above.
        OpeninvasionCity();
        SetMainUIInfo();
        StopCoroutine("InvasionCity_IntoCity");
    }
    //4跳转到pvpUI界面
    public void InvasionCity_pvp()                  //要连接
    {
        Debug.Log("请求进入pvp界面");
        //处理 城池数据
        Copy_City_Data.Copy_City_pvp_Read read = ClientSocketData.CopyCity_Data.copycitypvp_Read;
        Debug.Log(read.lenght + "--" + read.showCheckID + "--");

        // Switches from the small map to the big map.
        t_CopyPanel.transform.FindChild("BigMap").gameObject.SetActive(true);
        t_CopyPanel.transform.FindChild("SmallMap").gameObject.SetActive(false);
        {
            string AreaName = string.Empty;
            bool island = false;
            // Values of copycity_Type are copycity ids, one per area. Only areas whose id is below
            // n_BigCheckPointed get their big-map node shown.
            foreach (int i in MainScripts.GetDataBase.copycity_Type.Values)
            {
                if (i >= n_BigCheckPointed)         //只显示已完成的及当前进行到的城市
                    continue;

                BaseCopyCityTemplate tem = MainScripts.GetDataBase.copycity[i];
                Debug.Log("i:" + i+ "n_BigCheckPointed:"+ n_BigCheckPointed+ "tem.m_areaname:" + tem.m_areaname);
                t_CopyPanel.transform.FindChild("BigMap/" + tem.m_areaname).gameObject.SetActive(true);

                // island stays true once set, so across all areas only the first info entry
                // carrying the player's own company name places the tubiao marker. The marker is
                // moved onto that city's area node, and the node itself is hidden.
                for (int j = 0; j < read.lenght; j++)
                {
                    if (island == false)
                    {
                        if (read.info[j].playerName == MainScripts.playDataManage.company.companyInfo.m_CompanyName)//说明是自己的公司标志
                        {
                            t_CopyPanel.transform.FindChild("BigMap/tubiao").gameObject.SetActive(true);
                            t_CopyPanel.transform.FindChild("BigMap/tubiao").GetComponent<UISprite>().spriteName = read.info[j].icon.ToString();
                            string temName = MainScripts.GetDataBase.copycity[read.info[j].chectId].m_areaname;
                            Debug.LogError(temName);
                            t_CopyPanel.transform.FindChild("BigMap/tubiao").localPosition = t_CopyPanel.transform.FindChild("BigMap/" + MainScripts.GetDataBase.copycity[read.info[j].chectId].m_areaname).localPosition;
                            t_CopyPanel.transform.FindChild("BigMap/"+ temName).gameObject.SetActive(false);
                            island = true;
                        }
                    }
                }
            }

        }
        // Read before the Return index is forced to 1 further down, so the branches below still
        // see the mode the button had on entry.
        int ReturnType = t_CopyPanel.transform.FindChild("MainPane/Return").GetComponent<UIGameButtonMessage>().index;
        // Mode 0 sets the PVP button to 1, shows DesPVP and hides the left list. It also clears
        // copymakegame_Read.show locally, which keeps the per-row tip further down hidden on this
        // pass.
        if (n_CopyPanelPVPID == 0)      //PVE界面 右侧列表
        {
            t_CopyPanel.transform.FindChild("MainPane/PVP").GetComponent<UIGameButtonMessage>().index = 1;
            t_CopyPanel.transform.FindChild("MainPane/Des/DesPVP").gameObject.SetActive(true);
            t_CopyPanel.transform.FindChild("MainPane/Letf").gameObject.SetActive(false);
            if (ReturnType == 0)
            {
                t_CopyPanel.transform.FindChild("MainPane/PVP/Background").GetComponent<UISprite>().spriteName = "g-pve";
            }
            ClientSocketData.CopyCity_Data.copymakegame_Read.show = 0;
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().MainPanel_CopyCity_Time();
        }
        // Mode 1 sets the PVP button to 0. If Return was 0, the call to ClickCopyPanelReturn takes
        // its type 0 branch: it sets Return to 1, shows the big map and sends copycitypvp_Write
        // again.
        if (n_CopyPanelPVPID == 1)      //pvp界面
        {
            t_CopyPanel.transform.FindChild("MainPane/PVP").GetComponent<UIGameButtonMessage>().index = 0;
            if (ReturnType == 0)
            {
                t_CopyPanel.transform.FindChild("MainPane/PVP/Background").GetComponent<UISprite>().spriteName = "g-q";
                t_CopyPanel.transform.FindChild("MainPane/Des/DesPVP").gameObject.SetActive(false);
                t_CopyPanel.transform.FindChild("MainPane/Letf").gameObject.SetActive(true);
                ClickCopyPanelReturn(t_CopyPanel.transform.FindChild("MainPane/Return").gameObject);
            }
            if (ReturnType == 1)
            {
                t_CopyPanel.transform.FindChild("MainPane/Des/DesPVP").gameObject.SetActive(false);
                t_CopyPanel.transform.FindChild("MainPane/Letf").gameObject.SetActive(true);
            }

        }

        // After this, the next Return press goes through the type 1 branch of
        // ClickCopyPanelReturn.
        t_CopyPanel.transform.FindChild("MainPane/Return").GetComponent<UIGameButtonMessage>().index = 1;
        // Rows are built once per open panel. Later calls only apply the mode toggles above, and
        // occupier data already written into rows is not rewritten.
        if (t_copycityList.Count > 0)
            return;

        //遍历城池数据
        int count = 0;
        // Template row. It is cloned once per stage entry and hidden after the loop.
        GameObject Des0 = t_CopyPanel.transform.FindChild("MainPane/Des/DesPVP/DesList/UIGrid/Des0").gameObject;
        
        // One row per stage table entry, named by m_pvpId. m_pvpId must also be a copycity key,
        // because it is looked up without a check.
        foreach (BaseStageTemplate tem in MainScripts.GetDataBase.stage.Values)
        {
            GameObject Des = GameObject.Instantiate(Des0) as GameObject;
            Des.transform.parent = Des0.transform.parent;
            Des.transform.localPosition = Vector3.zero;
            Des.transform.localScale = Vector3.one;
            Des.name = tem.m_pvpId.ToString();
            // The row is added to the list before the length checks. A row whose m_style has fewer
            // than 2 entries, or whose m_resource has fewer than 3, keeps the template's content.
            t_copycityList.Add(Des.transform);
            BaseCopyCityTemplate temD = MainScripts.GetDataBase.copycity[tem.m_pvpId];
            // GetType splits bracketed lists on the full-width comma. Type supplies two typeexpand
            // keys. Resource supplies [0] kind, [1] a duration and [2] an amount. value[4] is read
            // when the city has no occupier.
            int[] Type = GetType(temD.m_style);
            int[] Resource = GetType(temD.m_resource);
            int[] value = GetType(temD.m_value);
            if (Type.Length < 2)
                continue;
            if (Resource.Length < 3)
                continue;
            Des.transform.FindChild("name").GetComponent<UILabel>().text = temD.m_placename;
            Des.transform.FindChild("type").GetComponent<UILabel>().text = MainScripts.GetDataBase.typeexpand[Type[0]].m_name + "+" + MainScripts.GetDataBase.typeexpand[Type[1]].m_name;
            Des.transform.FindChild("resourceNum").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(Resource[2]);
            //资源类型
            if (Resource[0] == 1)
            {
                Des.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "icon1010-1";
            }
            else if (Resource[0] == 2)
            {
                Des.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "icon1011_1";
            }
            else if (Resource[0] == 3)
            {
                Des.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "z_ico_Fans";
            }
            else if (Resource[0] == 4)
            {
                Des.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "icon_9021";
                Des.transform.FindChild("resourceTexture").GetComponent<UISprite>().width = 56;
                Des.transform.FindChild("resourceTexture").GetComponent<UISprite>().height = 47;
            }
            // Integer division by 60 gives the number shown before 分钟, e.g. 300 shows "/5分钟" and
            // 90 shows "/1分钟".
            int CT = Resource[1];
            int temCR = CT / 60;
            Des.transform.FindChild("resourceDes").GetComponent<UILabel>().text = "/" + temCR + "分钟";
            // The rob button's index carries m_pvpId for its click handler.
            Des.transform.FindChild("rob").GetComponent<UIGameButtonMessage>().index = tem.m_pvpId;
            bool isPlayer = false;
            // The first server entry whose chectId matches this city fills the occupier fields.
            // After a recorded win that started from the rob list, the row also gets the capture
            // effect and sound.
            for (int j = 0; j < read.lenght; j++)
            {
                if (read.info[j].chectId == temD.m_Id)
                {
                    Des.transform.FindChild("occupiersName").GetComponent<UILabel>().text = read.info[j].playerName;
                    Des.transform.FindChild("salesNum").GetComponent<UILabel>().text = read.info[j].sales.ToString();
                    Des.transform.FindChild("occupiersTexture").GetComponent<UISprite>().spriteName = read.info[j].icon.ToString();
                    isPlayer = true;
                    if (entr == Entrance.pvpUI && bPvp_Return == 1)
                    {
                        StartCoroutine(LoadEffect(Des.transform.FindChild("rob"), "effect1091", Vector3.one, Vector3.zero));
                        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1043);
                    }
                    break;
                }
            }
            // Unoccupied city: the row shows the area name plus 队, value[4] as the sales figure
            // and icon "1".
            if (!isPlayer)
            {
                Des.transform.FindChild("occupiersName").GetComponent<UILabel>().text = temD.m_areaname + "队";
                Des.transform.FindChild("salesNum").GetComponent<UILabel>().text = value[4].ToString();
                Des.transform.FindChild("occupiersTexture").GetComponent<UISprite>().spriteName = "1";
            }
            // Rows whose area id is at or beyond current progress are locked: collider off, g-s
            // sprite and dark overlay. The exception is when lastId equals BASELASTCITY_ID; then
            // they open like finished areas.
            if (MainScripts.GetDataBase.copycity_Type[tem.m_area] >= n_BigCheckPointed)
            {
                if (ClientSocketData.CopyCity_Data.copycityui_Read.lastId == BASELASTCITY_ID)
                {
                    Des.transform.FindChild("rob").GetComponent<BoxCollider>().enabled = true;
                    Des.transform.FindChild("rob").GetComponent<UISprite>().spriteName = "g-qz";
                    Des.transform.FindChild("heibg").gameObject.SetActive(false);
                }
                else
                {
                    Des.transform.FindChild("rob").GetComponent<BoxCollider>().enabled = false;
                    Des.transform.FindChild("rob").GetComponent<UISprite>().spriteName = "g-s";
                    Des.transform.FindChild("heibg").gameObject.SetActive(true);
                }


            }
            else
            {
                Des.transform.FindChild("rob").GetComponent<BoxCollider>().enabled = true;
                Des.transform.FindChild("rob").GetComponent<UISprite>().spriteName = "g-qz";
                Des.transform.FindChild("heibg").gameObject.SetActive(false);
            }
            // Shows the tip on the row whose id matches copymakegame_Read.checkpointID while show
            // is 1.
            if (ClientSocketData.CopyCity_Data.copymakegame_Read.show == 1 && ClientSocketData.CopyCity_Data.copymakegame_Read.checkpointID == temD.m_Id)
            {
                Des.transform.FindChild("tip").gameObject.SetActive(true);
            }
            count++;
        }
        Des0.SetActive(false);
        // The grid is enabled only after every clone exists, so it lays out the complete set of
        // rows.
        Des0.transform.parent.GetComponent<UIGrid>().enabled = true;


    }

    //5pvp界面具体某个城池点击跳转到随机事件报告界面
    public void InvasionCity_pvpOne()
    {
        // Filled from the reply to the single-city request that ClickPanelSelDesOne sends for PvP
        // cities.
        Copy_City_Data.Copy_City_pvpone_Read pvpone = ClientSocketData.CopyCity_Data.copycitypvpone_Read;
        Debug.Log("read:" + pvpone.icon + "name:" + pvpone.sales + "player:" + pvpone.playerName);
        string temname = string.Empty;
        string temsale = string.Empty;
        string temicon = string.Empty;
        GameObject go = t_CopyPanel.transform.FindChild("MainPane/Des/DesOnePVP").gameObject;
        BaseCopyCityTemplate temD = MainScripts.GetDataBase.copycity[pvpone.chectId];
        int[] Type = GetType(temD.m_style);
        int[] Resource = GetType(temD.m_resource);
        int[] value = GetType(temD.m_value);
        // The detail view is one reused object, and kind 4 enlarges the icon to 56x47. Resetting
        // it to 32x32 first stops a previous kind-4 city from leaving the larger size behind.
        go.transform.FindChild("resourceTexture").GetComponent<UISprite>().width = 32;
        go.transform.FindChild("resourceTexture").GetComponent<UISprite>().height = 32;
        //资源类型
        if (Resource[0] == 1)
        {
            go.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "icon1010-1";
        }
        else if (Resource[0] == 2)
        {
            go.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "icon1011_1";
        }
        else if (Resource[0] == 3)
        {
            go.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "z_ico_Fans";
        }
        else if (Resource[0] == 4)
        {
            go.transform.FindChild("resourceTexture").GetComponent<UISprite>().spriteName = "icon_9021";
            go.transform.FindChild("resourceTexture").GetComponent<UISprite>().width = 56;
            go.transform.FindChild("resourceTexture").GetComponent<UISprite>().height = 47;
        }
        int CT = Resource[1];
        int temCR = CT / 60;
        go.transform.FindChild("resourceDes").GetComponent<UILabel>().text = "/" + temCR + "分钟";
        go.transform.FindChild("resourceNum").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(Resource[2]);
        go.transform.FindChild("name").GetComponent<UILabel>().text = temD.m_placename;
        // Unlike the list rows, the lengths of Type, Resource and value are not checked here; Type
        // needs 2 entries, Resource 3 and value 5.
        go.transform.FindChild("type").GetComponent<UILabel>().text = MainScripts.GetDataBase.typeexpand[Type[0]].m_name + "+" + MainScripts.GetDataBase.typeexpand[Type[1]].m_name;
        // An empty playerName means nobody holds the city. The table defaults are shown, with the
        // name built from m_placename and 队 (the list rows use m_areaname instead).
        if (pvpone.playerName == string.Empty)
        {
            temicon = "1";
            temsale = value[4].ToString();
            temname = temD.m_placename + "队";
        }
        else
        {
            temicon = pvpone.icon.ToString();
            temsale = pvpone.sales.ToString();
            temname = pvpone.playerName;
        }

        t_CopyPanel.transform.FindChild("MainPane/Des/DesOnePVP/occupiersName").GetComponent<UILabel>().text = temname;
        t_CopyPanel.transform.FindChild("MainPane/Des/DesOnePVP/salesNum").GetComponent<UILabel>().text = temsale;
        t_CopyPanel.transform.FindChild("MainPane/Des/DesOnePVP/occupiersTexture").GetComponent<UISprite>().spriteName = temicon;
    }
    #endregion

    #region icon下一步界面
    //6.5 主界面更新条件 pvp界面挑战信息 占领
    void SetMainUIInfo()     //在占领界面及占领详情界面更新
    {
        // Each company resource is formatted by ToolSet.RegularizationValue into its top-bar
        // label. Experience is shown as current/required, with the required amount taken from lvup
        // keyed by the company level.
        long cpcFans = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans];
        t_CopyPanel.transform.FindChild("MainPane/Top-Left-Btns/fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(cpcFans);
        long cpcFund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
        t_CopyPanel.transform.FindChild("MainPane/Top-Left-Btns/gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(cpcFund);
        long cpcMaso = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
        t_CopyPanel.transform.FindChild("MainPane/Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(cpcMaso);
        long cpcPower = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy];
        t_CopyPanel.transform.FindChild("MainPane/Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>().text = ToolSet.RegularizationValue(cpcPower);
        t_CopyPanel.transform.FindChild("MainPane/Top-Left-Btns/Center-logo/name").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
        t_CopyPanel.transform.FindChild("MainPane/Top-Left-Btns/Center-logo/lv").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel.ToString();
        t_CopyPanel.transform.FindChild("MainPane/Top-Left-Btns/Center-logo/icon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
        t_CopyPanel.transform.FindChild("MainPane/Top-Left-Btns/Center-logo/companyExp").GetComponent<UILabel>().text =
            MainScripts.playDataManage.company.companyInfo.m_CompanyExp + "/" + MainScripts.GetDataBase.lvup[MainScripts.playDataManage.company.companyInfo.m_CompanyLevel].m_exp;
    }
    void OpeninvasionCity()//开启主界面攻占城市窗口
    {
        // Guard for a call made before IntoCity has loaded the panel.
        if (t_CopyPanel == null)
            return;
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1034, true);
        // Resets the panel to left-list and small-map mode with Return and PVP indices at 0, which
        // is the state ClickCopyPanelReturn and InvasionCity_pvp expect on entry.
        t_CopyPanel.transform.FindChild("MainPane/Letf").gameObject.SetActive(true);
        t_CopyPanel.transform.FindChild("MainPane/PVP").gameObject.SetActive(true);
        t_CopyPanel.transform.FindChild("BigMap").gameObject.SetActive(false);
        t_CopyPanel.transform.FindChild("MainPane/Return").GetComponent<UIGameButtonMessage>().index = 0;
        t_CopyPanel.transform.FindChild("MainPane/PVP").GetComponent<UIGameButtonMessage>().index = 0;

        Copy_City_Data.Copy_City_UI_Read copyUIRead = ClientSocketData.CopyCity_Data.copycityui_Read;
        Debug.Log("read.lastId:" + copyUIRead.lastId + "read.show:" + copyUIRead.show);
        // When lastId is not a copycity key, n_ChenkPointPlance and n_BigCheckPointed keep their
        // previous values, which are 0 after a close.
        if (MainScripts.GetDataBase.copycity.ContainsKey(copyUIRead.lastId))
        {
            int tempArea = MainScripts.GetDataBase.copycity[copyUIRead.lastId].m_area;
            n_ChenkPointPlance = MainScripts.GetDataBase.copycity[copyUIRead.lastId].m_place;
            if (MainScripts.GetDataBase.copycity_Type.ContainsKey(tempArea))
            {
                n_BigCheckPointed = MainScripts.GetDataBase.copycity_Type[tempArea];

            }

        }


        //创建左侧标签
        int i = 0;
        if (MainScripts.GetDataBase.copycity.ContainsKey(copyUIRead.lastId))
        {

            GameObject t_temp = t_CopyPanel.transform.FindChild("MainPane/Letf/LeftList/UIGrid/Button").gameObject;
            // Builds one button per copycity_Type key except 0. Each button is named by its
            // copycity id so ClickPanelSelected can parse it and the "UIGrid/" + id lookups
            // further down can find it.
            foreach (int temID in MainScripts.GetDataBase.copycity_Type.Keys)
            {
                if (temID == 0)
                    continue;
                int temIDS = MainScripts.GetDataBase.copycity_Type[temID];
                string typeStr = MainScripts.GetDataBase.copycity[temIDS].m_areaname;
                GameObject newButton = GameObject.Instantiate(t_temp) as GameObject;
                newButton.transform.parent = t_temp.transform.parent;
                newButton.transform.localScale = Vector3.one;
                newButton.transform.localPosition = Vector3.zero;
                newButton.name = temIDS.ToString();
                newButton.transform.FindChild("Label").GetComponent<UILabel>().text = typeStr;
                // Each button is coloured by comparing its id with n_BigCheckPointed: smaller ids
                // are finished, an equal id is current, larger ids are locked. i keeps the key of
                // the current area for scrolling.
                if (temIDS < n_BigCheckPointed)
                {
                    newButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "g-tg";
                    SetLeftClick_Colour(newButton.transform.FindChild("Label").GetComponent<UILabel>(), "004374");
                }
                else if (temIDS == n_BigCheckPointed)
                {
                    i = temID;
                    newButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "g-wgw";
                    SetLeftClick_Colour(newButton.transform.FindChild("Label").GetComponent<UILabel>(), "0073cf");
                }
                else
                {
                    newButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "g-zc";
                    SetLeftClick_Colour(newButton.transform.FindChild("Label").GetComponent<UILabel>(), "393b3c");
                }
            }
            t_temp.SetActive(false);
            // The grid is enabled after the clones are created and the template is hidden, so only
            // the new buttons are laid out.
            t_temp.transform.parent.GetComponent<UIGrid>().enabled = true;
            // Scrolls the list so the current area stays visible. For example, a current key of 6
            // moves the grid to y = (6 - 4) * 90 + 160 = 340; keys up to 4 leave it in place.
            if (i > 4)
                t_CopyPanel.transform.FindChild("MainPane/Letf/LeftList/UIGrid").localPosition = new Vector3(0.0f, (i - 4) * 90 + 160, 0);
        }

        //创建小地图
        BaseCopyCityTemplate readPoint = MainScripts.GetDataBase.copycity.ContainsKey(copyUIRead.lastId) ? MainScripts.GetDataBase.copycity[copyUIRead.lastId] : null;
        // Taken only after InvasionCity_PVP_Return has recorded a result (0 or 1). The starting
        // value 2 falls through to the plain selection further down.
        if (readPoint != null && (bPvp_Return == 1 || bPvp_Return == 0))
        {
            Debug.Log("n_Pvp_ReturnID:" + n_Pvp_ReturnID + "n_BigCheckPointed:" + n_BigCheckPointed + "read.lastId:" + copyUIRead.lastId);
            BaseCopyCityTemplate temCopy = MainScripts.GetDataBase.copycity[n_Pvp_ReturnID];
            Debug.Log("bPvp_Return:" + bPvp_Return + "temLastId.m_area:" + readPoint.m_area + "tem.m_type:" + temCopy.m_type);
            // A won battle on a city with m_type 1 plays an effect on the SmallMap/hui node.
            if (bPvp_Return == 1 && temCopy.m_type == 1)
            {
                StartCoroutine(LoadEffect(t_CopyPanel.transform.FindChild("SmallMap/hui"), "effect1087", Vector3.one, Vector3.zero));
                MainScripts.musicManage.PlaySingleMusic(eMusicState.music1046);
            }

            //获取被攻克的大关卡
            ClickPanelSelected(t_CopyPanel.transform.FindChild("MainPane/Letf/LeftList/UIGrid/"+ MainScripts.GetDataBase.copycity_Type[temCopy.m_area]).gameObject);
            // A win that advanced by exactly one id inside the same area plays unlock animation 1.
            // For example, lastPos 100 and a new lastId of 101 give 101 - 100 = 1.
            if (temCopy.m_area == readPoint.m_area && bPvp_Return == 1)
            {
                if ((readPoint.m_Id - lastPos == 1))
                {
                    StartCoroutine(SetEffectChange(temCopy, readPoint, 1));
                    MainScripts.musicManage.PlaySingleMusic(eMusicState.music1047);
                }
            }
            else if (bPvp_Return == 1 && MainScripts.GetDataBase.copycity.ContainsKey(lastPos) && readPoint.m_area - MainScripts.GetDataBase.copycity[lastPos].m_area == 1 && readPoint.m_place == 1)
            {
                StartCoroutine(SetEffectChange(temCopy, readPoint, 2));
                MainScripts.musicManage.PlaySingleMusic(eMusicState.music1047);
                if (readPoint.m_place == 1)
                {
                    StartCoroutine(LoadEffect(t_CopyPanel.transform.FindChild("MainPane/Letf/LeftList/UIGrid/" + MainScripts.GetDataBase.copycity_Type[readPoint.m_area])
                        , "effect1090", Vector3.one, Vector3.zero));
                    MainScripts.musicManage.PlaySingleMusic(eMusicState.music1049);
                }
            }
            // Entry from the rob list returns straight to list mode through ClickCopyPanelPVPE(0).
            if (entr == Entrance.pvpUI)
            {
                ClickCopyPanelPVPE(0);
            }
            n_OnPointId = copyUIRead.lastId;
        }
        else if (bPvp_Return == 2 && n_BigCheckPointed != 0)
        {
            ClickPanelSelected(t_CopyPanel.transform.FindChild("MainPane/Letf/LeftList/UIGrid/" + n_BigCheckPointed).gameObject);
        }

        // The PVP button's tip sprite mirrors copymakegame_Read.show.
        if (ClientSocketData.CopyCity_Data.copymakegame_Read.show == 1)
        {
            t_CopyPanel.transform.FindChild("MainPane/PVP/tip").GetComponent<UISprite>().enabled = true;
        }
        else
        {
            t_CopyPanel.transform.FindChild("MainPane/PVP/tip").GetComponent<UISprite>().enabled = false;
        }


        // Stored last so the comparisons above use the value from the previous call.
        lastPos = copyUIRead.lastId;
    }
    /// <summary>
    /// Records the outcome and city, then sends copycityui_write. OpeninvasionCity reads both
    /// values the next time it runs.
    /// </summary>
    public void InvasionCity_PVP_Return(int pointId, bool success = false)
    {
        bPvp_Return = success ? 1 : 0;//标记是否pvp出来
        n_Pvp_ReturnID = pointId;//记录之前玩家所处城市
        ClientSocketData.CopyCity_Data.copycityui_write.send();
    }
    #endregion
    #region click的处理
    /// <summary>
    /// The Return button's index works as a two-state mode. At 0, it switches to the big map and
    /// requests PvP data. At 1, it either switches the right side to list detail (when
    /// n_CopyPanelPVPID is 0) or resets the button and closes the panel.
    /// </summary>
    void ClickCopyPanelReturn(GameObject index)
    {
        Debug.Log("ClickCopyPanelReturn.." + index.GetComponent<UIGameButtonMessage>().index);
        int type = index.GetComponent<UIGameButtonMessage>().index;
        if (type == 0)            //PVP进去
        {
            //按钮位置切换
            index.GetComponent<UIGameButtonMessage>().index = 1;
            t_CopyPanel.transform.FindChild("SmallMap").gameObject.SetActive(false);
            t_CopyPanel.transform.FindChild("BigMap").gameObject.SetActive(true);
            //请求pvp玩家和npc信息
            ClientSocketData.CopyCity_Data.copycitypvp_Write.Send();
        }
        else if (type == 1)       //PVE 出来
        {
            if (n_CopyPanelPVPID == 0)      //pve
            {
                ClickCopyPanelPVPE(1);
            }
            else        //pvp 出来
            {
                index.GetComponent<UIGameButtonMessage>().index = 0;
                ClickCloseCopyPanel();
            }

        }

    }
    /// <summary>
    /// Shows the small map and Return button and hides the big map. ClickPanelSelected calls it
    /// after rebuilding the small map.
    /// </summary>
    void ClickCopyPanelInto()
    {
        t_CopyPanel.transform.FindChild("SmallMap").gameObject.SetActive(true);
        t_CopyPanel.transform.FindChild("MainPane/Return").gameObject.SetActive(true);
        t_CopyPanel.transform.FindChild("BigMap").gameObject.SetActive(false);
    }

    void ClickCopyPanelIntoPoint(int id)
    {
        Debug.Log("ClickCopyPanelIntoPoint.." + id);
    }
    /// <summary>
    /// Always sends copycitypvp_Write and stores the mode. Id 0 sets the g-pve background and
    /// Return index 0. Any other id sets Return to 1 and restores the left list through
    /// ClickDesPvpList.
    /// </summary>
    void ClickCopyPanelPVPE(int id)
    {
        Debug.Log("ClickCopyPanelPVPE..." + id);
        ClientSocketData.CopyCity_Data.copycitypvp_Write.Send();
        n_CopyPanelPVPID = id;
        if (id == 0)
        {
            t_CopyPanel.transform.FindChild("MainPane/PVP/Background").GetComponent<UISprite>().spriteName = "g-pve";
            t_CopyPanel.transform.FindChild("MainPane/Return").GetComponent<UIGameButtonMessage>().index = 0;
        }
        else
        {
            t_CopyPanel.transform.FindChild("MainPane/Return").GetComponent<UIGameButtonMessage>().index = 1;
            ClickDesPvpList();
            t_CopyPanel.transform.FindChild("MainPane/PVP/Background").GetComponent<UISprite>().spriteName = "g-q";
        }

    }
    /// <summary>
    /// Marks the entrance as pvpUI, so return effects and list mode follow the next battle, then
    /// tries to start the challenge for the given id.
    /// </summary>
    void ClickCopyPanelRobList(int id)      //id chectId
    {
        Debug.Log("ClickCopyPanelRob..." + id);
        entr = Entrance.pvpUI;
        n_CheckpointId = id;
        ClickPanelSendChectPoint();
    }
    /// <summary>
    /// Restores the previously highlighted button to its finished, current or locked look by
    /// comparing its id with n_BigCheckPointed, then highlights the new one with g-xz. The new
    /// button's id drives the small map rebuild before the map is shown.
    /// </summary>
    void ClickPanelSelected(GameObject id)
    {
        Debug.Log("ClickPanelSelected..." + id.name);                            //节点选中 1根据id 替换节点精灵 2点击大关卡弹出小地图
        if (t_CurSelected != null)          //点击地点的图片替换
        {
            Debug.Log("n_BigCheckPointed:" + n_BigCheckPointed);
            if (int.Parse(t_CurSelected.name) < n_BigCheckPointed)   //已完成
            {
                SetLeftClick_Colour(t_CurSelected.transform.FindChild("Label").GetComponent<UILabel>(), "004374");
                t_CurSelected.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "g-tg";
            }
            else if (int.Parse(t_CurSelected.name) == n_BigCheckPointed) //已开启
            {
                t_CurSelected.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "g-wgw";
                SetLeftClick_Colour(t_CurSelected.transform.FindChild("Label").GetComponent<UILabel>(), "0073cf");
            }
            else //未开启
            {
                SetLeftClick_Colour(t_CurSelected.transform.FindChild("Label").GetComponent<UILabel>(), "393b3c");
                t_CurSelected.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "g-zc";
            }

        }
        t_CurSelected = id;
        id.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "g-xz";
        CreateSmallMapInfo(int.Parse(id.name.ToString()));
        ClickCopyPanelInto();
        t_CopyPanel.transform.FindChild("MainPane/Return").GetComponent<UIGameButtonMessage>().index = 0;
        t_CopyPanel.transform.FindChild("MainPane/PVP").GetComponent<UIGameButtonMessage>().index = 0;
        t_CopyPanel.transform.FindChild("MainPane/Des/DesOne").gameObject.SetActive(false);

    }
    /// <summary>
    /// index is a 1-based position inside the selected area: n_CheckpointId = area id + index - 1.
    /// For example, area button 500 with index 3 gives 502. PVE cities fill DesOne directly; PvP
    /// cities send a request and show DesOnePVP, which InvasionCity_pvpOne fills.
    /// </summary>
    void ClickPanelSelDesOne(int index)                 //点击小地图上的点出现的详情
    {
        Debug.Log(index);
        Debug.Log(t_CurSelected.name);
        n_CheckpointId = int.Parse(t_CurSelected.name) + (index - 1);
        if (MainScripts.GetDataBase.copycity.ContainsKey(n_CheckpointId))
        {
            BaseCopyCityTemplate tem = MainScripts.GetDataBase.copycity[n_CheckpointId];
            int[] Type = GetType(tem.m_style);
            int[] value = GetType(tem.m_value);
            List<int> Article = GetArticle(tem.m_article);
            if (tem.m_type == 0) //PVE
            {
                GameObject go = t_CopyPanel.transform.FindChild("MainPane/Des/DesOne").gameObject;
                go.SetActive(true);
                go.transform.FindChild("name").GetComponent<UILabel>().text = tem.m_placename;
                go.transform.FindChild("type").GetComponent<UILabel>().text = MainScripts.GetDataBase.typeexpand[Type[0]].m_name + "+" + MainScripts.GetDataBase.typeexpand[Type[1]].m_name;
                go.transform.FindChild("salesNum").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(value[4]).ToString();
                go.transform.FindChild("rewardNum").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(tem.m_money).ToString();
                // The current city hides the sweep button and shows donNotClean; any other city
                // shows the sweep button.
                if (n_CheckpointId == ClientSocketData.CopyCity_Data.copycityui_Read.lastId)
                {
                    go.transform.FindChild("bTexture").GetComponent<UISprite>().spriteName = "g-yzgk";
                    go.transform.FindChild("bNum").GetComponent<UILabel>().text = "[" + "018d9d" + "]" + tem.m_place.ToString() + "[-]";
                    go.transform.FindChild("cleanBtn").gameObject.SetActive(false);     //当前城市隐藏扫荡
                    go.transform.FindChild("donNotClean").gameObject.SetActive(true);
                }
                else
                {
                    go.transform.FindChild("bTexture").GetComponent<UISprite>().spriteName = "g-xzgk";
                    go.transform.FindChild("bNum").GetComponent<UILabel>().text = "[" + "e24911" + "]" + tem.m_place.ToString() + "[-]";
                    go.transform.FindChild("cleanBtn").gameObject.SetActive(true);      //显示扫荡
                    go.transform.FindChild("donNotClean").gameObject.SetActive(false);
                }


                // The three reward slots are hidden first. Article j then goes into slot item j,
                // so an id missing from the item table leaves its slot hidden and does not shift
                // later ones.
                for (int j = 0; j < 3; j++)
                {
                    go.transform.FindChild("item" + j).gameObject.SetActive(false);
                }

                for (int j = 0; j < Article.Count; j++)
                {
                    int temID = Article[j];
                    if (MainScripts.GetDataBase.item.ContainsKey(temID))
                    {
                        BaseItemTemplate temDetail = MainScripts.GetDataBase.item[temID];
                        go.transform.FindChild("item" + j).gameObject.SetActive(true);
                        go.transform.FindChild("item" + j).GetComponent<UISprite>().spriteName = temDetail.m_icon;
                        Debug.Log(temDetail.m_icon);
                    }
                }

                go.transform.FindChild("image").GetComponent<UISprite>().spriteName = "g-dt" + tem.m_image.ToString();
            }
            else if (tem.m_type == 1)    //PVP
            {
                ClientSocketData.CopyCity_Data.copycitypvpone_Write.chectId = n_CheckpointId;
                ClientSocketData.CopyCity_Data.copycitypvpone_Write.Send();
                Debug.Log("n_CheckpointId:" + n_CheckpointId);
                t_CopyPanel.transform.FindChild("MainPane/Des/DesOnePVP").gameObject.SetActive(true);
            }
        }


    }
    //挑战关卡
    void ClickPanelSendChectPoint()
    {

        {
            // Checks run in a fixed order: energy above 0, research, then funds. The first failure
            // pops its tip and returns without sending anything.
            if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] <= 0)
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().popTipsById(10052);
                return;
            }
            Debug.Log("n_CheckpointId:" + n_CheckpointId);
            BaseCopyCityTemplate temTem = MainScripts.GetDataBase.copycity[n_CheckpointId];
            int[] type = GetType(temTem.m_style);         //城池类型
            int tyyy = 0;
            // Each list can add at most 1 because of break, so tyyy reaches 2 only when both the
            // theme list and the type list contain one of the city's two style types. For example,
            // a match only in ThemeList gives 1 and tip 10115.
            List<int> temm = ClientSocketData.decisionData.canUseTypeOrThemeResearch_Read.ThemeList;    //主题研发
            for (int i = 0; i < temm.Count; i++)
            {
                if (temm[i] == type[0] || temm[i] == type[1])
                {
                    tyyy++;
                    break;
                }
            }
            List<int> temt = ClientSocketData.decisionData.canUseTypeOrThemeResearch_Read.TypeList;      //类型研发
            for (int i = 0; i < temt.Count; i++)
            {
                if (temt[i] == type[0] || temt[i] == type[1])
                {
                    tyyy++;
                    break;
                }
            }
            if (tyyy != 2)//研发
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().popTipsById(10115);
                return;
            }
            if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] < ToolSet.getMakeGameNeedMoney())//金钱
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().popTipsById(10010);
                return;
            }
            // Success sends the challenge for n_CheckpointId and closes the panel straight away.
            ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId = n_CheckpointId;
            ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.Send();
            ClickCloseCopyPanel();
        }

    }
    void ClickPanelCloseDesOne(int index)
    {
        // 0 hides the PVE detail and 1 hides the PvP detail; any other value does nothing.
        if (index == 0)     //关闭PVE小地图
        {
            t_CopyPanel.transform.FindChild("MainPane/Des/DesOne").gameObject.SetActive(false);
        }
        if (index == 1)  //关闭PVP界面 //pvp到一个c城池
        {
            t_CopyPanel.transform.FindChild("MainPane/Des/DesOnePVP").gameObject.SetActive(false);
        }
    }
    public void ClickCloseCopyPanel()
    {
        // Restores the other background music, resets progress and mode fields, destroys the
        // tracked frames and clears both lists before the panel itself is destroyed. lastPos and
        // t_CurSelected are left as they are.
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1002, true);
        n_CheckpointId = 0;
        n_ChenkPointPlance = 0;
        n_BigCheckPointed = 0;
        bPvp_Return = 2;
        n_Pvp_ReturnID = 0;
        for (int i = 0; i < t_copycityKuang.Count; i++)
        {
            Destroy(t_copycityKuang[i].gameObject);
        }
        t_copycityKuang.Clear();
        t_copycityList.Clear();
        n_CopyPanelPVPID = -1;
        entr = Entrance.provinceUI;
        LoadingResourceType.DestoryObject(t_CopyPanel);
    }
    /// <summary>
    /// Switches the right side back from the PvP list to the left area list, with the PVP button at
    /// index 0.
    /// </summary>
    void ClickDesPvpList()                      //pvp右侧列表详情按钮
    {
        t_CopyPanel.transform.FindChild("MainPane/PVP").GetComponent<UIGameButtonMessage>().index = 0;
        t_CopyPanel.transform.FindChild("MainPane/PVP/Background").GetComponent<UISprite>().spriteName = "g-q";
        t_CopyPanel.transform.FindChild("MainPane/Des/DesPVP").gameObject.SetActive(false);
        t_CopyPanel.transform.FindChild("MainPane/Letf").gameObject.SetActive(true);
    }

    /// <summary>
    /// 地图开启关卡动画
    /// </summary>
    IEnumerator SetEffectChange(BaseCopyCityTemplate temArea, BaseCopyCityTemplate lastArea, int change)
    {
        // change 0 opens temArea's own place, 1 opens the next place in the same area, 2 runs the
        // effect for moving into a new area, and 3 restores lastArea's place without effects.
        // Places are the children of SmallMap/bantuInfo named by m_place.
        Debug.LogError(change);
        if (change == 1)
        {
            // For change 1 the next place node must exist; otherwise the coroutine ends before any
            // effect. Its title is hidden and its lock is shown with the PVE or boss sprite, so
            // the unlock effect starts from a locked look.
            Transform suo = t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/suo");
            if (suo == null)
            {
                yield break;
            }
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title").gameObject.SetActive(false);
            suo.gameObject.SetActive(true);
            if (temArea.m_type == 0)
            {
                suo.GetComponent<UISprite>().spriteName = "g-wkgk";
            }
            else
            {
                suo.GetComponent<UISprite>().spriteName = "z-s1";//bossbattleground
            }

        }
        // Every case waits half a second before it runs.
        yield return new WaitForSeconds(0.5f);
        if (change == 0)         //第一个打
        {
            yield return StartCoroutine(LoadEffect(t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place), "effect1086", Vector3.one, Vector3.zero));
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/suo").gameObject.SetActive(false);
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").gameObject.SetActive(true);
            if (temArea.m_type == 0)
            {
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().spriteName = "g-xzgk";
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().SetDimensions(32, 33);
            }
            else
            {
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().spriteName = "g-q1";
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().SetDimensions(50, 50);
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title/Label").GetComponent<UILabel>().text = string.Empty;
            }
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title/Label").GetComponent<UILabel>().text = "[" + "e24911" + "]" + temArea.m_place.ToString() + "[-]";
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/name").GetComponent<UILabel>().text = temArea.m_placename;
        }
        else if (change == 1 || change == 2)      //开启下一关 1一个大关卡中的下一关选项 2泰开启下一大关选项
        {
            // Yielding on LoadEffect waits for the bundle load and spawn, and only then swaps the
            // lock for a title.
            yield return StartCoroutine(LoadEffect(t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place), "effect1086", new Vector3(0.6f, 0.6f, 0.6f), Vector3.zero));
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/suo").gameObject.SetActive(false);
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").gameObject.SetActive(true);
            if (temArea.m_type == 0)
            {
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().spriteName = "g-xzgk";
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().SetDimensions(32, 33);
            }
            else
            {
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().spriteName = "g-q1";
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title").GetComponent<UISprite>().SetDimensions(50, 50);
            }
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/title/Label").GetComponent<UILabel>().text = "[" + "e24911" + "]" + temArea.m_place.ToString() + "[-]";
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + temArea.m_place + "/name").GetComponent<UILabel>().text = temArea.m_placename;
            // After 1.2 s the place after temArea gets effect1089_1 for change 1 or effect1089_2
            // for change 2, raised 16 units.
            yield return new WaitForSeconds(1.2f);//连着
            yield return
                StartCoroutine(LoadEffect(t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1)),
                change == 1 ? "effect1089_1" : "effect1089_2", Vector3.one, new Vector3(0f, 16f, 0f)));
            if (change == 1)
            {
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/suo").gameObject.SetActive(false);
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title").gameObject.SetActive(true);
                // In the calls from OpeninvasionCity, temArea is the city just fought and lastArea
                // is the new lastId, so the place after temArea is labelled with lastArea's data.
                // Place 1 shows the g-q1 flag with no number.
                if (lastArea.m_place != 1)//不等于第一个大关卡
                {
                    t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title").GetComponent<UISprite>().spriteName = "g-yzgk";
                    t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title").GetComponent<UISprite>().SetDimensions(32, 33);
                    t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title/Label").GetComponent<UILabel>().text = "[" + "018d9d" + "]" + (temArea.m_place + 1).ToString() + "[-]";
                }
                else
                {
                    t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title/Label").GetComponent<UILabel>().text = string.Empty;
                    t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title").GetComponent<UISprite>().spriteName = "g-q1";
                    t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/title").GetComponent<UISprite>().SetDimensions(50, 50);
                }

                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + (temArea.m_place + 1) + "/name").GetComponent<UILabel>().text = lastArea.m_placename;
            }


        }
        else if (change == 3)     //地图第一个开启的情况下返回
        {
            // Only lastArea is used here; the place is shown unlocked, with its number and name.
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/suo").gameObject.SetActive(false);
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/title").gameObject.SetActive(true);
            if (lastArea.m_type == 0)
            {
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/title").GetComponent<UISprite>().spriteName = "g-yzgk";
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/title").GetComponent<UISprite>().SetDimensions(32, 33);
            }
            else
            {
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/title").GetComponent<UISprite>().spriteName = "g-q1";
                t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/title").GetComponent<UISprite>().SetDimensions(50, 50);
            }
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/title/Label").GetComponent<UILabel>().text = "[" + "018d9d" + "]" + lastArea.m_place.ToString() + "[-]";
            t_CopyPanel.transform.FindChild("SmallMap/bantuInfo/" + lastArea.m_place + "/name").GetComponent<UILabel>().text = lastArea.m_placename;
        }

        yield break;
    }

    void CreateSmallMapInfo(int id)
    {
        // id is the left button's copycity id. Its m_area selects the stage row that describes the
        // small map's tiles and places; a missing key at either step logs and stops.
        Debug.Log(id);
        if (!MainScripts.GetDataBase.copycity.ContainsKey(id))
        {
            Debug.LogError("MainScripts.GetDataBase.copycity key is null.." + id);
            return;
        }
        int scmap = MainScripts.GetDataBase.copycity[id].m_area;
        if (!MainScripts.GetDataBase.stage.ContainsKey(scmap))
        {
            Debug.LogError("MainScripts.GetDataBase.stage..key is null.." + scmap);
            return;
        }

        //创建环境图
        InfoType();
        Debug.Log(MainScripts.GetDataBase.stage[scmap].m_type2);
        // GetType returns null for "0" or "[0]", and the CreateType methods skip a null list.
        int[] type1 = GetType(MainScripts.GetDataBase.stage[scmap].m_type1);
        int[] type2 = GetType(MainScripts.GetDataBase.stage[scmap].m_type2);
        int[] type3 = GetType(MainScripts.GetDataBase.stage[scmap].m_type3);
        int[] type4 = GetType(MainScripts.GetDataBase.stage[scmap].m_type4);
        int[] type5 = GetType(MainScripts.GetDataBase.stage[scmap].m_type5);
        int[] type6 = GetType(MainScripts.GetDataBase.stage[scmap].m_type6);
        int[] type7 = GetType(MainScripts.GetDataBase.stage[scmap].m_type7);
        int[] stage = GetType(MainScripts.GetDataBase.stage[scmap].m_stage);
        int[] place = GetType(MainScripts.GetDataBase.stage[scmap].m_place);
        // Lists 1 to 6 are painted in order, so a tile named in several lists keeps the sprite
        // from the later one. List 7 adds frame copies instead of repainting tiles.
        CreateType1(type1);
        CreateType2(type2);
        CreateType3(type3);
        CreateType4(type4);
        CreateType5(type5);
        CreateType6(type6);
        CreateType7(type7);
        // The stage and place lists go to the CopyPanel component added in IntoCity.
        CreateInfo(stage, place, id);

    }

    void InfoType()
    {

        // Tiles must be named 1 to childCount; with 20 children, names 1 to 20 are reset.
        int tem = t_CopyPanel.transform.FindChild("SmallMap/bantu").childCount;
        for (int i = 1; i < tem + 1; i++)
        {
            t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (i)).GetComponent<UISprite>().spriteName = "gz-3";
            t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (i)).GetComponent<UISprite>().depth = 2;
        }
    }
    /// <summary>
    /// Paints each listed tile gz_tu at depth 3, above the depth 2 base; unknown tile names are
    /// logged and skipped.
    /// </summary>
    void CreateType1(int[] type1)
    {
        if (type1 == null)
        {
            Debug.LogError("type is null...");
            return;
        }
        for (int i = 0; i < type1.Length; i++)
        {
            if (t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()) == null)
            {
                Debug.Log(".....SmallMap/bantu/...." + "is null..." + type1[i]);
                continue;
            }
            UISprite us = t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()).GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = "gz_tu";
            us.depth = 3;
        }
    }
    /// <summary>
    /// Same pattern as CreateType1, painting gz_cao.
    /// </summary>
    void CreateType2(int[] type1)
    {

        if (type1 == null)
        {
            Debug.LogError("type is null...");
            return;
        }

        for (int i = 0; i < type1.Length; i++)
        {
            if (t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()) == null)
            {
                Debug.Log(".....SmallMap/bantu/...." + "is null..." + type1[i]);
                continue;
            }
            UISprite us = t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()).GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = "gz_cao";
            us.depth = 3;
        }
    }
    /// <summary>
    /// Same pattern, painting gz_shi.
    /// </summary>
    void CreateType3(int[] type1)
    {

        if (type1 == null)
        {
            Debug.LogError("type is null...");
            return;
        }

        for (int i = 0; i < type1.Length; i++)
        {
            if (t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()) == null)
            {
                Debug.Log(".....SmallMap/bantu/...." + "is null..." + type1[i]);
                continue;
            }

            UISprite us = t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()).GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = "gz_shi";
            us.depth = 3;
        }
    }
    /// <summary>
    /// Same pattern, painting gz_sha.
    /// </summary>
    void CreateType4(int[] type1)
    {

        if (type1 == null)
        {
            Debug.LogError("type is null...");
            return;
        }

        for (int i = 0; i < type1.Length; i++)
        {
            if (t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()) == null)
            {
                Debug.Log(".....SmallMap/bantu/...." + "is null..." + type1[i]);
                continue;
            }

            UISprite us = t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()).GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = "gz_sha";
            us.depth = 3;
        }
    }
    /// <summary>
    /// Same pattern, painting gz_bing.
    /// </summary>
    void CreateType5(int[] type1)
    {

        if (type1 == null)
        {
            Debug.LogError("type is null...");
            return;
        }

        for (int i = 0; i < type1.Length; i++)
        {
            if (t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()) == null)
            {
                Debug.Log(".....SmallMap/bantu/...." + "is null..." + type1[i]);
                continue;
            }

            UISprite us = t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()).GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = "gz_bing";
            us.depth = 3;
        }
    }
    /// <summary>
    /// Same pattern, painting gz_xue.
    /// </summary>
    void CreateType6(int[] type1)
    {

        if (type1 == null)
        {
            Debug.LogError("type is null...");
            return;
        }

        for (int i = 0; i < type1.Length; i++)
        {
            if (t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()) == null)
            {
                Debug.Log(".....SmallMap/bantu/...." + "is null..." + type1[i]);
                continue;
            }

            UISprite us = t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()).GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = "gz_xue";
            us.depth = 3;
        }
    }
    /// <summary>
    /// Frames are separate clones so the tiles underneath keep their own sprites.
    /// </summary>
    void CreateType7(int[] type1)
    {
        if (type1 == null)
        {
            Debug.LogError("type is null...");
            return;
        }

        //删除所有的框
        for (int i = 0; i < t_copycityKuang.Count; i++)
        {
            // DestroyImmediate removes the previous area's frames at once, before the new ones are
            // added under the same parent.
            DestroyImmediate(t_copycityKuang[i].gameObject);
        }
        t_copycityKuang.Clear();

        for (int i = 0; i < type1.Length; i++)
        {
            if (t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()) == null)
            {
                Debug.Log(".....SmallMap/bantu/...." + "is null..." + type1[i]);
                continue;
            }

            GameObject temGo = t_CopyPanel.transform.FindChild("SmallMap/bantu/" + (type1[i]).ToString()).gameObject;
            // The clone copies the tile's local position and scale under bantukuang, so the
            // gz_kuang frame (106x94, depth 2) sits over the same spot.
            GameObject newGo = GameObject.Instantiate(temGo);
            newGo.transform.parent = t_CopyPanel.transform.FindChild("SmallMap/bantukuang");
            newGo.transform.localPosition = temGo.transform.localPosition;
            newGo.transform.localScale = temGo.transform.localScale;
            UISprite us = newGo.transform.GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = "gz_kuang";
            us.SetDimensions(106, 94);
            us.depth = 2;
            t_copycityKuang.Add(newGo.transform);
        }
    }

    void CreateInfo(int[] type1, int[] type2, int id)
    {
        // Delegates the place markers to the CopyPanel component on SmallMap.
        t_CopyPanel.transform.FindChild("SmallMap").GetComponent<CopyPanel>().CopyPanel_CreateBanTuInfo(type1, type2, id);
    }

    /// <summary>
    /// Parses table lists such as "[3，5]" into {3, 5}. The separator is the full-width comma, and
    /// empty pieces stay 0, so "[7，，2]" gives {7, 0, 2}. The exact string "0" (after bracket
    /// removal) returns null. A non-numeric piece, including one joined by an ASCII comma, makes
    /// int.Parse throw.
    /// </summary>
    public int[] GetType(string type)
    {

        type = type.Replace("[", "");
        type = type.Replace("]", "");
        if (type.Length == 1 && type == "0")
        {
            Debug.LogError("type is null....");
            return null;
        }

        string[] str = type.Split('，');
        int[] temInt = new int[str.Length];
        for (int i = 0; i < temInt.Length; i++)
        {
            if (str[i] == string.Empty)
                continue;
            temInt[i] = int.Parse(str[i]);
        }

        return temInt;
    }
    /// <summary>
    /// Removes braces and brackets, splits on the full-width comma and keeps only numbers of at
    /// least 1000. For example, "{[1001，2]，[1002，1]}" becomes "1001，2，1002，1" and returns {1001,
    /// 1002}.
    /// </summary>
    List<int> GetArticle(string article)
    {
        List<int> temList = new List<int>();
        article = article.Replace("{", string.Empty);
        article = article.Replace("}", string.Empty);
        article = article.Replace("[", "");
        article = article.Replace("]", "");
        string[] str = article.Split('，');
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] == string.Empty)
                continue;
            if (int.Parse(str[i]) < 1000)
                continue;
            temList.Add(int.Parse(str[i]));
        }
        return temList;
    }

    /// <summary>
    /// Wraps the label text in an NGUI colour tag ([rrggbb]text[-]); a null label is ignored.
    /// </summary>
    void SetLeftClick_Colour(UILabel u, string colour)
    {
        if (u == null)
            return;
        u.text = "[" + colour + "]" + u.text + "[-]";
    }

    /// <summary>
    /// 特效
    /// </summary>
    IEnumerator LoadEffect(Transform parent, string sName, Vector3 Scale, Vector3 pos)
    {
        Debug.Log(sName);
        // Waits for the bundle download coroutine to finish, then spawns the effect under parent.
        // Callers that yield on this coroutine therefore wait for the effect to appear.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/",
            sName, Resource_Type.Resource_Effect));
        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(sName, parent, Resource_Type.Resource_Effect);
        if (effect == null)
        {
            yield break;
        }
        effect.transform.localPosition = pos;
        effect.transform.localScale = Scale;
        yield break;
    }
    void CleanCitySend()
    {
        // A sweep needs energy above 0, the same energy rule as a challenge; the levelId sent is
        // n_CheckpointId.
        if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] <= 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("体力不足", "体力不足", TipClickOk_Type.type_none, false);
            return;
        }
        Copy_City_Data.CleanCity_Write cleanWrite = ClientSocketData.CopyCity_Data.cleanCity_Write;
        cleanWrite.levelId = n_CheckpointId;
        cleanWrite.send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    void CleanCity_Click()
    {
        // Opens the sweep panel in its intro state: text shown, button enabled, item count
        // refreshed and result lines from a previous sweep destroyed.
        Transform CleanPanel = t_CopyPanel.transform.FindChild("MainPane/CleanPanel");
        t_CopyPanel.transform.FindChild("MainPane/CleanPanel").gameObject.SetActive(true);
        t_CopyPanel.transform.FindChild("MainPane/CleanPanel/info/text").gameObject.SetActive(true);
        SetCleanBtn(true);
        UpdateHaveCleanItemNum();
        Transform textList = CleanPanel.FindChild("info/textPanel/textList");
        foreach (Transform item in textList.transform)
        {
            Destroy(item.gameObject);
        }
    }

    void DoNotCleanCity_Click()
    {
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("挑战成功后才可进行扫荡", "挑战成功后才可进行扫荡", TipClickOk_Type.type_none, false);
    }

    void HideCleanPanel()
    {
        t_CopyPanel.transform.FindChild("MainPane/CleanPanel").gameObject.SetActive(false);
    }

    /// <summary>
    /// Purchase quantity for sweep items. ChangeBuyCleanCount keeps it between 1 and 99, and
    /// OpenBuyCleanPanel resets it to 1.
    /// </summary>
    int buyCleanItemNum = 1;
    void OpenBuyCleanPanel()
    {
        buyCleanItemNum = 1;
        Transform CleanPanel = t_CopyPanel.transform.FindChild("MainPane/CleanPanel");
        CleanPanel.FindChild("BuyCleanPanel").gameObject.SetActive(true);
        Transform BuyCleanPanel = CleanPanel.FindChild("BuyCleanPanel");
        // VIP level 3 and above shows the VIP flag and a unit cost label of 5, matching the price
        // used in UpdateBuyItemLabel.
        if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 3)//VIP等级大于3级显示vip优惠
        {
            BuyCleanPanel.FindChild("bg/vipFlag").gameObject.SetActive(true);
            BuyCleanPanel.FindChild("item/cost").GetComponent<UILabel>().text = "5";
        }
        UpdateBuyItemLabel();
    }

    void HideBuyCleanPanel()
    {
        Transform CleanPanel = t_CopyPanel.transform.FindChild("MainPane/CleanPanel");
        CleanPanel.FindChild("BuyCleanPanel").gameObject.SetActive(false);
    }

    IEnumerator CleanCity(List<string> strArray)
    {
        Transform CleanPanel = t_CopyPanel.transform.FindChild("MainPane/CleanPanel");

        CleanPanel.FindChild("info/text").gameObject.SetActive(false);
        Transform textList = CleanPanel.FindChild("info/textPanel/textList");
        GameObject textItem = CleanPanel.FindChild("info/textPanel/textItem").gameObject;
        GameObject textItemCity = CleanPanel.FindChild("info/textPanel/textItemCity").gameObject;
        GameObject textItemRes = CleanPanel.FindChild("info/textPanel/textItemRes").gameObject;
        GameObject textItemItem = CleanPanel.FindChild("info/textPanel/textItemItem").gameObject;
        textList.localPosition = Vector3.zero;
        foreach (Transform item in textList.transform)
        {
            Destroy(item.gameObject);
        }

        int count = 0;
        for (int i = 0; i < strArray.Count; i++)
        {
            GameObject item;
            if (i == 0)
            {
                item = GameObject.Instantiate(textItemCity) as GameObject;
            }
            else if (i == 1)
            {
                item = GameObject.Instantiate(textItemRes) as GameObject;
            }
            else
            {
                item = GameObject.Instantiate(textItemItem) as GameObject;
            }
            item.transform.parent = textList;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, -63 + (count * -40), 0);
            item.transform.FindChild("info").GetComponent<UILabel>().text = strArray[i];
            TweenPosition.Begin(textList.gameObject, 0.5f, new Vector3(0, (count + 1) * 40f, 0));
            count++;
            // Lines appear 0.8 s apart, and the sweep button returns only after the last one.
            yield return new WaitForSeconds(0.8f);
        }
        SetCleanBtn(true);
    }
    void SendButShopItem(int num)
    {
        Equip_Data.BuyShopItem_Write buy = ClientSocketData.equip_Data.buyShopItem_Write;
        // Shop id 1 is hard-coded; num is the chosen quantity.
        buy.id = 1;//商店ID
        buy.num = num;
        buy.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    void ChangeBuyCleanCount(int index)
    {
        // Index 0 decreases the count and any other index increases it, clamped to 1 and 99.
        if (index == 0)
        {
            if (buyCleanItemNum > 1)
            {
                buyCleanItemNum--;
            }
        }
        else
        {
            if (buyCleanItemNum < 99)
            {
                buyCleanItemNum++;
            }

        }
        UpdateBuyItemLabel();
    }
    void UpdateBuyItemLabel()
    {
        Transform CleanPanel = t_CopyPanel.transform.FindChild("MainPane/CleanPanel");
        Transform numText = CleanPanel.FindChild("BuyCleanPanel/btn/changeBtn/num");
        numText.GetComponent<UILabel>().text = buyCleanItemNum.ToString();
        // The total is the unit cost times the quantity. For example, 4 items at VIP level 3 or
        // above cost 5 * 4 = 20; below that level they cost 40.
        int cost = 10;
        if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 3)//VIP等级大于3级显示vip优惠
        {
            cost = 5;
        }
        CleanPanel.FindChild("BuyCleanPanel/cost").GetComponent<UILabel>().text = (cost * buyCleanItemNum).ToString();
    }
    void BuyCleanItem_Click()
    {
        SendButShopItem(buyCleanItemNum);
    }

    public void UpdateHaveCleanItemNum()
    {
        // A count above 0 shows the sweep button; otherwise the buy button is shown instead.
        int cleanItemId = 210008;
        int itemNum = MainScripts.GetAnchor.GetComponent<EquipHandle>().ItemNumByBaseId(cleanItemId);
        Debug.LogError("itemNum" + itemNum);
        t_CopyPanel.transform.FindChild("MainPane/CleanPanel/info/item/Label").GetComponent<UILabel>().text = "X" + itemNum;
        Transform CleanPanel = t_CopyPanel.transform.FindChild("MainPane/CleanPanel");
        if (itemNum > 0)
        {
            CleanPanel.FindChild("btn/clean/BuyClean").gameObject.SetActive(false);
            CleanPanel.FindChild("btn/clean/canClean").gameObject.SetActive(true);
        }
        else
        {
            CleanPanel.FindChild("btn/clean/BuyClean").gameObject.SetActive(true);
            CleanPanel.FindChild("btn/clean/canClean").gameObject.SetActive(false);
        }

    }
    public void CleanHandle()
    {
        Copy_City_Data.CleanCity_Read read = ClientSocketData.CopyCity_Data.cleanCity_Read;
        // Only result 0 continues. The panel update is delayed 0.2 s through Invoke, which finds
        // ShowCleanPlay by name.
        if (read.result != 0)
        {
            return;
        }
        Invoke("ShowCleanPlay", 0.2f);
    }
    private void ShowCleanPlay()
    {
        // Builds the result lines in this order: place name, money, then one item name per goods
        // entry greater than 0.
        Copy_City_Data.CleanCity_Read read = ClientSocketData.CopyCity_Data.cleanCity_Read;
        int id = read.levelId;
        UpdateHaveCleanItemNum();
        BaseCopyCityTemplate cityTem = MainScripts.GetDataBase.copycity[id];
        List<string> strArray = new List<string>();
        string text = cityTem.m_placename;
        strArray.Add(text);
        text = cityTem.m_money.ToString();
        strArray.Add(text);
        int[,] itemArray = CommonFunction.StringToIntArray4(cityTem.m_article);
        Copy_City_Data.WinOneCity_GoodsReward winOneCity_GoodsReward = ClientSocketData.CopyCity_Data.winOneCity_GoodsReward;
        // Returns before SetCleanBtn(false), so with no goods list the sweep button stays visible
        // and no lines are played.
        if (winOneCity_GoodsReward.goodsList == null)
        {
            return;
        }
        SetCleanBtn(false);
        for (int i = 0; i < winOneCity_GoodsReward.goodsList.Count; i++)
        {
            if (winOneCity_GoodsReward.goodsList[i] > 0)
            {
                // Entry i of goodsList is matched to row i of the table produced from m_article,
                // and column 0 of that row is used as the item id.
                int itemId = itemArray[i, 0];
                text = MainScripts.GetDataBase.item[itemId].m_name;
                strArray.Add(text);
            }
        }
        StartCoroutine(CleanCity(strArray));
    }
    /// <summary>
    /// Hidden while ShowCleanPlay's result lines are playing and shown again when CleanCity
    /// finishes.
    /// </summary>
    private void SetCleanBtn(bool isShow)
    {
        Transform CleanPanel = t_CopyPanel.transform.FindChild("MainPane/CleanPanel");
        CleanPanel.FindChild("btn/clean").gameObject.SetActive(isShow);
    }

    #endregion
}
