// The program's start: does Unity's part (the server address, the Resources folder, the scene, the frame loop)
// and reads the player's typed lines: send, type, tap, press, drag, pinch, click, show, quit.
// dotnet run --project start -- [server host, default 127.0.0.1] [folder with the Resources folders, default the repo's src/]
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// 公告的http端口：服务器替身的默认端口
    /// </summary>
    const int HttpPort = 4813;

    static void Main(string[] args)
    {
        string host = args.Length > 0 ? args[0] : "127.0.0.1";
        ClientSocketData.serverIP = host;
        NoticeHandle.url = "http://" + host + ":" + HttpPort + "/api.php";
        //Resources目录所在：第二个参数，或者可执行文件所在的仓库的src/，或者当前目录下的src/
        if (args.Length > 1 || EngineLoop.ResourcesRoot == null)
        {
            EngineLoop.ResourcesRoot = Path.GetFullPath(args.Length > 1 ? args[1] : "src");
        }
        GameScene.Load();

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        // Console.ReadLine blocks, so it runs on its own thread and hands lines to the frame loop
        // through a thread-safe queue.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            // End of input becomes a quit line, so a piped script ends the program after its last
            // command.
            lines.Enqueue("quit");
        });
        reader.IsBackground = true;
        reader.Start();

        //帧循环：每帧1/30秒(Time的步长)，与真实时间一致
        while (!Application.quitRequested)
        {
            // Every line queued so far runs before the next frame, so commands typed together all
            // act before that frame.
            while (lines.TryDequeue(out string line))
            {
                try
                {
                    Run(line, Console.Out);
                }
                catch (Exception e)
                {
                    // A bad line, such as an unknown path or a non-number, is logged with its text
                    // and the loop goes on.
                    Debug.LogError(line + ": " + e.Message);
                }
            }
            EngineLoop.Frame();
            // The 33 ms pause is not shortened by the time the commands and the frame took.
            Thread.Sleep(33);
        }
        //退出前Unity给所有对象发OnApplicationQuit(ClientSocketData在这里关掉连接)
        foreach (GameObject go in EngineLoop.AllObjects)
        {
            go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
        }
        EngineLoop.Reset();
    }

    /// <summary>
    /// 一行输入：send 函数名 [参数]、send 函数名 @Anchor下按钮的路径 [index]、type Anchor下的路径 文字、tap/press/drag/pinch 场景对象的路径 ...、click Anchor下按钮的路径、show、quit
    /// </summary>
    public static void Run(string line, TextWriter screen)
    {
        // This gives at most three parts: the command, the first argument, and the rest with its
        // inner spaces. For example, "type Panel/Input hello world" gives the text "hello world".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "send":
                // "send Fn @Path/Btn 2" goes through the button; without @, the third word is
                // parsed as the int argument, which defaults to 0.
                if (words.Length > 2 && words[2].StartsWith("@"))
                {
                    SendFrom(words[1], words[2].Substring(1).Split(' ', StringSplitOptions.RemoveEmptyEntries));
                    break;
                }
                //按钮的UIGameButtonMessage：向Anchor SendMessage函数名和它的index
                MainScripts.GetAnchor.SendMessage(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                break;
            case "type":
                Type(words[1], words.Length > 2 ? words[2] : string.Empty);
                break;
            case "tap":
            case "press":
            case "drag":
            case "pinch":
                //手指：tap按一帧；press 路径 帧数；drag 路径 dx dy 帧数；pinch 路径 两指张开的像素(负：捏合) 帧数
                string[] args = words.Length > 2 ? words[2].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
                // GameObject.Find finds only active objects, by name or by a slash path.
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    Debug.LogError(words[0] + ": no active object " + words[1]);
                    return;
                }
                // A missing argument reads as 0, and numbers use the invariant culture, so "0.5"
                // parses the same everywhere.
                float Arg(int i) { return i < args.Length ? float.Parse(args[i], System.Globalization.CultureInfo.InvariantCulture) : 0f; }
                // Only objects whose path contains "/Anchor/", such as
                // SystemRoot/Camera/Anchor/List/Item, also get NGUI messages; the finger press
                // below runs for every target.
                if (words[0] == "drag" && PathOf(target.transform).Contains("/Anchor/"))
                {
                    //Anchor下的NGUI控件：手指之外，UICamera给它按下、拖动、松开
                    MainScripts.GetAnchor.transform.parent.GetComponent<UICamera>().StartCoroutine(Drag(target, new Vector2(Arg(0), Arg(1)), (int)Arg(2)));
                }
                switch (words[0])
                {
                    case "tap": EngineLoop.Tap(target); break;
                    case "press": EngineLoop.Press(target, (int)Arg(0), Vector2.zero, 0f); break;
                    case "drag": EngineLoop.Press(target, (int)Arg(2), new Vector2(Arg(0), Arg(1)), 0f); break;
                    // For pinch, Arg(0) is the spread in pixels and Arg(1) the frame count, so
                    // "pinch SceneRoot/SceneCamera -40 10" pinches in over 10 frames.
                    default: EngineLoop.Press(target, (int)Arg(1), Vector2.zero, Arg(0)); break;
                }
                break;
            case "click":
                //NGUI的手指按下松开Anchor下的那个按钮：它的UIGameButtonMessage收到OnPress、OnClick(新手引导等的按钮)
                GameObject button = MainScripts.GetAnchor.transform.Find(words[1]).gameObject;
                button.GetComponent<UIGameButtonMessage>();//预制体上按钮的脚本
                if (button.name == "Toggle")
                {
                    button.GetComponent<UIToggle>();//NGUI的勾选框Toggle：预制体上带着UIToggle
                }
                // Press down, press up, then click is the order NGUI sends on a tap, so scripts
                // that track the press see it end before OnClick.
                button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "show":
                Show(screen);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Debug.LogError("unknown line: " + line);
                break;
        }
    }

    /// <summary>
    /// NGUI的UICamera对手指下的控件，与手指同帧：按下的帧OnPress(true)，之后frames帧每帧OnDrag(这帧移动的整像素，y向上)，松开的帧OnPress(false)。
    /// 预制体上滚动列表里的对象带着UIDragScrollView，把按下和拖动交给列表的UIScrollView
    /// </summary>
    static IEnumerator Drag(GameObject target, Vector2 move, int frames)
    {
        target.GetComponent<UIDragScrollView>();//预制体上列表里的对象带着它
        // Each message waits for a new frame: the press, then one drag step per frame, then the
        // release, so the whole drag spans frames + 2 frames.
        yield return null;
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Vector2 at = Vector2.zero;
        for (int i = 1; i <= frames; i++)
        {
            yield return null;
            // Steps come from rounded cumulative positions, so they always add up to the rounded
            // move. For example, (10,0) over 3 frames gives positions 3, 7, 10 and steps 3, 4, 3.
            // With frames 0 the loop is skipped and only the press and release are sent.
            Vector2 next = new Vector2(Mathf.RoundToInt(move.x * i / frames), Mathf.RoundToInt(move.y * i / frames));
            target.SendMessage("OnDrag", next - at, SendMessageOptions.DontRequireReceiver);
            at = next;
        }
        yield return null;
        target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 预制体上交出自己或它的index的按钮(Anchor下的路径 [index])：它的UIGameButtonMessage发出functionName。
    /// 目标是从按钮往上第一个有这个函数的脚本，没有就是Anchor(按钮的Start)。
    /// 函数要GameObject就交出按钮自己(isPassTransform)，否则交出index
    /// </summary>
    static void SendFrom(string function, string[] args)
    {
        Transform anchor = MainScripts.GetAnchor.transform;
        // args[0] is a path under the Anchor; a missing or inactive button gets a log entry and
        // nothing is sent.
        Transform t = args.Length > 0 ? anchor.Find(args[0]) : null;
        if (t == null || !t.gameObject.activeInHierarchy)
        {
            Debug.LogError("send: no active button " + (args.Length > 0 ? args[0] : string.Empty));
            return;
        }
        UIGameButtonMessage button = t.GetComponent<UIGameButtonMessage>();
        if (args.Length > 1)
        {
            // The optional second argument overwrites the button's index before sending.
            button.index = int.Parse(args[1]);
        }
        MethodInfo method = null;
        Transform target = t;
        // The search climbs from the button toward the Anchor until some script declares the
        // function; it stops at the Anchor even when nothing is found.
        while ((method = Receiver(target.gameObject, function)) == null && target != anchor)
        {
            target = target.parent;
        }
        button.functionName = function;
        button.target = method == null ? anchor.gameObject : target.gameObject;
        // Only a method whose first parameter is a GameObject gets the button itself; otherwise,
        // or when no method was found, the index is passed.
        button.isPassTransform = method != null && method.GetParameters().Length > 0 && method.GetParameters()[0].ParameterType == typeof(GameObject);
        button.Send();
    }

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// 那个对象上有这个函数的脚本的函数；没有为null
    /// </summary>
    static MethodInfo Receiver(GameObject go, string function)
    {
        foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
        {
            // Each script's class chain is searched up to, but not including, MonoBehaviour.
            // DeclaredOnly makes each level list only its own methods, private ones included, so
            // the most derived class is checked first.
            for (Type type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                // Matching is by name only: the first overload that GetMethods returns wins,
                // whatever its parameters.
                MethodInfo m = Array.Find(type.GetMethods(Flags), mi => mi.Name == function);
                if (m != null)
                {
                    return m;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 像玩家打字一样填Anchor下那个UIInput：文字进value，显示在它的Label里(NGUI预设的输入框下有Label)
    /// </summary>
    static void Type(string path, string text)
    {
        Transform t = MainScripts.GetAnchor.transform.Find(path);
        UIInput input = t == null ? null : t.GetComponent<UIInput>();
        if (input == null)
        {
            Debug.LogError("type: no input at " + path);
            return;
        }
        if (input.label == null)
        {
            //输入框的label：它里面的UILabel(代码读的那个，如InputTxt/contentTxt)，没有就是NGUI预设的Label
            UILabel[] labels = input.GetComponentsInChildren<UILabel>();
            // GetComponentsInChildren includes the input's own object, so a UILabel on the input
            // itself comes first.
            input.label = labels.Length > 0 ? labels[0] : input.transform.Find("Label").GetComponent<UILabel>();
        }
        // The UIInput setter updates the label and runs onChange only when the text differs from
        // the current value.
        input.value = text;
    }

    /// <summary>
    /// 屏幕：激活的UILabel的文字，一行一个，前面是它的路径
    /// </summary>
    public static void Show(TextWriter screen)
    {
        foreach (GameObject go in EngineLoop.AllObjects)
        {
            // Objects under an inactive parent are skipped too, since activeInHierarchy checks the
            // whole chain.
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (UILabel label in go.GetComponents<UILabel>())
            {
                if (label.enabled && !string.IsNullOrEmpty(label.text))
                {
                    screen.WriteLine(PathOf(go.transform) + ": " + label.text);
                }
            }
        }
    }

    static string PathOf(Transform t)
    {
        // Builds the path from the root down, for example SystemRoot/Camera/Anchor/Panel/Label.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
