/*
 * Runs the user-centre settings panel and the contact-us feedback panel. Each prefab is loaded
 * from local resources in the editor or from a downloaded asset bundle otherwise, and then filled
 * from shared player and socket data. The fast-battle preference is kept in ifUpSpeed and
 * persisted in PlayerPrefs under SPEENSAVENAME with an inverted encoding, where 0 means fast. The
 * music and speed toggles each show exactly one of two child objects. Typed feedback enables the
 * send button, and sending writes the content into the socket message and disables the button
 * until SentToUseReturn handles the server result.
 */
using UnityEngine;
using System.Collections;

public class UserCenterPanelHandle : MonoBehaviour {
    GameObject m_UserCenterPanel;
    GameObject m_ContactUsPanel;
    UILabel contactText;

    //----------------设置-------------------------
    public bool ifUpSpeed = true;
    /// <summary>
    /// PlayerPrefs key for the speed setting. The stored value 0 means fast battle on and 1 means
    /// off, as written by SetSpeedState.
    /// </summary>
    string SPEENSAVENAME = "upSpeed";

    void Start()
    {
        if (PlayerPrefs.HasKey(SPEENSAVENAME))
        {
            int stateFlag = PlayerPrefs.GetInt(SPEENSAVENAME);
            Debug.LogError("flag" + stateFlag);
            // Inverted encoding: a stored 0 becomes true and any other value becomes false. With
            // no saved key, ifUpSpeed keeps its default of true.
            ifUpSpeed = stateFlag == 0 ? true : false;
        }
    }
    void OpenUserCenterPanel()
    {
        // Editor builds load the prefab synchronously. Other builds download the bundle in a
        // coroutine, so initViewData runs only after the download completes.
        if (MainScripts.isEditor)
            UserCenterPanel_editor();
        else
            StartCoroutine(UserCenterPanel_Ie());
    }

