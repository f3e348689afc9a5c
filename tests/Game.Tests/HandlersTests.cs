/*
 * Tests two of the program's handlers without the full game. One is a role's value pop into the
 * top bar, driven by EngineLoop frames in a scene built by hand. The other is
 * ClientAsyncHttp.Post, driven to completion by Drive against an HttpListener on a free local port
 * that answers one request.
 */
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

///<summary>the program's own handlers: a staff member's pop of values while a game is made, the HTTP post of the notice</summary>
[Collection("Engine")]
public class HandlersTests
{
    [Fact]
    public void RolePopsItsShareIntoTheTopBarOverTheTimeAndHoldsWhilePaused()
    {
        // No GameRun is used here: after EngineLoop.Reset the scene is built by hand, with only
        // the objects that the role and the top bar look up through MainScripts.
        EngineLoop.Reset();
        GameObject anchor = new GameObject("Anchor");
        EngineLoop.MarkScene(anchor);
        MakeGameTopBarHandle topBar = anchor.AddComponent<MakeGameTopBarHandle>();
        topBar.m_makeGameTopBar = anchor.transform.Find("MakeGameTopBar").gameObject;
        UILabel label = topBar.m_makeGameTopBar.transform.Find("AllValue0/Value").GetComponent<UILabel>();
        label.text = "0";
        topBar.changeDataFun = 100;
        GameObject scencRoot = new GameObject("SceneRoot");
        EngineLoop.MarkScene(scencRoot);
        EngineLoop.FillNullFields(scencRoot.AddComponent<ScencShow>());
        MainScripts.GetAnchor = anchor;
        MainScripts.GetScencRoot = scencRoot;

        GameObject roleObj = new GameObject("role");
        EngineLoop.MarkScene(roleObj);
        Role role = roleObj.AddComponent<Role>();
        role.staff = new Staff();
        role.staff.staffType = StaffType.Designer;
        // The role pops 100 over 10 seconds while play runs. By 5.5 s about half has shown, and
        // the range of 30 to 70 allows for frame timing. Paused at 5.5 s, the label stays put
        // through 10 s; resumed at 10 s, it shows the full 100 by 20 s.
        role.popDataHandle(100, 10f);
        role.isBeginPlay(true);

        EngineLoop.RunUntil(() => Time.time > 5.5f, 100000);
        role.isBeginPlay(false);
        EngineLoop.RunUntil(() => Time.time > 7f, 100000);
        int paused = int.Parse(label.text);
        Assert.InRange(paused, 30, 70);
        EngineLoop.RunUntil(() => Time.time > 10f, 100000);
        Assert.Equal(paused, int.Parse(label.text));

        role.isBeginPlay(true);
        EngineLoop.RunUntil(() => Time.time > 20f, 100000);
        Assert.Equal("100", label.text);
    }

    static void Drive(IEnumerator coroutine)
    {
        // Runs a coroutine to its end on the calling thread. Only CustomYieldInstruction yields
        // block, spinning up to 10 seconds until keepWaiting clears; any other yield steps
        // straight on.
        while (coroutine.MoveNext())
        {
            CustomYieldInstruction wait = coroutine.Current as CustomYieldInstruction;
            if (wait != null)
            {
                SpinWait.SpinUntil(() => !wait.keepWaiting, 10000);
            }
        }
    }

    [Fact]
    public void HttpPostSendsTheFormAndCallsBackWithTheTextOrTheFailure()
    {
        // Binding port 0 and then stopping yields a free port number for the HttpListener.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/api.php";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string body = null;
        // The thread answers exactly one request and records its body, so the second Post finds
        // the listener stopped.
        Thread server = new Thread(() =>
        {
            HttpListenerContext context = listener.GetContext();
            body = new StreamReader(context.Request.InputStream).ReadToEnd();
            byte[] answer = System.Text.Encoding.UTF8.GetBytes("今日公告");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        });
        server.Start();

        WWWForm form = new WWWForm();
        form.AddField("func", "getNotice");
        form.AddField("channel_id", 7);
        ClientAsyncHttp.callBackState state = ClientAsyncHttp.callBackState.Fail;
        string text = null;
        Drive(ClientAsyncHttp.Post(url, form, (s, t) => { state = s; text = t; }));
        server.Join();
        listener.Stop();
        Assert.Equal(ClientAsyncHttp.callBackState.Success, state);
        Assert.Equal("今日公告", text);
        Assert.Equal("func=getNotice&channel_id=7", body);

        // With the listener stopped, the callback gets Fail and a non-empty message.
        Drive(ClientAsyncHttp.Post(url, form, (s, t) => { state = s; text = t; }));
        Assert.Equal(ClientAsyncHttp.callBackState.Fail, state);
        Assert.False(string.IsNullOrEmpty(text));
    }
}
