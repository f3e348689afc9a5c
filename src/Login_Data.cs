/*
 * Builds and decodes the login-stage messages of a TCP client. Nested request classes hold fields
 * that the send methods write, in a fixed order, into a Write_Cache between BeginWrite and
 * EndWrite; the resulting buffer then goes out through ClientSocketData's login or game
 * connection. Replies arrive through ReceiveLoginData, which picks a reader by command number and
 * pulls fields from that connection's readCache into reply objects kept as fields here, where
 * other code can read them. Account verification, registration, server lists, version and platform
 * requests use the login connection. Role creation, entering the game, heartbeats and offline
 * notices use the game connection.
 */
using System.Text;
using System.Net.Sockets;
using UnityEngine;


public class Login_Data
{
    /// <summary>
    /// Each message type has one request object and one reply object for the life of this instance.
    /// A reader overwrites its reply object's fields, so each reply object holds only the most
    /// recent message of its kind.
    /// </summary>
    public Read_Login_Data_Verify readLoginDataVerify = new Read_Login_Data_Verify();
    public Write_Login_Data_Verify writeLoginDataVerify = new Write_Login_Data_Verify();

    public Read_Login_Data_RegisterAccount readLoginDataRegisterAccount = new Read_Login_Data_RegisterAccount();
    public Write_Login_Data_RegisterAccount writeLoginDataRegisterAccount = new Write_Login_Data_RegisterAccount();
    public Read_Login_Data_RefreshServer readLoginDataRefreshServer = new Read_Login_Data_RefreshServer();
    public Write_Login_Data_RefreshServer writeLoginDataRefreshServer = new Write_Login_Data_RefreshServer();
    public Read_Login_Data_GameServerList readLoginDataGameServerList = new Read_Login_Data_GameServerList();
    public Write_Login_Data_GameServerList writeLoginDataGameServerList = new Write_Login_Data_GameServerList();

    public Read_Login_Data_CreateRole readLoginDataCreateRole = new Read_Login_Data_CreateRole();
    public Write_Login_Data_CreateRole writeLoginDataCreateRole = new Write_Login_Data_CreateRole();

    public Read_Login_Data_ChooseServer readLoginDataChooseServer = new Read_Login_Data_ChooseServer();
    /// <summary>
    /// Holds a Write_Login_Data_EnterGame, the type that SendLogin_Data_EnterGame serializes. The
    /// reply to that request is decoded into readLoginDataChooseServer.
    /// </summary>
    public Write_Login_Data_EnterGame writeLoginDataChooseServer = new Write_Login_Data_EnterGame();

    public Write_Login_Data_Heartbeat writeLoginDataHeartbeat = new Write_Login_Data_Heartbeat();

    public Read_Login_Data_OffLine readLoginDataOffLine = new Read_Login_Data_OffLine();

    public GetVersion_Write getVersion_Write = new GetVersion_Write();
    public GetVersion_Read getVersion_Read = new GetVersion_Read();

    public Get360Qid_Write get360Qid_Write = new Get360Qid_Write();
    public Get360Qid_Read get360Qid_Read = new Get360Qid_Read();
    public AppChangeAccount_Write appChangeAccount_Write = new AppChangeAccount_Write();
    public AppChangeAccount_Read appChangeAccount_Read = new AppChangeAccount_Read();
    public PlateformLogin_Write plateformLogin_Write = new PlateformLogin_Write();
    public PlateformLogin_Read plateformLogin_Read = new PlateformLogin_Read();

    //-----------------------发送请求---------------------------------------------------------

