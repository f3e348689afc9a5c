/*
 * Drives the achievements window: opening and loading it, building one tab's list of achievement
 * rows from the server's achievement data, claiming a row's award, and the small pop-up shown when
 * a new achievement arrives. Opening loads the panel, either from Resources in the editor or
 * through asset bundles, then sends the list request. GetAchiveInfo is the public entry that
 * builds the selected tab from achieveInfo_Read through ClickChooseAchieve and updateAchieveList.
 * A claim goes ClickGetAward, then GetAward, then the loadEffect animation. Rows are found again
 * by the name "AchieveItem" plus their index in achieveList, and clickedItemIndex and isGetAward
 * tie these steps together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 打开成就界面
/// </summary>
public class AchieveViewHandle : MonoBehaviour
{
    /// <summary>
    /// The tab order of the window. ClickChooseAchieve casts its index to this enum, and an
    /// achievement belongs to a tab when its m_type / 10 equals the enum value + 1. For example,
    /// m_type 23 gives 2, which is Staff (1).
    /// </summary>
    private enum AchieveType
    {
        /// <summary>
        /// 资源类
        /// </summary>
        Resource = 0,

        /// <summary>
        /// 人物类
        /// </summary>
        Staff = 1,

        /// <summary>
        /// 工程类
        /// </summary>
        Project = 2,

        /// <summary>
        /// 沙拉斯类
        /// </summary>
        Salas = 3,

        /// <summary>
        /// 八段级类
        /// </summary>
        Grade = 4,

        /// <summary>
        /// 运动类
        /// </summary>
        Movement = 5,

        /// <summary>
        /// 体系类
        /// </summary>
        Rank = 6,

        /// <summary>
        /// 城镇类
        /// </summary>
        City = 7,

        /// <summary>
        /// 装备类
        /// </summary>
        Equip = 8,
    }

    /// <summary>
    /// Null until the panel is loaded. Most methods below read its children by path and assume it
    /// exists; GetAward and GetAchiveInfo check it for null first.
    /// </summary>
    GameObject m_achievePanel;//成就界面
    /// <summary>
    /// Also null-checked after being destroyed: Unity's overloaded equality reports a destroyed
    /// object as null, so OpenAchieveIncident can build a new pop-up next time.
    /// </summary>
    GameObject m_achieveIncidentPanel;//成就界面通知
    /// <summary>
    /// Holds two kinds of index. ClickChooseAchieve stores the tab index here, which GetAchiveInfo
    /// reads back. ClickGetAward stores the row index here, which GetAward, loadEffect and
    /// effectDidFinished use to find row "AchieveItem" + index.
    /// </summary>
    int clickedItemIndex;
    /// <summary>
    /// The m_type of the achievement shown in the pop-up. ClickedAchieveIncident divides it by 10
    /// and subtracts 1 to get the tab to open.
    /// </summary>
    int clickedItemType;
    /// <summary>
    /// The tab that is already shown, so that clicking it again does nothing. It is reset to -2 on
    /// open, a value no tab index has, so the first ClickChooseAchieve after opening always
    /// rebuilds.
    /// </summary>
    int subIndex;
    /// <summary>
    /// The row prefab, loaded from Resources only on the editor path. updateAchieveList clones it
    /// there.
    /// </summary>
    GameObject achiveItem;

    /// <summary>
    /// The rows of the current tab, in display order. It holds the same objects as
    /// achieveInfo_Read.achieveList, so changing a field here also changes the shared list.
    /// </summary>
    List<Achieve_Data.AchiveInfoTemplate> achieveList;

    float animDuration = 0.5f;        // 成就数值变化动画持续时间
    /// <summary>
    /// True while a claim is in progress. ClickGetAward ignores clicks while it is set. It is
    /// cleared at the end of loadEffect, in effectDidFinished, and when the tab changes.
    /// </summary>
    bool isGetAward = false;
    /// <summary>
    /// The achievement id that was claimed, saved before GetAward overwrites the row's id with the
    /// next tier. This lets the analytics block still log the claimed reward.
    /// </summary>
    int rewId;

    /// <summary>
    /// The tab index. GetAward passes it + 1 to refresh that tab's flag.
    /// </summary>
    int chooseTypeIndex = 0;                            // 成就类型

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 打开或关闭成就界面
    /// </summary>
    /// <param name="index">成就界面默认点开时打开第几个分类(按钮点击index不需要传值)</param>
    public void OpenAchieveVieHandle(int index = -1)
    {
        // Does nothing if the main view says the achievement button cannot be used.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.achieve))
        {
            return;
        }

        if (MainScripts.isEditor)
        {
            // Shows the dimming mask behind the window. CloseAchieveView hides it again.
            MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
            if (m_achievePanel == null)
            {
                // In the editor, the panel and row prefab are loaded only once. After that the
                // same panel is only refreshed.
                achiveItem = Resources.Load("Windows/AchieveView/AchieveItem") as GameObject;
                LoadingResourceType.GetResourceLoad(out m_achievePanel, "Windows/AchieveView/AchievePanel", MainScripts.GetAnchor.transform, preSetActiveIsTrue: true);
            }

            // Sends the list request before the fields below are set. These fields are read later,
            // by GetAchiveInfo, when the list is built.
            LoadOnFinished();

            // Remembers which tab to open. -1 means no tab was asked for, and GetAchiveInfo turns
            // that into tab 0.
            clickedItemIndex = index;
            isGetAward = false;
            subIndex = -2;
        }
        else
        {
            // Outside the editor, loading runs as a coroutine because the asset bundles must be
            // downloaded first.
            StartCoroutine(LoadWindows(index));
        }
    }

    /// <summary>
    /// 协程载入Windows
    /// </summary>
    IEnumerator LoadWindows(int index)
    {
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
        if (m_achievePanel == null)
        {
            // The three bundles are downloaded only while no panel exists. Each yield waits for
            // the download before starting the next, so all are in place before anything is
            // instantiated.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "AchievePanel", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "AchieveItem", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "AchieveIncidentPanel", Resource_Type.Resource_Windows));
        }

        // A new panel is created every time the window opens on this path. It starts at zero
        // scale.
        m_achievePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("AchievePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        m_achievePanel.transform.localScale = Vector3.zero;

        // Ends with the same steps as the editor path: request the list, save the tab, clear the
        // claim flag, and force a rebuild with subIndex -2.
        LoadOnFinished();

        clickedItemIndex = index;
        isGetAward = false;
        subIndex = -2;
    }

    /// <summary>
    /// 界面资源载入成功回调
    /// </summary>
    public void LoadOnFinished()
    {
        //请求成就列表
        ClientSocketData.achieveData.achiveInfo_Write.Send(20, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Claims the award of one row. index is the value that updateAchieveList stored on the row's
    /// UIGameButtonMessage, which is the row's position in achieveList.
    /// </summary>
    private void ClickGetAward(int index)
    {
        // Ignores a second claim until the current one has finished its animation.
        if (isGetAward)
        {
            return;
        }
        isGetAward = true;
        clickedItemIndex = index;

        GameObject oo = m_achievePanel.transform.FindChild("ItemListPanel/AchieveItem" + clickedItemIndex).gameObject;
        UIButtonScale scale = oo.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIButtonScale>();
        UIGameButtonMessage message = oo.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>();
        // Turns off the accept button's press effect and message at once, so the row cannot be
        // clicked again while the server reply is pending.
        scale.enabled = false;
        message.enabled = false;


        // Sends the claim request with the achievement id. The id is saved in rewId so that
        // logging still has it after GetAward replaces the row with the next tier.
        ClientSocketData.achieveData.getAward_Write.Send(20, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache, achieveList[index].id);
        rewId = achieveList[index].id;
    }

    /// <summary>
    /// 领取奖励 特效
    /// </summary>
    IEnumerator loadEffect(Transform parent)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1025", Resource_Type.Resource_Effect));
        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1025", parent, Resource_Type.Resource_Effect, true);

        // Places the effect at x = -219 inside the row.
        effect.transform.localPosition = new Vector3(-219, 0, 0);
        effect.SetActive(true);

        GameObject item = m_achievePanel.transform.FindChild("ItemListPanel/AchieveItem" + clickedItemIndex).gameObject;
        Debug.Log("achieveList[clickedItemIndex].status =" + achieveList[clickedItemIndex].status);
        // A finished row with no next tier gets its completed stamp right away, without waiting
        // for the delay below.
        if (achieveList[clickedItemIndex].status == 2)
        {
            StartCoroutine(effectDidFinished(0));
        }

        // Lets the effect play for one second before the row changes.
        yield return new WaitForSeconds(1f);

        switch (achieveList[clickedItemIndex].status)
        {
            // Status 0: the next tier is not yet reachable. The description crossfades to the new
            // text and the row is greyed out.
            case 0:
                // Crossfade: a clone of the label is placed over it. The old label moves down 5
                // and the clone moves up 8. The tweens then move the old one down another 5 while
                // fading it out, and bring the clone down 8, back to the original spot, while
                // fading it in over animDuration.
                GameObject oldLabel = item.transform.FindChild("Description").gameObject;
                GameObject label = GameObject.Instantiate(oldLabel) as GameObject;
                // The scale is reset after reparenting so the clone keeps the label's size.
                label.transform.parent = oldLabel.transform.parent;
                label.transform.localScale = Vector3.one;
                label.transform.localPosition = oldLabel.transform.localPosition;
                oldLabel.transform.localPosition += new Vector3(0, -5, 0);

                label.transform.localPosition += new Vector3(0, 8, 0);

                label.GetComponent<UILabel>().text = MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_description;
                TweenPosition.Begin(oldLabel, animDuration, oldLabel.transform.localPosition + new Vector3(0, -5, 0));
                TweenPosition.Begin(label, animDuration, label.transform.localPosition + new Vector3(0, -8, 0));
                TweenAlpha.Begin(oldLabel, animDuration, 0);

                TweenAlpha tw = label.GetComponent<TweenAlpha>();
                if (tw == null)
                {
                    tw = label.AddComponent<TweenAlpha>();
                }
                tw.ResetToBeginning();
                tw.from = 0;
                tw.to = 1;
                tw.duration = animDuration;
                tw.PlayForward();

                yield return new WaitForSeconds(0.3f);
                // After 0.3 s the old label is destroyed and the clone takes the name
                // "Description", so later lookups by that path find the new label.
                Destroy(oldLabel);
                label.transform.name = "Description";

                item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UISprite>().spriteName = "g_button_text_box2";

                UIButtonScale scale = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIButtonScale>();
                UIGameButtonMessage message = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>();
                scale.enabled = false;
                message.enabled = false;

                Debug.Log("achieveList[clickedItemIndex].id =" + achieveList[clickedItemIndex].id);
                // Rows with m_progress 1 show real progress as value/m_value, for example 3/10.
                // Other rows show a fixed 0/1.
                if (MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_progress == 1)
                {
                    item.transform.FindChild("Progress").gameObject.GetComponent<UILabel>().text = achieveList[clickedItemIndex].value + "/" + MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_value;
                }
                else
                {
                    item.transform.FindChild("Progress").gameObject.GetComponent<UILabel>().text = "0/1";
                }
                {
                    item.transform.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "g_text-box2";
                    item.transform.FindChild("AcceptBtn/line").gameObject.GetComponent<UISprite>().spriteName = "jiangexian_hui";
                    item.transform.FindChild("AcceptBtn/text").gameObject.SetActive(false);
                    item.transform.FindChild("AcceptBtn/text2").gameObject.SetActive(true);
                    item.transform.FindChild("IconLv").gameObject.GetComponent<UILabel>().text = "Lv " + MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_iconLv;
                    int awardValue = MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_awardValue;
                    SetNum(awardValue, item);
                }

                break;
            // Status 1: the next tier can already be claimed. The description crossfades the same
            // way, and the accept button is turned back on.
            case 1:
                GameObject label2 = item.transform.FindChild("Description").gameObject;

                {
                    {
                        GameObject oldLabel2 = label2;
                        {
                            label = GameObject.Instantiate(oldLabel2) as GameObject;
                            label.transform.parent = oldLabel2.transform.parent;
                            label.transform.localPosition = oldLabel2.transform.localPosition;
                            oldLabel2.transform.localPosition += new Vector3(0, -5, 0);

                            label.transform.localPosition += new Vector3(0, 8, 0);

                            label.transform.localScale = Vector3.one;
                            label.GetComponent<UILabel>().text = MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_description;
                            TweenPosition.Begin(oldLabel2, animDuration, oldLabel2.transform.localPosition + new Vector3(0, -5, 0));
                            TweenPosition.Begin(label, animDuration, label.transform.localPosition + new Vector3(0, -8, 0));
                            TweenAlpha.Begin(oldLabel2, animDuration, 0);

                            {
                                tw = label.GetComponent<TweenAlpha>();
                                if (tw == null)
                                {
                                    tw = label.AddComponent<TweenAlpha>();
                                }
                                tw.ResetToBeginning();
                                tw.from = 0;
                                tw.to = 1;
                                tw.duration = animDuration;
                                tw.PlayForward();
                            }

                            yield return new WaitForSeconds(0.3f);
                            Destroy(oldLabel2);
                            label.transform.name = "Description";
                        }

                        scale = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIButtonScale>();
                        message = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>();
                        scale.enabled = true;
                        message.enabled = true;
                        item.transform.FindChild("IconLv").gameObject.GetComponent<UILabel>().text = "Lv " + MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_iconLv;
                        int awardValue = MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_awardValue;
                        SetNum(awardValue, item);
                    }
                }

                break;
            // Status 2: no next tier. The button stays off and the completed stamp is shown.
            case 2:
                scale = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIButtonScale>();
                message = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>();
                scale.enabled = false;
                message.enabled = false;
                item.transform.FindChild("achieve").gameObject.SetActive(true);
                break;
            default:
                break;
        }
        // Clearing the flag here allows a new claim only after the row has been fully restyled.
        isGetAward = false;
    }

    /// <summary>
    /// Runs the reward fly-to animation a second time, 0.05 s after the first one that GetAward
    /// started.
    /// </summary>
    IEnumerator ClickEffect2(GameObject obj)
    {
        yield return new WaitForSeconds(0.05f);
        MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(obj, m_achievePanel, MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_awardType);
    }

    /// <summary>
    /// Shows the completed stamp on the clicked row. It drops in from scale 20 to 1 while fading in
    /// over 0.2 s.
    /// </summary>
    IEnumerator effectDidFinished(float duration)
    {
        yield return new WaitForSeconds(duration);

        GameObject oo = m_achievePanel.transform.FindChild("ItemListPanel/AchieveItem" + clickedItemIndex).gameObject;
        GameObject achive = oo.transform.FindChild("achieve").gameObject;
        achive.SetActive(true);

        // AddComponent adds a new TweenScale and TweenAlpha on every call, and does not reuse
        // earlier ones.
        TweenScale scale = achive.AddComponent<TweenScale>();
        scale.from = new Vector3(20, 20, 20);
        scale.to = Vector3.one;
        scale.duration = 0.20f;
        scale.PlayForward();

        TweenAlpha alpha = achive.AddComponent<TweenAlpha>();
        alpha.from = 0;
        alpha.to = 1;
        alpha.duration = 0.20f;
        alpha.PlayForward();

        isGetAward = false;
    }

    /// <summary>
    /// 领取奖励成功后刷新成就数据与界面
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetAward()
    {
        // Marks the claimed achievement as finished in the shared server list. The id is compared
        // before it is replaced with the next tier below.
        List<Achieve_Data.AchiveInfoTemplate> achiveInfoList = ClientSocketData.achieveData.achieveInfo_Read.achieveList;
        for (int i = 0; i < achiveInfoList.Count; i++)
        {
            if (achiveInfoList[i].id == achieveList[clickedItemIndex].id)
            {
                achiveInfoList[i].status = 2;
            }
        }

        // If the window was closed before the reply came, only the button badge is refreshed.
        if (m_achievePanel == null)
        {
            CheckActiveMessage();

            Debug.LogError("m_achievePanel == null!!");
            yield break;
        }

        Debug.LogError("clickedItemIndex" + clickedItemIndex);
        Debug.LogError(" achieveList[clickedItemIndex].id:" + achieveList[clickedItemIndex].id);
        //奖励类型（1金币 ，2经验， 3行动力， 4钻石）
        MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_achievePanel.transform.FindChild("ItemListPanel/AchieveItem" + clickedItemIndex + "/AcceptBtn/Icon").gameObject, m_achievePanel, MainScripts.GetDataBase.achieve[achieveList[clickedItemIndex].id].m_awardType);

        Debug.Log("clickedItemIndex =" + clickedItemIndex);

        StartCoroutine(ClickEffect2(m_achievePanel.transform.FindChild("ItemListPanel/AchieveItem" + clickedItemIndex + "/AcceptBtn/Icon").gameObject));



        // A nonzero next id means the server has sent the following tier. That tier replaces the
        // claimed entry in place, in both the shared list and the row, so the row now shows the
        // new tier.
        if (ClientSocketData.achieveData.getAward_Read.nextAchiveInfo.id != 0)
        {
            //刷新achieveInfo_Read;
            for (int i = 0; i < achiveInfoList.Count; i++)
            {
                if (achiveInfoList[i].id == achieveList[clickedItemIndex].id)
                {
                    achiveInfoList[i].id = ClientSocketData.achieveData.getAward_Read.nextAchiveInfo.id;
                    achiveInfoList[i].status = ClientSocketData.achieveData.getAward_Read.nextAchiveInfo.status;
                    achiveInfoList[i].value = ClientSocketData.achieveData.getAward_Read.nextAchiveInfo.value;
                }
            }

            achieveList[clickedItemIndex].id = ClientSocketData.achieveData.getAward_Read.nextAchiveInfo.id;
            achieveList[clickedItemIndex].status = ClientSocketData.achieveData.getAward_Read.nextAchiveInfo.status;
            achieveList[clickedItemIndex].value = ClientSocketData.achieveData.getAward_Read.nextAchiveInfo.value;
        }
        else
        {
            // With no next tier, the row just becomes finished.
            achieveList[clickedItemIndex].status = 2;
        }

        // Refreshes the button badge and the current tab's flag from the updated data, before the
        // row is animated.
        CheckActiveMessage();
        UpdateAchieveAcitveByType(chooseTypeIndex + 1);

        Transform item = m_achievePanel.transform.FindChild("ItemListPanel/AchieveItem" + clickedItemIndex);

        // The row is restyled by this coroutine, not here. It waits for the effect and then
        // applies the new status.
        StartCoroutine(loadEffect(item.transform));

        #region 日志

        // Analytics use rewId, the claimed id. Only award types 1 and 4 are logged, and other
        // types log nothing.
        int type = MainScripts.GetDataBase.achieve[rewId].m_awardType;
        switch (type)
        {
            case 1:
               Umeng.GA.Bonus("1005", 1, MainScripts.GetDataBase.achieve[rewId].m_awardValue, Umeng.GA.BonusSource.Source10);
                break;
            case 4:
                Umeng.GA.Bonus(MainScripts.GetDataBase.achieve[rewId].m_awardValue, Umeng.GA.BonusSource.Source4);
                break;
            default:
                break;
        }
        #endregion
    }

    /// <summary>
    /// 关闭成就界面
    /// </summary>
    public void CloseAchieveView()
    {
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        // Removes the panel and hides the mask that opening showed.
        LoadingResourceType.DestoryObject(m_achievePanel);
    }


    /// <summary>
    /// Selects a tab: highlights its button, fills achieveList with that tab's achievements, and
    /// rebuilds the rows.
    /// </summary>
    private void ClickChooseAchieve(int index)
    {
        //判断按钮流程
        if (subIndex == index)
        {
            // Clicking the tab that is already shown is ignored.
            return;
        }
        isGetAward = false;

        //停止所有协程池
        StopAllCoroutines();
        // Stores the tab index in clickedItemIndex, which GetAchiveInfo later passes back into
        // this method.
        clickedItemIndex = index;                   // 当前点击物品索引
        chooseTypeIndex = index;                    // 成就类型
        subIndex = index;

        Transform listTF = m_achievePanel.transform.FindChild("Button/Scroll View");
        // The selected tab's label gets the light color and every other tab's label gets the dark
        // blue. The icons below switch between their "b" (selected) and "a" sprites in the same
        // way.
        listTF.Find("Resource/name").GetComponent<UILabel>().color = index == 0 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("Staff/name").GetComponent<UILabel>().color = index == 1 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("Project/name").GetComponent<UILabel>().color = index == 2 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("Salas/name").GetComponent<UILabel>().color = index == 3 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("Grade/name").GetComponent<UILabel>().color = index == 4 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("Movement/name").GetComponent<UILabel>().color = index == 5 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("Rank/name").GetComponent<UILabel>().color = index == 6 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("City/name").GetComponent<UILabel>().color = index == 7 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);
        listTF.Find("Equip/name").GetComponent<UILabel>().color = index == 8 ? new Color(234f / 255, 246f / 255, 253f / 255, 1) : new Color(0, 67f / 255, 116f / 255, 1);

        listTF.Find("Resource/icon").GetComponent<UISprite>().spriteName = index == 0 ? "g_icon1b" : "g_icon1a";
        listTF.Find("Staff/icon").GetComponent<UISprite>().spriteName = index == 1 ? "g_icon2b" : "g_icon2a";
        listTF.Find("Project/icon").GetComponent<UISprite>().spriteName = index == 2 ? "g_icon3b" : "g_icon3a";
        listTF.Find("Salas/icon").GetComponent<UISprite>().spriteName = index == 3 ? "g_icon4b" : "g_icon4a";
        listTF.Find("Grade/icon").GetComponent<UISprite>().spriteName = index == 4 ? "g_icon5b" : "g_icon5a";
        listTF.Find("Movement/icon").GetComponent<UISprite>().spriteName = index == 5 ? "g_icon6b" : "g_icon6a";
        listTF.Find("Rank/icon").GetComponent<UISprite>().spriteName = index == 6 ? "g_icon7b" : "g_icon7a";
        listTF.Find("City/icon").GetComponent<UISprite>().spriteName = index == 7 ? "g_icon4b" : "g_icon4a";
        listTF.Find("Equip/icon").GetComponent<UISprite>().spriteName = index == 8 ? "g_icon2b" : "g_icon2a";

        // Also checks the tab's UIToggle, so the toggle state matches the selection when the call
        // did not come from a tab click.
        switch ((AchieveType)index)
        {
            case AchieveType.Resource:
                listTF.FindChild("Resource/Resource").gameObject.GetComponent<UIToggle>().isChecked = true;

                break;
            case AchieveType.Staff:
                listTF.FindChild("Staff/Staff").gameObject.GetComponent<UIToggle>().isChecked = true;

                break;
            case AchieveType.Project:
                listTF.FindChild("Project/Project").gameObject.GetComponent<UIToggle>().isChecked = true;

                break;
            case AchieveType.Salas:
                listTF.FindChild("Salas/Salas").gameObject.GetComponent<UIToggle>().isChecked = true;

                break;
            case AchieveType.Grade:
                listTF.FindChild("Grade/Grade").gameObject.GetComponent<UIToggle>().isChecked = true;

                break;
            case AchieveType.Movement:
                listTF.FindChild("Movement/Movement").gameObject.GetComponent<UIToggle>().isChecked = true;

                break;
            case AchieveType.Rank:
                listTF.FindChild("Rank/Rank").gameObject.GetComponent<UIToggle>().isChecked = true;

                break;
            case AchieveType.City:
                listTF.FindChild("City/City").gameObject.GetComponent<UIToggle>().isChecked = true;
                break;
            case AchieveType.Equip:
                listTF.FindChild("Equip/Equip").gameObject.GetComponent<UIToggle>().isChecked = true;
                break;
            default:
                break;
        }

        //将achieveList相应数据的引用清空 并重新赋值
        achieveList = new List<Achieve_Data.AchiveInfoTemplate>();

        // Three passes over the server list group this tab's achievements by status: claimable (1)
        // first, then not reachable (0), then finished (2). Within each group the server's order
        // is kept. An id missing from the local table is logged and skipped.
        foreach (var v in ClientSocketData.achieveData.achieveInfo_Read.achieveList)
        {
            if (!MainScripts.GetDataBase.achieve.ContainsKey(v.id))
            {
                Debug.LogError("没有这个ID template.id =" + v.id);
                continue;
            }

            // 1 可领取
            if ((MainScripts.GetDataBase.achieve[v.id].m_type / 10) == index + 1 && v.status == 1)
            {
                achieveList.Add(v);
            }
        }

        foreach (var v in ClientSocketData.achieveData.achieveInfo_Read.achieveList)
        {
            if (!MainScripts.GetDataBase.achieve.ContainsKey(v.id))
            {
                Debug.LogError("没有这个ID template.id =" + v.id);
                continue;
            }

            // 0 不可领取
            if ((MainScripts.GetDataBase.achieve[v.id].m_type / 10) == index + 1 && v.status == 0)
            {
                achieveList.Add(v);
            }
        }

        foreach (var v in ClientSocketData.achieveData.achieveInfo_Read.achieveList)
        {
            if (!MainScripts.GetDataBase.achieve.ContainsKey(v.id))
            {
                Debug.LogError("没有这个ID  =" + v.id);
                continue;
            }

            // 2 完成
            if ((MainScripts.GetDataBase.achieve[v.id].m_type / 10) == index + 1 && v.status == 2)
            {
                achieveList.Add(v);
            }
        }
        updateAchieveList();
    }

    /// <summary>
    /// Rebuilds the row objects under ItemListPanel from achieveList. Each row is named
    /// "AchieveItem" + i, the name every other method uses to find it.
    /// </summary>
    private void updateAchieveList()
    {
        Transform itemListTF = m_achievePanel.transform.FindChild("ItemListPanel");

        //子对象ItemListPanel下面的子对象全部先干掉
        for (int i = 0; i < itemListTF.childCount; i++)
        {
            GameObject obj = itemListTF.GetChild(i).gameObject;
            // Destroy is deferred to the end of the frame, so childCount does not change while
            // this loop runs.
            Destroy(obj);
        }

        GameObject item = null;

        for (int i = 0; i < achieveList.Count; i++)
        {
            if (MainScripts.isEditor)
            {
                item = GameObject.Instantiate(achiveItem) as GameObject;
                item.transform.parent = itemListTF;
            }
            else
            {
                item = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("AchieveItem", m_achievePanel.transform.FindChild("ItemListPanel"), Resource_Type.Resource_Windows, true);
            }
            // Rows are stacked 105 units apart, starting at -100: row 0 at y = -100, row 2 at y =
            // -310.
            item.transform.localPosition = new Vector3(0, i * -105 - 100, 0);

            //图标
            Debug.Log("achieveList [i].id =" + achieveList[i].id);

            item.transform.FindChild("Description").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.achieve[achieveList[i].id].m_description;
            int awardValue = MainScripts.GetDataBase.achieve[achieveList[i].id].m_awardValue;
            SetNum(awardValue, item);

            item.transform.FindChild("IconLv").gameObject.GetComponent<UILabel>().text = "Lv " + MainScripts.GetDataBase.achieve[achieveList[i].id].m_iconLv;

            item.transform.localScale = Vector3.one;


            // Stores the row's list position on the button. ClickGetAward uses it as its index.
            item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>().index = i;
            //奖励类型（1金币 ，2经验， 3行动力， 4钻石）
            string iconUrl = null;
            // Award types 1 to 4 pick the currency icon. Any other type leaves the sprite name
            // null.
            switch (MainScripts.GetDataBase.achieve[achieveList[i].id].m_awardType)
            {
                case 1:
                    iconUrl = "z_ico_gold";
                    break;
                case 2:
                    iconUrl = "z_ico_Fans";
                    break;
                case 3:
                    iconUrl = "z_ico_Physical";
                    break;
                case 4:
                    iconUrl = "z_ico_Diamonds";
                    break;
                default:
                    break;
            }

            item.transform.FindChild("AcceptBtn/Icon").gameObject.GetComponent<UISprite>().spriteName = iconUrl;

            ////状态（0不可领取， 1可领取， 2完成）
            switch (achieveList[i].status)
            {
                // Status 0 rows get the grey frame, the divider and the second text, with the
                // button turned off and progress shown. Status 1 keeps the prefab's default look.
                // Status 2 turns the button off and shows the completed stamp.
                case 0:
                    item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UISprite>().spriteName = "g_button_text_box2";

                    UIButtonScale scale = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIButtonScale>();
                    UIGameButtonMessage message = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>();
                    scale.enabled = false;
                    message.enabled = false;

                    if (MainScripts.GetDataBase.achieve[achieveList[i].id].m_progress == 1)
                    {
                        item.transform.FindChild("Progress").gameObject.GetComponent<UILabel>().text = achieveList[i].value + "/" + MainScripts.GetDataBase.achieve[achieveList[i].id].m_value;
                    }
                    else
                    {
                        item.transform.FindChild("Progress").gameObject.GetComponent<UILabel>().text = "0/1";
                    }
                    {
                        item.transform.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "g_text-box2";
                        item.transform.FindChild("AcceptBtn/line").gameObject.GetComponent<UISprite>().spriteName = "jiangexian_hui";
                        item.transform.FindChild("AcceptBtn/text").gameObject.SetActive(false);
                        item.transform.FindChild("AcceptBtn/text2").gameObject.SetActive(true);
                    }
                    break;
                case 1:
                    break;
                case 2:
                    {
                        UIButtonScale scale2 = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIButtonScale>();
                        UIGameButtonMessage message2 = item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>();
                        scale2.enabled = false;
                        message2.enabled = false;
                        item.transform.FindChild("achieve").gameObject.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
            item.transform.FindChild("IconLv").gameObject.GetComponent<UILabel>().text = "Lv " + MainScripts.GetDataBase.achieve[achieveList[i].id].m_iconLv;
            item.transform.FindChild("AcceptBtn").gameObject.GetComponent<UIGameButtonMessage>().index = i;
            item.transform.name = "AchieveItem" + i;
        }
        // Scrolls the list back to its start once the rows are in place.
        itemListTF.gameObject.GetComponent<UIScrollView>().ResetPosition();

    }

    /// <summary>
    /// Shows awardValue on the row's accept button using the digit sprites num0 to num4. Each
    /// sprite name is a single digit character. From 10000 up, only the leading digits are shown,
    /// followed by the sprite "wang". It only switches slots on and never hides any.
    /// </summary>
    private void SetNum(int awardValue, GameObject oo)
    {
        // Example: 7 puts "7" in num0.
        if (awardValue < 10)
        {
            oo.transform.FindChild("AcceptBtn/num").localPosition = new Vector3(-12, 35, 0);
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = awardValue.ToString();

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
        }
        else if (awardValue < 100)
        {
            // Example: 42 gives num0 = "4" and num1 = "2". Only this branch and the one above set
            // the group position, to x = -12. The next four branches keep whatever position the
            // group already has.
            oo.transform.FindChild("AcceptBtn/num").localPosition = new Vector3(-12, 35, 0);
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = (awardValue / 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num1").GetComponent<UISprite>().spriteName = (awardValue % 10).ToString();

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num1").gameObject.SetActive(true);
        }
        else if (awardValue < 1000)
        {
            // Example: 345 gives "3", "4" and "5" in num0 to num2.
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = (awardValue / 100).ToString();
            oo.transform.FindChild("AcceptBtn/num/num1").GetComponent<UISprite>().spriteName = (awardValue / 10 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num2").GetComponent<UISprite>().spriteName = (awardValue % 10).ToString();

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num1").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num2").gameObject.SetActive(true);
        }
        else if (awardValue < 10000)
        {
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = (awardValue / 1000).ToString();
            oo.transform.FindChild("AcceptBtn/num/num1").GetComponent<UISprite>().spriteName = (awardValue / 100 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num2").GetComponent<UISprite>().spriteName = (awardValue / 10 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num3").GetComponent<UISprite>().spriteName = (awardValue % 10).ToString();

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num1").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num2").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num3").gameObject.SetActive(true);
        }
        else if (awardValue < 100000)
        {
            // Example: 12345 gives num0 = "1" and num1 = "wang". Digits below the ten-thousands
            // are dropped.
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = (awardValue / 10000).ToString();
            oo.transform.FindChild("AcceptBtn/num/num1").GetComponent<UISprite>().spriteName = "wang";

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num1").gameObject.SetActive(true);
        }
        else if (awardValue < 1000000)
        {
            // Example: 250000 gives "2", "5" and "wang".
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = (awardValue / 100000).ToString();
            oo.transform.FindChild("AcceptBtn/num/num1").GetComponent<UISprite>().spriteName = (awardValue / 10000 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num2").GetComponent<UISprite>().spriteName = "wang";

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num1").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num2").gameObject.SetActive(true);
        }
        else if (awardValue < 10000000)
        {
            // Example: 3456789 gives "3", "4", "5" and "wang", with the group moved to x = -26 for
            // the extra slot.
            oo.transform.FindChild("AcceptBtn/num").localPosition = new Vector3(-26, 35, 0);
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = (awardValue / 1000000).ToString();
            oo.transform.FindChild("AcceptBtn/num/num1").GetComponent<UISprite>().spriteName = (awardValue / 100000 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num2").GetComponent<UISprite>().spriteName = (awardValue / 10000 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num3").GetComponent<UISprite>().spriteName = "wang";

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num1").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num2").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num3").gameObject.SetActive(true);
        }
        else if (awardValue < 100000000)
        {
            // Example: 12345678 gives "1", "2", "3", "4" and "wang" at x = -39. A value of
            // 100000000 or more matches no branch and changes nothing.
            oo.transform.FindChild("AcceptBtn/num").localPosition = new Vector3(-39, 35, 0);
            oo.transform.FindChild("AcceptBtn/num/num0").GetComponent<UISprite>().spriteName = (awardValue / 10000000).ToString();
            oo.transform.FindChild("AcceptBtn/num/num1").GetComponent<UISprite>().spriteName = (awardValue / 1000000 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num2").GetComponent<UISprite>().spriteName = (awardValue / 100000 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num3").GetComponent<UISprite>().spriteName = (awardValue / 10000 % 10).ToString();
            oo.transform.FindChild("AcceptBtn/num/num4").GetComponent<UISprite>().spriteName = "wang";

            oo.transform.FindChild("AcceptBtn/num/num0").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num1").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num2").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num3").gameObject.SetActive(true);
            oo.transform.FindChild("AcceptBtn/num/num4").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the window from the achievement data already held in ClientSocketData. It does
    /// nothing more than refresh the button badge if the window is not open.
    /// </summary>
    public void GetAchiveInfo()
    {
        CheckActiveMessage();
        if (m_achievePanel == null)
        {
            return;
        }

        // -1 means no tab was asked for when opening, so the first tab is shown.
        if (clickedItemIndex == -1)
        {
            ClickChooseAchieve(0);
        }
        else
        {
            ClickChooseAchieve(clickedItemIndex);
        }

        // Runs after the tab is built and sets the flag on all nine tab buttons.
        UpdateAchieveAcitveMessage();
    }

    /// <summary>
    /// 成就达成时 开启左右满足的动画
    /// </summary>
    public void GetAchieveIncident()
    {
        // No pop-up is shown while the achievement button is not yet unlocked, which is the same
        // CheckIfShowIcon(13) check used for the badge.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon(13))
        {
            Debug.Log("成就还没解锁,不显示成就");
            return;
        }

        StartCoroutine(OpenAchieveIncident(1));
    }

    /// <summary>
    /// 一段时间消失
    /// </summary>
    IEnumerator OpenAchieveIncident(int index)
    {
        // The badge is switched on before the wait, so it appears even if the pop-up is delayed.
        SetActiveMessageActive(true);
        Debug.Log("OpenAchieveIncident");


        // Checks again every 0.5 s until the flag clears.
        while (ClientSocketData.createGameData.newGameDataManager.isMakeGame)
        {
            yield return new WaitForSeconds(0.5f);
        }
        Debug.Log("isNotisMakeGame ");

        if (m_achieveIncidentPanel == null)
        {

            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_achieveIncidentPanel, "Windows/AchieveView/AchieveIncidentPanel", MainScripts.GetAnchor.transform, preSetActiveIsTrue: true);
            }
            else
            {
                m_achieveIncidentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("AchieveIncidentPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, preSetActiveIsTrue: true);
            }
        }
        else
        {
            // If a pop-up already exists, no second one is made and this call ends.
            yield break;
        }

        int id = ClientSocketData.achieveData.newAchive_Read.id;
        Debug.LogError("ClientSocketData.achieveData.newAchive_Read.id =" + ClientSocketData.achieveData.newAchive_Read.id);
        // Saves the type so that tapping the pop-up can open the matching tab.
        clickedItemType = MainScripts.GetDataBase.achieve[id].m_type;
        m_achieveIncidentPanel.transform.FindChild("AchieveItem/Description").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.achieve[id].m_description;
        SetNum(MainScripts.GetDataBase.achieve[id].m_awardValue, m_achieveIncidentPanel.transform.FindChild("AchieveItem").gameObject);
        m_achieveIncidentPanel.transform.FindChild("AchieveItem/IconLv").gameObject.GetComponent<UILabel>().text = "Lv " + MainScripts.GetDataBase.achieve[id].m_iconLv;
        //奖励类型（1金币 ，2经验， 3行动力， 4钻石）
        string iconUrl = null;
        // Only award types 1, 2 and 4 set an icon. Any other type leaves the sprite name null.
        switch (MainScripts.GetDataBase.achieve[id].m_awardType)
        {
            case 1:
                iconUrl = "z_ico_gold";
                break;
            case 2:
                iconUrl = "z_ico_Fans";
                break;
            case 4:
                iconUrl = "z_ico_Diamonds";
                break;
        }
        m_achieveIncidentPanel.transform.FindChild("AchieveItem/AcceptBtn/Icon").gameObject.GetComponent<UISprite>().spriteName = iconUrl;

        // Five seconds visible, one second fading out, then destroyed. The null checks cover a
        // pop-up already destroyed by a tap in the meantime.
        yield return new WaitForSeconds(5f);
        if (m_achieveIncidentPanel != null)
        {
            TweenAlpha.Begin(m_achieveIncidentPanel, 1, 0f);
        }

        yield return new WaitForSeconds(1f);
        if (m_achieveIncidentPanel != null)
        {
            Destroy(m_achieveIncidentPanel);
        }
    }
    /// <summary>
    /// 点击成就事件
    /// </summary>
    private void ClickedAchieveIncident()
    {
        MainScripts.musicManage.PlaySingleMusic("music1003");

        if (m_achieveIncidentPanel != null)
        {
            Destroy(m_achieveIncidentPanel);
        }
        // Stops the pop-up's timer coroutine, along with any other coroutine on this component,
        // before opening the window.
        StopAllCoroutines();
        // Example: m_type 45 gives 45 / 10 - 1 = 3, the Salas tab.
        OpenAchieveVieHandle(clickedItemType / 10 - 1);
    }

    /// <summary>
    /// 打开界面飞到右上角弹出动画
    /// </summary>
    private void OpenAchieveAndShow()
    {
        MainScripts.GetScencRoot.GetComponent<ScencShow>().PlayCameraAnimation();
    }

    /// <summary>
    /// 检查是否有可领取奖励的成就
    /// </summary>
    private void CheckActiveMessage()
    {
        Achieve_Data.AchiveInfo_Read achiveInfo = ClientSocketData.achieveData.achieveInfo_Read;
        foreach (var v in achiveInfo.achieveList)
        {
            if (v.status == 1)
            {
                SetActiveMessageActive(true);
                return;
            }
        }

        SetActiveMessageActive(false);
    }

    /// <summary>
    /// 成就界面滚动条布局上的标志显示
    /// </summary>
    private void UpdateAchieveAcitveMessage()
    {
        // Type numbers 1 to 9 match the nine tabs in ShowAchieveActive.
        for (int i = 0; i < 9; i++)
        {
            UpdateAchieveAcitveByType(i + 1);
        }
    }

    /// <summary>
    /// 单独类型的验证是否完成(增加性能)
    /// </summary>
    private void UpdateAchieveAcitveByType(int type)
    {
        Achieve_Data.AchiveInfo_Read achiveInfo = ClientSocketData.achieveData.achieveInfo_Read;
        foreach (var v in achiveInfo.achieveList)
        {
            if (v.id / 10000 == type && v.status == 1)
            {
                ShowAchieveActive(type, true);
                return;
            }
        }
        ShowAchieveActive(type, false);
    }

    /// <summary>
    /// Shows or hides the flag on a tab button. The type is mapped from 1–9 to the tab's child
    /// name; any other value leaves the name empty, so the path becomes "/flag".
    /// </summary>
    private void ShowAchieveActive(int type, bool active)
    {
        Transform listTF = m_achievePanel.transform.FindChild("Button/Scroll View");
        string name = string.Empty;
        switch (type)
        {
            case 1: name = "Resource"; break;
            case 2: name = "Staff"; break;
            case 3: name = "Project"; break;
            case 4: name = "Salas"; break;
            case 5: name = "Grade"; break;
            case 6: name = "Movement"; break;
            case 7: name = "Rank"; break;
            case 8: name = "City"; break;
            case 9: name = "Equip"; break;
        }
        listTF.transform.FindChild(name + "/flag").gameObject.SetActive(active);
    }

    /// <summary>
    /// 设置打开成就界面按钮右上角标志小点活动
    /// </summary>
    private void SetActiveMessageActive(bool isActive)
    {
        // Leaves the badge unchanged while the achievement button is not unlocked.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon(13))
        {
            return;
        }

        //成就按钮右上小灯显示
        Transform m_mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform achieveFlagTF = m_mainPane.FindChild("Buttom-Left-Btns/Btns/achieve/newMessage");
        if (isActive)
        {
            achieveFlagTF.gameObject.SetActive(true);
        }
        else
        {
            achieveFlagTF.gameObject.SetActive(false);
        }
    }
}
