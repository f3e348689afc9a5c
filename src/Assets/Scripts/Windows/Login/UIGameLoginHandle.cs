/*
 * Runs the client's login flow as a Unity component. It waits for the login socket, then logs in
 * with saved credentials, registers a device-based account, or shows the login panel, depending on
 * platform and PlayerPrefs. The public handler methods read reply fields on
 * ClientSocketData.loginData and either reopen the panel or move on to server selection. Entering
 * a server opens a second game socket; once it connects, the listed role is entered or role
 * creation starts. Fields such as playerInfo, register_account, isMachineHandle and serverId carry
 * state from a request to the handler of its reply, and the reconnect methods reuse what
 * playerInfo cached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

using System.Text.RegularExpressions;

/// <summary>
/// Holds the login state for one session and moves from account login through server choice to game
/// entry; each step is a request whose reply is processed by one of the public handlers below.
/// </summary>
public class UIGameLoginHandle : MonoBehaviour
{

    /// <summary>
    /// Session record filled in stages: account and password at verify time, game server address in
    /// EnterServer, and server and role ids in EnterGame. The reconnect methods read these back to
    /// repeat the same requests.
    /// </summary>
    public PlayerInfo playerInfo;

    public string playAccount;

    private string passWord;

    /// <summary>
    /// Accounts remembered on this device, most recent first because AddPlayerAccount inserts at
    /// index 0. SavePlayAccount mirrors the list into PlayerPrefs and LoadPlayAccount rebuilds it
    /// from there.
    /// </summary>
    private List<PlayAccount> playAccountList;

    /// <summary>
    /// Role id sent by EnterGame and CreatAfterEnterGame; EnterGame replaces it with the server
    /// list's nRoleId whenever that value is nonzero.
    /// </summary>
    public int playerId;

    /// <summary>
    /// Selected game server id, set by ChooseServer or AudoEnterServer. EnterServer,
    /// ConGameSocketSucessHandle and the enter-game requests use it as the key into GameServerList.
    /// </summary>
    public int serverId;

    /// <summary>
    /// Server entries keyed by gameServerID, built by SetGameServerList. Indexing it with an id
    /// that is not present throws KeyNotFoundException, so SetGameServerList must run for the
    /// current list before ConGameSocketSucessHandle, returnPPAccount or EnterGame.
    /// </summary>
    public Dictionary<int, Login_Data.Read_Login_Data_GameServerList_List> GameServerList;

    /// <summary>
    /// Login UI instance, created lazily by RoadLoginPanel and destroyed by EnterServer. Every
    /// panel method finds children by path such as "Login/PlayerInfo", so those paths must match
    /// the prefab's hierarchy.
    /// </summary>
    public GameObject LoginPanel;

    /// <summary>
    /// One remembered account and password pair; index i is stored under the PlayerPrefs keys
    /// "playAccount"+i and "playPassWord"+i.
    /// </summary>
    private struct PlayAccount
    {
        public string account;
        public string passWord;
    }


    public string old, now;



    /// <summary>
    /// Mode given to LoginStartHandle and read later by StartLogin: 1 opens the manual login panel
    /// (ChangeAccountButton passes 1), and any other value tries saved credentials or a device
    /// registration.
    /// </summary>
    private int LoaginFlag;

    /// <summary>
    /// Set when a device-based registration is sent, so Register_Handle turns the reply into an
    /// automatic verify instead of treating it as a form registration; cleared once that reply is
    /// handled.
    /// </summary>
    private bool isMachineHandle;

    /// <summary>
    /// Whether StartLogin found saved credentials. GetResultHandle uses it to choose between an
    /// account change and a new device registration.
    /// </summary>
    private bool ifHavePlayerPrefs;

    /// <summary>
    /// Credentials from the last registration request, kept until Register_Handle needs them to
    /// verify or to save them after the reply arrives.
    /// </summary>
    private string register_account;

    private string register_password;

    /// <summary>
    /// Flag parsed by GetResultHandle from the leading 'Y' or 'N' of its key.
    /// </summary>
    private bool ifMark;

    /// <summary>
    /// Platform code sent in every verify, register and enter-game request. Start maps
    /// ClientSocketData.platform to 1 through 5; any platform not listed there keeps the default 1.
    /// </summary>
    public int PlatformId = 1;


 
    //获取用户账号数据

    public class PlateformLoginData
    {
       /// <summary>
       /// PlayerPrefs keys and in-memory caches for the account name and id that
       /// AndroidLoginSuccess sends. Each value is created once per device and reused on later
       /// runs.
       /// </summary>
       private const string PLAYERPRE_ACCNAME = "playerpre_accname";

       private const string PLAYERPRE_Aid = "playerpre_aid";

       /// <summary>
       /// Cached account name; an empty value means it has not been loaded yet, so GetAccname reads
       /// PlayerPrefs only on the first call of a run.
       /// </summary>
       private static string accname = string.Empty;

       /// <summary>
       /// Cached id; zero means not loaded yet.
       /// </summary>
       private static long aid = 0;

       /// <summary>
       /// Returns the cached name, otherwise the stored one, otherwise the device's unique
       /// identifier, which is then stored so later runs get the same name.
       /// </summary>
       public static string GetAccname()
       {

           if (accname != string.Empty)
           {
             return accname;           
           }

           if (PlayerPrefs.HasKey(PLAYERPRE_ACCNAME))
           {
             accname = PlayerPrefs.GetString(PLAYERPRE_ACCNAME);
           }
           else
           {
               // First run on this device: the device identifier becomes the account name. Save
               // writes it to disk now instead of waiting for application quit.
               accname = SystemInfo.deviceUniqueIdentifier;
               PlayerPrefs.SetString(PLAYERPRE_ACCNAME, accname);
               PlayerPrefs.Save();
           }
           
           return accname;
       }

       /// <summary>
       /// Returns the cached id, otherwise the stored one, otherwise a new id built from the
       /// current time by CommonFunction.ConvertDateTimeToInt, which is then stored.
       /// </summary>
       public static long GetAid()
       {

           if (aid != 0)
           {
               return aid;
           }


           if (PlayerPrefs.HasKey(PLAYERPRE_Aid))
           {
               // PlayerPrefs holds only 32-bit ints, so the stored id comes back as an int widened
               // to long.
               aid = PlayerPrefs.GetInt(PLAYERPRE_Aid);
           }
           else
           {
               aid =CommonFunction.ConvertDateTimeToInt(System.DateTime.Now);
               // If aid exceeds the int range, the cast keeps only its low 32 bits, so the value
               // read on a later run can differ from the one this run returns.
               PlayerPrefs.SetInt(PLAYERPRE_Aid, (int)aid);
               PlayerPrefs.Save();
           }

           return aid;
       }
    }

    //获取用户账号数据end






    private string MYACCOUNT = "我的账号";

    /// <summary>
    /// Sets PlatformId from the platform (for example Android_Yijie gives 5 and Ios_PP gives 4),
    /// creates the session objects, loads remembered accounts and starts polling the login socket.
    /// playAccountList must exist before LoadPlayAccount clears and fills it.
    /// </summary>
    void Start()
    {
        switch (ClientSocketData.platform)
        {
            case PlatformType.APPSTORE:
                PlatformId = 1;
                break;

            case PlatformType.Android_360:
                PlatformId = 2;
                break;

            case PlatformType.Android_91:
                PlatformId = 3;
                break;

            case PlatformType.Ios_PP:
                PlatformId = 4;
                break;

            case PlatformType.Android_Yijie:
                PlatformId = 5;
                break;
        }

        playerInfo = new PlayerInfo();

        playAccountList = new List<PlayAccount>();

        LoadPlayAccount();

        StartCoroutine(LoginStartHandle(0));



    
    }





    /// <summary>
    /// Static switch read by EnterOrUpdateServerList after a failed game entry: true re-enters the
    /// first listed server, false redraws the server list.
    /// </summary>
    public static bool isAudoSelectChannel = true;



    /// <summary>
    /// Polls until the login socket reports success with LoadingAssetBundle.loadShader set, or
    /// reports failure. On success it sends the version request, then runs StartLogin for the App
    /// Store or the platform panel otherwise, and hides the link overlay. On failure it shows the
    /// reconnect prompt.
    /// </summary>
    public IEnumerator LoginStartHandle(int flag = 0)
    {
        // Kept in a field because StartLogin, started later, reads it.
        LoaginFlag = flag;

		if (ClientSocketData.clientTcp != null &&
            ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.Enum_SocketLinkState_Success
            && LoadingAssetBundle.loadShader)
        {
            // The version request is queued on the write cache before any login request.
            ClientSocketData.loginData.getVersion_Write.send(ClientSocketData.clientTcp.clientTcp.writeCache);

            if (ClientSocketData.platform == PlatformType.APPSTORE)
            {
                StartCoroutine(StartLogin());
            }
            else
            {
                StartCoroutine(OpenLoginPanelByPlatform());
            }

            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();

        }
        else if (ClientSocketData.clientTcp != null &&
            ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.Enum_SocketLinkState_Fail)
        {
            DisconnectLinkTips();
            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else
        {
            // No result yet, clientTcp is null, or shaders are not loaded: wait half a second,
            // then start a new copy with the same flag, letting this one end.
            yield return new WaitForSeconds(0.5f);

            StartCoroutine(LoginStartHandle(LoaginFlag));
        }
    }




    /// <summary>
    /// Waits until the panel exists, then takes one of three paths. Flag 1 shows the manual login
    /// form. Saved credentials under SaveName.PlayAccount are sent as a verify request. With
    /// nothing saved, a device-string account is registered, and Register_Handle follows the reply
    /// with a verify.
    /// </summary>
    public IEnumerator StartLogin()
    {
        yield return StartCoroutine(RoadLoginPanel());

        if (LoaginFlag == 1)
        {
            StartCoroutine(OpenLoginPanel());
        }
        else
        {
            string playAccountStr = string.Empty;

            string playPassWordStr = string.Empty;

            if (PlayerPrefs.HasKey(SaveName.PlayAccount))
            {

                playAccountStr = PlayerPrefs.GetString(SaveName.PlayAccount);

                // Reads the password key without checking it; PlayerPrefs.GetString returns an
                // empty string when the key is absent.
                playPassWordStr = PlayerPrefs.GetString(SaveName.PlayPassWord);

                ifHavePlayerPrefs = true;

                Debug.Log("\n本地有记录");

           




                Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
                verify.PlatformAccount = playAccountStr;
                verify.PlatformPass = playPassWordStr;
                verify.PlatformId = PlatformId;
                // Copied into playerInfo so Login_Handle can save them on success and
                // AgainLink_Login can resend them.
                playerInfo.playAccount = playAccountStr;
                playerInfo.passWord = playPassWordStr;
                playerInfo.PlatformId = PlatformId;

                Debug.Log("verify.PlatformId " + verify.PlatformId);

                // Same arguments (10, 1) as every other verify request in this class; Login_Handle
                // processes the reply.
                ClientSocketData.loginData.SendLogin_Date_Verify(10,
                   1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);


            }
            else
            {

                Debug.Log("\n\n本地有无记录");
     
                //机器码注册

                isMachineHandle = true;

                ifHavePlayerPrefs = false;

                // The device string serves as both account and password. isMachineHandle, set just
                // above, makes Register_Handle send a verify with these values once the reply
                // arrives.
                register_account = CommonFunction.DeviceStr();
                register_password = CommonFunction.DeviceStr();

                Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();


                RegisterAccount.PlatformAccount = register_account;
                RegisterAccount.PlatformId = PlatformId;
                RegisterAccount.PlatformPass = register_password;
                // Device registrations send isMachine 0, while the form-based Register_Event sends
                // 1.
                RegisterAccount.isMachine = 0;
                RegisterAccount.device = "0";
                RegisterAccount.device = "Android";

                Debug.Log("PlatformAccount:" + register_account + "device:" + RegisterAccount.device);

                ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20,
                RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);

            }
        }
    }






    /// <summary>
    /// Verifies with an SDK-supplied identity: Uid is sent as both account and password, and the
    /// session id and sdk name are attached. playerInfo keeps Uid, PlatformId and sdk for later
    /// enter-game requests.
    /// </summary>
    public void LoginByPlatform(string platformAccount,string Uid,string SID,string sdk)
    {

        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
        playerInfo.playAccount = Uid;

  

        verify.PlatformAccount = Uid;
         verify.PlatformPass = Uid;
       verify.PlatformId = PlatformId;
       verify.sID = SID;
       verify.sdk = sdk;
         Debug.Log("verify.PlatformId " + verify.PlatformId);

        ClientSocketData.loginData.SendLogin_Date_Verify(10,
           1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);

        playerInfo.PlatformId = PlatformId;
        playerInfo.Sdk = sdk;
    }

    /// <summary>
    /// Dispatches a platform login. The three Android platforms go through AndroidLogin, Ios_PP
    /// only logs, and the App Store or any unlisted platform does nothing.
    /// </summary>
    void Login_EventByPlatform()
    {

        switch (ClientSocketData.platform)
        {
            case PlatformType.Android_360:
            case PlatformType.Android_Yijie:

                AndroidLogin();
                break;


            case PlatformType.Android_91:

                AndroidLogin();
                break;


            case PlatformType.Ios_PP:
                Debug.LogError("LogError   Login_EventByPlatform------open ppsdk showLoginView");
                break;

        }

    }

    void AndroidLogin()
    {
       AndroidLoginSuccess();

    }

    /// <summary>
    /// Sends a platform login with the per-device name and id from PlateformLoginData and records
    /// the name in playerInfo, which EnterGame sends as platformAccount.
    /// </summary>
    public void AndroidLoginSuccess()
    {
        string accName = PlateformLoginData.GetAccname();
        Debug.Log("accName" + accName);
        long id = PlateformLoginData.GetAid();
        Debug.Log("aid" + id);

        ClientSocketData.loginData.plateformLogin_Write.Send(accName, id, PlatformId, ClientSocketData.clientTcp.clientTcp.writeCache);

        playerInfo.playAccount = accName;

    }

    /// <summary>
    /// Fills the platform login writer with fixed literal values and sends it. It is static, so it
    /// does not touch playerInfo or PlatformId.
    /// </summary>
    static void LoginPlatefrom()
    {
        
        ClientSocketData.loginData.plateformLogin_Write.Accname = "test1";
        ClientSocketData.loginData.plateformLogin_Write.Aid = 1238912738123;
        ClientSocketData.loginData.plateformLogin_Write.platform = 5;
        ClientSocketData.loginData.plateformLogin_Write.send(ClientSocketData.clientTcp.clientTcp.writeCache);
    }



    /// <summary>
    /// Shows only the LoginPlatform section of the panel. While isFirstLogin is true on a
    /// non-App-Store platform, it logs in at once through AndroidLogin.
    /// </summary>
    private IEnumerator OpenLoginPanelByPlatform()
    {
        yield return StartCoroutine(RoadLoginPanel());
        LoginPanel.transform.FindChild("LoginPlatform").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Server").gameObject.SetActive(false);

        if (ClientSocketData.platform != PlatformType.APPSTORE && isFirstLogin)
        {
            AndroidLogin();
            yield break;
        }

    }

    //让登陆平台蒙版显示
    void BackLoginPanelShow()
    {
        switch (ClientSocketData.platform)
        {
            case PlatformType.Ios_PP:
                break;

            default:
                break;

        }


    }

    /// <summary>
    /// Returns the device unique identifier without hyphens, so "ab-12-cd" becomes "ab12cd". A
    /// remembered account equal to this value is displayed as MYACCOUNT, and Login_Event maps
    /// MYACCOUNT back to it.
    /// </summary>
    string deviceStr()
    {

        string deviceStr;

        deviceStr = SystemInfo.deviceUniqueIdentifier;

        deviceStr = deviceStr.Replace("-", string.Empty);

        return deviceStr;
    }

    /// <summary>
    /// Gates the automatic AndroidLogin in OpenLoginPanelByPlatform.
    /// </summary>
    private bool isFirstLogin = true;

    /// <summary>
    /// Creates LoginPanel only if it is missing: from Resources in the editor, and from a
    /// downloaded asset bundle otherwise. Callers yield on this coroutine so the panel exists
    /// before they look up its children.
    /// </summary>
    public IEnumerator RoadLoginPanel()
    {
        if (LoginPanel == null)
        {

            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out LoginPanel, "Windows/Login/LoginPanel",
                             MainScripts.GetAnchor.transform, true);
            }
            else
            {

                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,
               "LoginPanel", Resource_Type.Resource_Windows));

                LoginPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("LoginPanel",
                MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
    }


    //打开登录面板
    public IEnumerator OpenLoginPanel()
    {
        // Platforms other than the App Store get the platform section instead of the account form.
        if (ClientSocketData.platform != PlatformType.APPSTORE)
        {
            StartCoroutine(OpenLoginPanelByPlatform());
            yield break;
        }

        yield return StartCoroutine(RoadLoginPanel());

        LoginPanel.transform.FindChild("Login").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("Server").gameObject.SetActive(false);

        Transform PlayerInfo = LoginPanel.transform.FindChild("Login/PlayerInfo");

        if (PlayerPrefs.HasKey(SaveName.PlayAccount))
        {
            playerInfo.playAccount = PlayerPrefs.GetString(SaveName.PlayAccount);
            Debug.Log("playAccount:" + playerInfo.playAccount);

            // A saved account equal to this device's id is shown as MYACCOUNT, and Login_Event
            // converts it back before sending.
            if (playerInfo.playAccount.Equals(deviceStr()))
            {
                PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value = MYACCOUNT;
            }
            else
            {
                PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value = playerInfo.playAccount;
            }
        }

        if (PlayerPrefs.HasKey(SaveName.PlayPassWord))
        {
            playerInfo.passWord = PlayerPrefs.GetString(SaveName.PlayPassWord);
            Debug.Log("passWord loaded");
            PlayerInfo.FindChild("password/Input").GetComponent<UIInput>().value = playerInfo.passWord;
        }

        // The dropdown button and rebuilt list appear only with two or more remembered accounts;
        // with zero or one, the button is hidden and the list is not rebuilt.
        if (playAccountList.Count > 1)
        {
            PlayerInfo.FindChild("account/more").gameObject.SetActive(true);
            LoadPlayAccountInPanel(PlayerInfo.FindChild("account/AccountListPanel/AccountList"));
        }
        else
        {
            PlayerInfo.FindChild("account/more").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the account dropdown open or closed.
    /// </summary>
    void ShowAccountList()
    {
        Transform accountList = LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel");

        if (!accountList.gameObject.activeSelf)
        {
            LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel").gameObject.SetActive(true);
        }
        else
        {
            HideAccountList();
        }
    }

    void HideAccountList()
    {
        LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel").gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the form from the remembered account at index, which comes from the item's
    /// UIGameButtonMessage, then closes the dropdown. An index outside playAccountList makes the
    /// list access throw.
    /// </summary>
    void ChooseAccount(int index)
    {
        PlayAccount playAccount = playAccountList[index];
        Transform PlayerInfo = LoginPanel.transform.FindChild("Login/PlayerInfo");

        string account = playAccount.account;


        if (account.Equals(deviceStr()))
        {
            account = MYACCOUNT;
        }

        PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value = account;
        PlayerInfo.FindChild("password/Input").GetComponent<UIInput>().value = playAccount.passWord;

        HideAccountList();


    }

    /// <summary>
    /// Removes the remembered account at index. If the form shows that account, the form is
    /// cleared; if it is also the saved auto-login account, that pair is deleted so StartLogin will
    /// not use it. The remaining items are renumbered in place, not rebuilt.
    /// </summary>
    void DeleteAccount(int index)
    {
        PlayAccount playAccount = playAccountList[index];

        if (LoginPanel.transform.FindChild("Login/PlayerInfo/account/Input").GetComponent<UIInput>().value.Equals(playAccount.account))
        {
            LoginPanel.transform.FindChild("Login/PlayerInfo/account/Input").GetComponent<UIInput>().value = string.Empty;
            LoginPanel.transform.FindChild("Login/PlayerInfo/password/Input").GetComponent<UIInput>().value = string.Empty;

            string savePlayAccount = PlayerPrefs.GetString(SaveName.PlayAccount);
            if (savePlayAccount.Equals(playAccount.account))
            {
                PlayerPrefs.DeleteKey(SaveName.PlayAccount);
                PlayerPrefs.DeleteKey(SaveName.PlayPassWord);
            }
        }

        // SavePlayAccount rewrites the count and indices 0 to Count-1. Example: deleting one of 3
        // accounts saves count 2; the keys for index 2 stay in PlayerPrefs, but LoadPlayAccount
        // stops at the saved count.
        playAccountList.Remove(playAccountList[index]);
        SavePlayAccount();

        Transform accountList = LoginPanel.transform.FindChild("Login/PlayerInfo/account/AccountListPanel/AccountList");

        // Runs one past the new count so the item left over in the last slot is found and hidden,
        // while earlier items get shifted indices and labels. Example: deleting index 0 of 3
        // relabels items 0 and 1 with former entries 1 and 2 and hides accountItem2.
        for (int i = 0; i < playAccountList.Count + 1; i++)
        {
            Transform accountObj = accountList.FindChild("accountItem" + i);
            if (accountObj != null)
            {
                if (i < playAccountList.Count)
                {

                    accountObj.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = i;
                    accountObj.transform.FindChild("delete").GetComponent<UIGameButtonMessage>().index = i;
                    accountObj.transform.FindChild("account").GetComponent<UILabel>().text = playAccountList[i].account;
                }
                else
                {
                    accountObj.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the dropdown: destroys the existing children, then creates one accountItem per
    /// remembered account, 58 units apart (item 2 sits at y = -116). Both of an item's buttons
    /// carry its list index. If the prefab cannot be loaded, it returns after clearing.
    /// </summary>
    void LoadPlayAccountInPanel(Transform partner)
    {

        foreach (Transform child in partner)
        {
            Destroy(child.gameObject);
        }

        GameObject accountItem = Resources.Load("Windows/Login/accountItem") as GameObject;

        if (accountItem == null)
            return;

        for (int i = 0; i < playAccountList.Count; i++)
        {
            GameObject accountObj = Instantiate(accountItem.gameObject) as GameObject;
            accountObj.transform.parent =partner;
            accountObj.transform.localScale = Vector3.one;
            accountObj.name = "accountItem" + i;
            accountObj.transform.localPosition = new Vector3(0, i * -58, 0);

            accountObj.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = i;
            accountObj.transform.FindChild("delete").GetComponent<UIGameButtonMessage>().index = i;

            string account = playAccountList[i].account;

            if (account.Equals(deviceStr()))
            {
                account = MYACCOUNT;
            }

            accountObj.transform.FindChild("account").GetComponent<UILabel>().text = account;

        }

    }



    /// <summary>
    /// Reads SaveName.length entries (0 when the key is unset) from the index-suffixed keys. An
    /// index missing either key is skipped, so the list can end up shorter than the stored count.
    /// </summary>
    public void LoadPlayAccount()
    {
        int len = PlayerPrefs.GetInt(SaveName.length);
        Debug.Log("len" + len);
        playAccountList.Clear();

        for (int i = 0; i < len; i++)
        {
            if (PlayerPrefs.HasKey("playAccount" + i) && PlayerPrefs.HasKey("playPassWord" + i))
            {
                string playAccount = PlayerPrefs.GetString("playAccount" + i);
                string playPassWord = PlayerPrefs.GetString("playPassWord" + i);

                PlayAccount play;
                play = new PlayAccount();
                play.account = playAccount;
                play.passWord = playPassWord;
                playAccountList.Add(play);
            }
        }


    }

    /// <summary>
    /// Writes the count and every entry but does not call PlayerPrefs.Save, so the data reaches
    /// disk on Unity's usual schedule.
    /// </summary>
    public void SavePlayAccount()
    {
        PlayerPrefs.SetInt(SaveName.length, playAccountList.Count);

        for (int i = 0; i < playAccountList.Count; i++)
        {
            PlayerPrefs.SetString("playAccount" + i, playAccountList[i].account);
            PlayerPrefs.SetString("playPassWord" + i, playAccountList[i].passWord);
        }
    }



    /// <summary>
    /// Swaps the login form for the registration form.
    /// </summary>
    void RegisterClick()
    {
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(true);
    }



    /// <summary>
    /// Checks the registration form before sending, stopping at the first failure with a prompt:
    /// the two passwords must match, then the account and then the password must pass
    /// JudegStrFormat. The account is read from the input's label text and the passwords from
    /// UIInput values. Both are kept in fields for Register_Handle.
    /// </summary>
    void Register_Event()
    {
        Transform registerObjectTransform = LoginPanel.transform.FindChild("Register/registerInfo");

        register_account = registerObjectTransform.FindChild("account/Input/Label").GetComponent<UILabel>().text;
        register_password = registerObjectTransform.FindChild("password/Input").GetComponent<UIInput>().value;


        string affirmPassword = registerObjectTransform.FindChild("affirmPassword/Input").GetComponent<UIInput>().value;

        if (affirmPassword != register_password)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "密码不一致", TipClickOk_Type.type_none, false);
            return;
        }

        if (!JudegStrFormat(register_account))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "账号格式不对", TipClickOk_Type.type_none, false);
            return;
        }

        if (!JudegStrFormat(register_password))
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "密码格式不对", TipClickOk_Type.type_none, false);
            return;
        }

        Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();


        RegisterAccount.PlatformAccount = register_account;
        RegisterAccount.PlatformId = PlatformId;
        RegisterAccount.PlatformPass = register_password;
        RegisterAccount.isMachine = 1;
        RegisterAccount.device = "0";
        RegisterAccount.device = "Android";

        Debug.Log("PlatformAccount:" + register_account);

        ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20,
        RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);
    }

    /// <summary>
    /// Returns from the registration form to the login form without sending anything.
    /// </summary>
    void CancleRegister()
    {
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(false);
    }


    /// <summary>
    /// Sends a verify request with the form's values, replacing the displayed MYACCOUNT placeholder
    /// with this device's id first. playerInfo keeps the values so Login_Handle can save them on
    /// success.
    /// </summary>
    void Login_Event()
    {


        Transform PlayerInfo = LoginPanel.transform.FindChild("Login/PlayerInfo");
        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();


        playerInfo.playAccount = PlayerInfo.FindChild("account/Input").GetComponent<UIInput>().value;

        if (playerInfo.playAccount.Equals(MYACCOUNT))
        {
            playerInfo.playAccount = deviceStr();

        }


        playerInfo.passWord = PlayerInfo.FindChild("password/Input").GetComponent<UIInput>().value;

        Debug.Log("account" + playerInfo.playAccount);

        verify.PlatformAccount = playerInfo.playAccount;
        verify.PlatformPass = playerInfo.passWord;
        verify.PlatformId = PlatformId;
        Debug.Log("verify.PlatformId " + verify.PlatformId);

        ClientSocketData.loginData.SendLogin_Date_Verify(10,
           1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);

        playerInfo.PlatformId = PlatformId;
    }



    //登陆包处理
    public void Login_Handle()
    {
        // Results 1 and 2 show a prompt and reopen the login panel. Any nonzero result returns
        // before anything is saved. On 0, the credentials in playerInfo become the saved
        // auto-login pair and are added to the remembered list if missing.
        switch (ClientSocketData.loginData.readLoginDataVerify.resoult)
        {
            case 1:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt(string.Empty, "登录失败", TipClickOk_Type.type_none, false);
                StartCoroutine(OpenLoginPanel());
                break;

            case 2:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("登录失败", "账号密码信息不正确", TipClickOk_Type.type_none, false);
                StartCoroutine(OpenLoginPanel());
                break;
        }

        if (ClientSocketData.loginData.readLoginDataVerify.resoult != 0)
        {
            return;
        }




        // Login succeeded, so the reconnect flag is cleared.
        ClientSocketData.isAgainLink = false;

        PlayerPrefs.SetString(SaveName.PlayAccount, playerInfo.playAccount);
        PlayerPrefs.SetString(SaveName.PlayPassWord, playerInfo.passWord);

        bool hasAccount = false;

        // The duplicate check compares account names only, so an account already in the list keeps
        // its earlier stored password there even if a different one was just used.
        foreach (PlayAccount account in playAccountList)
        {
            if (account.account.Equals(playerInfo.playAccount))
            {
                hasAccount = true;
                break;
            }

        }

        if (!hasAccount)
        {
            AddPlayerAccount(playerInfo.playAccount, playerInfo.passWord);
        }

    }





    /// <summary>
    /// Sends a verify with the given credentials and records them in playerInfo; unlike Login_Event
    /// it leaves playerInfo.PlatformId unchanged.
    /// </summary>
    void LoginSendHandle(string accout, string passWord)
    {
        playerInfo.playAccount = accout;
        playerInfo.passWord = passWord;

        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();


        verify.PlatformAccount = playerInfo.playAccount;
        verify.PlatformPass = playerInfo.passWord;
        verify.PlatformId = PlatformId;
        Debug.Log("verify.PlatformId " + verify.PlatformId);
        ClientSocketData.loginData.SendLogin_Date_Verify(10,
          1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);
    }



    //注册包处理
    public void Register_Handle()
    {
        Debug.LogWarning("ClientSocketData.loginData.readLoginDataRegisterAccount.resoult" + ClientSocketData.loginData.readLoginDataRegisterAccount.resoult);

        Debug.Log("```register_account:" + register_account);

        // Device registrations: results 0 and 1 both lead to a verify with the registered pair, so
        // result 1 also proceeds to login. Any other result reopens the login panel. The flag is
        // then cleared so the next reply is handled as a form registration.
        if (isMachineHandle)
        {
            Debug.Log("用机器码登录");
            switch (ClientSocketData.loginData.readLoginDataRegisterAccount.resoult)
            {
                case 0:
                case 1:
                    Debug.Log("resoult == 0 || resoult == 1");
                    Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();

                    Debug.Log("account" + register_account);

                    verify.PlatformAccount = register_account;
                    verify.PlatformPass = register_password;
                    verify.PlatformId = PlatformId;

                    playerInfo.playAccount = register_account;
                    playerInfo.passWord = register_password;


                    Debug.Log("verify.PlatformId " + verify.PlatformId);

                    ClientSocketData.loginData.SendLogin_Date_Verify(10,
                       1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);

                    break;


                default:
                    StartCoroutine(OpenLoginPanel());
                   
                    break;



            }

            isMachineHandle = false;
            return;
        }

        // Form registrations: results 1 to 4 each show their own failure prompt, and any nonzero
        // result then stops.
        switch (ClientSocketData.loginData.readLoginDataRegisterAccount.resoult)
        {
            case 1:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", "该帐号已经被注册", TipClickOk_Type.type_none, false);
                break;

            case 2:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", " 数据错误", TipClickOk_Type.type_none, false);
                break;

            case 3:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", " 密码或帐号过短", TipClickOk_Type.type_none, false);
                break;

            case 4:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("注册失败", " 存在非法字符", TipClickOk_Type.type_none, false);
                break;

        }

        if (ClientSocketData.loginData.readLoginDataRegisterAccount.resoult != 0)
        {
            Debug.Log("ClientSocketData.loginData.readLoginDataRegisterAccount.resoult != 0");
            return;
        }


        // On success, the new pair becomes the saved auto-login account and is put first in the
        // remembered list without a duplicate check. Then the form closes and the login panel is
        // refilled from PlayerPrefs.
        PlayerPrefs.SetString(SaveName.PlayAccount, register_account);
        PlayerPrefs.SetString(SaveName.PlayPassWord, register_password);
        AddPlayerAccount(register_account, register_password);
        Debug.Log("register_account:" + register_account);

        LoginPanel.transform.FindChild("Login").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(false);

        StartCoroutine(OpenLoginPanel());
    }



    /// <summary>
    /// Prepends the pair so the newest account is listed first, then rewrites the whole list to
    /// PlayerPrefs.
    /// </summary>
    private void AddPlayerAccount(string account, string passWord)
    {
        PlayAccount play;
        play = new PlayAccount();
        play.account = account;
        play.passWord = passWord;
        playAccountList.Insert(0, play);

        SavePlayAccount();
    }


    //更新区服列表
    public IEnumerator UpdateServerList()
    {
        // Needs LoginPanel and returns at once if it is gone, as it is after EnterServer destroys
        // it.
        if (LoginPanel == null)
        {
            yield break;
        }

        // Shows only the Server section.
        LoginPanel.transform.FindChild("Login").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Register").gameObject.SetActive(false);
        LoginPanel.transform.FindChild("Server").gameObject.SetActive(true);
        LoginPanel.transform.FindChild("LoginPlatform").gameObject.SetActive(false);

        Transform serverList = LoginPanel.transform.FindChild("Server/serverList");

        // Existing rows are destroyed, which Unity completes at the end of the frame, before new
        // rows are added.
        foreach (Transform tran in serverList)
        {
            Destroy(tran.gameObject);
        }

        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;

        // A missing or empty list leaves the Server section empty, and nothing is selected.
        if (list == null || list.Length <= 0)
        {
            yield break;
        }

        GameObject serverItem = null;

        // The row prefab comes from Resources in the editor and from the downloaded bundle
        // elsewhere.
        if (MainScripts.isEditor)
        {
            serverItem = Resources.Load("Windows/Login/serverItem") as GameObject;

        }

        else
        {

            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,
          "serverItem", Resource_Type.Resource_Windows));

            serverItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().BundleObj("serverItem",
            Resource_Type.Resource_Windows);
        }

        // Starting choice: the last server saved by ConGameSocketSucessHandle if it is still
        // listed, otherwise the first entry.
        int lastServer = -1;

        if (PlayerPrefs.HasKey(SaveName.LastServer))
        {
            int lastServerId = PlayerPrefs.GetInt(SaveName.LastServer);


            foreach (Login_Data.Read_Login_Data_GameServerList_List server in list)
            {
                if (server.gameServerID == lastServerId)
                {
                    lastServer = lastServerId;
                    break;
                }
            }
        }

        if (lastServer == -1)
        {
            lastServer = list[0].gameServerID;
        }

        // Any entry with nUnixTime above 0 overrides that choice: the row with the largest value
        // wins, and ties keep the earliest row. Example: times 0, 50, 50 choose row 1.
        int maxTime = 0;

        int chooseIndex = 0;

        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].nUnixTime > maxTime)
            {
                maxTime = list[i].nUnixTime;
                lastServer = list[i].gameServerID;
                chooseIndex = i;
                Debug.Log(list[i].gameServerName);
            }

            // Rows are 100 units apart. The button index holds the gameServerID rather than the
            // row number, and ChooseServer maps it back to the entry.
            GameObject serverObj = Instantiate(serverItem) as GameObject;
            serverObj.transform.parent = serverList;
            serverObj.name = "serverItem" + i;
            serverObj.transform.localScale = Vector3.one;
            serverObj.transform.localPosition = new Vector3(0, i * -100, 0);
            Login_Data.Read_Login_Data_GameServerList_List GameServer = list[i];
            serverObj.GetComponent<UIGameButtonMessage>().index = GameServer.gameServerID;

            string serverIcon = "icon1005";

            // State to icon: -1, 1 and -2 have their own icons, while 0, 2 and any other state use
            // the default. The "_1" suffix is the unselected look, and ChooseServer switches the
            // chosen row to "_2".
            switch (GameServer.gameServerState)
            {
                case -1: serverIcon = "icon100"; break;
                case 0: serverIcon = "icon1005"; break;
                case 2: serverIcon = "icon1005"; break;
                case 1: serverIcon = "icon1004"; break;
                case -2: serverIcon = "icon1007"; break;

            }


            serverIcon = serverIcon + "_1";


            serverObj.transform.FindChild("serverState").GetComponent<UISprite>().spriteName = serverIcon;


            string serverStr = GameServer.gameServerName;


            serverObj.transform.FindChild("ServerLabel").GetComponent<UILabel>().text = serverStr;

            // Servers where the account already has a role show that role's name and icon.
            if (GameServer.isHaveRole == 1)
            {
                serverObj.transform.FindChild("playLabel").GetComponent<UILabel>().text = GameServer.nRoleName;
                serverObj.transform.FindChild("companyIcon").GetComponent<UISprite>().spriteName = GameServer.nRoleIcon.ToString();


                serverObj.transform.FindChild("companyIcon").gameObject.SetActive(true);
            }

        }

        // Highlights the chosen server and stores it in serverId.
        ChooseServer(lastServer);

        UIScrollView scrollView = serverList.GetComponent<UIScrollView>();

        // Scrolls only when there are more than 4 rows. If the chosen row is among the last four,
        // it scrolls to the end, (Length-4)*100; otherwise it brings the chosen row to the top,
        // chooseIndex*100. Example: with 10 rows, choosing row 7 gives 10-8 = 2 ≤ 3, so 600;
        // choosing row 2 gives 200.
        if (list.Length > 4)
        {
            int moveY;
            if (list.Length - (chooseIndex + 1) <= 3)
            {
                moveY = (list.Length - 4) * 100;
            }
            else
            {
                moveY = chooseIndex * 100;
            }

            scrollView.MoveRelative(new Vector3(0f, moveY, 0f));
        }


    }


    /// <summary>
    /// Selects the first listed server, or keeps the previous serverId when the list is empty, and
    /// enters it. A null list throws on Length.
    /// </summary>
    public void AudoEnterServer()
    {
        if (ClientSocketData.loginData.readLoginDataGameServerList.list.Length >= 1)
        {
            serverId = ClientSocketData.loginData.readLoginDataGameServerList.list[0].gameServerID;
            Debug.Log("serverId:" + serverId);
        }

        EnterServer();
    }


    /// <summary>
    /// Makes index, a gameServerID, the selection and restyles every row: the match gets the "_2"
    /// icon and d_bar2 background, and the rest get "_1" and d_bar1. It expects rows serverItem0
    /// onward, one per list entry, as UpdateServerList builds them.
    /// </summary>
    void ChooseServer(int index)
    {
        //选择之前服务器修改状态

        Debug.LogError("index" + index);
        serverId = index;
        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;

        Login_Data.Read_Login_Data_GameServerList_List server = null;


        Transform serverList = LoginPanel.transform.FindChild("Server/serverList");
        for (int i = 0; i < list.Length; i++)
        {
            Transform serverTran = serverList.FindChild("serverItem" + i);

            int fIndex = serverTran.GetComponent<UIGameButtonMessage>().index;

            foreach (Login_Data.Read_Login_Data_GameServerList_List excel in list)
            {
                if (excel.gameServerID == fIndex)
                {
                    server = excel;
                    break;
                }
            }

            string serverIcon = "icon1005";

            switch (server.gameServerState)
            {
                case -1: serverIcon = "icon100"; break;
                case 0: serverIcon = "icon1005"; break;
                case 2: serverIcon = "icon1005"; break;
                case 1: serverIcon = "icon1004"; break;
                case -2: serverIcon = "icon1007"; break;

            }

            if (serverId == server.gameServerID)
            {
                serverIcon = serverIcon + "_2";
                serverTran.FindChild("bg").GetComponent<UISprite>().spriteName = "d_bar2";
            }
            else
            {
                serverIcon = serverIcon + "_1";
                serverTran.FindChild("bg").GetComponent<UISprite>().spriteName = "d_bar1";
            }

            serverTran.FindChild("serverState").GetComponent<UISprite>().spriteName = serverIcon;

        }


    }

    /// <summary>
    /// Finds serverId in the list (the last match wins) and refuses states -2 and -1 with a prompt.
    /// Otherwise it destroys the login panel, caches the address in playerInfo for reconnects,
    /// opens the game socket and polls for it. A server with an existing role opens the loading
    /// screen at once.
    /// </summary>
    void EnterServer()
    {
        int serverId = this.serverId;

        // The button sound and main view run before the lookup and state check, so they also
        // happen when the server is refused.
        MainScripts.musicManage.PlayButtonMusic();
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().showMainViewHandle();
        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;

        Login_Data.Read_Login_Data_GameServerList_List server = null;

        foreach (Login_Data.Read_Login_Data_GameServerList_List excel in list)
        {
            if (excel.gameServerID == serverId)
            {
                server = excel;
            }
        }

        if (server == null)
        {
            Debug.LogError("找不到改服务器");
            return;
        }


        switch (server.gameServerState)
        {
            case -2:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("服务器未开启", "服务器未开启", TipClickOk_Type.type_none, false);
                return;


            case -1:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("服务器维护中", "服务器维护中", TipClickOk_Type.type_none, false);
                return;
        }


        LoadingResourceType.DestoryObject(LoginPanel);

        Login_Data.Read_Login_Data_GameServerList g =
         ClientSocketData.loginData.readLoginDataGameServerList;

        Debug.Log("gameServerName" + server.gameServerIP);
        Debug.Log("gameServerPort" + server.gameServerPort);

        playerInfo.gameServerIP = server.gameServerIP;
        playerInfo.gameServerPort = server.gameServerPort;

        MainScripts.clienSocet.StartGameSocket(server.gameServerIP, server.gameServerPort);
        StartCoroutine(ConGameSocketSucessHandle());

        if (server.isHaveRole == 1)
        {

            StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingHandle>().OpenLoading());
        }




    }

    /// <summary>
    /// Polls every 0.2 seconds until the game socket reports success; this method has no failure
    /// branch, so any other state keeps it polling. On success it saves serverId as the last
    /// server, then enters with the listed role or starts role creation.
    /// </summary>
    IEnumerator ConGameSocketSucessHandle()
    {
        yield return new WaitForSeconds(0.2f);

        if (ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState == Enum_SocketLinkState.Enum_SocketLinkState_Success)
        {
            Debug.Log("ConGameSocketSucessHandle");
            // Reads GameServerList, so SetGameServerList must already have run for the current
            // list.
            Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[serverId];
            PlayerPrefs.SetInt(SaveName.LastServer, serverId);

            if (gameServer.isHaveRole == 1)
            {
                EnterGame(serverId, gameServer.nRoleId);
            }
            else
            {
                StartCoroutine(MainScripts.GetAnchor.GetComponent<UIRegisterCompanyHandle>().FirstRegisterGame());
            }


            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else
        {
            Debug.Log("!ConGameSocketSucessHandle");
            StartCoroutine(ConGameSocketSucessHandle());
        }
    }

    /// <summary>
    /// PlatformAccountStr of the selected server, which the Ios_PP enter requests send as
    /// platformAccount.
    /// </summary>
    public string returnPPAccount()
    {
        Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[serverId];
        return gameServer.PlatformAccountStr;
    }

    public void EnterGame()
    {
        EnterGame(serverId, playerId);
    }

    /// <summary>
    /// Builds the enter-game request and sends it on the game socket. A nonzero nRoleId from the
    /// list overrides playId, and the result is kept in playerId and playerInfo so
    /// AgainLink_EnterGame can repeat it. serverMark is the id cast to short, so ids above 32767
    /// wrap.
    /// </summary>
    public void EnterGame(int ServerId, int playId = 0)
    {
        Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[ServerId];

        Login_Data.Write_Login_Data_EnterGame writeData = new Login_Data.Write_Login_Data_EnterGame();
        writeData.platformAccount = playerInfo.playAccount;

        if (ClientSocketData.platform == PlatformType.Ios_PP)
        {
            // For Ios_PP the selected server's PlatformAccountStr replaces the login account, read
            // through the anchor's UIGameLoginHandle component.
            writeData.platformAccount = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().returnPPAccount();

        }

        writeData.platformId = PlatformId;
        writeData.platformAccountId = gameServer.PlatformAccountId;
        writeData.platformAccountStr = gameServer.PlatformAccountStr;


        if (gameServer.nRoleId != 0)
        {
            playId = gameServer.nRoleId;
        }

        writeData.nRoleID = playId;



        playerId = playId;
        writeData.serverMark = (short)ServerId;

        ClientSocketData.loginData.SendLogin_Data_EnterGame(10,
           4, writeData, ClientSocketData.clientTcp_Game.clientTcp.writeCache);


        playerInfo.serverId = ServerId;
        playerInfo.nRoleId = playerId;
        

        playerInfo.platformAccountId = gameServer.PlatformAccountId;
        playerInfo.PlatformAccountStr = gameServer.PlatformAccountStr;

        Debug.LogError("playerInfo.PlatformAccountStr" + playerInfo.PlatformAccountStr);
        Debug.LogError("playerInfo.platformAccountId" + playerInfo.platformAccountId);
    }

    /// <summary>
    /// Same request as EnterGame, but it sends the current serverId and playerId as they are,
    /// without the nRoleId override, and updates playerInfo before sending.
    /// </summary>
    public void CreatAfterEnterGame()
    {
             Login_Data.Read_Login_Data_GameServerList_List gameServer = GameServerList[serverId];

        Login_Data.Write_Login_Data_EnterGame writeData = new Login_Data.Write_Login_Data_EnterGame();
        writeData.platformAccount = playerInfo.playAccount;

        if (ClientSocketData.platform == PlatformType.Ios_PP)
        {
            writeData.platformAccount = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().returnPPAccount();
        }

        writeData.platformId = PlatformId;
        writeData.platformAccountId = gameServer.PlatformAccountId;
        writeData.platformAccountStr = gameServer.PlatformAccountStr;

        Debug.Log("PlatformAccountId" + gameServer.PlatformAccountId);
        writeData.nRoleID = playerId;
        writeData.serverMark = (short)serverId;


        playerInfo.serverId = serverId;
        playerInfo.nRoleId = playerId;


        playerInfo.platformAccountId = gameServer.PlatformAccountId;
        playerInfo.PlatformAccountStr = gameServer.PlatformAccountStr;


        Debug.LogError("playerInfo.PlatformAccountStr" + playerInfo.PlatformAccountStr);
        Debug.LogError("playerInfo.platformAccountId" + playerInfo.platformAccountId);

        ClientSocketData.loginData.SendLogin_Data_EnterGame(10,
           4, writeData, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }




    //读取服务器列表数据赋值进字典
    public void SetGameServerList()
    {
        // Rebuilds the dictionary from the last server list reply. A null list is logged and then
        // throws in the foreach; a null entry is logged and then throws on its id; a repeated
        // gameServerID makes Add throw ArgumentException.
        GameServerList = new Dictionary<int, Login_Data.Read_Login_Data_GameServerList_List>();


        Login_Data.Read_Login_Data_GameServerList_List[] list = ClientSocketData.loginData.readLoginDataGameServerList.list;

        if (list == null)
        {
            Debug.LogError("list == null");
        }

        foreach (Login_Data.Read_Login_Data_GameServerList_List GameServer in list)
        {
            if(GameServer == null)
            {
                Debug.LogError("GameServer == null");
            }


            if (GameServerList == null)
            {
                Debug.LogError("GameServerList == null");
            }

            GameServerList.Add(GameServer.gameServerID, GameServer);
        }

    }



    /// <summary>
    /// Reconnects the login socket and reruns the start sequence with flag 1, so StartLogin shows
    /// the manual login form instead of using saved credentials.
    /// </summary>
    void ChangeAccountButton()
    {
        MainScripts.clienSocet.ClientTcpConnect();

        StartCoroutine(LoginStartHandle(1));

        if (ClientSocketData.platform == PlatformType.Android_360)
        {
        }
        else if (ClientSocketData.platform == PlatformType.Ios_PP)
        {
            BackLoginPanelShow();
        }
    }


    //根据选择游戏区服结果的处理
    public void EnterGameHandle()
    {
        // Results 1 and 2 count as success. Every other result shows a prompt, with an empty
        // message for codes not listed, then goes back to server selection and closes the loading
        // screen.
        int result = ClientSocketData.loginData.readLoginDataChooseServer.result;

        Debug.LogWarning("result" + result);

        switch (result)
        {
            case 1:
            case 2:
                EnterGameSuccessHandle();
                return;

            default:
                string message = string.Empty;

                switch (result)
                {
                    case 0:
                        message = "登录失败";
                        break;
                    case 5:
                        message = "服务器繁忙";
                        break;
                    case 6:
                        message = "登陆太快";
                        break;
                    case 7:
                        message = "IP已封";
                        break;
                    case 8:
                        message = "账号已封";
                        break;
                    case 9:
                        message = "服务器人数已满";
                        break;
                    case 10:
                          message = "不支持该客户端版本";
                    break;
                }

                MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("登录失败", message, TipClickOk_Type.type_none, false);

                EnterOrUpdateServerList();
                MainScripts.GetAnchor.GetComponent<LoadingHandle>().CloseLoading();
                return;
        }
    }

    /// <summary>
    /// Route back after a failed entry: auto-enter the first server or redraw the list, depending
    /// on isAudoSelectChannel.
    /// </summary>
    public void EnterOrUpdateServerList()
    {
        if (isAudoSelectChannel)
        {
            AudoEnterServer();
        }
        else
        {
            StartCoroutine(UpdateServerList());
        }
    }


    //根据选择游戏区服结果成功的处理
    public void EnterGameSuccessHandle()
    {


        // Opens the main game UI, plays background music unless isMakeGame is set, restarts the
        // heartbeat, and requests the notice text, which UINotice shows only when the HTTP call
        // succeeds. Achievements and friend info are requested last.
        MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().StartStoryTaskBubble();
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMainPanel();

        if (!ClientSocketData.createGameData.newGameDataManager.isMakeGame)
        {
            MainScripts.musicManage.PlayBackMusic(eMusicState.music1002, true);
        }

        StartSendHeartBeat();
        //进入游戏：请求公告，回包的内容显示在公告窗口
        NoticeHandle.GetNoticeDate((state, text) =>
        {
            if (state == ClientAsyncHttp.callBackState.Success)
                UINotice.Instance.Init(NoticeHandle.GetNoticeCallBack(text).result.content, null);
        });
        MainScripts.GetAnchor.GetComponent<AchieveViewHandle>().LoadOnFinished();
        MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().SendFriendInfo();
    }

    //判断是否符合格式
    private void RegisterJudge(int flag)
    {
        // Live feedback on the registration form: flag 1 checks the account field and 2 the
        // password field, showing a right or wrong sprite next to it. Any other flag does nothing.
        Transform register = LoginPanel.transform.FindChild("Register");
        if (flag == 1)
        {
            Transform flagTransform = register.FindChild("registerInfo/account/flag");
            string account = register.FindChild("registerInfo/account/Input").GetComponent<UIInput>().value;
            if (JudegStrFormat(account))
            {
                flagTransform.GetComponent<UISprite>().spriteName = "right";
            }
            else
            {
                flagTransform.GetComponent<UISprite>().spriteName = "wrong";
            }
            flagTransform.gameObject.SetActive(true);
        }

        if (flag == 2)
        {
            Transform flagTransform = register.FindChild("registerInfo/password/flag");
            string password = register.FindChild("registerInfo/password/Input").GetComponent<UIInput>().value;
            if (JudegStrFormat(password))
            {
                flagTransform.GetComponent<UISprite>().spriteName = "right";
            }
            else
            {
                flagTransform.GetComponent<UISprite>().spriteName = "wrong";
            }
            flagTransform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Accepts 6 to 15 characters, ASCII letters and digits only. Examples: "abc123" passes, while
    /// "abc12" (5 characters) and "abc_123" fail. A null str throws on Length.
    /// </summary>
    public bool JudegStrFormat(string str)
    {
        if (str.Length < 6 || str.Length > 15)
        {
            return false;
        }

        string validateString = "^[A-Za-z0-9]+$";
        Regex validate = new Regex(validateString);

        return validate.IsMatch(str);
    }


    //发送心跳包
    public void SendHeartbeat()
    {
        Debug.Log("发送心跳包");
        ClientSocketData.loginData.SendLogin_Data_Heartbeat(10,
           6, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    public void StartSendHeartBeat()
    {
        // Stopping by name first ends any running chain, so repeated calls leave only one
        // heartbeat loop.
        StopCoroutine("SendHeartBeatIe");
        StartCoroutine("SendHeartBeatIe");
    }

    /// <summary>
    /// Waits 120 seconds, sends one heartbeat on the game socket, then starts a new copy of itself.
    /// It is started by name so StopCoroutine("SendHeartBeatIe") can end the chain.
    /// </summary>
    public IEnumerator SendHeartBeatIe()
    {
        yield return new WaitForSeconds(120);
        SendHeartbeat();
        StartCoroutine("SendHeartBeatIe");
    }

    /// <summary>
    /// Reconnect entry point: shows the link overlay and polls the login socket, then re-verifies
    /// with cached credentials instead of showing any panel.
    /// </summary>
    public void AgainLinkStart()
    {
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading(false));
        StartCoroutine(AgainLink_Start());
    }

    public IEnumerator AgainLink_Start()
    {
        // Polls every 0.5 seconds; success also needs shaders loaded, and failure shows the
        // reconnect prompt.
        if (ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.Enum_SocketLinkState_Success
            && LoadingAssetBundle.loadShader)
        {
            Debug.Log("AgainLink_Login");

            AgainLink_Login();
        }
        else if (ClientSocketData.clientTcp.clientTcp.SocketLinkState == Enum_SocketLinkState.Enum_SocketLinkState_Fail)
        {
            Debug.Log("ClientSocketData.clientTcp.clientTcp.SocketLinkState");
            DisconnectLinkTips();
        }
        else
        {
            Debug.Log("AgainLink_Start");
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(AgainLink_Start());
        }
    }

    /// <summary>
    /// Hides the overlay and offers a reconnect. The choice window gets the method name
    /// "AgainLinkFunction" as a string, so renaming that method breaks the prompt.
    /// </summary>
    public void DisconnectLinkTips()
    {
        MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow("与服务器断开连接,是否进行重连", "AgainLinkFunction",
        TipClickOk_Type.type_none, string.Empty, string.Empty);
    }

    /// <summary>
    /// Called by name from the reconnect prompt; hands off to ClientSocketData.AgainLinkHandle.
    /// </summary>
    void AgainLinkFunction()
    {
        ClientSocketData.AgainLinkHandle();
    }

	/// <summary>
	/// Sends the verify again with the account, password and platform id that playerInfo kept from
	/// the previous login.
	/// </summary>
	public void AgainLink_Login()
	{

		Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();
		verify.PlatformAccount = playerInfo.playAccount;
		verify.PlatformPass = playerInfo.passWord;
		verify.PlatformId = playerInfo.PlatformId;

		Debug.Log ("verify.PlatformId " + verify.PlatformId);
		ClientSocketData.loginData.SendLogin_Date_Verify (10, 1,
			verify, ClientSocketData.clientTcp.clientTcp.writeCache);
	}

    /// <summary>
    /// Reopens the game socket to the address cached by EnterServer and polls for the result.
    /// </summary>
    public void AgainLink_LinkGame()
    {
        string GameServerName = playerInfo.gameServerIP;
		Debug.LogError("gameServerIP" + GameServerName);
        int GameServerPort = playerInfo.gameServerPort;
		Debug.LogError("gameServerPort" + GameServerPort);
        MainScripts.clienSocet.StartGameSocket(GameServerName, GameServerPort);

        StartCoroutine(ConGameSocketSucessHandle_AgainLink());
    }


    /// <summary>
    /// Polls every 0.2 seconds: success re-enters the saved server and role, and failure shows the
    /// reconnect prompt.
    /// </summary>
    IEnumerator ConGameSocketSucessHandle_AgainLink()
    {
        yield return new WaitForSeconds(0.2f);

        if (ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState == Enum_SocketLinkState.Enum_SocketLinkState_Success)
        {
            AgainLink_EnterGame();
        }
        else if (ClientSocketData.clientTcp_Game.clientTcp.SocketLinkState == Enum_SocketLinkState.Enum_SocketLinkState_Fail)
        {
            DisconnectLinkTips();
            MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
        }
        else
        {
            Debug.Log("正在连接Game服务器");
            StartCoroutine(ConGameSocketSucessHandle_AgainLink());
        }



    }

    /// <summary>
    /// Repeats EnterGame with the ids stored by the last entry; GameServerList must still contain
    /// that server.
    /// </summary>
    public void AgainLink_EnterGame()
    {
        int ServerId = playerInfo.serverId;
        int nRoleId = playerInfo.nRoleId;
        EnterGame(ServerId, nRoleId);
    }

    void SetGuidViewAdaptiveInterface()
    {
    }

    /// <summary>
    /// Parses a key starting with 'Y' or 'N'. For 'Y' the first three characters are dropped, for
    /// 'N' the first two, and the rest becomes playerInfo.MarkVaule. Example: "Y::abc" gives "abc"
    /// with ifMark true, and "N:abc" gives "abc" with ifMark false. Any other first character
    /// leaves the mark empty, and an empty key throws on key[0].
    /// </summary>
    public void GetResultHandle(string key)
    {
        ifMark = false;
        string mark = string.Empty;

        if (key[0] == 'Y')//返回的Ture
        {
            mark = key.Remove(0, 3);
            ifMark = true;
        }

        else if (key[0] == 'N')//返回的flase
        {
            mark = key.Remove(0, 2);
            ifMark = false;
        }

        Debug.Log("\nifmark````````````````````````"+ifMark);
        playerInfo.MarkVaule = mark;
        
        Debug.Log("\nmark````````````````````````" + playerInfo.MarkVaule);

        // ifMark true, or false with no saved credentials, registers the mark as a device account
        // with the mark as both account and password. Only ifMark false with saved credentials
        // sends an account change, which AppChangeAccount handles.
        if (ifMark)//已经注册
        {
            Debug.Log("\n\n如果本地储存了");
            
            if (ifHavePlayerPrefs)
            {
                Debug.Log("\n\n如果本地有记录为机器码，切粗存了CK，直接用CK登录。（这种情况比较特殊）");

                machineRegister(playerInfo.MarkVaule,playerInfo.MarkVaule);
                         }
            else
            {

                machineRegister(playerInfo.MarkVaule, playerInfo.MarkVaule);
           
            }
        }
        else
        {
            if (ifHavePlayerPrefs)
            {
                Debug.Log("\n\n如果是本地有记录的情况下");
                ClientSocketData.loginData.appChangeAccount_Write.accName = playerInfo.MarkVaule;


                // The old name is this device's string from CommonFunction.DeviceStr, and the new
                // one is the mark.
                ClientSocketData.loginData.appChangeAccount_Write.OldAccName = CommonFunction.DeviceStr();

                ClientSocketData.loginData.appChangeAccount_Write.platformType = 1;
                ClientSocketData.loginData.appChangeAccount_Write.send(ClientSocketData.clientTcp.clientTcp.writeCache);
            }
            else
            {
                 
                machineRegister(playerInfo.MarkVaule, playerInfo.MarkVaule);
           
            }
        }
    }




    //修改帐户//机器码注册
    //本地没有账户做新账户机器码帐户注册
    //并用CK登录
    public void machineRegister(string account,string password)
    {
        // Registers the given pair as a device account (isMachine 0) with isMachineHandle set, so
        // Register_Handle follows a result of 0 or 1 with a verify using the same pair.
        isMachineHandle = true;

        Debug.Log("\n\n如果是本地无记录的情况下");

        register_account = account;
        register_password = password;



        Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();




        RegisterAccount.PlatformAccount = register_account;
        RegisterAccount.PlatformId = PlatformId;
        RegisterAccount.PlatformPass = register_password;
        RegisterAccount.isMachine = 0;
        RegisterAccount.device = "0";
        RegisterAccount.device = "Android";



        Debug.Log("PlatformAccount:" + register_account + "device:" + RegisterAccount.device);

        ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20,
        RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);

    }

    public void AppChangeAccount()
    {
        // Result 1 shows a failure prompt and stops. Any other result verifies with the mark as
        // account and password, stored in playerInfo so Login_Handle saves them on success.
        if (ClientSocketData.loginData.appChangeAccount_Read.result == 1)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("账号更换失败", "账号更换失败", TipClickOk_Type.type_none, false);
            return;
        }


        Login_Data.Write_Login_Data_Verify verify = new Login_Data.Write_Login_Data_Verify();


        verify.PlatformAccount = playerInfo.MarkVaule;
        verify.PlatformPass = playerInfo.MarkVaule;
        verify.PlatformId = PlatformId;


        playerInfo.playAccount = playerInfo.MarkVaule;
        playerInfo.passWord = playerInfo.MarkVaule;
        playerInfo.PlatformId = PlatformId;

        Debug.Log("verify.PlatformId " + verify.PlatformId);

        ClientSocketData.loginData.SendLogin_Date_Verify(10,
           1, verify, ClientSocketData.clientTcp.clientTcp.writeCache);

    }


    //本地没有账户做新账户机器码帐户注册
    private void machineCrean()
    {
        // Same device registration as the no-saved-credentials branch of StartLogin: the device
        // string is both account and password, and Register_Handle sends the follow-up verify.
        isMachineHandle = true;

        register_account = CommonFunction.DeviceStr();
        register_password = CommonFunction.DeviceStr();

        Login_Data.Write_Login_Data_RegisterAccount RegisterAccount = new Login_Data.Write_Login_Data_RegisterAccount();


        RegisterAccount.PlatformAccount = register_account;
        RegisterAccount.PlatformId = PlatformId;
        RegisterAccount.PlatformPass = register_password;
        RegisterAccount.isMachine = 0;
        RegisterAccount.device = "0";
        RegisterAccount.device = "Android";



        Debug.Log("PlatformAccount:" + register_account + "device:" + RegisterAccount.device);

        ClientSocketData.loginData.SendLogin_Date_RegisterAccount(10, 20,
        RegisterAccount, ClientSocketData.clientTcp.clientTcp.writeCache);

    }

}
