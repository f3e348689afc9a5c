/*
 * Opens the decision window, which loads a panel under the anchor and scales it in. When the tween
 * ends it switches to one of three tabs, and the content panels for those tabs belong to other
 * handlers on the same anchor. The requested tab waits in currentIndex because the tween callback
 * does the switching, not the opener. A tab switch only shrinks the previous tab panel to zero
 * scale and shows or creates the new one, so tab panels persist while the window is open.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 决策界面
/// </summary>
public class DecisionViewHandle : MonoBehaviour
{
    /// <summary>
    /// The loaded window instance. The editor path reuses it when already set, while the bundle
    /// path instantiates a fresh one on every open.
    /// </summary>
    public GameObject m_decisionView;
    /// <summary>
    /// Content panel of the active tab, kept so the next switch can shrink it to zero scale.
    /// </summary>
    public GameObject m_currentView;
	
    /// <summary>
    /// Tab to open once the scale-in tween finishes; LoadWindowsOnfinished reads it.
    /// </summary>
    public int currentIndex;

    /// <summary>
    /// 开启决策界面。
    /// </summary>
    /// <param name="index">Index:为0是市场研究，1是渠道授权，2是引擎升级</param>
    public void OpenDecisionView(int index = 0)
    {
        // Returns without doing anything while the main view disallows the decision button.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.decisionBtn)) { return; }

        Debug.Log("OpenDecisionView");

        if (MainScripts.isEditor)
        {
            MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);

            // Loads the prefab only on first open; later opens reuse the same object.
            if (m_decisionView == null)
            {
                LoadingResourceType.GetResourceLoad(out m_decisionView, "Windows/DecisionView/DecisionPanel", MainScripts.GetAnchor.transform);
            }
            // The name matters because tab handlers such as the engine panel locate their parent
            // with FindChild("DecisionPanel").
            m_decisionView.transform.name = "DecisionPanel";

            // The tween component's onFinished receives the callback below, so one is added when
            // the prefab lacks it.
            TweenScale ts = m_decisionView.GetComponent<TweenScale>();
            if (ts == null)
            {
                ts = m_decisionView.AddComponent<TweenScale>();
            }

            // Stored before the tween starts so the finish callback opens the requested tab.
            currentIndex = index;
            TweenScale.Begin(m_decisionView, 0.3f, Vector3.one);
            EventDelegate.Add(ts.onFinished, LoadWindowsOnfinished);
              //发送获取发动机信息
             ClientSocketData.decisionData.engineInfo_Write.Send(16, 2, ClientSocketData.clientTcp_Game.clientTcp.writeCache);  
        }
        else
        {
            // Outside the editor the panel comes from an asset bundle, so loading runs as a
            // coroutine and the tab opens only after it completes.
            StartCoroutine(LoadDecisionView(index));
        }
        // Runs straight away in both paths, so in the bundle path the mask shows before the panel
        // exists.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
    }
    IEnumerator LoadDecisionView(int temp)
    {


        // Waits for the bundle download to finish before instantiating from it.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,
                   "DecisionPanel", Resource_Type.Resource_Windows));

        m_decisionView = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("DecisionPanel",
               MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);

        m_decisionView.transform.name = "DecisionPanel";

        TweenScale ts = m_decisionView.GetComponent<TweenScale>();
        if (ts == null)
        {
            ts = m_decisionView.AddComponent<TweenScale>();
        }

        currentIndex = temp;
        TweenScale.Begin(m_decisionView, 0.3f, Vector3.one);
        EventDelegate.Add(ts.onFinished, LoadWindowsOnfinished);
    }
    /// <summary>
    ///选择界面展开完后，开始打开对应的子界面
    /// </summary>
    void LoadWindowsOnfinished()
    {
        // Opens the tab saved by the opener.
        ChooseDecison(currentIndex);
    }

    /// <summary>
    /// 选择不同的判断结果
    /// </summary>
    /// <param name="index">Index:为0是市场研究，1是渠道授权，2是引擎升级</param>
    void ChooseDecison(int index)
    {
        // The red dots are refreshed on every tab switch, before anything else.
        UpdatedecisionNewMessage();
        // The previous tab is hidden by zero scale rather than destroyed, so returning to it only
        // rescales it.
        if (m_currentView != null)
            m_currentView.transform.localScale = Vector3.zero;
        Transform chooseBtn = m_decisionView.transform.FindChild("ChooseButton");
        // The selected tab's label gets the first colour and the other two get the second; for
        // example, index 1 lights only AuthorizeChannel.
        chooseBtn.FindChild("Research/name").gameObject.GetComponent<UILabel>().color = index == 0 ? new Color(0.91764706f, 0.9647059f, 0.99215686f) : new Color(0f, 0.2627451f, 0.45490196f);
        chooseBtn.FindChild("AuthorizeChannel/name").gameObject.GetComponent<UILabel>().color = index == 1 ? new Color(0.91764706f, 0.9647059f, 0.99215686f) : new Color(0f, 0.2627451f, 0.45490196f);
        chooseBtn.FindChild("Engine/name").gameObject.GetComponent<UILabel>().color = index == 2 ? new Color(0.91764706f, 0.9647059f, 0.99215686f) : new Color(0f, 0.2627451f, 0.45490196f);

        // Points the explain button at an entry offset by the tab, so index 2 gives 14.
        m_decisionView.transform.FindChild("ExplainBtn").gameObject.GetComponent<UIGameButtonMessage>().index = 12 + index;
        switch (index)
        {
            case 0:
                chooseBtn.FindChild("Research/Research").gameObject.GetComponent<UIToggle>().isChecked = true;
                // Each case creates its tab panel through the owning handler when it does not
                // exist yet, and otherwise restores its scale to one.
                if (MainScripts.GetAnchor.GetComponent<ResearchPanelHandle>().m_researchPanel == null)
                {
                    MainScripts.GetAnchor.GetComponent<ResearchPanelHandle>().OpenResearchHandle();
                }
                else
                {
                    MainScripts.GetAnchor.GetComponent<ResearchPanelHandle>().m_researchPanel.transform.localScale = Vector3.one;
                }
                m_currentView = MainScripts.GetAnchor.GetComponent<ResearchPanelHandle>().m_researchPanel;
                break;
            case 1:
                chooseBtn.FindChild("AuthorizeChannel/AuthorizeChannel").gameObject.GetComponent<UIToggle>().isChecked = true;
                if (MainScripts.GetAnchor.GetComponent<AuthorizeChannelPanelHandle>().m_channelPanel == null)
                {
                    MainScripts.GetAnchor.GetComponent<AuthorizeChannelPanelHandle>().OpenChannelHandle();
                }
                else
                {
                    MainScripts.GetAnchor.GetComponent<AuthorizeChannelPanelHandle>().m_channelPanel.transform.localScale = Vector3.one;
                }
                m_currentView = MainScripts.GetAnchor.GetComponent<AuthorizeChannelPanelHandle>().m_channelPanel;
                break;
            case 2:
                chooseBtn.FindChild("Engine/Engine").gameObject.GetComponent<UIToggle>().isChecked = true;
                if (MainScripts.GetAnchor.GetComponent<EngineUpgradeViewhHandle>().m_enginePanel == null)
                {
                    MainScripts.GetAnchor.GetComponent<EngineUpgradeViewhHandle>().OpenEngineUpgradeHandle();
                }
                else
                {
                    MainScripts.GetAnchor.GetComponent<EngineUpgradeViewhHandle>().m_enginePanel.transform.localScale = Vector3.one;
                }
                m_currentView = MainScripts.GetAnchor.GetComponent<EngineUpgradeViewhHandle>().m_enginePanel;
                break;
        }
    }
    /// <summary>
    /// 更新toggle 上的提示红点
    /// </summary>
    public void UpdatedecisionNewMessage()
    {

        // Only the research and channel tabs get a dot, shown while the matching count is above
        // zero.
        if (MainScripts.playDataManage.MyNewResearch > 0)
        {
            m_decisionView.transform.FindChild("ChooseButton/Research/newMessage").gameObject.SetActive(true);
        }
        else
        {
            m_decisionView.transform.FindChild("ChooseButton/Research/newMessage").gameObject.SetActive(false);
        }
        if (MainScripts.playDataManage.MyNewChannel > 0)
        {
            m_decisionView.transform.FindChild("ChooseButton/AuthorizeChannel/newMessage").gameObject.SetActive(true);
        }
        else
        {
            m_decisionView.transform.FindChild("ChooseButton/AuthorizeChannel/newMessage").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭决策界面
    /// </summary>
    void CloseDecisionView()
    {
        // Undoes the mask and background shown on open before destroying the window, then
        // refreshes the main view's new-message data.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        MainScripts.musicManage.PlaySingleMusic("music1003");
        LoadingResourceType.DestoryObject(m_decisionView);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().updateNewMessageData();
    }

}
