/*
 * Runs the client's two TCP connections, a login socket and a game socket, and hands each received
 * message to one of the static per-module data objects according to its main code. StartLoginClent
 * picks the login port from the static platform and channel values and opens the login socket.
 * StartGameSocket later closes that socket and opens the game one. Each message is split into main
 * and sub codes, passed to a module, then queued as a Treaty on the attached
 * ClientSocketUpdateHandle. stateList tracks requests still awaiting replies, and a socket close
 * sets a static flag that a one-second coroutine turns into a full reconnect through AgainLink.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 网络数据接收类，目前用于登录模块
/// </summary>
public class ClientSocketData : MonoBehaviour {
    /// <summary>
    /// 广告平台
    /// </summary>
    public static PlatformType platform = PlatformType.Android_Yijie;

    /// <summary>
    /// 渠道
    /// </summary>
    public static Channel channel = Channel.HUAWEI;

    /// <summary>
    /// 宜结的收费渠道
    /// </summary>
    public static YijieMode _yijieMode= YijieMode.Net;

    /// <summary>
    /// 友盟
    /// </summary>
    public static bool UseUment = false;

    /// <summary>
    /// 服务器IP
    /// </summary>
	public static string serverIP = "203.0.113.10";

    /// <summary>
    /// 是否是再次链接
    /// </summary>
    public static bool isAgainLink  =false;
    /// <summary>
    /// 进入再次连接
    /// </summary>
    private static bool goToAgainFlag = false;
    /// <summary>
    /// 端口
    /// </summary>
    public static int port = 4321;
    /// <summary>
    /// /游戏的端口
    /// </summary>
    public static int port_Game =4321;

    /// <summary>
    /// 游戏版本
    /// </summary>
    public static string version = "1.2.6";

    /// <summary>
    /// 下载链接
    /// </summary>
    public static string downLoadLink = string.Empty;

    /// <summary>
    /// 分享的下载链接
    /// </summary>
	public static string shareLoadLink = "https://itunes.apple.com/cn/app/you-xi-di-guoonline/idYOUR_APP_ID?mt=8";

    /// <summary>
    /// Socket消息队列
    /// </summary>
    public static List<Treaty> stateList; 

    /// <summary>
    /// 待接收的socket消息条数
    /// </summary>
    private static int m_nMsgCount = 0;

    /// <summary>
    /// 接收socket数据的主码
    /// </summary>
    private static int m_nMainCmd = 0;

    /// <summary>
    /// 接收socket数据的子码
    /// </summary>
    private static int m_nCmd = 0;

    /// <summary>
    /// True while CheckHaveNet is waiting for lost connectivity to return, so the "lost" log and
    /// the restored-connection tips each fire once per outage rather than every second.
    /// </summary>
    private bool waitLinkNet = false;

    /// <summary>
    /// 登录tcp的连接
    /// </summary>
    public static TcpClientInterlayer clientTcp;
    /// <summary>
    /// 游戏tcp的链接
    /// </summary>
    public static TcpClientInterlayer clientTcp_Game;

    /// <summary>
    /// Socket内容挂起线程
    /// </summary>
    private ClientSocketUpdateHandle clientSocketUpdate;

    /// <summary>
    /// 登录模块的数据
    /// </summary>
    public static Login_Data loginData = new Login_Data();

    /// <summary>
    /// 员工模块的数据
    /// </summary>
    public static Staff_Data staffData = new Staff_Data();

    /// <summary>
    /// 公司模块的数据
    /// </summary>
    public static Company_Data companyData = new Company_Data();
    
    /// <summary>
    /// 事件模块的数据
    /// </summary>
    public static Incident_Data incidentData = new Incident_Data();

    /// <summary>
    /// 创建游戏的数据
    /// </summary>
    public static CreateGame_Data createGameData = new CreateGame_Data();

    /// <summary>
    /// 任务模块的数据
    /// </summary>
    public static Task_Data taskData = new Task_Data();

    /// <summary>
    /// 跨服、跨青训、跨公会、预约
    /// </summary>
    public static News_Data newData = new News_Data();

    /// <summary>
    /// 抉择模块的数据
    /// </summary>
    public static Decision_Data decisionData = new Decision_Data();

    /// <summary>
    /// 游侠列表的数据
    /// </summary>
    public static StaffRecruitment_Data recruitmentData = new StaffRecruitment_Data();

    /// <summary>
    /// 排行模块的数据
    /// </summary>
    public static Rank_Data rankData = new Rank_Data();

    /// <summary>
    /// 成就模块的数据
    /// </summary>
    public static Achieve_Data achieveData = new Achieve_Data();

    /// <summary>
    /// 出售游侠模块的数据
    /// </summary>
    public static SellStaff_Data sellStaffData = new SellStaff_Data();

    /// <summary>
    /// 画廊/比赛模块的数据
    /// </summary>
    public static GameShow_Data gameShow_Data = new GameShow_Data();

    /// <summary>
    /// 游戏比赛模块
    /// </summary>
    public static GameMatch_Data gameMatch_Data = new GameMatch_Data();
    /// <summary>
    /// 游侠模块
    /// </summary>
    public static Friend_Data friend_Data = new Friend_Data();
    /// <summary>
    /// 邮件模块
    /// </summary>
    public static Mail_Data mail_Data = new Mail_Data();
    /// <summary>
    /// 游戏对战模块
    /// </summary>
    public static Battle_Data battle_Data = new Battle_Data();
    /// <summary>
    /// 福利模块
    /// </summary>
    public static Welfare_Data welfare_Data = new Welfare_Data();
    /// <summary>
    /// 装备模块
    /// </summary>
    public static Equip_Data equip_Data = new Equip_Data();
    /// <summary>
    /// 副本模块
    /// </summary>
    public static Copy_City_Data CopyCity_Data = new Copy_City_Data();

    /// <summary>
    /// 春节模块
    /// </summary>
    public static SpringFestival_Data springFestival_Data = new SpringFestival_Data();

    /// <summary>
    /// 世界杯模块
    /// </summary>
    public static Championships_Data championships_Data = new Championships_Data();


    void Awake()
    {
    }

    /// <summary>
    /// Entry point for networking: it picks the login port, creates the login socket, and then
    /// starts the connection and its watcher coroutines through StartLinkServer.
    /// </summary>
    public void StartLoginClent()
    {
        // This must exist before any socket data arrives, because both SocketData and
        // SocketData_Game enqueue into this component's m_stateQueue.
        clientSocketUpdate = gameObject.AddComponent<ClientSocketUpdateHandle>();
        Debug.Log("当前平台"+platform);
        // Only the login port is chosen here; serverIP is left unchanged, and a platform with no
        // case keeps the port field's current value.
        switch (platform)
        {
            case PlatformType.APPSTORE:
                port = 4323;
                // A serverIP changed from its default sends this case back to port 4321 instead of
                // 4323.
                if (serverIP != "203.0.113.10")
                {
                    port = 4321;
                }
                             
                break;
            case PlatformType.Android_360: port = 4331; break;
            case PlatformType.Android_91: port = 4441; break;
            case PlatformType.Ios_PP: port = 4451; break;
            // The port then depends on channel; the APPSTORE channel and unlisted channels keep
            // the current port. With the default platform and channel values above, port becomes
            // 4811.
            case PlatformType.Android_Yijie:
                switch (channel)
                {
                    case Channel.APPSTORE:break;
                    case Channel.XIAOMI_Net: port = 4340; break;
                    case Channel.OPPO: port = 4790; break;
                    case Channel.VIVO: port = 4793; break;
                    case Channel.UC: port = 4795; break;
                    case Channel.JINLI: port = 4797; break;
                    case Channel.XIAOMI_SINGEL: port = 4779; break;
                    case Channel.HUAWEI: port = 4811; break;
                    case Channel.Change_4399: port = 4797; break;
                    case Channel.Change_360: port = 4797; break;
                    default:break;

                }
                break;
        }
        // The socket is created with the port chosen above, so platform and channel must be set
        // before this method runs.
        clientTcp = new TcpClientInterlayer(serverIP, port, Enum_Socket_Type.type_login);
        StartLinkServer();
    }

    void Start()
    {
    }
    /// <summary>
    /// 启动网络连接
    /// </summary>
    private void StartLinkServer()
    {
        // The handlers are attached before ConnectServer, so data and close events from this
        // connection reach SocketData and SocketData_Close.
        clientTcp.clientTcp.delegate_SocketData += SocketData;
        clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
        clientTcp.clientTcp.ConnectServer();
        // stateList is created here, so CanSendMessage and ClearState need StartLinkServer to have
        // run first; a later call replaces the list and drops any requests recorded in it.
        stateList = new List<Treaty>();
        // This watcher turns the static goToAgainFlag into a call to the instance method
        // AgainLink, roughly once a second.
        StartCoroutine(CheckGoToAgainLink());
        StartCoroutine(CheckHaveNet());//启动网络检测

        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading(true));
    }
    /// <summary>
    /// 设置游戏的端口
    /// </summary>
    /// <param name="port"></param>
    public static void SetPort_Game(int port)
    { 
        // This only stores the value. StartGameSocket reads its own port_Game parameter, which
        // hides this field, so callers must pass the port in themselves.
        port_Game = port;
    }

    /// <summary>
    /// 启动游戏socket链接
    /// </summary>
    public void StartGameSocket(string serverIP, int port_Game)
    {
        // The login socket is closed and unhooked first, so only the game connection stays open
        // afterwards.
        if (clientTcp != null)
        {
            clientTcp.clientTcp.CloseConnectHandle();
            clientTcp.clientTcp.delegate_SocketData -= SocketData;
            clientTcp.clientTcp.delegate_SocketClose -= SocketData_Close;
        };
        // Any earlier game socket is closed and unhooked before it is replaced, so its handlers
        // don't fire twice.
        if (clientTcp_Game != null)
        {
            clientTcp_Game.clientTcp.CloseConnectHandle();
            clientTcp_Game.clientTcp.delegate_SocketData -= SocketData_Game;
            clientTcp_Game.clientTcp.delegate_SocketClose -= SocketData_Close;
        }
        // serverIP and port_Game here are the parameters, which hide the static fields of the same
        // names; the static values are not updated.
        clientTcp_Game = new TcpClientInterlayer(serverIP, port_Game, Enum_Socket_Type.type_game);
        clientTcp_Game.clientTcp.delegate_SocketData += SocketData_Game;
        clientTcp_Game.clientTcp.delegate_SocketClose += SocketData_Close;
        clientTcp_Game.clientTcp.ConnectServer();

         //开启连接动画
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading(true));
    }
    /// <summary>
    /// 判断是否可以发送Socket消息
    /// </summary>
    public static bool CanSendMessage(Treaty treaty)
    {
        // Contains compares with Treaty's Equals. For example, sending main 12, sub 3 twice before
        // a reply adds it the first time and returns true, while the second call returns false.
        // SocketData_Game's ClearState removes the entry when the reply arrives.
        if (!stateList.Contains(treaty))
        {
            stateList.Add(treaty);
            return true;
        }
        else
        {
            // The codes are joined with "00", so main 12 and sub 3 log as "12003".
            Debug.LogError("该消息还没返回，无法再次发送" + treaty.MainCmd+"00" + treaty.Cmd);
            return false;
        }
    }

    /// <summary>
    /// socket回调事件处理,用于登录模块
    /// </summary>
    /// <param name="cache"></param>
    private void SocketData(Read_Cache cache)
    {
        // BeginRead writes into the static m_nMainCmd and m_nCmd, which SocketData_Game shares, so
        // both handlers read the codes from these fields rather than from locals.
        cache.BeginRead(out m_nMainCmd, out  m_nCmd);
        Debug.Log("nMainCmd:" + m_nMainCmd +  "nCmd:" + m_nCmd);
        string son=string.Empty;
        // Logs every buffer element joined by "/", so a buffer of 1, 2, 3 prints "1/2/3/".
        foreach (var item in cache.m_Buffer)
        {
            son = son + item.ToString()+"/";
        }
        Debug.Log(son);
        // Only main code 10 is handed to a module on the login socket; any other code is only
        // logged and then queued below.
        switch (m_nMainCmd)
        {
            case 10:  loginData.ReceiveLoginData(m_nCmd); break;
            default:
                break;
        }
        cache.EndRead();
        // Unlike SocketData_Game, this handler does not call ClearState. A login request recorded
        // by CanSendMessage therefore stays in stateList until AgainLink clears the list.
        Treaty treaty = new Treaty();
        treaty.MainCmd = m_nMainCmd;
        treaty.Cmd = m_nCmd;
        
        //将消息存入消息队列，在update中处理消息
        this.clientSocketUpdate.m_stateQueue.Enqueue(treaty);

        // Only the login handler increments this counter.
        m_nMsgCount++;
        Debug.LogWarning(" m_nMsgCount++;");
    }

    /// <summary>
    /// socket回调事件处理，用于游戏模块
    /// </summary>
    /// <param name="cache"></param>
    private void SocketData_Game(Read_Cache cache)
    {
        cache.BeginRead(out m_nMainCmd, out  m_nCmd);
        Debug.Log("GamenMainCmd:" + m_nMainCmd +  "nCmd:" + m_nCmd);
         string son=string.Empty;
         foreach (var item in cache.m_Buffer)
         {
             son = son + item.ToString() + "/";
         }
         Debug.Log(son);
         Debug.Log("SocketData_Game"+m_nMainCmd);
         // The pending entry is removed before the module runs, so a handler that resends the same
         // request through CanSendMessage is allowed to.
         ClearState(m_nMainCmd, m_nCmd);
        // A main code with no case skips the dispatch but is still queued below.
        switch (m_nMainCmd)
        {
            case 10: loginData.ReceiveLoginData(m_nCmd); break;
            case 12: staffData.ReceiveStaffData(m_nCmd); break;
            case 13: companyData.ReceiveCompanyData(m_nCmd); break;
            case 14: createGameData.ReceiveCreateGameData(m_nCmd); break;
            case 15: incidentData.ReceiveIncidentData(m_nCmd); break;
            case 11: newData.ReceiveCueData(m_nCmd); break;
            case 16: decisionData.ReceiveDecisionData(m_nCmd); break;
            case 17: taskData.ReceiveTaskData(m_nCmd); break;
            case 18: recruitmentData.ReceiveDStaffRecruitmentData(m_nCmd); break;
            case 19: rankData.ReceiveRankData(m_nCmd); break;
            case 20: achieveData.ReceiveAchieveData(m_nCmd); break;
            case 21: sellStaffData.ReceiveSellStaffData(m_nCmd); break;
            case 22: gameShow_Data.ReceiveGameShowData(m_nCmd); break;
            case 23: gameMatch_Data.ReceiveGameShowData(m_nCmd); break;
            case 24: friend_Data.ReceiveFriendData(m_nCmd); break;
            case 25: mail_Data.ReceiveMailData(m_nCmd); break;
            case 26: battle_Data.ReceiveBattleData(m_nCmd); break;
            case 27: welfare_Data.ReceiveWelfareData(m_nCmd); break;
            case 29: equip_Data.ReceiveEquipData(m_nCmd); break;
            case 28: CopyCity_Data.ReceiveCopyCityData(m_nCmd); break;
            case 30: springFestival_Data.ReceiveSpringFestivalData(m_nCmd); break;
            case 31: championships_Data.ReceiveChampionshipsData(m_nCmd); break;
        }
        // EndRead comes after the module's Receive call, which presumably reads the rest of the
        // message from the same cache.
        cache.EndRead();
        Treaty treaty=new Treaty();
        treaty.MainCmd = m_nMainCmd;
        treaty.Cmd = m_nCmd;

        // Every game message is queued with its codes after its module has handled it, so queued
        // entries follow the order of arrival.
        this.clientSocketUpdate.m_stateQueue.Enqueue(treaty);
    }

    

    /// <summary>
    /// 退出游戏，重新进入游戏
    /// </summary>
    public void AgainLink()
    {
        // isAgainLink is set here and never cleared in this class.
        isAgainLink = true;
        if (stateList != null)
        {
            // Clearing the pending requests lets every request be sent again after reconnecting;
            // otherwise replies lost with the old sockets would block them for good.
            stateList.Clear();
        }
        if (clientTcp != null)
        {
            // Each socket's link state is reset to None before it is closed and unhooked.
            clientTcp.clientTcp.SocketLinkState = Enum_SocketLinkState.Enum_SocketLinkState_None;
            clientTcp.clientTcp.CloseConnectHandle();
            clientTcp.clientTcp.delegate_SocketData -= SocketData;
            clientTcp.clientTcp.delegate_SocketClose -= SocketData_Close;
        };
        if (clientTcp_Game != null)
        {
            clientTcp_Game.clientTcp.SocketLinkState = Enum_SocketLinkState.Enum_SocketLinkState_None; 
            clientTcp_Game.clientTcp.CloseConnectHandle();
            clientTcp_Game.clientTcp.delegate_SocketData -= SocketData_Game;
            clientTcp_Game.clientTcp.delegate_SocketClose -= SocketData_Close;
        }

       //退出到登录界面
        Debug.Log("退出到登录,再次建立socket链接");
        // The code picks its path by whether a LoginPanel child exists under the anchor. If it
        // does, the login socket is rebuilt and the login UI is run again. If not,
        // UIGameLoginHandle handles reconnecting to the game.
        if (MainScripts.GetAnchor.transform.FindChild("LoginPanel") != null)
        {
        clientTcp = new TcpClientInterlayer(serverIP, port, Enum_Socket_Type.type_login);
        if (clientTcp != null)
        { 
            clientTcp.clientTcp.delegate_SocketData += SocketData;
            clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
            clientTcp.clientTcp.ConnectServer();
        }
        //登录链接的UI动态执行
        StartCoroutine(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().LoginStartHandle(1));
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading(false));
        }
        else
        {
            // No socket is opened on this path; the reconnect is left to
            // UIGameLoginHandle.AgainLink_LinkGame.
            MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().AgainLink_LinkGame();
        }
    }


    /// <summary>
    /// 重新链接服务器
    /// </summary>
    public void ClientTcpConnectServer()
    {
        // Unlike ClientTcpConnect, this neither closes the previous login socket nor shows the
        // loading animation.
        clientTcp = new TcpClientInterlayer(serverIP, port, Enum_Socket_Type.type_login);
        if (clientTcp != null)
        {
            clientTcp.clientTcp.delegate_SocketData += SocketData;
            clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
            clientTcp.clientTcp.ConnectServer();
        }
    }

    /// <summary>
    /// 重新链接服务器
    /// </summary>
    public void ClientTcpConnect()
    {
        //清除原来的连接
        clientTcp.clientTcp.CloseConnectHandle();
        //重新开始连接
        clientTcp = new TcpClientInterlayer(serverIP, port, Enum_Socket_Type.type_login);
        if (clientTcp != null)
        {
            clientTcp.clientTcp.delegate_SocketData += SocketData;
            clientTcp.clientTcp.delegate_SocketClose += SocketData_Close;
            clientTcp.clientTcp.ConnectServer();
        }
        //开启连接动画
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().ShowLinkLoading(true));
    }

    /// <summary>
    /// 检测网络状况
    /// </summary>
    IEnumerator CheckHaveNet()
    {
        // The code acts only on changes. Losing reachability sets waitLinkNet and logs once.
        // Regaining it shows the disconnect tips and resets the flag.
        if (!waitLinkNet)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                waitLinkNet = true;
                Debug.LogError("网络连接断了");
            }
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
              // The tips are shown only after the connection has come back, not at the moment it
              // is lost.
              MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().DisconnectLinkTips();
              waitLinkNet = false;
            }
        }
        yield return new WaitForSeconds(1);
        // Each pass starts a fresh coroutine after one second instead of looping, so the check
        // keeps running while this behaviour runs coroutines.
        StartCoroutine(CheckHaveNet());
    }

    IEnumerator CheckGoToAgainLink()
    {
        // AgainLinkHandle is static and cannot start coroutines. The flag defers the reconnect to
        // this instance, so a socket close triggers AgainLink on the next one-second tick.
        if (goToAgainFlag)
        {
            AgainLink();
            goToAgainFlag = false;
        }
        yield return new WaitForSeconds(1);
        StartCoroutine(CheckGoToAgainLink());
    }

    private void ClearState(int main,int cmd)
    {
        // The lookup builds a new Treaty and relies on Treaty's Equals to match the entry added by
        // CanSendMessage; a reply with no pending entry is ignored.
        Treaty treaty = new Treaty(main,cmd);
        if (stateList.Contains(treaty))
        {
            stateList.Remove(treaty);
        }
        
    }


    /// <summary>
    /// 退出前执行的逻辑
    /// </summary>
    public void OnApplicationQuit()
    {
        Debug.Log("退出游戏处理");
        if (clientTcp != null)
        {
            // The login socket is marked None, closed and unhooked, in the same order AgainLink
            // uses.
            clientTcp.clientTcp.SocketLinkState = Enum_SocketLinkState.Enum_SocketLinkState_None;
            clientTcp.clientTcp.CloseConnectHandle();
            clientTcp.clientTcp.delegate_SocketData -= SocketData;
            clientTcp.clientTcp.delegate_SocketClose -= SocketData_Close;
        };
        if (clientTcp_Game != null)
        {
            // For the game socket the handlers are removed before CloseConnectHandle, the reverse
            // of the login socket's order above.
            clientTcp_Game.clientTcp.delegate_SocketData -= SocketData_Game;
            clientTcp_Game.clientTcp.delegate_SocketClose -= SocketData_Close;
        }

        if (clientTcp_Game != null)
        {
            clientTcp_Game.clientTcp.CloseConnectHandle();
        }
    }

    /// <summary>
    /// 进入断线重连流程;
    /// </summary>
    public static void AgainLinkHandle()
    {
        Debug.Log("进行断线重连");
       // Only sets the flag; CheckGoToAgainLink performs the reconnect on its next tick.
       goToAgainFlag = true;
    }
    private void SocketData_Close(Enum_Socket_Type type)
    {
        Debug.LogError("socket close....");
        // Either socket closing leads to the same full reconnect, because both type cases below
        // are empty.
        AgainLinkHandle();
        switch (type)
        {
            case Enum_Socket_Type.type_login: break;
            case Enum_Socket_Type.type_game: break;
        }
    }

    /// <summary>
    /// 消息的主码
    /// </summary>
    public static class MessageType
    {
        /// <summary>
        /// Exposes the friend command's main code as an int constant for comparisons against
        /// m_nMainCmd-style values.
        /// </summary>
        public const int Add_FriendType = (int)Cmd.CMD_FRIEND;
    }
}
