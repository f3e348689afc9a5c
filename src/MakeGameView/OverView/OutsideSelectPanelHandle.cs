/*
 * Lets the player pick an outsourced staff member for the current scheme style. Opening the panel
 * first requests the list from the server, unless a non-empty list for this style is cached. It
 * then builds one row per entry in outSideList_Read, reusing rows pooled in m_ClearList. Choosing
 * a row stores it in selectOutSide_Write.curSlectItem, sends it and notifies
 * AdjustSchemeHandleNew. The panel closes whether or not the choice was valid, destroying the
 * pooled rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OutsideSelectPanelHandle : MonoBehaviour
{
    /// <summary>
    /// Number of value columns per row, and also the stride per scheme style into
    /// UPDATE_ADJUST_DES.
    /// </summary>
    private const int MAX_VALUE_NUM = 3;
    GameObject m_OutsideSelectPanel;
    GameObject m_outSideList;
    /// <summary>
    /// Rows created for the list, reused by index and destroyed on close.
    /// </summary>
    List<GameObject> m_ClearList;

    /// <summary>
    /// Scheme style read from AdjustSchemeHandleNew when the panel opens; a cached list is used
    /// only if its type matches it.
    /// </summary>
    int schemeStyle;
    List<CreateGame_Data.OutSideItem> outSideItemList;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Captures schemeStyle and sends the list request before the panel is loaded.
    /// </summary>
    void AddOutSideBtnClickHandle()
    {
        if (m_OutsideSelectPanel == null)
        {
            schemeStyle = MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().schemeStyle;
            questOutSideList();
            if (MainScripts.isEditor)
            {
                OutsideSelectPanel_editor();
            }
            else
            {
                StartCoroutine(OutsideSelectPanel_Ie());
            }
        }
    }

    void questOutSideList()
    {
        // Requests only when the cached list belongs to another style or is empty. Message 14/12
        // carries the style as a byte.
        if (ClientSocketData.createGameData.outSideList_Read.type != (byte)schemeStyle || ClientSocketData.createGameData.outSideList_Read.outSideList.Count == 0)
        {
            ClientSocketData.createGameData.outSideList_Write.type = (byte)schemeStyle;
            ClientSocketData.createGameData.outSideList_Write.Send(14, 12,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
    }

    void OutsideSelectPanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_OutsideSelectPanel, "Windows/MakeGameView/OutsideSelectPanel", MainScripts.GetAnchor.transform, true);
        m_OutsideSelectPanel.transform.localPosition = new Vector3(0, 0, -100);
        initViewData();
    }

    IEnumerator OutsideSelectPanel_Ie()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "OutsideSelectPanel", Resource_Type.Resource_Windows));
        m_OutsideSelectPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("OutsideSelectPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
        m_OutsideSelectPanel.transform.localPosition = new Vector3(0, 0, -100);
        initViewData();


    }


    void initViewData()
    {
        m_outSideList = m_OutsideSelectPanel.transform.Find("contents/OutSideListPanel").gameObject;
        if (m_ClearList == null)
        {
            m_ClearList = new List<GameObject>();
        }
        // The pool is emptied here because rows from an earlier opening were destroyed on close.
        m_ClearList.Clear();
       
        RefreshOutSideList();
    }

    /// <summary>
    /// Updates or creates one row per list entry. It returns without changes when m_outSideList is
    /// null, the list is empty or the list is for another style.
    /// </summary>
    public void RefreshOutSideList()
    {

        if (m_outSideList != null && ClientSocketData.createGameData.outSideList_Read.outSideList.Count > 0 && ClientSocketData.createGameData.outSideList_Read.type == (byte)schemeStyle)
        {

            outSideItemList = ClientSocketData.createGameData.outSideList_Read.outSideList;
            GameObject m_SchemeOutSideItem = m_outSideList.transform.Find("SchemeOutSideItem").gameObject;
            GameObject m_outSideItemObj = null;
            CreateGame_Data.OutSideItem t_os_item = null;
            for (int i = 0; i < outSideItemList.Count; i++)
            {
                // Pooled rows are reused by index. Only entries beyond the pool size instantiate a
                // new copy of the SchemeOutSideItem template.
                if (i < m_ClearList.Count)
                {
                    m_outSideItemObj = m_ClearList[i];
                }
                else
                {
                    
                    m_outSideItemObj = Instantiate(m_SchemeOutSideItem)as GameObject;
                    m_ClearList.Add(m_outSideItemObj);
                }
                t_os_item = outSideItemList[i];
                m_outSideItemObj.transform.parent = m_outSideList.transform;
                // Rows step down 98 units from the template, so row 2 sits at template y - 196.
                m_outSideItemObj.transform.localPosition = new Vector3(m_SchemeOutSideItem.transform.localPosition.x, -i * 98 +  m_SchemeOutSideItem.transform.localPosition.y, 0);
                m_outSideItemObj.transform.localScale = Vector3.one;
                m_outSideItemObj.transform.name = "外包" + i;
                m_outSideItemObj.SetActive(true);
                m_outSideItemObj.transform.FindChild("name").GetComponent<UILabel>().text = t_os_item.StaffName;
                m_outSideItemObj.transform.FindChild("CompanyName").GetComponent<UILabel>().text = "(" + t_os_item.companyName + ")";
                m_outSideItemObj.transform.FindChild("moneyValue").GetComponent<UILabel>().text = t_os_item.costMoney + string.Empty;
                m_outSideItemObj.transform.FindChild("sucessValue").GetComponent<UILabel>().text = t_os_item.succeed + "%";
                // A grade above 0 indexes colors and the iconBg sprite by grade - 1, while grade 0
                // uses index 0, so grades 0 and 1 look alike. For example, grade 3 uses index 2
                // and sprite y-friends－2.
                if (t_os_item.grade > 0)
                {
                    m_outSideItemObj.transform.Find("name").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[t_os_item.grade - 1];
                    m_outSideItemObj.transform.Find("CompanyName").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[t_os_item.grade - 1];
                    m_outSideItemObj.transform.Find("txt").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[t_os_item.grade - 1];
                   
                    m_outSideItemObj.transform.Find("name").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[t_os_item.grade - 1];
                    m_outSideItemObj.transform.Find("CompanyName").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[t_os_item.grade - 1];
                    m_outSideItemObj.transform.Find("txt").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[t_os_item.grade - 1];
                      m_outSideItemObj.transform.FindChild("iconBg").GetComponent<UISprite>().spriteName = "y-friends－" + (t_os_item.grade - 1);
                }
                else
                {
                    m_outSideItemObj.transform.Find("name").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[t_os_item.grade];
                    m_outSideItemObj.transform.Find("CompanyName").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[t_os_item.grade];
                    m_outSideItemObj.transform.Find("txt").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[t_os_item.grade];

                    m_outSideItemObj.transform.Find("name").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[t_os_item.grade];
                    m_outSideItemObj.transform.Find("CompanyName").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[t_os_item.grade];
                    m_outSideItemObj.transform.Find("txt").transform.GetComponent<UILabel>().effectColor = ConfigurationChange.STAFF_NAME_EFFECT_COLOR[t_os_item.grade];
                    m_outSideItemObj.transform.FindChild("iconBg").GetComponent<UISprite>().spriteName = "y-friends－" + t_os_item.grade;
                }
                // The row's index into outSideItemList, the range slectOutSideSchemeClick checks.
                m_outSideItemObj.transform.GetComponent<UIGameButtonMessage>().index = i;
                // relation 0 marks a friend; any other value marks a stranger.
                if (t_os_item.relation == 0)
                {
                    m_outSideItemObj.transform.FindChild("FriendIcon").GetComponent<UISprite>().spriteName = "outside_friend";
                    m_outSideItemObj.transform.Find("txt").transform.GetComponent<UILabel>().text = "好友";
                }
                else
                {
                    m_outSideItemObj.transform.FindChild("FriendIcon").GetComponent<UISprite>().spriteName = "outside_friendNo";
                    m_outSideItemObj.transform.Find("txt").transform.GetComponent<UILabel>().text = "陌生人";
                }
               
                      for (int j = 0; j < MAX_VALUE_NUM; j++)
                      {
                          // Label text comes from UPDATE_ADJUST_DES at schemeStyle * 3 + j; for
                          // example, style 2, column 1 reads entry 7. valueList needs at least
                          // three entries.
                          m_outSideItemObj.transform.FindChild("staticValue" + j).GetComponent<UILabel>().text = ConfigurationChange.UPDATE_ADJUST_DES[schemeStyle * MAX_VALUE_NUM + j] + ":";
                          m_outSideItemObj.transform.FindChild("Valiue" + j).GetComponent<UILabel>().text = t_os_item.valueList[j] + string.Empty;
                      }
          
            }
        }
    }

    /// <summary>
    /// An out-of-range idx sends nothing but still closes the panel. A valid idx becomes
    /// curSlectItem, which OutSideShowPanelHandle reads later, and is sent as message 14/13.
    /// </summary>
    void slectOutSideSchemeClick(int idx)
    {
        if (idx >= 0 && idx < outSideItemList.Count)
        {
            ClientSocketData.createGameData.selectOutSide_Write.curSlectItem = outSideItemList[idx];
            ClientSocketData.createGameData.selectOutSide_Write.Send(14, 13, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().addOutSideStaff();
        }
        outSidePanelCloseBtnClick();

    }
    /// <summary>
    /// Destroys every pooled row and then the panel. The field is set to null so that
    /// AddOutSideBtnClickHandle opens a new panel next time.
    /// </summary>
    void outSidePanelCloseBtnClick()
    {
        if (m_ClearList != null)
        {
            foreach (GameObject item in m_ClearList)
            {
                Destroy(item);
            }
            m_ClearList.Clear();
        }

        LoadingResourceType.DestoryObject(m_OutsideSelectPanel);
        m_OutsideSelectPanel = null;
    }
}
