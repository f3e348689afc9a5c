using System.IO;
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

        Assert.True(Until(() => Active("Anchor/RegisterCompany/ChooseBossPanel"), 3000));
        Assert.Equal(UIGameLoginHandle.PlateformLoginData.GetAccname(), MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.playAccount);
        Program.Run("send VerifyBoss_Click", TextWriter.Null);
        Program.Run("type RegisterCompany/CompanyNamePanel/nameInput PixelCo", TextWriter.Null);
        Program.Run("send CreatCompany_Event", TextWriter.Null);

        Assert.True(Until(() => Screen().Contains("Anchor/MainPane/Top-Left-Btns/gold-btn/num: 5000"), 1000));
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

        Program.Run("send RegisterClick", TextWriter.Null);
        Assert.True(Active("Anchor/LoginPanel/Register"));
        Assert.Equal("wrong", Judge(1, "account", "abc"));
        Assert.Equal("wrong", Judge(1, "account", ""));
        Assert.Equal("right", Judge(1, "account", "player01"));
        Assert.Equal("wrong", Judge(2, "password", "12345678901234567"));
        Assert.Equal("right", Judge(2, "password", "secret01"));
        Program.Run("type LoginPanel/Register/registerInfo/affirmPassword/Input secret02", TextWriter.Null);
        Program.Run("send Register_Event", TextWriter.Null);
        Assert.Equal("密码不一致", Prompt());
        Program.Run("type LoginPanel/Register/registerInfo/account/Input", TextWriter.Null);
        Program.Run("type LoginPanel/Register/registerInfo/affirmPassword/Input secret01", TextWriter.Null);
        Program.Run("send Register_Event", TextWriter.Null);
        Assert.Equal("账号格式不对", Prompt());

        Program.Run("type LoginPanel/Register/registerInfo/account/Input player01", TextWriter.Null);
        Program.Run("send Register_Event", TextWriter.Null);
        //注册成功：回到登录面板，填着新账号
        Assert.True(Until(() => Active("Anchor/LoginPanel/Login"), 300));
        Assert.Equal("player01", login.LoginPanel.transform.Find("Login/PlayerInfo/account/Input").GetComponent<UIInput>().value);
        Assert.Equal("secret01", login.LoginPanel.transform.Find("Login/PlayerInfo/password/Input").GetComponent<UIInput>().value);

        login.GameServerList = null;
        Program.Run("send Login_Event", TextWriter.Null);
        Assert.True(Until(() => login.GameServerList != null && Active("Anchor/LoginPanel/Server"), 300));
        Assert.Equal("player01", PlayerPrefs.GetString(SaveName.PlayAccount));
        Assert.Equal("127.0.0.1", login.GameServerList[1].gameServerIP);
        Assert.Equal(run.Server.GamePort, login.GameServerList[1].gameServerPort);
    }

    ///<summary>types into the registration field, sends RegisterJudge and reads its flag</summary>
    static string Judge(int flag, string field, string text)
    {
        Program.Run("type LoginPanel/Register/registerInfo/" + field + "/Input " + text, TextWriter.Null);
        Program.Run("send RegisterJudge " + flag, TextWriter.Null);
        return GameObject.Find("Anchor/LoginPanel/Register/registerInfo/" + field + "/flag").GetComponent<UISprite>().spriteName;
    }

    static string Prompt()
    {
        return GameObject.Find("Anchor/TipsPanel/Info").GetComponent<UILabel>().text;
    }
}