    void UserCenterPanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_UserCenterPanel, "Windows/UserCenter/UserCenterPanel", MainScripts.GetAnchor.transform, true);
        initViewData();
    }
    IEnumerator UserCenterPanel_Ie()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "UserCenterPanel", Resource_Type.Resource_Windows));
        m_UserCenterPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("UserCenterPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initViewData();
    }
    /// <summary>
    /// The account name and "bound" text replace the default row, and the binding button is hidden,
    /// only when isBand is 1. Otherwise the prefab's own content stays.
    /// </summary>
    void initViewData()
    {
        //绑定了之后的显示
        if (MainScripts.playDataManage.company.companyInfo.isBand == 1)
        {
            m_UserCenterPanel.transform.Find("contents/titleTxt1").GetComponent<UILabel>().text = "帐号名称:";
            m_UserCenterPanel.transform.Find("contents/contentTxt").GetComponent<UILabel>().text = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.playAccount + "(已绑定)";
            m_UserCenterPanel.transform.Find("contents/BindingBtn").gameObject.SetActive(false);
        }
        //音效的开关
        bool nowOpen = MainScripts.musicManage.isOpenMusic;
        SetMusicButton(nowOpen);
        //快速战斗的开关
        if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() > 0)   //大于0级别
        {
            SetSpeedButton(ifUpSpeed);          //true快速 false 正常
        }
        else {
            SetSpeedButton(false);
        }
    }
    /// <summary>
    /// Music on activates the "close" child and hides "open"; music off does the reverse, so
    /// exactly one is visible.
    /// </summary>
    void SetMusicButton(bool nowOpen)
    {
        if (nowOpen)
        {
            m_UserCenterPanel.transform.FindChild("contents/music/close").gameObject.SetActive(true);
            m_UserCenterPanel.transform.FindChild("contents/music/open").gameObject.SetActive(false);
        }
        else
        {
            m_UserCenterPanel.transform.FindChild("contents/music/close").gameObject.SetActive(false);
            m_UserCenterPanel.transform.FindChild("contents/music/open").gameObject.SetActive(true);
        }
    }
    public void UserCenterClosePanel()
    {
        // The null check makes repeated close calls do nothing. Clearing the field lets later code
        // tell that the panel is gone.
        if (m_UserCenterPanel != null)
        {
            LoadingResourceType.DestoryObject(m_UserCenterPanel);
            m_UserCenterPanel = null;
        }
    }
    void ContactUsButtonClickHandle()
    {
        // The null guard stops a second click from loading another contact panel while one is held
        // in the field.
        if (m_ContactUsPanel == null)
        {
            if (MainScripts.isEditor)
                ContactUsPanel_editor();
            else
                StartCoroutine(ContactUsPanel_Ie());
        }
    }
    void ContactUsPanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_ContactUsPanel, "Windows/UserCenter/ContactUsPanel", MainScripts.GetAnchor.transform, true);
        initContactUsViewData();
    }
    IEnumerator ContactUsPanel_Ie()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "ContactUsPanel", Resource_Type.Resource_Windows));
        m_ContactUsPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("ContactUsPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initContactUsViewData();
    }
    void initContactUsViewData()
    {
        if (m_ContactUsPanel != null)
        {
            contactText = m_ContactUsPanel.transform.Find("contents/Panel/InputTxt/contentTxt").GetComponent<UILabel>();
            // Previously sent feedback is shown in a locked input when the server reported result
            // 1 and content exists. Otherwise the text-change handler is subscribed so the send
            // button follows the input.
            if (ClientSocketData.mail_Data.contactUs_Read.result == 1 && !string.IsNullOrEmpty(ClientSocketData.mail_Data.contactUs_Write.content))
            {
                ClickContactUsTxtHandle();
                contactText.text = ClientSocketData.mail_Data.contactUs_Write.content;
            }
            else
            {
                contactText.OnLabelTextChangeEvent += ContactUsTextChangeHandle;
            }
        }
    }
    /// <summary>
    /// Send is enabled for any non-empty text. Drag scrolling of the input turns on only beyond 40
    /// characters: 41 characters enables it, 40 does not.
    /// </summary>
    void ContactUsTextChangeHandle()
    {
        if (m_ContactUsPanel != null)
        {
            if (contactText.text.Length > 0)
            {
                SendButtonIsOk(true);
            }
            else
            {
                SendButtonIsOk(false);
            }
            if (contactText.text.Length > 40)
            {
                m_ContactUsPanel.transform.Find("contents/Panel/InputTxt").GetComponent<UIDragScrollView>().enabled = true;
            }
            else
            {
                m_ContactUsPanel.transform.Find("contents/Panel/InputTxt").GetComponent<UIDragScrollView>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Swaps the button background sprite and toggles its BoxCollider together, so a disabled
    /// button both looks disabled and ignores clicks.
    /// </summary>
    void SendButtonIsOk(bool isTrue)
    {
        if (m_ContactUsPanel != null)
        {
            if (isTrue)
            {
                m_ContactUsPanel.transform.Find("contents/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";

            }
            else
            {
                m_ContactUsPanel.transform.Find("contents/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
            }
            m_ContactUsPanel.transform.Find("contents/okBtn").GetComponent<BoxCollider>().enabled = isTrue;
        }
    }
    /// <summary>
    /// Hides the TextBg object and disables the input's UIGameButtonMessage, which keeps the shown
    /// content from being edited through that button.
    /// </summary>
    void ClickContactUsTxtHandle()
    {
        if (m_ContactUsPanel != null)
        {
            m_ContactUsPanel.transform.Find("contents/TextBg").gameObject.SetActive(false);
            m_ContactUsPanel.transform.Find("contents/Panel/InputTxt").GetComponent<UIGameButtonMessage>().enabled = false;
        }
    }
    /// <summary>
    /// Copies the label text into the outgoing contact message and sends it with the arguments 25
    /// and 5 through the game TCP write cache. It then disables send until SentToUseReturn handles
    /// the reply.
    /// </summary>
    void SendToContactUsClickHandle()
    {
        if (contactText != null)
        {
            ClientSocketData.mail_Data.contactUs_Write.content = contactText.text;
            ClientSocketData.mail_Data.contactUs_Write.Send(25, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            SendButtonIsOk(false);
        }
    }
    /// <summary>
    /// Reply handler for feedback: result 0 closes the panel, and any other result re-enables send
    /// if the input still has text.
    /// </summary>
    public void SentToUseReturn()
    {
        if (m_ContactUsPanel != null)
        {
            //意见反馈
            if (ClientSocketData.mail_Data.contactUs_Read.result == 0)
            {
                ContactUsCloseClickHandle();
            }
            else
            {
                if (contactText.text.Length > 0)
                {
                    SendButtonIsOk(true);                   //能点击发送协议
                }
            }
        }
    }
    /// <summary>
    /// Also clears contactText, so SendToContactUsClickHandle does nothing after the panel is
    /// closed.
    /// </summary>
    void ContactUsCloseClickHandle()
    {
        LoadingResourceType.DestoryObject(m_ContactUsPanel);
        m_ContactUsPanel = null;
        contactText = null;
    }
    void ChangeAccountBtn()      //切换账号按钮
    {
        // On the Ios_PP platform this returns without doing anything. Other platforms close the
        // user centre first and then hand over to BackToLogin.
        if (ClientSocketData.platform == PlatformType.Ios_PP)
        {
            return;
        }
        UserCenterClosePanel();
        MainScripts.GetAnchor.GetComponent<BackToLogin>().BackToLoginHandle();
    }
    void LogoutHandle()      //切换账号返回
    {
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("账号切换成功，请重新启动游戏", "账号切换成功，请重新启动游戏", TipClickOk_Type.type_resetGame, false);
    }
    /// <summary>
    /// Index 0 turns music on and any other index turns it off. The manager state and the toggle
    /// display are updated together.
    /// </summary>
    void OpenMusic(int index)
    {
        if (index == 0)
        {
            MainScripts.musicManage.SetMusicOpenState(true);
            SetMusicButton(true);
        }
        else
        {
            MainScripts.musicManage.SetMusicOpenState(false);
            SetMusicButton(false);
        }
    }
    /// <summary>
    /// Index 0 asks for fast mode, which needs a VIP level above 0. Without it, VIP tip 6 is shown
    /// and neither the buttons nor the preference change. Any other index switches to normal.
    /// </summary>
    void OpenSpeed_Click(int index)
    {
        if (index == 0)
        {
            if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() <= 0)
            {
                MainScripts.GetAnchor.GetComponent<VipHandle>().ShowVipTips(6);
                return;
            }
            SetSpeedButton(true);
            SetSpeedState(true);
        }
        else
        {
            SetSpeedButton(false);
            SetSpeedState(false);
        
        }
    }
    void SetSpeedButton(bool nowOpen)
    {
        if (nowOpen)
        {
            m_UserCenterPanel.transform.FindChild("contents/upSpeed/upspeed").gameObject.SetActive(true);
            m_UserCenterPanel.transform.FindChild("contents/upSpeed/normal").gameObject.SetActive(false);
        }
        else
        {
            m_UserCenterPanel.transform.FindChild("contents/upSpeed/upspeed").gameObject.SetActive(false);
            m_UserCenterPanel.transform.FindChild("contents/upSpeed/normal").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Updates ifUpSpeed and stores 0 for on or 1 for off. It does not refresh the buttons, which
    /// is why OpenSpeed_Click calls SetSpeedButton with it.
    /// </summary>
    public void SetSpeedState(bool isOpen)
    {
        
        int value = isOpen ? 0 : 1;
        ifUpSpeed = isOpen;
        PlayerPrefs.SetInt(SPEENSAVENAME, value);
    }
}