    public void ReceiveLoginData(int nCmd)
    {
        // Each command is decoded from the connection it arrives on. Login-server replies come
        // from ClientSocketData.clientTcp, while role, enter-game and offline replies come from
        // clientTcp_Game. A command number with no matching case falls out of the switch without
        // anything being read.
        switch (nCmd)
        {
            case ((int)LoginConnectOtherServerType.Login_Login):
                ReadLogin_Data_Verify(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case ((int)LoginConnectOtherServerType.Login_GameServerList):
                ReadLogin_Data_GameServerList(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
                    
            case ((int)LoginConnectOtherServerType.Login_CreateRole):
                ReadLogin_Data_CreateRole(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

            case ((int)LoginConnectOtherServerType.Login_EnterGame):
                ReadLogin_Data_ChooseServer(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

            // 心跳请求
            case ((int)LoginConnectOtherServerType.Login_HeartBeat):
                // Heartbeat replies are matched and then ignored, and nothing is read from the
                // cache for them.
                break;
            case ((int)LoginConnectOtherServerType.Login_OffLine):
                ReadLogin_Data_OffLine(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;


            case ((int)LoginConnectOtherServerType.Login_RegisterAccount):
                ReadLogin_Data_RegisterAccount(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case ((int)LoginConnectOtherServerType.Login_RefreshServer):
                ReadLogin_Data_RefreshServer(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case ((int)LoginConnectOtherServerType.Login_GetCurVersion):
                getVersion_Read.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case ((int)LoginConnectOtherServerType.Login_Get360Qid):
                get360Qid_Read.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case ((int)LoginConnectOtherServerType.Login_APPChangeAccount):
                appChangeAccount_Read.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
            case ((int)LoginConnectOtherServerType.Login_Platform):
                plateformLogin_Read.Read(ClientSocketData.clientTcp.clientTcp.readCache);
                break;
        }
    }

    //验证账户
    public void SendLogin_Date_Verify(int nMainCmd, int nCmd, Write_Login_Data_Verify ver, Write_Cache cache)
    {
        // The client version is copied into the request before the length is computed, so any
        // value already in ver.m_version is replaced by ClientSocketData.version.
        ver.m_version = ClientSocketData.version;
        Debug.Log("ver.m_version" + ver.m_version);
        // App Store builds send account, id, password and version. Other platforms insert sID
        // after the password and append sdk, so the byte layout depends on
        // ClientSocketData.platform.
        if (ClientSocketData.platform == PlatformType.APPSTORE)
        {
            // The strings passed to GetLenght are exactly the strings written in this branch. The
            // same length goes to both BeginWrite and EndWrite.
            int nLenght = SocketFunction.GetLenght(0, 0, 1,0, ver.PlatformAccount, ver.PlatformPass, ver.m_version);

            Debug.Log("nLenght" + nLenght);
            cache.BeginWrite(nLenght, nMainCmd, nCmd);
            cache.WriteString(ver.PlatformAccount);
            cache.WriteInt(ver.PlatformId);
            cache.WriteString(ver.PlatformPass);
            cache.WriteString(ver.m_version);
            cache.EndWrite(nLenght);
            ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
        else
        {
            // The length uses the same pattern as the App Store branch, but the string list
            // includes sID and sdk to match the two extra WriteString calls below.
            int nLenght = SocketFunction.GetLenght(0, 0, 1, 0, ver.PlatformAccount, ver.PlatformPass, ver.sID, ver.m_version, ver.sdk);

            Debug.Log("nLenght" + nLenght);
            cache.BeginWrite(nLenght, nMainCmd, nCmd);
            cache.WriteString(ver.PlatformAccount);
            cache.WriteInt(ver.PlatformId);
            cache.WriteString(ver.PlatformPass);
            cache.WriteString(ver.sID);
            cache.WriteString(ver.m_version);
            cache.WriteString(ver.sdk);
            cache.EndWrite(nLenght);
            ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public void ReadLogin_Data_Verify(Read_Cache cache)
    {
        // The verify reply is a single int that replaces the -1 set by the reply's constructor. A
        // resoult of -1 therefore means no reply has been decoded yet, unless the server itself
        // sent -1.
        readLoginDataVerify.resoult = cache.ReadInt();
        Debug.LogWarning("  readLoginDataVerify.resoult" + readLoginDataVerify.resoult);
    }

    public void SendLogin_Date_RegisterAccount(int nMainCmd, int nCmd, Write_Login_Data_RegisterAccount ver, Write_Cache cache)
    {
        Debug.Log("SendLogin_Date_RegisterAccount");

        // The three strings passed to GetLenght are the three strings written below. isMachine
        // goes out as one byte between the password and the device string.
        int nLenght = SocketFunction.GetLenght(1, 0, 1, 0, ver.PlatformAccount, ver.PlatformPass, ver.device);

        cache.BeginWrite(nLenght, nMainCmd, nCmd);

        cache.WriteString(ver.PlatformAccount);
        Debug.Log("ver.PlatformAccount" + ver.PlatformAccount);
        cache.WriteInt(ver.PlatformId);
        Debug.Log("ver.PlatformId" + ver.PlatformId);
        cache.WriteString(ver.PlatformPass);
        cache.WriteByte(ver.isMachine);
        Debug.Log("ver.isMachine" + ver.isMachine);
        cache.WriteString(ver.device);
        Debug.Log("ver.device" + ver.device);
        cache.EndWrite(nLenght);

        ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public void ReadLogin_Data_RegisterAccount(Read_Cache cache)
    {
        readLoginDataRegisterAccount.resoult = cache.ReadInt();
        Debug.Log("RegisterAccountresoult" + readLoginDataRegisterAccount.resoult);
    }

    //刷新服务器
    public void SendLogin_Data_RefreshServer(int nMainCmd, int nCmd, Write_Login_Data_RefreshServer ver, Write_Cache cache)
    {
        // Unlike the other senders, this one takes its length from the request's own GetLenght.
        // For account "abc" that gives 12 + 2 + 3 + 4 = 21.
        int nLenght = ver.GetLenght();

        cache.BeginWrite(nLenght, nMainCmd, nCmd);

        cache.WriteString(ver.PlatformAccount);
        cache.WriteInt(ver.PlatformId);
        cache.EndWrite(nLenght);

        ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }
 
    public void ReadLogin_Data_RefreshServer(Read_Cache cache)
    {
        // A fresh list object is created for every reply. Any reference other code kept to the
        // previous list still sees the old entries.
        readLoginDataRefreshServer.list = new Read_Login_Data_GameServerList();

        // The entry count is read as an int here. A negative count makes the array allocation
        // throw, and zero yields an empty array with no entries read.
        int nLenght = cache.ReadInt();
        readLoginDataRefreshServer.list.nLenght = nLenght;
        readLoginDataRefreshServer.list.list = new Read_Login_Data_GameServerList_List[nLenght];

        // Fields must be read in the exact order the server wrote them. This layout has no role
        // icon, so nRoleIcon keeps its constructor value in refreshed entries.
        for (int i = 0; i < nLenght; i++)
        {
            readLoginDataRefreshServer.list.list[i] = new Read_Login_Data_GameServerList_List();

            readLoginDataRefreshServer.list.list[i].gameServerID = cache.ReadInt();
            readLoginDataRefreshServer.list.list[i].gameServerName = cache.ReadString();
            readLoginDataRefreshServer.list.list[i].gameServerArea = cache.ReadString();
            readLoginDataRefreshServer.list.list[i].gameServerIP = cache.ReadString();
            readLoginDataRefreshServer.list.list[i].gameServerPort = cache.ReadInt();
            readLoginDataRefreshServer.list.list[i].gameServerState = cache.ReadInt();
            readLoginDataRefreshServer.list.list[i].isHaveRole = cache.ReadByte();
            readLoginDataRefreshServer.list.list[i].PlatformAccountId = cache.ReadLong();
            readLoginDataRefreshServer.list.list[i].nRoleId = cache.ReadInt();
            readLoginDataRefreshServer.list.list[i].nRoleName = cache.ReadString();
            readLoginDataRefreshServer.list.list[i].nUnixTime = cache.ReadInt();
        }
    }
  
    /// <summary>
    /// This overload writes nothing between BeginWrite and EndWrite, so the request carries only
    /// its command numbers and length. It goes out on the login connection.
    /// </summary>
    public void SendLogin_Data_RefreshServer(int nMainCmd, int nCmd, Write_Login_Data_GameServerList ver, Write_Cache cache)
    {
        int nLenght = SocketFunction.GetLenght(0, 0, 0, 0);

        cache.BeginWrite(nLenght, nMainCmd, nCmd);

        cache.EndWrite(nLenght);

        ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public void ReadLogin_Data_GameServerList(Read_Cache cache)
    {
        // The count is read as a short in this reply, unlike the int count in the refresh reply.
        // The same reply object is reused, and its array is replaced.
        int nLenght = cache.ReadShort();
        Debug.Log("nlenght"+ nLenght);
        readLoginDataGameServerList.nLenght = nLenght;
        readLoginDataGameServerList.list = new Read_Login_Data_GameServerList_List[nLenght];

        for (int i = 0; i < nLenght; i++)
        {
            readLoginDataGameServerList.list[i] = new Read_Login_Data_GameServerList_List();

            readLoginDataGameServerList.list[i].gameServerID = cache.ReadInt();
            Debug.Log("readLoginDataGameServerList.list[i].gameServerID" + readLoginDataGameServerList.list[i].gameServerID);
            readLoginDataGameServerList.list[i].gameServerName = cache.ReadString();
            Debug.Log("gameServerName" + readLoginDataGameServerList.list[i].gameServerName);
            readLoginDataGameServerList.list[i].gameServerArea = cache.ReadString();
            Debug.Log("gameServerArea" + readLoginDataGameServerList.list[i].gameServerArea);
            readLoginDataGameServerList.list[i].gameServerIP = cache.ReadString();
            Debug.Log("gameServerIP" + readLoginDataGameServerList.list[i].gameServerIP);
            readLoginDataGameServerList.list[i].gameServerPort = cache.ReadInt();
            Debug.Log("gameServerPort" + readLoginDataGameServerList.list[i].gameServerPort);
            readLoginDataGameServerList.list[i].gameServerState = cache.ReadInt();
            Debug.Log("gameServerState" + readLoginDataGameServerList.list[i].gameServerState);
            readLoginDataGameServerList.list[i].isHaveRole = cache.ReadByte();
            Debug.Log("isHaveRole" + readLoginDataGameServerList.list[i].isHaveRole);

            readLoginDataGameServerList.list[i].PlatformAccountId = cache.ReadLong();
            Debug.Log("PlatformAccountId" + readLoginDataGameServerList.list[i].PlatformAccountId);

            // On Ios_PP each entry carries an extra account string after PlatformAccountId.
            // Reading it on another platform, or skipping it here, would shift every later field
            // of this entry and of all the entries after it.
            if (ClientSocketData.platform == PlatformType.Ios_PP)
            {
                readLoginDataGameServerList.list[i].PlatformAccountStr = cache.ReadString();
                Debug.Log("GameServerList=================PlatformAccountStr===========:" + readLoginDataGameServerList.list[i].PlatformAccountStr);
            }

            readLoginDataGameServerList.list[i].nRoleId = cache.ReadInt();
            Debug.Log("nRoleId" + readLoginDataGameServerList.list[i].nRoleId);
            readLoginDataGameServerList.list[i].nRoleName = cache.ReadString();
            Debug.Log("nRoleName" + readLoginDataGameServerList.list[i].nRoleName);
            readLoginDataGameServerList.list[i].nRoleIcon = cache.ReadInt();
            Debug.Log("nRoleName" + readLoginDataGameServerList.list[i].nRoleIcon);
            readLoginDataGameServerList.list[i].nUnixTime = cache.ReadInt();
            Debug.Log("nUnixTime" + readLoginDataGameServerList.list[i].nUnixTime);
        }

        // This exchange sort orders entries by gameServerID, descending. For IDs [3, 7, 5]: when i
        // = 0, 3 < 7 swaps to give [7, 3, 5]; when i = 1, 3 < 5 swaps to give [7, 5, 3]. With zero
        // or one entry the outer loop does not run.
        for (int i = 0; i < readLoginDataGameServerList.list.Length - 1; i++)
        {
            for (int j = i + 1; j < readLoginDataGameServerList.list.Length; j++)
            {
                if (readLoginDataGameServerList.list[i].gameServerID < readLoginDataGameServerList.list[j].gameServerID)
                {
                    Read_Login_Data_GameServerList_List temp = readLoginDataGameServerList.list[i];
                    readLoginDataGameServerList.list[i] = readLoginDataGameServerList.list[j];
                    readLoginDataGameServerList.list[j] = temp;
                }
            }
        }

    }

    public void SendLogin_Data_CreatRole(int nMainCmd, int nCmd, Write_Login_Data_CreateRole ver, Write_Cache cache, TcpClientInterlayer clientTcp)
    {
        // Only this computed length is sent. ver.GetLenght is logged beside it purely for
        // comparison. By that method, account "ab" and name "Kai" give 2 + 3 + 38 = 43.
        int nLenght = SocketFunction.GetLenght(1, 1, 3, 1, ver.platformAccount, ver.name);

        Debug.Log("nLenght" + nLenght + "ver.GetLenght();" + ver.GetLenght());

        cache.BeginWrite(nLenght, nMainCmd, nCmd);

        cache.WriteLong(ver.platformAccountId);
        Debug.Log("ver.platformAccountId" + ver.platformAccountId);

        cache.WriteString(ver.platformAccount);
        Debug.Log("===================ver.platformAccount" + ver.platformAccount);

        cache.WriteInt(ver.platformId);
        // serverMark is the only short in this request. Changing its type would shift the byte
        // offset of every field written after it.
        cache.WriteShort(ver.serverMark);
        cache.WriteInt(ver.image);
        cache.WriteInt(ver.bossID);
        cache.WriteString(ver.name);


        cache.WriteByte(ver.ismachine);
        Debug.Log("ver.ismachine" + ver.ismachine);

        cache.EndWrite(nLenght);

        // Role creation goes out on the game connection. Its reply is decoded from
        // clientTcp_Game's readCache by ReadLogin_Data_CreateRole.
        ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public void ReadLogin_Data_CreateRole(Read_Cache cache)
    {
        // The reply is a short result followed by an int role id. Both fields start at -1 in the
        // constructor, so an undecoded reply can be told apart.
        readLoginDataCreateRole.result = cache.ReadShort();
        readLoginDataCreateRole.RoleID = cache.ReadInt();

        Debug.Log("result" + readLoginDataCreateRole.result);
        Debug.Log("RoleID" + readLoginDataCreateRole.RoleID);
    }

    public void SendLogin_Data_EnterGame(int nMainCmd, int nCmd, Write_Login_Data_EnterGame ver, Write_Cache cache)
    {
        // The field order matches role creation up to serverMark. After that the role id is
        // written in place of image, boss id, name and the machine byte.
        int nLenght = SocketFunction.GetLenght(0, 1, 2, 1, ver.platformAccount);

        cache.BeginWrite(nLenght, nMainCmd, nCmd);

        cache.WriteLong(ver.platformAccountId);
        Debug.Log("ver.platformAccountId" + ver.platformAccountId);

        cache.WriteString(ver.platformAccount);

        Debug.Log("==========================ver.platformAccount" + ver.platformAccount);

        cache.WriteInt(ver.platformId);
        Debug.Log("ver.platformAccountId" + ver.platformId);

        cache.WriteShort(ver.serverMark);

        Debug.Log("ver.platformAccountId" + ver.serverMark);

        cache.WriteInt(ver.nRoleID);
        Debug.Log("ver.platformAccountId" + ver.nRoleID);

        cache.EndWrite(nLenght);

        ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public void ReadLogin_Data_ChooseServer(Read_Cache cache)
    {
        // The short result is widened into the int field. The reply arrives under Login_EnterGame
        // and is routed here by ReceiveLoginData.
        readLoginDataChooseServer.result = cache.ReadShort();
        Debug.LogWarning("readLoginDataChooseServer.result" + readLoginDataChooseServer.result);
    }

    public void SendLogin_Data_Heartbeat(int nMainCmd, int nCmd, Write_Cache cache)
    {
        // A heartbeat has an empty body and goes out on the game connection, not the login
        // connection.
        int nLenght = SocketFunction.GetLenght(0, 0, 0, 0);
        cache.BeginWrite(nLenght, nMainCmd, nCmd);
        cache.EndWrite(nLenght);

        ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    public void ReadLogin_Data_OffLine(Read_Cache cache)
    {
        // An offline notice is a short result followed by an int command, read in that order from
        // the game connection's cache.
        readLoginDataOffLine.result = cache.ReadShort();
        readLoginDataOffLine.cmd = cache.ReadInt();
    }

    //-----------------------发送请求---------------------------------------------------------

    //-----------------------数据包---------------------------------------------------------
    public class Read_Login_Data_Verify : ReadMessage
    {
        public int resoult = -1;
        /// <summary>
        /// -1 marks a reply that has not been decoded yet.
        /// </summary>
        public Read_Login_Data_Verify() { resoult = -1; }
    }

    public class Write_Login_Data_Verify : WriteMessage
    {
        public string PlatformAccount;
        public int PlatformId;
        public string PlatformPass;
        public string sdk = string.Empty;
        public string sID;
        public string m_version;
        public Write_Login_Data_Verify()
        {
            PlatformAccount = string.Empty;
            PlatformId = -1;
            PlatformPass = string.Empty;
            sID = string.Empty;
            m_version = string.Empty;
            sdk = string.Empty;
        }

        /// <summary>
        /// This sums fixed counts and the UTF-8 sizes of three strings. For account "user",
        /// password "pw" and a three-byte sdk: 12 + 2 + 4 + 4 + 2 + 2 + 3 = 29.
        /// </summary>
        public int GetLenght()
        {
            int nLenght = 0;
            nLenght += 12;
            nLenght += 2;
            // Byte counts are used, not character counts, so each character outside ASCII adds two
            // to four bytes.
            nLenght += System.Text.Encoding.UTF8.GetBytes(PlatformAccount).Length;
            nLenght += 4;
            nLenght += 2;
            nLenght += System.Text.Encoding.UTF8.GetBytes(PlatformPass).Length;
            nLenght += System.Text.Encoding.UTF8.GetBytes(sdk).Length;
            return nLenght;
        }
    }

    public class Read_Login_Data_RegisterAccount : ReadMessage
    {
        public int resoult;
    }

    public class Write_Login_Data_RegisterAccount : WriteMessage
    {
        public string PlatformAccount;
        public int PlatformId;
        public string PlatformPass;
        /// <summary>
        /// Defaults to 1 and is written as a single byte by SendLogin_Date_RegisterAccount.
        /// </summary>
        public byte isMachine = 1;
        public string device = string.Empty;
        public Write_Login_Data_RegisterAccount()
        {
            this.PlatformAccount = string.Empty;
            this.PlatformId = -1;
            this.PlatformPass = string.Empty;
        }

        /// <summary>
        /// For account "user" and password "pw": 12 + 2 + 4 + 4 + 2 + 1 + 2 = 27.
        /// </summary>
        public int GetLenght()
        {
            int nLenght = 0;
            nLenght += 12;
            nLenght += 2;
            nLenght += System.Text.Encoding.UTF8.GetBytes(PlatformAccount).Length;
            nLenght += 4;
            nLenght += 2;
            nLenght += 1;
            nLenght += System.Text.Encoding.UTF8.GetBytes(PlatformPass).Length;
            return nLenght;
        }
    }
    public class Read_Login_Data_RefreshServer : ReadMessage
    {
        /// <summary>
        /// The constructor starts this as an empty list. ReadLogin_Data_RefreshServer swaps in a
        /// new object on every reply.
        /// </summary>
        public Read_Login_Data_GameServerList list;
        public Read_Login_Data_RefreshServer()
        {
            list = new Read_Login_Data_GameServerList();
        }
    }

    public class Write_Login_Data_RefreshServer : WriteMessage
    {
        public string PlatformAccount;
        public int PlatformId;
        public Write_Login_Data_RefreshServer()
        {
            PlatformAccount = string.Empty;
            PlatformId = -1;
        }

        public int GetLenght()
        {
            int nLenght = 0;
            nLenght += 12;
            nLenght += 2;
            nLenght += System.Text.Encoding.UTF8.GetBytes(PlatformAccount).Length;
            nLenght += 4;
            return nLenght;
        }
    }

    public class Read_Login_Data_GameServerList_List : ReadMessage
    {
        public int gameServerID;
        public string gameServerName;
        public string gameServerArea;
        public string gameServerIP;
        public int gameServerPort;
        public int gameServerState;
        public byte isHaveRole;
        public long PlatformAccountId;
        public string PlatformAccountStr;
        public int nRoleId;
        public string nRoleName;
        public int nRoleIcon;
        public int nUnixTime;
        /// <summary>
        /// Sentinel defaults mark fields that no reply has filled: -1 for ids, port, account id and
        /// time, -10 for state, and empty strings for text. nRoleIcon is not set here and stays 0.
        /// </summary>
        public Read_Login_Data_GameServerList_List()
        {
            gameServerID = -1;
            gameServerName = string.Empty;
            gameServerArea = string.Empty;
            gameServerIP = string.Empty;
            gameServerPort = -1;
            gameServerState = -10;
            isHaveRole = 0;
            PlatformAccountId = -1;
            PlatformAccountStr = string.Empty;
            nRoleId = -1;
            nRoleName = string.Empty;
            nUnixTime = -1;
        }
    }

    public class Read_Login_Data_GameServerList : ReadMessage
    {
        /// <summary>
        /// -1 until a list reply stores its entry count here.
        /// </summary>
        public int nLenght;
        public Read_Login_Data_GameServerList_List[] list;
        public Read_Login_Data_GameServerList()
        {
            nLenght = -1;
        }
    }

    public class Write_Login_Data_GameServerList : WriteMessage
    {

        public Write_Login_Data_GameServerList()
        {
        }
        public int GetLenght()
        {
            int nLenght = 0;
            nLenght += 12;
            return nLenght;
        }
    }

    public class Read_Login_Data_CreateRole : ReadMessage
    {
        public short result;
        public int RoleID;
        public Read_Login_Data_CreateRole()
        {
            result = -1;
            RoleID = -1;
        }
    }

    public class Write_Login_Data_CreateRole : WriteMessage
    {
        public long platformAccountId;
        public string platformAccountStr;
        public string platformAccount;
        public int platformId;
        public short serverMark;
        public int image;
        public string name;
        public int bossID;
        public byte ismachine;

        public Write_Login_Data_CreateRole()
        {
            platformAccountId = -1;
            platformAccount = string.Empty;
            platformId = -1;
            serverMark = -1;
            image = -1;
            name = string.Empty;
        }
        /// <summary>
        /// For account "ab" and name "Kai": 2 + 3 + 38 = 43.
        /// </summary>
        public int GetLenght()
        {
            int nLenght = 0;
            nLenght += System.Text.Encoding.UTF8.GetBytes(platformAccount).Length;
            nLenght += System.Text.Encoding.UTF8.GetBytes(name).Length;
            nLenght += 38;
            return nLenght;
        }
    }

    public class Read_Login_Data_ChooseServer : ReadMessage
    {
        public int result;
        public Read_Login_Data_ChooseServer()
        {
            // Each new instance logs its initial -1 result.
            result = -1;
            Debug.Log("result" + result);
        }
    }

    public class Write_Login_Data_EnterGame : WriteMessage
    {
        public long platformAccountId;
        public string platformAccountStr;
        public string platformAccount;
        public int platformId;
        public short serverMark;
        public int nRoleID;
        public Write_Login_Data_EnterGame()
        {
            platformAccountId = -1;
            platformAccount = string.Empty;
            platformId = -1;
            serverMark = -1;
            nRoleID = -1;
        }
        /// <summary>
        /// For account "ab": 2 + 32 = 34.
        /// </summary>
        public int GetLenght()
        {
            int nLenght = 0;
            nLenght += System.Text.Encoding.UTF8.GetBytes(platformAccount).Length;
            nLenght += 32;
            return nLenght;
        }
    }

    public class Write_Login_Data_Heartbeat : WriteMessage
    {
        public Write_Login_Data_Heartbeat()
        {}

        public int GetLenght()
        {
            int nLenght = 0;
            nLenght += 12;
            return nLenght;
        }
    }

    public class Read_Login_Data_OffLine : ReadMessage
    {
        public short result;
        public int cmd;
        public Read_Login_Data_OffLine()
        {
            result = -1;
            cmd = -1;
        }
    }

    //-----------------------数据包---------------------------------------------------------


    #region  新人物  获取最新版本
    //发送
    public class GetVersion_Write
    {
        public GetVersion_Write()
        {
        }
        /// <summary>
        /// Sends an empty-body request under main command Login_Others. The reply comes back as
        /// Login_GetCurVersion and is routed to GetVersion_Read.Read.
        /// </summary>
        public void send(Write_Cache cache)
        {
            Debug.Log("发送版本验证");
            int nLenght = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLenght, (int)LoginConnectOtherServerType.Login_Others, (int)LoginConnectOtherServerType.Login_GetCurVersion);
            cache.EndWrite(nLenght);
            ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    //读取
    public class GetVersion_Read
    {
        public string nowVersion;
        public string downloadLink;
        public GetVersion_Read()
        {
        }
        /// <summary>
        /// Two strings in order, the current version and then the download link. Swapping the reads
        /// would swap the values.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            this.nowVersion = cache.ReadString();
            this.downloadLink = cache.ReadString();
            Debug.Log("nowVersion" + nowVersion);
            Debug.Log("downloadLink" + downloadLink);
        }
    }
    #endregion

    #region  新人物  360qid

    public class Get360Qid_Write
    {
        public Get360Qid_Write()
        {
        }

        public void send(Write_Cache cache)
        {

        }

    }

    public class Get360Qid_Read
    {
        public string Qid;
        public string buyCallBack;
        public Get360Qid_Read()
        {
        }
        /// <summary>
        /// Reached through ReceiveLoginData for Login_Get360Qid. It reads two strings in order from
        /// the login connection's cache.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            this.Qid = cache.ReadString();

            Debug.Log("Qid" + Qid);
            this.buyCallBack = cache.ReadString();
            Debug.Log("buyCallBack" + buyCallBack);
        }

    }
    #endregion

    #region  新人物  修改用户名

    public class AppChangeAccount_Write
    {
        public string OldAccName;
        public string accName;
        public byte platformType;
        public AppChangeAccount_Write()
        {
        }
        /// <summary>
        /// Both strings are passed to GetLenght. platformType follows them as a single byte.
        /// </summary>
        public void send(Write_Cache cache)
        {
            int nLenght = SocketFunction.GetLenght(1, 0, 0, 0, this.OldAccName, this.accName);
            cache.BeginWrite(nLenght, (int)LoginConnectOtherServerType.Login_Others, (int)LoginConnectOtherServerType.Login_APPChangeAccount);
            cache.WriteString(this.OldAccName);
            cache.WriteString(this.accName);
            cache.WriteByte(platformType);
            cache.EndWrite(nLenght);
            Debug.Log("OldAccName" + OldAccName);
            Debug.Log("accName" + accName);
            Debug.Log("platformType" + platformType);
            ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

    }

    public class AppChangeAccount_Read
    {
        public byte result;
        public AppChangeAccount_Read()
        {

        }
        /// <summary>
        /// The reply is a single byte read from the login connection's cache.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            this.result = cache.ReadByte();
            Debug.Log("result" + result);
        }

    }
    #endregion

    #region  新人物  验证用户名

    public class PlateformLogin_Write
    {
        public string Accname;
        public int platform;
        public long Aid;
        public PlateformLogin_Write()
        {
        }
        /// <summary>
        /// Writes the account string, the int platform, the long Aid and then the client version.
        /// The version is read from ClientSocketData at send time.
        /// </summary>
        public void send(Write_Cache cache)
        {
            int nLenght = SocketFunction.GetLenght(0, 0, 1, 1, this.Accname,ClientSocketData.version);
            cache.BeginWrite(nLenght, (int)LoginConnectOtherServerType.Login_Others, (int)LoginConnectOtherServerType.Login_Platform);
            cache.WriteString(this.Accname);
            cache.WriteInt(this.platform);
            cache.WriteLong(this.Aid);
            cache.WriteString(ClientSocketData.version);
            cache.EndWrite(nLenght);
            Debug.Log("Accname" + Accname);
            Debug.Log("platform" + platform);
            Debug.Log("Aid" + Aid);
            ClientSocketData.clientTcp.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
        /// <summary>
        /// Stores the arguments in the fields before calling send, so the fields keep these values
        /// afterwards.
        /// </summary>
        public void Send(string accname, long aid, int platform, Write_Cache cache)
        {
            this.Accname = accname;
            this.Aid = aid;
            this.platform = platform;
            this.send(cache);
        }
    }

    public class PlateformLogin_Read
    {
        public byte result;
        public PlateformLogin_Read()
        {

        }
        public void Read(Read_Cache cache)
        {
            // A single-byte result, routed here by ReceiveLoginData for Login_Platform.
            this.result = cache.ReadByte();
            Debug.Log("PlateformLogin_Read result" + result);
        }

    }
    #endregion

}
