using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

///<summary>
/// The game as the program runs it: the start's scene against the server stand-in in-process
/// (the default replies plus a test's own), driven as a player drives it (Program's typed lines).
///</summary>
public sealed class GameRun : IDisposable
{
    public readonly GameServerStandIn Server;
    /// <summary>
    /// A fresh directory under the temp path for each run, so saved preferences never carry from
    /// one run into the next. Dispose deletes it.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));

    ///<summary>
    /// loads the scene; extraReplies: names of files under tests/Game.Tests/replies (without .txt).
    /// loginPort 0: a free port, reached through the channel whose login port the code leaves to ClientSocketData.port
    ///</summary>
    public GameRun(int loginPort = 4811, params string[] extraReplies)
    {
        // The engine state is static. It is reset before the scene's paths and settings are set;
        // otherwise a previous test's objects and clock would remain.
        EngineLoop.Reset();
        EngineLoop.ResourcesRoot = Path.Combine(Repo(), "src");
        Application.persistentDataPath = prefs;
        ClientSocketData.serverIP = "127.0.0.1";
        string replies = File.ReadAllText(Path.Combine(Repo(), "stubs/GameServer/replies.txt"));
        foreach (string name in extraReplies)
        {
            // Extra replies go after the defaults. The newline keeps the last default line apart
            // from the first extra one.
            replies += "\n" + File.ReadAllText(Path.Combine(Repo(), "tests/Game.Tests/replies", name + ".txt"));
        }
        Server = GameServerStandIn.Start(replies, loginPort, 0, 0);
        NoticeHandle.url = "http://127.0.0.1:" + Server.HttpPort + "/api.php";
        if (loginPort == 0)
        {
            ClientSocketData.channel = Channel.APPSTORE;
            ClientSocketData.port = Server.LoginPort;
        }
        GameScene.Load();
    }

    ///<summary>a new account logged in, its company founded, the main view shown</summary>
    public static GameRun AtMainView(params string[] extraReplies)
    {
        GameRun run = new GameRun(0, extraReplies);
        if (!Until(() => Active("Anchor/RegisterCompany/ChooseBossPanel"), 3000))
        {
            throw new InvalidOperationException("company creation did not open");
        }
        Send("send VerifyBoss_Click");
        Send("type RegisterCompany/CompanyNamePanel/nameInput PixelCo");
        Send("send CreatCompany_Event");
        if (!Until(() => Screen().Contains("Anchor/MainPane/Top-Left-Btns/Center-logo/name: PixelCo"), 1000))
        {
            throw new InvalidOperationException("the main view did not show");
        }
        return run;
    }

    public void Dispose()
    {
        // The client socket may never have been made, hence the null check.
        MainScripts.clienSocet?.OnApplicationQuit();
        Server.Stop();
        EngineLoop.Reset();
        ClientSocketData.clientTcp = null;
        ClientSocketData.clientTcp_Game = null;
        // These statics are changed by the constructor or by tests. They are put back so the next
        // run starts from the same values.
        ClientSocketData.platform = PlatformType.Android_Yijie;
        ClientSocketData.channel = Channel.HUAWEI;
        UIGameLoginHandle.isAudoSelectChannel = true;
        ClientSocketData.isAgainLink = false;
        //按钮上次点击的时间是静态的：下一次启动的时钟从0开始，像重新打开程序一样
        UIGameButtonMessage.CurClickTime = 0;
        //每个模块的数据是静态的：下一次启动从新的数据开始，像重新打开程序一样
        foreach (System.Reflection.FieldInfo field in typeof(ClientSocketData).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
        {
            // Every public static field whose type name ends in _Data gets a new instance from its
            // parameterless constructor. A _Data type without one would throw here.
            if (field.FieldType.Name.EndsWith("_Data"))
            {
                field.SetValue(null, Activator.CreateInstance(field.FieldType));
            }
        }
        if (Directory.Exists(prefs))
        {
            Directory.Delete(prefs, true);
        }
    }

    ///<summary>the (main, sub) of each request the client has sent so far</summary>
    public List<(int, int)> Sent()
    {
        List<(int, int)> sent = new List<(int, int)>();
        lock (Server.Requests)
        {
            foreach (byte[] frame in Server.Requests)
            {
                Read_Cache cache = new Read_Cache { m_Buffer = frame };
                cache.BeginRead(out int main, out int sub);
                sent.Add((main, sub));
            }
        }
        return sent;
    }

    ///<summary>the body of the last (main, sub) request the client sent, ready to read its fields; null if none</summary>
    public Read_Cache LastSent(int main, int sub)
    {
        lock (Server.Requests)
        {
            // Searched from the end, so the latest matching request wins. The cache comes back
            // already past its header, ready for the body's fields.
            for (int i = Server.Requests.Count - 1; i >= 0; i--)
            {
                Read_Cache cache = new Read_Cache { m_Buffer = Server.Requests[i] };
                cache.BeginRead(out int m, out int s);
                if (m == main && s == sub)
                {
                    return cache;
                }
            }
        }
        return null;
    }

    ///<summary>a typed line, as the program takes it (send, type, tap, click, show)</summary>
    public static void Send(string line)
    {
        Program.Run(line, TextWriter.Null);
    }

    ///<summary>what `show` prints</summary>
    public static string Screen()
    {
        StringWriter screen = new StringWriter();
        Program.Run("show", screen);
        return screen.ToString();
    }

    ///<summary>the text of the label at that path; null if it isn't shown</summary>
    public static string Label(string path)
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    public static bool Active(string path)
    {
        return GameObject.Find(path) != null;
    }

    ///<summary>frames until cond holds; the socket threads need real time, so a little sleep per frame</summary>
    public static bool Until(Func<bool> cond, int maxFrames)
    {
        return EngineLoop.RunUntil(() =>
        {
            // Two milliseconds per frame, so 100 frames give the socket threads at least 200 ms.
            Thread.Sleep(2);
            return cond();
        }, maxFrames);
    }

    public static string Repo([CallerFilePath] string file = "")
    {
        // The default is this file's own path, so two levels up from tests/Game.Tests is the
        // repository root.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
    }
}
