/*
 * Runs the mail window. OpenMailHandle requests the mail list and loads the panel, then
 * initViewData resets it. refreshMailList builds pooled rows from the shared mail dictionary,
 * shows the current mail through refreshMailContent and updates the unread badge. The handlers
 * share curReadId, selectMailList and two object pools, and they find rows again by name, which is
 * the mailId. Reading, deleting and claiming each send a request, and deleteMailReturn and
 * MailExtractReturn apply the reply afterwards. MailPanelCloseBtnClick destroys everything and
 * resets curReadId, so the next open starts clean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MailPanelHandle : MonoBehaviour {

    /// <summary>
    /// Vertical spacing between pooled mail rows; row n sits n * 74 below the template row, so row
    /// 2 is 148 lower.
    /// </summary>
    private const float ITEM_HEIGHT = 74f;
    /// <summary>
    /// Preview length of a row's content text; anything longer is cut to 8 characters plus "...".
    /// </summary>
    private const int MAX_LETTER_NUM = 8;

    //面板引用
    public GameObject m_MailPanel;

    /// <summary>
    /// Points to the same dictionary held by ClientSocketData, so removals and flag changes made
    /// here are seen by the shared mail data too.
    /// </summary>
    private Dictionary<int, Mail_Data.MailList_Read.MailItem> mailDic;
    /// <summary>
    /// Mail ids ticked for deletion; cleared on every initViewData and after a successful delete.
    /// </summary>
    private List<int> selectMailList;

    private DateTime dateTime;

    /// <summary>
    /// Id of the mail shown in the detail area; -1 means none. refreshMailList replaces it whenever
    /// it is no longer a key in mailDic.
    /// </summary>
    private int curReadId = -1;

    /// <summary>
    /// Template row inside the panel; new rows are cloned from it under the same parent.
    /// </summary>
    GameObject mailObj;

    /// <summary>
    /// Template reward slot that the attachment grid is cloned from.
    /// </summary>
    GameObject rewardObj;

    /// <summary>
    /// Pool of mail rows reused across refreshes; spare rows are hidden, not destroyed, until the
    /// panel closes.
    /// </summary>
    List<GameObject> m_ClearList;

    /// <summary>
    /// Pool of attachment slots, reused the same way as m_ClearList.
    /// </summary>
    List<GameObject> m_rewardList;

    /// <summary>
    /// Sprite names for resource ids 1 to 6, indexed by resId - 1; ids above 6 use item icons
    /// instead.
    /// </summary>
    private string[] iconStrArr = new string[] { "icon1132", "icon1129", "icon1130", "icon1133", "icon1131", "icon9021" };
    /// <summary>
    /// Non-null attachments of the mail last shown by setExtractBtnState; MailExtractReturn reads
    /// it for analytics.
    /// </summary>
    private List<Mail_Data.MailList_Read.RecourceItem> recourceList;

    GameObject ItemAltas;   
	
    void Start()
    {
        
    }
    void Update()
    {

    }
    /// <summary>
    /// Does nothing while the panel exists. Otherwise it sends the list request and loads the
    /// panel, directly in the editor and through an asset bundle coroutine elsewhere.
    /// </summary>
    public void OpenMailHandle() {

        if (m_MailPanel == null)
        {
            ClientSocketData.mail_Data.mailList_Write.Send(25, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

            if (MainScripts.isEditor)
            {
                MailPanel_editor();
            }
            else
            {
                StartCoroutine(MailPanel_Ie());
            }
        }
    }
    /// <summary>
    /// Loads the panel synchronously under IntelligencePanel, then fills it.
    /// </summary>
    private void MailPanel_editor() {
        LoadingResourceType.GetResourceLoad(out m_MailPanel, "Windows/Mail/MailPanel", MainScripts.GetAnchor.transform.FindChild("IntelligencePanel"), true);

        initViewData();
    }

    /// <summary>
    /// Waits for the bundle download to finish before instantiating, so initViewData never runs on
    /// a missing panel.
    /// </summary>
    private IEnumerator MailPanel_Ie() {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "MailPanel", Resource_Type.Resource_Windows));

        m_MailPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(
                                            "MailPanel",
                                             MainScripts.GetAnchor.transform.FindChild("IntelligencePanel"),
                                             Resource_Type.Resource_Windows, true);

        initViewData();
    }

    /// <summary>
    /// Gets the row and reward templates and hides the select-all tick, the claim button and the
    /// reward panel. It then clears any earlier selection before the first refreshMailList.
    /// </summary>
    private void initViewData() {
        if (m_MailPanel != null)
        {
            mailObj = m_MailPanel.transform.Find("contents/MailListPanel/MailItem").gameObject;

            rewardObj = m_MailPanel.transform.Find("contents/RewardPanel/RewardItem").gameObject;

            m_MailPanel.transform.FindChild("contents/SelectAllBtn/selectIcon").gameObject.SetActive(false);

            m_MailPanel.transform.FindChild("contents/getBtn").gameObject.SetActive(false);
            m_MailPanel.transform.FindChild("contents/RewardPanel").gameObject.SetActive(false);

            // selectMailList persists across openings of the panel, so it is created once and
            // emptied here each time.
            if (selectMailList == null)
            {
                selectMailList = new List<int>();
            }
            selectMailList.Clear();

            refreshMailList();
        }
    }

    /// <summary>
    /// Reads the shared mailDic again on every call, so calling it again shows the current data
    /// without reloading the panel.
    /// </summary>
    public void refreshMailList()
    {
        mailDic = ClientSocketData.mail_Data.mailList_Read.mailDic;

        if (m_MailPanel != null)
        {
            if (m_ClearList == null)
            {
                m_ClearList = new List<GameObject>();
            }

            if (m_rewardList==null)
            {
                m_rewardList = new List<GameObject>();
            }

            int idx = 0;
            // When the dictionary is empty no rows are filled, idx stays 0, and the loop below
            // hides every pooled row.
            if (mailDic.Values.Count > 0)
            {
                GameObject obj = null;
                BaseMailTemplate baseMail = null;
                foreach (Mail_Data.MailList_Read.MailItem item in mailDic.Values)
                {
                    // Reuses an existing pooled row when one is available; a new row is positioned
                    // only when it is created, because reused rows keep their slot.
                    if (idx < m_ClearList.Count)
                    {
                        obj = m_ClearList[idx];
                    }
                    else
                    {
                        obj = GameObject.Instantiate(mailObj) as GameObject;

                        obj.transform.parent = mailObj.transform.parent;
                        obj.transform.localPosition = 
                            new Vector3(mailObj.transform.localPosition.x, 
                                        -idx * ITEM_HEIGHT + mailObj.transform.localPosition.y, 0);
                        obj.transform.localScale = Vector3.one;

                        m_ClearList.Add(obj);
                    }
                    // The row name is the mailId; setMailState, SelectMailClickHandle and
                    // readNewMailContent all find rows by comparing this name.
                    obj.name = item.mailId.ToString();
                    baseMail = MainScripts.GetDataBase.mail[item.baseId];
                    obj.SetActive(true);

                    //初始选择id
                    if (!mailDic.ContainsKey(curReadId))
                    {
                        curReadId = item.mailId;
                    } 

                    //选择框
                    if (selectMailList.Contains(item.mailId))
                    {
                        obj.transform.FindChild("SelectItem/selectIcon").gameObject.SetActive(true);
                    }
                    else
                    {
                        obj.transform.FindChild("SelectItem/selectIcon").gameObject.SetActive(false);
                    }

                    //点击事件
                    obj.transform.GetComponent<UIGameButtonMessage>().index = item.mailId;
                    obj.transform.FindChild("SelectItem").GetComponent<UIGameButtonMessage>().index = item.mailId;

                    //邮件标题
                    obj.transform.FindChild("titleStyle").GetComponent<UILabel>().text = baseMail.m_description;
                    //是否展示“VIP即将过期”图标
                    bool isVip = baseMail.m_type == (int)MailSendType.VipTips ? true : false;
                    obj.transform.FindChild("isVip").gameObject.SetActive(isVip);
                    //邮件时间
                    dateTime = ToolSet.FROM_UNIXTIME(item.sendTime);
                    obj.transform.FindChild("timeStyle").GetComponent<UILabel>().text = dateTime.ToString("yyyy.MM.dd");

                    //未读邮件标志
                    if (item.isRead == (int)MailReadFlag.NoRead)
                    {
                        obj.transform.FindChild("noSeeIcon").gameObject.SetActive(true);
                    }
                    else
                    {
                        obj.transform.FindChild("noSeeIcon").gameObject.SetActive(false);
                    }
                    //邮件内容
                    string textDes = baseMail.m_content;
                    textDes = ToolSet.GetTextWithNewLine(textDes);
                    // Fills placeholders only when the mail has content strings. The preview is
                    // cut after formatting, so a 12-character result becomes its first 8
                    // characters plus "...".
                    if (item.strLen > 0)
                    {
                         textDes = string.Format(textDes, item.contentStr);
                    }
                    if (textDes.Length > MAX_LETTER_NUM)
                    {
                        textDes = textDes.Substring(0, MAX_LETTER_NUM) + "...";
                    }
                    obj.transform.FindChild("content").GetComponent<UILabel>().text = ToolSet.GetTextWithNewLine(textDes);

                    idx++;
                }
            }

            // Hides pooled rows past the last filled one; with 5 pooled rows and 3 mails, rows 3
            // and 4 are hidden.
            if (m_ClearList.Count > idx)
            {
                for (int i = idx; i < m_ClearList.Count; i++)
                {
                    m_ClearList[i].SetActive(false);
                }
            }

            // Runs after the rows exist, because refreshMailContent highlights and updates rows
            // found by name.
            refreshMailContent();

            freshNoSeeNum();
        }
    }

    /// <summary>
    /// Shows the mail for curReadId: it highlights its row, sets the attachment area and sends a
    /// read request if needed, then fills the text. If curReadId is not a key, it blanks the detail
    /// labels and hides the claim area.
    /// </summary>
    private void refreshMailContent()
    {
        if (m_MailPanel != null)
        {
             //邮件内容
            if (mailDic.ContainsKey(curReadId))
            {
                setMailState(curReadId, true);

                //邮件扩展
                if (mailDic[curReadId].baseId == (int)MailEventType.ChongZhiJiesheng)
                {
                    setExtractBtnState(3);
                }
                else if (mailDic[curReadId].baseId == (int)MailEventType.ChongZhiPiaoqie)
                {
                    setExtractBtnState(4);
                }
                else
                {
                    setExtractBtnState(mailDic[curReadId].goodState);
                }
                
                //如果改邮件未读，则发送已读
                if (mailDic[curReadId].isRead < (int)MailReadFlag.Read)
                {
                    readNewMailContent();
                }
                BaseMailTemplate baseMail = MainScripts.GetDataBase.mail[mailDic[curReadId].baseId];
                string textContent = baseMail.m_content;
                textContent = ToolSet.GetTextWithNewLine(textContent);
                
                if (mailDic[curReadId].strLen > 0)
                {
                    #region 勇者赛专用分支
                    // baseId 18 parses its first content string as an int and uses the matching
                    // name from ChampionShipStateName as the only format argument.
                    if (mailDic[curReadId].baseId == 18)
                    {
                        int champinStat = int.Parse(mailDic[curReadId].contentStr[0]);

                        string champinStatName = ChampionShipStateName(champinStat);

                        m_MailPanel.transform.Find("contents/contentTxt").GetComponent<UILabel>().text =
                            "    " + string.Format(textContent, champinStatName);
                    }
                    #endregion
                    else
                    {
                        // Four leading spaces indent the body text in every branch.
                        m_MailPanel.transform.Find("contents/contentTxt").GetComponent<UILabel>().text =
                                "    " + string.Format(textContent, mailDic[curReadId].contentStr);
                    }
                }
                else
                {
                    m_MailPanel.transform.Find("contents/contentTxt").GetComponent<UILabel>().text = "    " + textContent;
                }
                //邮件标题
                m_MailPanel.transform.Find("contents/styleTitle").GetComponent<UILabel>().text = baseMail.m_description;
                //邮件时间
                dateTime = ToolSet.FROM_UNIXTIME(mailDic[curReadId].sendTime);
                m_MailPanel.transform.Find("contents/DataTitle").GetComponent<UILabel>().text = dateTime.ToString("yyyy-MM-dd");
                m_MailPanel.transform.Find("contents/TimeTitle").GetComponent<UILabel>().text = dateTime.ToString("HH:mm:ss");
            }
            else
            {
                // No current mail: the labels are emptied and state 0 goes to setExtractBtnState.
                m_MailPanel.transform.Find("contents/DataTitle").GetComponent<UILabel>().text = string.Empty;
                m_MailPanel.transform.Find("contents/TimeTitle").GetComponent<UILabel>().text = string.Empty;
                m_MailPanel.transform.Find("contents/contentTxt").GetComponent<UILabel>().text = string.Empty;
                m_MailPanel.transform.Find("contents/styleTitle").GetComponent<UILabel>().text = string.Empty;
                setExtractBtnState(0);
            }
        }
    }
    //根据整形的赛制赛程类型，返回赛制赛程字符串
    private string ChampionShipStateName(int state)
    {
        string champStateName = string.Empty;
        switch (state)
        {
            case 0:
                champStateName = "总决赛";
                break;
            case 4:
                champStateName = "淘汰赛32进16";
                break;
            case 6:
                champStateName = "淘汰赛16进8";
                break;
            case 8:
                champStateName = "淘汰赛8进4";
                break;
            case 10:
                champStateName = "半决赛";
                break;
        }
        return champStateName;
    }

    //如果邮件未读，则转换为已读
    private void readNewMailContent()
    {
        if (m_MailPanel!=null)
        {
            ClientSocketData.mail_Data.mailRead_Write.mailId = curReadId;
            ClientSocketData.mail_Data.mailRead_Write.Send(25, 4, ClientSocketData.clientTcp_Game.clientTcp.writeCache);

            mailDic[curReadId].isRead = (int)MailReadFlag.Read;

            // Looks the row up before the recount; when no row has that name only the icon step is
            // skipped.
            GameObject obj = m_ClearList.Find((GameObject item) => 
            {
                return item.name == curReadId.ToString();
            });

            //打开后就设定为已读
            ClientSocketData.mail_Data.mailList_Read.RefreshNoSeeNum();
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().refreshNewsBtnNoSeeMailNum();
            MainScripts.GetAnchor.GetComponent<IntelligenceViewHandle>().refreshNewsBtnNoSeeMailNum();

            freshNoSeeNum();

            if (obj != null)
            {
                obj.transform.FindChild("noSeeIcon").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the unread badge with the count from the shared data only when that count is above
    /// zero, and hides it otherwise.
    /// </summary>
    private void freshNoSeeNum()
    {
        if (m_MailPanel != null)
        {
            if (ClientSocketData.mail_Data.mailList_Read.noSeeNum > 0)
            {
                m_MailPanel.transform.Find("contents/NoSee").gameObject.SetActive(true);

                m_MailPanel.transform.Find("contents/NoSee/txt").GetComponent<UILabel>().text =
                    ToolSet.RegularizationIntValue(ClientSocketData.mail_Data.mailList_Read.noSeeNum);
            }
            else {
                m_MailPanel.transform.Find("contents/NoSee").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clicking the mail already shown does nothing. Otherwise it highlights the new row, switches
    /// curReadId and redraws the detail area.
    /// </summary>
    private void SeeMailClickHandle(int idx)
    {
        if (idx != curReadId)
        {
            setMailState(idx, true);

            curReadId = idx;

            refreshMailContent();
        }
    }

    /// <summary>
    /// Clears the highlight on every row except idx, then sets idx's highlight to isSelect; passing
    /// false leaves no row highlighted.
    /// </summary>
    private void setMailState(int idx, bool isSelect)
    {
        if (m_ClearList != null)
        {
            if (m_ClearList != null)
            {
                foreach (var item in m_ClearList)
                {
                    if (item.name != idx.ToString())
                    {
                        item.transform.FindChild("bgs/selectBg").gameObject.SetActive(false);
                    }
                }
            }

            GameObject obj = m_ClearList.Find((GameObject item) =>
            {
                return item.name == idx.ToString();
            });
            if (obj != null)
            {
                obj.transform.FindChild("bgs/selectBg").gameObject.SetActive(isSelect);
            }
        }
    }

    /// <summary>
    /// Toggles one mail in the delete selection and its tick icon. Ids without a matching row are
    /// ignored, so selectMailList only holds ids that had visible rows.
    /// </summary>
    private void SelectMailClickHandle(int idx)
    {
        if (m_ClearList != null)
        {
            GameObject obj = m_ClearList.Find((GameObject item) =>
            {
                return item.name == idx.ToString();
            });

            if (obj != null)
            {
                if (selectMailList.Contains(idx))
                {
                    selectMailList.Remove(idx);
                    obj.transform.FindChild("SelectItem/selectIcon").gameObject.SetActive(false);
                }
                else
                {
                    selectMailList.Add(idx);
                    obj.transform.FindChild("SelectItem/selectIcon").gameObject.SetActive(true);
                }
            }
        }
    }

    //删除邮件
    private void DeleteMailClickHandle()
    {
        if (m_MailPanel != null)
        {
            if (selectMailList!=null&&selectMailList.Count>0)
            {
                bool isHaveMoney = false;
                foreach (int idd in selectMailList)
                {
                    if (mailDic[idd] != null && mailDic[idd].goodState == 1)
                    {
                        isHaveMoney = true;
                    }
                }
                if (isHaveMoney)
                {
                    // The confirm window gets the handler as the string "DeleteMailOkHandle", so
                    // renaming that method requires changing this string too.
                    MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow("领取并删除?", "DeleteMailOkHandle",
                        TipClickOk_Type.type_none, string.Empty, string.Empty);
                }
                else {
                    DeleteMailOkHandle();
                }
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("删除邮件", "请选择要删除的邮件", TipClickOk_Type.type_none, false);
            }
        }
    }

    /// <summary>
    /// Sends selectMailList itself as the delete list. deleteMailReturn later removes exactly the
    /// ids in selectMailList, so the selection must not change between this send and the reply.
    /// </summary>
    private void DeleteMailOkHandle()
    {
        if (selectMailList != null)
        {
            foreach (int idd in selectMailList)
            {
                Debug.LogError("发送删除邮件mailId：" + idd);
            }
        }
        else
        {
            Debug.LogError("删除列表都没初始化。。。。");
        }

        ClientSocketData.mail_Data.mailDelete_Write.delList = selectMailList;
        ClientSocketData.mail_Data.mailDelete_Write.Send(25, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    /// <summary>
    /// Acts only when the panel is open and the reply result is 0. It removes the sent ids from the
    /// shared dictionary, clears the selection and rebuilds the rows, which also picks a new
    /// curReadId if the shown mail was deleted.
    /// </summary>
    public void deleteMailReturn()
    {
        if (m_MailPanel != null && ClientSocketData.mail_Data.mailDelete_Read.result == 0)
        {
            foreach (int idd in selectMailList)
            {
                if (mailDic.ContainsKey(idd))
                {
                    mailDic.Remove(idd);
                }
            }
            selectMailList.Clear();
            refreshMailList();

            // The recount runs after the removal so deleted unread mails no longer count toward
            // the badges refreshed next.
            ClientSocketData.mail_Data.mailList_Read.RefreshNoSeeNum();
            
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().refreshNewsBtnNoSeeMailNum();
            MainScripts.GetAnchor.GetComponent<IntelligenceViewHandle>().refreshNewsBtnNoSeeMailNum();
        }
    }

    //领取邮件奖励
    private void getMailRewardClickHandle()
    {
        if (m_MailPanel != null)
        {
            ClientSocketData.mail_Data.mailExtract_Write.mailId = curReadId;
            ClientSocketData.mail_Data.mailExtract_Write.Send(25, 3, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
    }

    //领取附件返回值
    public void MailExtractReturn()
    {
        if (ClientSocketData.mail_Data.mailExtract_Read.result == 0)
        {
            setExtractBtnState((int)MailExtractState.Extractd);
            if (mailDic.ContainsKey(ClientSocketData.mail_Data.mailExtract_Read.mailId))
            {
                mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].goodState = (int)MailExtractState.Extractd;
                // 邮件领取飘字
                Mail_Data.MailList_Read.MailItem MailItemData = mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId];

                 foreach (Mail_Data.MailList_Read.RecourceItem resourceItem in MailItemData.recourceList)
                {
                     if (resourceItem != null)
                    {
                         string resName = string.Empty;
                        // The loop stops at the first resource id above 6, so item rewards and
                        // anything after them get no floating text.
                        if (resourceItem.resId > 6)
                        {
                            break;
                        }
                        switch (resourceItem.resId)
                        {
                            case 1 :
                                resName = "粉丝";     
                            break;
                            case 2 :
                                resName = "资金";
                            break;
                            case 3 :
                                resName = "研究点";
                            break;
                            case 4 :
                                resName = "体力";
                            break;
                            case 5 :
                                resName = "钻石";
                            break;
                            case 6 :
                                resName = "阅历";
                            break;
                        }
                        // Ids 1 to 6 have names; any other id, such as 0, leaves resName empty and
                        // only "+amount" is shown.
                        MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(resName + "+" + ToolSet.RegularizationIntValue(resourceItem.num));
                    }
                }
                // Analytics read recourceList, the list setExtractBtnState built for curReadId,
                // rather than the returned mail's own list; the two match when the shown mail is
                // the one claimed.
                if (mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == (int)MailEventType.CaijingJiangli)
                {
                    for (int i = 0; i < recourceList.Count; i++)
                    {
                        var recItem = recourceList[i];
                        if (recItem != null)
                        {
                            if (recItem.resId == (int)RecourceType.Money)
                            {
                                // Reports money and diamond rewards of this mail type to Umeng
                                // analytics with their amounts.
                                Umeng.GA.Bonus("1113", 1, recItem.num, Umeng.GA.BonusSource.Source10);
                            }

                            if (recItem.resId == (int)RecourceType.Diamond)
                            {
                                Umeng.GA.Bonus(recItem.num, Umeng.GA.BonusSource.Source9);
                            }
                        }
                    }
                }
                else if (mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == (int)MailEventType.SaishiJiangli 
                        || mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == (int)MailEventType.ChampionShipWin
                        || mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == (int)MailEventType.ChampionShipGroup)
                {
                    for (int i = 0; i < recourceList.Count; i++)
                    {
                        var recItem = recourceList[i];
                        if (recItem != null)
                        {
                            if (recItem.resId == (int)RecourceType.Money)
                            {
                                // For the three match-reward types only money is reported, under a
                                // different code than above.
                                Umeng.GA.Bonus("1004", 1, recItem.num, Umeng.GA.BonusSource.Source10);
                            }
                        }
                    }
                }
            }
        }
        else if (ClientSocketData.mail_Data.mailExtract_Read.result == (int)ResultState.VipNoExisted)
        {
            // Any result other than 0 or VipNoExisted changes nothing here.
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10144].m_text);
        }
    } 
    /// <summary>
    /// Requires m_MailPanel, and in the attachment branch curReadId must be a key in mailDic. The
    /// two VIP states show only their own button and return. Other states above NoAccess show the
    /// reward grid and a claim button that is enabled only for NoExtract.
    /// </summary>
    private void setExtractBtnState(int state)
    {
        if (state > (int)MailExtractState.NoAccess)
        {
            if (state == (int)MailExtractState.VipAlreadyInvalid)
            {
                m_MailPanel.transform.FindChild("contents/getBtn").gameObject.SetActive(false);
                m_MailPanel.transform.FindChild("contents/RewardPanel").gameObject.SetActive(false);

                m_MailPanel.transform.FindChild("contents/VipRenewBtn").gameObject.SetActive(true);
                m_MailPanel.transform.FindChild("contents/VipOpenBtn").gameObject.SetActive(false);
                return;
            }
            else if (state == (int)MailExtractState.NoAccountBin)
            {
                m_MailPanel.transform.FindChild("contents/getBtn").gameObject.SetActive(false);
                m_MailPanel.transform.FindChild("contents/RewardPanel").gameObject.SetActive(false);

                m_MailPanel.transform.FindChild("contents/VipOpenBtn").gameObject.SetActive(true);
                m_MailPanel.transform.FindChild("contents/VipRenewBtn").gameObject.SetActive(false);
                return;
            }

            // The normal attachment case hides both VIP buttons, so switching from a VIP mail to
            // an ordinary one doesn't leave them visible.
            m_MailPanel.transform.FindChild("contents/getBtn").gameObject.SetActive(true);
            m_MailPanel.transform.FindChild("contents/RewardPanel").gameObject.SetActive(true);
            m_MailPanel.transform.FindChild("contents/VipRenewBtn").gameObject.SetActive(false);
            m_MailPanel.transform.FindChild("contents/VipOpenBtn").gameObject.SetActive(false);

            // Rebuilt on every call from curReadId's item, skipping null entries, so
            // MailExtractReturn sees the shown mail's rewards.
            if (recourceList == null)
            {
                recourceList = new List<Mail_Data.MailList_Read.RecourceItem>();
            }
            recourceList.Clear();
            foreach (Mail_Data.MailList_Read.RecourceItem item in mailDic[curReadId].recourceList)
            {
                if (item != null)
                {
                    recourceList.Add(item);
                }
            }

            if (recourceList!=null&&recourceList.Count>0)
            {
                GameObject obj = null;
                int idx = 0;
                foreach (Mail_Data.MailList_Read.RecourceItem reItem in recourceList)
                {
                    if (reItem != null)
                    {
                        if (idx<m_rewardList.Count)
                        {
                            obj = m_rewardList[idx];
                        }
                        else
                        {
                            obj = GameObject.Instantiate(rewardObj)as GameObject;
                            obj.transform.parent= rewardObj.transform.parent;
                            // Two slots per row, 152 apart horizontally and 41 apart vertically;
                            // slot 3 lands at x + 152 and y - 41.
                            obj.transform.localPosition = new Vector3(rewardObj.transform.localPosition.x + idx % 2 * 152, 
                                                                      rewardObj.transform.localPosition.y + idx / 2 * -41, 0);
                            obj.transform.localScale = Vector3.one;
                            m_rewardList.Add(obj);
                        }
                        obj.SetActive(true);

                        obj.transform.FindChild("rewardTxt").GetComponent<UILabel>().text = "X" + 
                                                                    ToolSet.RegularizationIntValue(reItem.num);
                        Debug.LogError("recourceItem.resId"+reItem.resId+" num:"+reItem.num);
                        // A non-positive resId shows its amount, but the slot is not counted, so
                        // the next reward reuses and overwrites the same slot.
                        if (reItem.resId<=0)
                        {
                            Debug.LogError("recourceItem.resId <= 0");
                            continue;
                        }

                        // Ids above 6 are item rewards; their sprite comes from the item table
                        // rather than iconStrArr.
                        if (reItem.resId > 6)
                        {
                            obj.transform.FindChild("icon").gameObject.SetActive(false);
                            obj.transform.FindChild("goodicon").gameObject.SetActive(true);

                            string spritName = MainScripts.GetDataBase.item[reItem.resId].m_icon;
                            obj.transform.FindChild("goodicon").GetComponent<UISprite>().spriteName = spritName;
                        }
                        else
                        {
                            obj.transform.FindChild("icon").gameObject.SetActive(true);
                            obj.transform.FindChild("goodicon").gameObject.SetActive(false);
                            // resId 1 maps to iconStrArr[0] and resId 6 to iconStrArr[5]; the
                            // Practice type also gets a fixed 51x51 size.
                            obj.transform.FindChild("icon").GetComponent<UISprite>().spriteName = iconStrArr[reItem.resId - 1];
                            if (reItem.resId == (int)RecourceType.Practice) {
                                obj.transform.FindChild("icon").GetComponent<UISprite>().SetDimensions(51, 51);
                            }
                        }
                        idx++;
                    }
                }

                // Hides reward slots left over from a mail that had more attachments.
                if (m_rewardList.Count>idx)
                {
                    for (int i = idx; i < m_rewardList.Count; i++)
                    {
                        m_rewardList[i].SetActive(false);
                    }
                }


                // The background is resized only for one slot or more; with zero counted slots it
                // keeps its previous size.
                if (idx>1)
                {
                    m_MailPanel.transform.FindChild("contents/RewardPanel/bg").GetComponent<UISprite>().SetDimensions(259, 34);
                }
                else if(idx==1)
                {
                    m_MailPanel.transform.FindChild("contents/RewardPanel/bg").GetComponent<UISprite>().SetDimensions(192, 34);
                }
            }
            // Only NoExtract leaves the button clickable; every other state here disables its
            // collider and shows the greyed sprite.
            if (state == (int)MailExtractState.NoExtract)
            {
                m_MailPanel.transform.FindChild("contents/getBtn").GetComponent<BoxCollider>().enabled = true;
                m_MailPanel.transform.FindChild("contents/getBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
                m_MailPanel.transform.FindChild("contents/getBtn/txt").GetComponent<UILabel>().text = " 领 取";
            }
            else
            {
                m_MailPanel.transform.FindChild("contents/getBtn").GetComponent<BoxCollider>().enabled = false;
                m_MailPanel.transform.FindChild("contents/getBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
                m_MailPanel.transform.FindChild("contents/getBtn/txt").GetComponent<UILabel>().text = "已领取";
            }
        }
        else if (state == (int)MailExtractState.NoAccess)//没有附件
        {
            m_MailPanel.transform.FindChild("contents/getBtn").gameObject.SetActive(false);
            m_MailPanel.transform.FindChild("contents/RewardPanel").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The select-all tick's own visibility is the toggle state. Turning it on selects every mail
    /// in mailDic and ticks every pooled row, hidden ones included. Turning it off clears both.
    /// </summary>
    private void SelectAllBtnClickHandle()
    {
        if (m_MailPanel!=null)
        {
            bool isSelectAll = m_MailPanel.transform.FindChild("contents/SelectAllBtn/selectIcon").gameObject.activeSelf;

            m_MailPanel.transform.FindChild("contents/SelectAllBtn/selectIcon").gameObject.SetActive(!isSelectAll);

            if (isSelectAll)
            {
                foreach (GameObject obj in m_ClearList)
                {
                    obj.transform.FindChild("SelectItem/selectIcon").gameObject.SetActive(false);
                }
                selectMailList.Clear();
            }
            else
            {
                foreach (GameObject obj in m_ClearList)
                {
                    obj.transform.FindChild("SelectItem/selectIcon").gameObject.SetActive(true);
                }
                selectMailList.Clear();
                foreach (Mail_Data.MailList_Read.MailItem item in mailDic.Values)
                {
                    selectMailList.Add(item.mailId);
                }
            }
        }
    }

    /// <summary>
    /// Destroys all pooled rows and reward slots and the panel, and resets curReadId to -1. The
    /// templates are children of the panel and go with it, so the next OpenMailHandle reloads
    /// everything.
    /// </summary>
    public void MailPanelCloseBtnClick()
    {
        if (m_ClearList != null)
        {
            foreach (GameObject obj in m_ClearList)
            { 
                GameObject.Destroy(obj);
            }

            m_ClearList.Clear();
        }

        if (m_rewardList != null)
        {
            foreach (GameObject obj in m_rewardList)
            {
                GameObject.Destroy(obj);
            }
            m_rewardList.Clear();
        }
        curReadId = -1;
        LoadingResourceType.DestoryObject(m_MailPanel);
        m_MailPanel = null;
    }
}
