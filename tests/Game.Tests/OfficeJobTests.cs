/*
 * Covers the office and the main view after login. Each test enters with AtMainView and one or
 * more reply files, acts through UI messages or scene gestures (tap, drag, pinch), then waits with
 * Until for a sent request, a reply's effect or a fixed number of frames. It then asserts on scene
 * objects, labels, the screen dump and the static company data. Camera checks compare facing
 * vectors and paging checks compare container positions. OpenSummary and OpenBackpack open those
 * views and set the fields the drag handlers need. The last tests drop the connection, switch
 * accounts and send refused requests, checking what survives each.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>entering the office, the main view, the office scene, moving, leaving and reconnecting (replies/office.txt)</summary>
[Collection("Engine")]
public class OfficeJobTests
{
    /// <summary>
    /// Seats hold the staff objects, and the scene UI holds the seat plates and unlock buttons; the
    /// last two constants are the drag surfaces for the summary and backpack pages.
    /// </summary>
    const string Seats = "SceneRoot/Scene/seat/seat/";
    const string SceneUI = "SceneRoot/Scene/senceUI(Clone)/";
    const string Floor = "SceneRoot/Scene/scene/sence";
    const string SummaryFrame = "Anchor/GameSummaryPanel/GamePanel_GameMove/GamePanel_AllFrame/GamePanel_Frame0";
    const string BackpackDrag = "Anchor/EquipPanel/EquipPanel/equipList/equipDrag";

    [Fact]
    public void EnteringShowsTheLoadingBarThenTheOfficeWithTheStaffAtTheirDesks()
    {
        using GameRun run = AtMainView("office");
        // The loading bar is read at 0% right after AtMainView returns and must be gone within 200
        // frames.
        Assert.Contains("Anchor/LoadingPanel/loadingPan/Label: 0%", Screen());
        Assert.True(Until(() => !Active("SystemRoot/Camera/Anchor/LoadingPanel"), 200));
        Assert.False(Active("SystemRoot/Camera/Anchor/LinkLoading"));
        //老板在老板位，有任务的策划在2_1；座位牌：名字，按等级未开的位置
        Assert.True(Active(Seats + "seatBoss/staff001") && Active(Seats + "seat2_1/staff002"));
        string screen = Screen();
        Assert.Contains(SceneUI + "uiseat1_0/staffInfo/name: [555351]老板", screen);
        Assert.Contains(SceneUI + "uiseat2_1/staffInfo/name: [555351]林小策", screen);
        Assert.Contains(SceneUI + "uiseat5_2/lock/Label: 2级开启", screen);
        // Seat 4_2 offers an unlock button and seat 3_2 has none.
        Assert.True(Active(SceneUI + "unlockBtn/unlock4_2"));
        Assert.False(Active(SceneUI + "unlockBtn/unlock3_2"));
    }

    [Fact]
    public void TheMainViewShowsTheUnreadMailsAndItsButtonsOpenTheOtherWindows()
    {
        using GameRun run = AtMainView("office");
        // The mail badge shows 2 unread.
        Assert.True(Until(() => Screen().Contains("Btns/newsBtn/newMessage/newMessageLabel: 2"), 100));
        Send("send decisionBtnClick");
        Assert.True(Active("Anchor/MainPane/Buttom-Left-Btns/Btns/DecisionPane"));
        Send("send clickDecisionMask");
        Assert.True(Until(() => !Active("Anchor/MainPane/Buttom-Left-Btns/Btns/DecisionPane"), 30));
        //剧情已过100001：决策开放
        Until(() => MainScripts.playDataManage.taskManage.taskList.ContainsKey(100002), 100);
        Send("send OpenDecisionView");
        Assert.True(Active("Anchor/DecisionPanel"));
        Send("send centerBtnClick");
        // centerBtnClick sends (13, 5) and shows the main view's mask.
        Assert.True(Until(() => run.Sent().Contains((13, 5)), 100));
        Assert.True(Active("Anchor/MainPane/maskBg"));
    }

    [Fact]
    public void TappingTheOfficeBuysASeatAndOpensTheBossAndTheShop()
    {
        using GameRun run = AtMainView("office");
        Until(() => Active(SceneUI + "unlockBtn/unlock4_2"), 100);
        // tap goes through the scene's input and hits the unlock button as a touch would; the buy
        // dialog shows within 10 frames.
        Send("tap " + SceneUI + "unlockBtn/unlock4_2");
        Assert.True(Until(() => Screen().Contains("Anchor/SenceBuy/info/info: 0解锁该位置"), 10));
        Send("send SureBuySeat");
        // Confirming sends (13, 12) and closes the dialog. Then the button goes away,
        // ChangeSceneHandle reports seat 4, 2 unlocked, and the gold reads 4200 from the reply.
        Assert.True(Until(() => run.Sent().Contains((13, 12)) && !Active("Anchor/SenceBuy"), 100));
        //买下第3个位置：解锁牌收起，资金按回包刷新
        Assert.True(Until(() => !Active(SceneUI + "unlockBtn/unlock4_2"), 200));
        Assert.True(MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SeatIsUnlock(4, 2));
        Assert.True(Until(() => Screen().Contains("Top-Left-Btns/gold-btn/num: 4200"), 100));

        //场景里的老板桌和商店台
        Send("tap SceneRoot/Scene/scene/sence/boss");
        Assert.True(Until(() => Active("Anchor/BossFosterPanel"), 10));
        Send("tap SceneRoot/Scene/scene/sence/shopTable");
        Assert.True(Until(() => Active("Anchor/shopPanel"), 10));
    }

    [Fact]
    public void MovingToTheBiggerOfficeBringsTheStaffInThroughTheDoor()
    {
        using GameRun run = AtMainView("office");
        Until(() => Active(Seats + "seatBoss/staff001"), 100);
        Send("send SendChangeScene");
        // After the reply sets scene id 2, the change button is hidden.
        Assert.True(Until(() => MainScripts.playDataManage.company.companyInfo.m_CompanySceneId == 2, 100));
        Assert.False(Active("Anchor/MainPane/Right-Btns/changeSceneBtn"));
        //新办公室：旧座位清掉，6秒后全部下属从门口走进来
        Assert.True(Until(() => !Active(Seats + "seatBoss/staff001"), 60));
        // The old seats empty within 60 frames, and the staff reappear within 300.
        Assert.True(Until(() => Active(Seats + "seatBoss/staff001") && Active(Seats + "seat2_1/staff002"), 300));
        //走到座位(场景里门和座位都在原点)，坐下工作
        Role boss = MainScripts.playDataManage.company.sceneStaffList[1];
        // Index 1 of sceneStaffList is the boss's role; it counts as seated when its action state
        // is None and the work animation state is enabled.
        Assert.True(Until(() => boss.m_actionState == RoleActionState.None && boss.GetComponent<Animation>()[ActionIndex.m_work].enabled, 400));
        Assert.Equal(Vector3.zero, boss.transform.localPosition);
    }

    [Fact]
    public void PinchingInThenDraggingTurnsTheOfficeCamera()
    {
        using GameRun run = AtMainView("office");
        Until(() => !Active("SystemRoot/Camera/Anchor/LoadingPanel"), 200);
        Transform camera = GameObject.Find("SceneRoot/SceneCamera").transform;
        //两指张开拉近，再一指横拖200像素：镜头(和参照物)转10度
        Send("pinch " + Floor + " 100 5");
        Until(() => false, 8);
        Quaternion before = camera.localRotation;
        // A horizontal drag of 200 px turns the camera by -10 degrees about y, which is 20 px per
        // degree; each wait runs a few frames past its gesture.
        Send("drag " + Floor + " 200 0 10");
        Until(() => false, 13);
        // Facing compares where each rotation sends the forward axis, so rotations facing the same
        // way compare equal even if their quaternion components differ.
        Assert.True(Facing(camera) == Facing(before * Quaternion.Euler(0, -10, 0)));
        Assert.True(Facing(GameObject.Find("SceneRoot/referenceObj").transform) == Facing(camera));
    }

    [Fact]
    public void AtFullSizeADragPutsTheCameraBackAndPinchingStopsAtTheNearest()
    {
        using GameRun run = AtMainView("office");
        Until(() => !Active("SystemRoot/Camera/Anchor/LoadingPanel"), 200);
        Transform camera = GameObject.Find("SceneRoot/SceneCamera").transform;
        // The default camera angle, as a facing vector.
        Vector3 normal = Facing(Quaternion.Euler(27.75f, -40, 1.5f));
        //没拉近时拖动：镜头回到默认角度
        Send("drag " + Floor + " 200 0 10");
        Until(() => false, 13);
        Assert.True(Facing(camera) == normal);
        //拉近20步只到最近(14步)，再捏合14步就回到原大：拖动又回到默认角度
        Send("pinch " + Floor + " 200 20");
        Until(() => false, 23);
        // Pinching 200 over 20 steps is 10 per step; -140 over 14 steps takes back all 14 steps
        // that counted and returns to full size.
        Send("pinch " + Floor + " -140 14");
        Until(() => false, 17);
        Send("drag " + Floor + " 200 0 10");
        Until(() => false, 13);
        Assert.True(Facing(camera) == normal);
        //少捏合一步：还是拉近的，拖动就转
        Send("pinch " + Floor + " 200 20");
        Until(() => false, 23);
        // -130 over 13 steps takes back 13 of the 14 steps, leaving one step zoomed, so the drag
        // turns the camera.
        Send("pinch " + Floor + " -130 13");
        Until(() => false, 16);
        Send("drag " + Floor + " 200 0 10");
        Until(() => false, 13);
        Assert.False(Facing(camera) == normal);
    }

    [Fact]
    public void DraggingTurnsTheGameSummaryAndTheBackpackToTheNextPage()
    {
        using (GameRun run = AtMainView("sell"))
        {
            OpenSummary();
            Assert.Equal("侠客行", Name());
            // Dragging -300 moves to the second and last game: the frame container sits at -650,
            // one page width, and only the left background shows.
            Send("drag " + SummaryFrame + " -300 0 10");
            Assert.True(Until(() => Name() == "赵云传", 40));
            Assert.Equal(new Vector3(-650, 0, 0), GameObject.Find("GamePanel_AllFrame").transform.localPosition);
            Assert.True(Active("Anchor/GameSummaryPanel/bgs/left") && !Active("Anchor/GameSummaryPanel/bgs/right"));
        }
        using (GameRun run = AtMainView("equip"))
        {
            UIDragHandle drag = OpenBackpack();
            Send("drag " + BackpackDrag + " -300 0 10");
            // The backpack turns to page 2 of 5, and its move target settles at -560, one backpack
            // page.
            Assert.True(Until(() => Screen().Contains("Anchor/EquipPanel/EquipPanel/page/Label: 2/5"), 30));
            Assert.True(Until(() => drag.m_moveTarget.transform.localPosition == new Vector3(-560, 0, 0), 30));
        }
    }

    [Fact]
    public void AShortDragSpringsBackAFlickTurnsAndThePagesStopAtTheEnds()
    {
        using (GameRun run = AtMainView("sell"))
        {
            OpenSummary();
            //第1页往右拖、慢慢拖不到120像素：回到原页
            Send("drag " + SummaryFrame + " 300 0 10");
            Until(() => false, 40);
            // -90 is short of the 120 px threshold, and the drag is slow, so the page springs back
            // to 0.
            Send("drag " + SummaryFrame + " -90 0 10");
            Until(() => false, 20);
            Assert.Equal("侠客行", Name());
            Assert.Equal(Vector3.zero, GameObject.Find("GamePanel_AllFrame").transform.localPosition);
            //0.2秒内划一下：翻页；最后一页再往左：不动
            Send("drag " + SummaryFrame + " -60 0 3");
            Assert.True(Until(() => Name() == "赵云传", 40));
            // On the last page a further -300 drag leaves the container at -650.
            Send("drag " + SummaryFrame + " -300 0 10");
            Until(() => false, 40);
            Assert.Equal(new Vector3(-650, 0, 0), GameObject.Find("GamePanel_AllFrame").transform.localPosition);
        }
        using (GameRun run = AtMainView("equip"))
        {
            UIDragHandle drag = OpenBackpack();
            //拖不到190像素，或第1页往右拖：留在第1页
            Send("drag " + BackpackDrag + " -150 0 10");
            Until(() => false, 30);
            Send("drag " + BackpackDrag + " 300 0 10");
            Until(() => false, 30);
            // Neither drag turns the page: index stays 0, the label reads 1/5 and the target is
            // back at zero.
            Assert.Equal(0, drag.index);
            Assert.Contains("Anchor/EquipPanel/EquipPanel/page/Label: 1/5", Screen());
            Assert.Equal(Vector3.zero, drag.m_moveTarget.transform.localPosition);
        }
    }

    ///<summary>the company's record, its first game's summary (replies/sell.txt: two games)</summary>
    static void OpenSummary()
    {
        // Opens the company panel, waits for its count of two games, switches to the record list
        // and selects game 0.
        Send("send centerBtnClick");
        Until(() => Screen().Contains("Anchor/CompanyPanel/Information/data/games: 2"), 300);
        Send("send ChooseRecord");
        Until(() => Active("Anchor/CompanyPanel/Record/ItemListPanel/ResearchLabelItem1/gameNameTxt"), 30);
        Send("send SelectGameItemClick 0");
        //预制里的：翻页的是游戏页(第2种)，3个框，框上标着Move
        UIMovePage pages = GameObject.Find("Anchor/GameSummaryPanel/GamePanel_GameMove").GetComponent<UIMovePage>();
        pages.m_nPanelIndex = 2;
        pages.transform.Find("GamePanel_AllFrame/GamePanel_Frame2");
        GameObject.Find(SummaryFrame).tag = "Move";
        Until(() => false, 10);
    }

    static string Name()
    {
        return GameObject.Find("Anchor/GameSummaryPanel/gameNameTxt").GetComponent<UILabel>().text;
    }

    ///<summary>the backpack (replies/equip.txt)</summary>
    static UIDragHandle OpenBackpack()
    {
        // Waits for the three staff so the panel has data, then opens it and waits for the drag
        // area.
        Until(() => MainScripts.playDataManage.company.staffList.Count == 3, 300);
        Send("send OpenEquipHandle");
        Until(() => Active(BackpackDrag), 300);
        //预制里的：拖动区在EquipDrag层上，翻页后回调背包的UpdatePage
        UIDragHandle drag = GameObject.Find(BackpackDrag).GetComponent<UIDragHandle>();
        drag.gameObject.layer = LayerMask.NameToLayer("EquipDrag");
        drag.sendMessageFunction = "UpdatePage";
        Until(() => false, 5);
        return drag;
    }

    static Vector3 Facing(Transform t)
    {
        return Facing(t.localRotation);
    }

    static Vector3 Facing(Quaternion q)
    {
        return q * Vector3.forward;
    }

    [Fact]
    public void ADroppedConnectionReconnectsAndTheServerSaysTheAccountChanged()
    {
        using GameRun run = AtMainView("office", "contest_expo_match");
        // Waits until the loading clears and the match data reports open before the match button
        // is used.
        Until(() => !Active("SystemRoot/Camera/Anchor/LoadingPanel") && ClientSocketData.gameMatch_Data.isOpenNow, 200);
        GameObject boss = GameObject.Find(Seats + "seatBoss/staff001");
        //比赛界面打开时问的倒计时(23 1)还没有回复
        Send("send ActivityGameMatchBtnClick");
        Assert.True(Until(() => run.Sent().Contains((23, 1)), 100));
        Send("send ExitGameMatch");
        // Counts the (10, 4) requests so far, so that a reconnect shows as a new one.
        int enters = run.Sent().Count(s => s == (10, 4));
        //断线重连：服务器重发公司信息，进入游戏的结果，再通知账号信息已变更(13 6)
        run.Server.Replace("10 4 -> 13 1 int:1001 string:\"PixelCo\" int:1 int:0 int:5 short:1 int:1700000000 byte:0 byte:0\n10 4 -> 10 4 short:1\n10 4 -> 13 6 short:0");
        // Replace sets those three replies for the next (10, 4), and Drop cuts the connection, so
        // the client must reconnect and send (10, 4) again.
        run.Server.Drop();
        Assert.True(Until(() => run.Sent().Count(s => s == (10, 4)) > enters, 300));
        // isAgainLink clearing marks the reconnect as finished.
        Assert.True(Until(() => !ClientSocketData.isAgainLink, 100));
        //重连不重新进入：办公室照旧
        Until(() => false, 60);
        Assert.False(Active("SystemRoot/Camera/Anchor/LinkLoading") || Active("SystemRoot/Camera/Anchor/LoadingPanel"));
        // Assert.Same checks that the boss object is the same instance, so the office was not
        // rebuilt.
        Assert.Same(boss, GameObject.Find(Seats + "seatBoss/staff001"));
        Assert.Contains("Anchor/MainPane/Top-Left-Btns/Center-logo/name: PixelCo", Screen());
        Assert.True(Until(() => Label("Anchor/TipsPanel/Info") == "账号信息已变更，请重新启动游戏", 100));
        //断线前没回的请求，重连后可以再发
        Send("send ActivityGameMatchBtnClick");
        // The (23, 1) sent before the drop never got a reply, yet a second one goes out, making
        // two.
        Assert.True(Until(() => run.Sent().Count(s => s == (23, 1)) == 2, 100));
    }

    [Fact]
    public void SwitchingAccountGoesBackToTheLoginWhoseButtonLogsInAgain()
    {
        using GameRun run = AtMainView("office");
        Until(() => !Active("SystemRoot/Camera/Anchor/LoadingPanel"), 200);
        Send("send OpenUserCenterPanel");
        Assert.True(Active("Anchor/UserCenterPanel"));
        // Counts the (10, 24) requests so far, so the login after the switch shows as an increase.
        int logins = run.Sent().Count(s => s == (10, 24));
        //不自动进服：停在登录界面的服务器列表
        UIGameLoginHandle.isAudoSelectChannel = false;
        // Dispose puts isAudoSelectChannel back to true for later tests.
        Send("send ChangeAccountBtn");
        //重新载入场景：连接登录服务器时转圈(预制体上的LinkRotateLoadingHanel，每帧转5度)，再重新登录
        Assert.False(Active("Anchor/MainPane"));
        Assert.True(Until(() => Active("SystemRoot/Camera/Anchor/LinkLoading/ba_black"), 10));
        Transform spinner = GameObject.Find("SystemRoot/Camera/Anchor/LinkLoading").GetComponent<LinkRotateLoadingHanel>().transform;
        Until(() => false, 1);
        float angle = spinner.localEulerAngles.z;
        Until(() => false, 2);
        // The z angle is read one frame in and again two frames later; at 5 degrees a frame the
        // spinner has turned 10. Folding with % 360, + 360 and % 360 keeps the difference between
        // 0 and 360 across a wrap: 5 then 355 gives -350, then 10.
        Assert.Equal(10, System.Math.Round(((angle - spinner.localEulerAngles.z) % 360 + 360) % 360));
        Assert.True(Until(() => run.Sent().Count(s => s == (10, 24)) > logins && Active("Anchor/LoginPanel/Server"), 300));
        Assert.False(Active("SystemRoot/Camera/Anchor/LinkLoading"));

        //登录界面的切换账号：重新连接登录服务器，再用平台账号登录，回到服务器列表
        logins = run.Sent().Count(s => s == (10, 24));
        Send("send ChangeAccountButton");
        Assert.True(Until(() => run.Sent().Count(s => s == (10, 24)) > logins && !Active("SystemRoot/Camera/Anchor/LinkLoading"), 300));
        // [^2] indexes from the end, so (10, 21) must be the request just before the last one
        // sent.
        Assert.Equal((10, 21), run.Sent()[^2]);
        Assert.True(Until(() => Active("Anchor/LoginPanel/Server/serverList/serverItem0/ServerLabel"), 300));
    }

    [Fact]
    public void RefusedAndLockedOfficeActionsChangeNothing()
    {
        using GameRun run = AtMainView("office_refused");
        Until(() => Active(SceneUI + "unlockBtn/unlock4_2"), 100);
        Send("tap " + SceneUI + "unlockBtn/unlock4_2");
        Until(() => Active("Anchor/SenceBuy"), 10);
        Send("send SureBuySeat");
        Send("send SendChangeScene");
        // Both the seat purchase (13, 12) and the scene change (13, 7) go out; 100 more frames
        // give their replies time, and then neither seat nor scene has changed.
        Assert.True(Until(() => run.Sent().Contains((13, 12)) && run.Sent().Contains((13, 7)), 100));
        Until(() => false, 100);
        Assert.True(Active(SceneUI + "unlockBtn/unlock4_2"));
        Assert.False(MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().SeatIsUnlock(4, 2));
        Assert.Equal(1, MainScripts.playDataManage.company.companyInfo.m_CompanySceneId);

        //剧情未到的功能：提示
        Send("send OpenDecisionView");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 完成新手任务后开启决策"), 60));
        // The locked decision view only shows a toast, and the panel stays closed.
        Assert.False(Active("Anchor/DecisionPanel"));
        //按钮表的id按主界面的按钮：招聘是第1个
        Send("send OpenRecruitBtn");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 完成新手任务后开启招聘"), 60));
        // The locked recruit button also only shows its toast, and no (18, 0) is sent.
        Assert.DoesNotContain((18, 0), run.Sent());
    }
}
