/*
 * Drives the running game through GameRun from a fresh start. Each test issues commands with Send,
 * polls the scene with Until, Active, Label and Screen, and inspects what the client sent with
 * Sent and LastSent. The first test creates a company and checks the main view. The second walks
 * registration and login on the APPSTORE platform as far as the server list, and the third opens
 * three windows on a new company. The static helpers at the end type into a registration field,
 * then read back its check sprite or the tip text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>the program's start: its scene logs in against the server stand-in (stubs/GameServer/replies.txt) as a player does</summary>
[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void NewAccountLogsInWithTheDeviceCreatesItsCompanyAndReachesTheMainView()
    {
        //Android_Yijie、HUAWEI：StartLoginClent连4811
        using GameRun run = new GameRun();

        // This waits up to 3000 for the boss choice panel, the longest budget in these tests,
        // since it covers the whole login.
        Assert.True(Until(() => Active("Anchor/RegisterCompany/ChooseBossPanel"), 3000));
        // The player account on the login handle must equal the account name that the platform
        // login data reports.
        Assert.Equal(UIGameLoginHandle.PlateformLoginData.GetAccname(), MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.playAccount);
        Send("send VerifyBoss_Click");
        Send("type RegisterCompany/CompanyNamePanel/nameInput PixelCo");
        //标志往左划一格：右边的滑到正中
        Transform icons = GameObject.Find("Anchor/RegisterCompany/CompanyNamePanel/iconList").transform;
        Send("drag Anchor/RegisterCompany/CompanyNamePanel/iconList -100 0 5");
        // The condition is never true, so Until only waits out its budget of 30 and its result is
        // ignored. This lets the list finish moving before positions are read.
        Until(() => false, 30);
        // Single throws unless exactly one icon sits at the local origin, so the test fails if the
        // list stops between two icons. The centred sprite name is kept for the request check
        // below.
        string centred = icons.Cast<Transform>().Single(t => t.localPosition == Vector3.zero).Find("icon").GetComponent<UISprite>().spriteName;
        Send("send CreatCompany_Event");

        // Gold reading 5000 on the main view marks the end of company creation.
        Assert.True(Until(() => Screen().Contains("Anchor/MainPane/Top-Left-Btns/gold-btn/num: 5000"), 1000));
        //发给服务器的标志是正中那个
        Read_Cache create = run.LastSent(10, 3);
        // The fields ahead of the logo are read in their written order and dropped: a long, a
        // string, an int and a short. The next int is compared as text with the centred sprite
        // name.
        create.ReadLong();
        create.ReadString();
        create.ReadInt();
        create.ReadShort();
        Assert.Equal(centred, create.ReadInt().ToString());
        // The screen text is taken once and searched three times: for the company name, 120 fans
        // and 100 jewels.
        string screen = Screen();
        Assert.Contains("Anchor/MainPane/Top-Left-Btns/Center-logo/name: PixelCo", screen);
        Assert.Contains("Anchor/MainPane/Top-Left-Btns/fans-btn/num: 120", screen);
        Assert.Contains("Anchor/MainPane/Top-Right-Btns/jewel-btn/num: 100", screen);
    }

    [Fact]
    public void AppStoreTypedRegistrationAndLoginRunToTheServerList()
    {
        //APPSTORE：服务器不是默认IP时连4321；不自动进服，停在服务器列表
        ClientSocketData.platform = PlatformType.APPSTORE;
        UIGameLoginHandle.isAudoSelectChannel = false;
        using GameRun run = new GameRun(4321);
        UIGameLoginHandle login = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>();
        //第一次启动：机器码注册并登录，到服务器列表
        Assert.True(Until(() => Active("Anchor/LoginPanel/Server/serverList/serverItem0/ServerLabel"), 300));

        Send("send RegisterClick");
        Assert.True(Active("Anchor/LoginPanel/Register"));
        // Judge results for the account field: "abc" and an empty text are wrong, and "player01"
        // is right. For the password field, 17 characters are wrong and "secret01" is right.
        Assert.Equal("wrong", Judge(1, "account", "abc"));
        Assert.Equal("wrong", Judge(1, "account", ""));
        Assert.Equal("right", Judge(1, "account", "player01"));
        Assert.Equal("wrong", Judge(2, "password", "12345678901234567"));
        Assert.Equal("right", Judge(2, "password", "secret01"));
        // The confirm field gets "secret02" while the password is "secret01", so registering must
        // raise the mismatch tip.
        Send("type LoginPanel/Register/registerInfo/affirmPassword/Input secret02");
        Send("send Register_Event");
        Assert.Equal("密码不一致", Prompt());
        // A type command with no text empties the account field. With the passwords now matching,
        // the tip becomes the account format one.
        Send("type LoginPanel/Register/registerInfo/account/Input");
        Send("type LoginPanel/Register/registerInfo/affirmPassword/Input secret01");
        Send("send Register_Event");
        Assert.Equal("账号格式不对", Prompt());

        Send("type LoginPanel/Register/registerInfo/account/Input player01");
        Send("send Register_Event");
        //注册成功：回到登录面板，填着新账号
        Assert.True(Until(() => Active("Anchor/LoginPanel/Login"), 300));
        // The login panel comes back filled with the new account and password, read straight from
        // the UIInput values.
        Assert.Equal("player01", login.LoginPanel.transform.Find("Login/PlayerInfo/account/Input").GetComponent<UIInput>().value);
        Assert.Equal("secret01", login.LoginPanel.transform.Find("Login/PlayerInfo/password/Input").GetComponent<UIInput>().value);

        // The list from the first launch is cleared, so the wait below passes only once this login
        // has brought a new list.
        login.GameServerList = null;
        Send("send Login_Event");
        Assert.True(Until(() => login.GameServerList != null && Active("Anchor/LoginPanel/Server"), 300));
        Assert.Equal("player01", PlayerPrefs.GetString(SaveName.PlayAccount));
        // Entry 1 of the list points at the local address and at the port of the run's game
        // server.
        Assert.Equal("127.0.0.1", login.GameServerList[1].gameServerIP);
        Assert.Equal(run.Server.GamePort, login.GameServerList[1].gameServerPort);
    }

    [Fact]
    public void ANewCompanysOutsourcingEngineAndNewGameWindowsOpenOnTheDefaultReplies()
    {
        using GameRun run = AtMainView();
        //外包：进游戏时推来的三个合同，都还没做
        Assert.True(Until(() => !Active("Anchor/LoadingPanel"), 300));
        // GoToUiSource opens the outsourcing list. Item 2 shows the car maker, and item 0 has no
        // finished mark.
        Send("send GoToUiSource");
        Assert.True(Until(() => Active("Anchor/outScourcingPanel/outSourcingList/outSourcingItem2"), 100));
        Assert.Equal("汽车厂商", Label("Anchor/outScourcingPanel/outSourcingList/outSourcingItem2/companyName"));
        Assert.False(Active("Anchor/outScourcingPanel/outSourcingList/outSourcingItem0/isFinish"));

        //引擎：一个部件都没升级，停在第1个部件
        const string Engine = "Anchor/DecisionPanel/engineUpgradePanel/Content/labels/";
        // Console.Error is redirected only around the engine click, so any exception text written
        // while the window opens is caught. It is restored before the asserts.
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        Send("send engineBtnClick");
        Console.SetError(stderr);
        Assert.DoesNotContain("Exception:", log.ToString());
        // The cost label reading x2000 marks the window as filled. A next gain of +5 and a total
        // of 0 mean no part has been upgraded.
        Assert.True(Until(() => Label(Engine + "coinCost") == "x2000", 200));
        Assert.Equal("+5", Label(Engine + "nextEngine"));
        Assert.Equal("0", Label(Engine + "totalEngine"));
        // The scripted reply to the 16 3 request is swapped for one carrying byte 0 and int 1
        // before the upgrade is clicked.
        run.Server.Replace("16 3 -> 16 3 byte:0 int:1");
        Send("send upgradeBtnClick");
        // The total moves from 0 to 5, the gain the window showed, and the upgrade button must
        // become active again.
        Assert.True(Until(() => Label(Engine + "totalEngine") == "5", 200));
        Assert.True(Until(() => Active("Anchor/DecisionPanel/engineUpgradePanel/btns/upgradeBtn"), 200));

        //新游戏：新公司的三个类型和三个主题，各往上拖一格选下面的校园、休闲
        const string NewGame = "Anchor/CreateNewGamePanel/contents/";
        Send("send newGameBtnClick");
        // Theme item 103 appearing means the lists are built. Style item 3 is 休闲, and the default
        // name is 第1款游戏.
        Assert.True(Until(() => Active(NewGame + "ThemePanel/testPanel/ThemeListPanel/103"), 300));
        Assert.Equal("休闲", Label(NewGame + "StylePanel/testPanel/StyleListPanel/3/nameTxt"));
        Assert.Equal("第1款游戏", Label(NewGame + "NameItem/InputTxt/contentTxt"));
        // Each drag moves its list up by 60 in 6 steps, so the item below the dragged one becomes
        // the choice.
        Send("drag " + NewGame + "ThemePanel/testPanel/ThemeListPanel/102 0 60 6");
        Send("drag " + NewGame + "StylePanel/testPanel/StyleListPanel/2 0 60 6");
        // The test waits for style item 3's label to reach font size 24, the sign that the style
        // drag has settled.
        Assert.True(Until(() => GameObject.Find(NewGame + "StylePanel/testPanel/StyleListPanel/3/nameTxt").GetComponent<UILabel>().fontSize == 24, 30));
        Send("type CreateNewGamePanel/contents/NameItem/InputTxt 农场");
        Send("send newGameOkBtnClick");
        // This waits up to 300 until the pair (14, 1) is among the messages sent.
        Assert.True(Until(() => run.Sent().Contains((14, 1)), 300));
        Read_Cache create = run.LastSent(14, 1);
        // The request carries the typed name, theme 103 and style 3, the items the drags moved
        // into place.
        Assert.Equal("农场", create.ReadString());
        Assert.Equal(103, create.ReadInt());
        Assert.Equal(3, create.ReadInt());
    }

    ///<summary>types into the registration field, sends RegisterJudge and reads its flag</summary>
    static string Judge(int flag, string field, string text)
    {
        Send("type LoginPanel/Register/registerInfo/" + field + "/Input " + text);
        Send("send RegisterJudge " + flag);
        // The flag's sprite name is the result, so callers compare it with "right" or "wrong".
        return GameObject.Find("Anchor/LoginPanel/Register/registerInfo/" + field + "/flag").GetComponent<UISprite>().spriteName;
    }

    static string Prompt()
    {
        // This reads whatever the tips panel's Info label holds, so it reflects only the latest
        // prompt.
        return GameObject.Find("Anchor/TipsPanel/Info").GetComponent<UILabel>().text;
    }
}
