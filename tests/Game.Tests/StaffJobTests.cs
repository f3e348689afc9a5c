/*
 * Plays the staff features as a player would, through the static helpers of GameRun. Send issues
 * an input line: "send" calls a named handler, while "tap", "press" and "drag" act on an object
 * path. Screen returns object paths with their label text, Active tests visibility, and Until
 * polls a condition for a budget. Each test starts from AtOffice, swaps the server's answers with
 * run.Server.Replace rules of the form request -> reply with typed fields, then checks the screen
 * and the requests the client sent. State is also read straight from MainScripts.playDataManage
 * and the static ClientSocketData, and the Engine collection runs these tests one at a time.
 */
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>recruit staff, seat them, their files and the staff menu, as a player does them from the main view</summary>
[Collection("Engine")]
public class StaffJobTests
{
    /// <summary>
    /// Path prefixes as Screen prints them. Arguments after @ in send lines use the same paths
    /// without the leading Anchor/.
    /// </summary>
    const string Hall = "Anchor/StaffRecruitment/StaffRecruitment/";
    const string Choose = "Anchor/ChooseStaffPanel/ChooseStaffPanel/StaffList/";
    /// <summary>
    /// The desk the tests tap; a staff member seated there shows under senceUI(Clone)/uiseat2_1.
    /// </summary>
    const string Desk = "SceneRoot/Scene/scene/sence/table2_1";

    ///<summary>the main view with the staff list of replies/staff.txt</summary>
    static GameRun AtOffice()
    {
        GameRun run = AtMainView("staff");
        // ClientSocketData is static, so enter requests queued by an earlier test would still be
        // here; one test waits for this queue to be empty.
        ClientSocketData.staffData.staffEnterQueue.Clear();
        // Waits until the staff reply has been applied: the company holds CompanyYueLi and staff
        // 13. The result is not asserted.
        Until(() => MainScripts.playDataManage.company.companyInfo.companyResource.ContainsKey(CompanyResource.CompanyYueLi) && MainScripts.playDataManage.company.staffList.ContainsKey(13), 300);
        // A condition that never holds turns Until into a plain wait of its full budget; the tests
        // use this for fixed pauses.
        Until(() => false, 5);
        return run;
    }

    [Fact]
    public void RecruitOneFromTheHallTurnsTheCardAndTheStaffJoinsTheCompany()
    {
        using GameRun run = AtOffice();
        Send("send OpenRecruitBtn");
        // Only the prefix of the job fair countdown is matched, because its seconds keep changing.
        Assert.True(Until(() => Screen().Contains(Hall + "FirstUI/JobFair/time/time: 0:59:"), 300));
        string screen = Screen();
        Assert.Contains(Hall + "FirstUI/EmployeeReferrals/HiringOne/RecruitmentMonery: 免 费", screen);
        Assert.Contains(Hall + "FirstUI/JobFair/HiringOne/RecruitmentMonery: 5万", screen);
        Assert.Contains(Hall + "FirstUI/Headhunters/HiringFive/RecruitmentNMonery: 450", screen);

        Send("send ClickOpenCompleteRecruitment @StaffRecruitment/StaffRecruitment/FirstUI/EmployeeReferrals/HiringOne");
        // Num shows turned cards over total cards: 0/1 right after a single recruit.
        Assert.True(Until(() => Screen().Contains(Hall + "RecruitmentPanel/Num: 0/1"), 300));
        // The recruit reply added staff 2001 with template id 2.
        Assert.Equal(2, MainScripts.playDataManage.company.staffList[2001].staffTemplate.m_Id);
        Until(() => false, 100);
        // The trailing number is the card index, 0 for the only card.
        Send("send ClickChooseCard @StaffRecruitment/StaffRecruitment/RecruitmentPanel/Card0/0 0");
        Assert.True(Until(() => Screen().Contains(Hall + "RecruitmentPanel/Card0/0/Name: [ffffff]林小策[-]"), 300));
        Assert.Contains(Hall + "RecruitmentPanel/Num: 1/1", Screen());
    }

    [Fact]
    public void RecruitFiveAtTheJobFairTurnTheCardsAndRecruitAgain()
    {
        using GameRun run = AtOffice();
        Send("send OpenRecruitBtn");
        Assert.True(Until(() => Active(Hall + "FirstUI/JobFair/HiringFive"), 300));
        // Recruit reply layout: result byte 0, a short count of 5, then for each staff member its
        // id, template id, a short skill count and that many skill ints. Only 3005 has a skill.
        run.Server.Replace("18 1 -> 18 1 byte:0 short:5 int:3001 int:2 short:0 int:3002 int:3 short:0 int:3003 int:4 short:0 int:3004 int:5 short:0 int:3005 int:6 short:1 int:200002");
        Send("send ClickOpenCompleteRecruitment @StaffRecruitment/StaffRecruitment/FirstUI/JobFair/HiringFive");
        Assert.True(Until(() => Screen().Contains(Hall + "RecruitmentPanel/Num: 0/5"), 300));
        // LastRecruit gives (type, num): type 2 for the job fair here, while the headhunter test
        // records 3.
        Assert.Equal((2, 5), LastRecruit(run));
        Until(() => false, 100);
        for (int i = 0; i < 5; i++)
        {
            //预制里每张卡的按钮带着它的序号：Card0/i是i，Card1/i是i+5
            Send("send ClickChooseCard @StaffRecruitment/StaffRecruitment/RecruitmentPanel/Card0/" + i + " " + i);
        }
        //翻完5张：其余5张翻开客户端随机的员工，再出现"再招5次"
        Assert.True(Until(() => Active(Hall + "RecruitmentPanel/agane/RecruitmentNMonery"), 300));
        string screen = Screen();
        Assert.Contains(Hall + "RecruitmentPanel/Card0/4/Name: [3cdc46]陈策划[-]", screen);
        Assert.Contains(Hall + "RecruitmentPanel/agane/RecruitmentNMonery: 20万", screen);
        Assert.Equal(5, MainScripts.GetAnchor.GetComponent<StaffRecruitment>().remainingCardList.Count);
        //没招到的卡：看那名员工的档案
        Send("send ClickChooseCard @StaffRecruitment/StaffRecruitment/RecruitmentPanel/Card1/0 5");
        Assert.Contains("Anchor/staffFiles/StaffFiles/staffinfo/name/name: " + MainScripts.GetAnchor.GetComponent<StaffRecruitment>().remainingCardList[5].m_Name, Screen());
        Assert.True(MainScripts.playDataManage.company.staffList.ContainsKey(3005));

        // A second batch, staff 3006 to 3010, answers the recruit-again button. It resets the
        // count to 0/5 and CurrInfex to 0.
        run.Server.Replace("18 1 -> 18 1 byte:0 short:5 int:3006 int:7 short:0 int:3007 int:8 short:0 int:3008 int:9 short:0 int:3009 int:11 short:0 int:3010 int:2 short:0");
        Send("send ClickOpenCompleteRecruitmentAgane");
        Assert.True(Until(() => MainScripts.playDataManage.company.staffList.ContainsKey(3010), 300));
        Assert.Contains(Hall + "RecruitmentPanel/Num: 0/5", Screen());
        Assert.Equal(0, MainScripts.GetAnchor.GetComponent<StaffRecruitment>().CurrInfex);
    }

    [Fact]
    public void SeatAStaffAtAFreeDeskThenTheSeatedOnesShortcuts()
    {
        using GameRun run = AtOffice();
        Send("tap " + Desk);
        Assert.True(Until(() => Active(Choose + "chooseSaffItem11/roleModel"), 100));
        Assert.Contains(Choose + "chooseSaffItem12/name: 陈策划", Screen());
        //按住林小策拖到座位上放开
        Send("tap " + Choose + "chooseSaffItem11/roleModel");
        Assert.True(Until(() => Screen().Contains("uiseat2_1/staffInfo/name: [555351]林小策"), 300));
        // LastEnter gives (staffId, enterPos): staff 11 entered at position 1.
        Assert.Equal((11, 1), LastEnter(run));
        Assert.False(Active("Anchor/ChooseStaffPanel"));
        //新手引导：还空着的程序、市场座位上出现手指
        Assert.True(Active("Anchor/guideSeatPanel/hand3") && Active("Anchor/guideSeatPanel/hand4"));
        Assert.False(Active("Anchor/guideSeatPanel/hand1") || Active("Anchor/guideSeatPanel/hand2"));

        //坐着的员工：查看档案、培训、装备
        Tab("CheckInfo");
        Assert.Contains("Anchor/staffFiles/StaffFiles/staffinfo/name/name: 林小策", Screen());
        Assert.True(Until(() => !Active("Anchor/ChooseTab"), 10));
        Tab("TabFoster");
        Assert.True(Active("Anchor/StaffFosterPanel"));
        Tab("TabEquip");
        Assert.True(Until(() => Active("Anchor/EquipPanel"), 100));

        //离场
        run.Server.Replace("12 3 -> 12 3 byte:0 int:11 byte:0 byte:0");
        Tab("OutScence");
        Assert.True(Until(() => MainScripts.playDataManage.company.staffList[11].state == 0, 300));
        Assert.Equal((11, 0), LastEnter(run));
        Assert.False(Active("SceneRoot/Scene/senceUI(Clone)/uiseat2_1"));

        //空座位上去招聘
        Send("tap " + Desk);
        Until(() => Active(Choose + "inviteStaff"), 100);
        Send("send OpenRecruitByStaff");
        Assert.True(Active(Hall + "FirstUI"));
        Assert.True(Until(() => !Active("Anchor/ChooseStaffPanel"), 10));

        //林小策坐回去，再换成陈策划：先让他离场，再让陈策划坐下
        run.Server.Replace("12 3 -> 12 3 byte:0 int:11 byte:1 byte:1");
        Send("tap " + Desk);
        Until(() => Active(Choose + "chooseSaffItem11/roleModel"), 100);
        Send("tap " + Choose + "chooseSaffItem11/roleModel");
        Assert.True(Until(() => MainScripts.playDataManage.company.staffList[11].state == 1, 300));
        run.Server.Replace("12 3 -> 12 3 byte:0 int:11 byte:0 byte:0");
        Tab("ReplaceStaff");
        Until(() => Active(Choose + "chooseSaffItem12/roleModel"), 100);
        Send("tap " + Choose + "chooseSaffItem12/roleModel");
        // Five 12 3 requests by now: seat 11, send 11 out, seat 11 again, then the replace sends
        // 11 out and 12 in, the last being (12, 1).
        Assert.True(Until(() => run.Sent().FindAll(r => r == (12, 3)).Count == 5, 100));
        Assert.Equal((12, 1), LastEnter(run));
    }

    ///<summary>taps the desk of the seated staff and one of its buttons</summary>
    static void Tab(string function)
    {
        Send("tap " + Desk);
        // This wait is not asserted: if the tab panel never opens, the function is still sent and
        // the caller's own check fails.
        Until(() => Active("Anchor/ChooseTab/StaffTabPanel"), 100);
        Send("send " + function);
    }

    [Fact]
    public void PutStaffIntoTheWorkSlotsAndTakeThemOut()
    {
        using GameRun run = AtOffice();
        Send("send OpenStaffManage");
        string screen = Screen();
        Assert.Contains("Anchor/StaffManage/staffEnter/Title/Label: 出战策划", screen);
        Assert.Contains("Anchor/StaffManage/staffSur/surStaffList/staffItemObj0/name: 陈策划", screen);
        Assert.Contains("Anchor/StaffManage/staffSur/surStaffList/staffItemObj1/name: 林小策", screen);
        // At the start slot 0 is empty and slot 1 is locked.
        Assert.True(Active("Anchor/StaffManage/staffEnter/staffEnterItem0/noEnter") && Active("Anchor/StaffManage/staffEnter/staffEnterItem1/noOpen"));

        Send("send StaffEnter_Click 11");
        Assert.True(Until(() => Screen().Contains("Anchor/StaffManage/staffEnter/staffEnterItem0/staffItem/name: 林小策"), 300));
        Assert.Equal((11, 1), LastEnter(run));
        Assert.True(Active("Anchor/StaffManage/staffSur/surStaffList/staffItemObj1/isEnter"));

        // Switches to another position's slots, where staff 13 already sits in slot 0.
        Send("send StaffManageChooseButton 3");
        Assert.Contains("Anchor/StaffManage/staffEnter/staffEnterItem0/staffItem/name: 王美美", Screen());
        // With this reply, clicking 13 takes it out (state 0) rather than entering it.
        run.Server.Replace("12 3 -> 12 3 byte:0 int:13 byte:0 byte:0");
        Send("send StaffEnter_Click 13");
        Assert.True(Until(() => Active("Anchor/StaffManage/staffEnter/staffEnterItem0/noEnter"), 300));
        Assert.Equal((13, 0), LastEnter(run));
        Assert.Equal(0, MainScripts.playDataManage.company.staffList[13].state);
    }

    [Fact]
    public void LongPressingAStaffCardInTheWorkSlotsOpensTheFile()
    {
        using GameRun run = AtOffice();
        const string Card = "Anchor/StaffManage/staffSur/surStaffList/staffItemObj0/staffSurbg";
        Send("send OpenStaffManage");
        Until(() => false, 2);
        //按得不够0.5秒，或者按着拖开：不开档案
        Send("press " + Card + " 5");
        Until(() => false, 30);
        Send("drag " + Card + " 40 0 30");
        Until(() => false, 40);
        Assert.False(Active("Anchor/staffFiles"));
        //长按名片：这名员工的档案
        Send("press " + Card + " 30");
        Assert.True(Until(() => Active("Anchor/staffFiles"), 40));
        Assert.Contains("Anchor/staffFiles/StaffFiles/staffinfo/name/name: 陈策划", Screen());
    }

    [Fact]
    public void TheStaffMenuCountsFreeDesksAndAStaffMemberGotShowsItsTip()
    {
        using GameRun run = AtOffice();
        Send("send OpenStaffFunction");
        // The badge counts 3 free desks for this staff list.
        Assert.Contains("Anchor/staffFunctionPanel/staffFunctionList/staffFunction0/newMessage/newMessageLabel: 3", Screen());

        //服务器推来一名新员工(21 5: staffId, baseId, 技能)：加入公司，弹出获得员工的提示，4秒后消失
        run.Server.Replace("12 3 -> 21 5 int:14 int:11 short:1 int:300002");
        Send("send OpenStaffManage");
        Send("send StaffEnter_Click 12");
        Assert.True(Until(() => Screen().Contains("Anchor/StaffGetTips/Name: 郑原画"), 300));
        Assert.Equal(11, MainScripts.playDataManage.company.staffList[14].staffTemplate.m_Id);
        // The tip closes by itself within the wait budget.
        Assert.True(Until(() => !Active("Anchor/StaffGetTips"), 150));
    }

    [Fact]
    public void AStaffMembersFileFromTheFestivalTheTrainingAndTheAuction()
    {
        using GameRun run = AtOffice();
        const string File = "Anchor/staffFiles/StaffFiles/";
        //春节活动里点员工头像：按模板id看档案
        Send("send SpringFestivalShowStaffInfo 10");
        string screen = Screen();
        Assert.Contains(File + "staffinfo/name/name: 吴大神", screen);
        Assert.Contains(File + "staffinfo/position/position: 策划", screen);
        Assert.Contains(File + "staffinfo/series/series: 畅游系", screen);
        Assert.Contains(File + "staffinfo/abilyt/num0: 40", screen);
        Assert.True(Active(File + "staffinfo/start/start4"));
        Send("send CloseStaffFile");
        Assert.True(Until(() => !Active("Anchor/staffFiles"), 10));

        //培训里看自己员工的档案：带技能
        Send("send OpenFireStaffFile 12");
        Assert.Contains(File + "staffinfo/skill/skill0/Label: 制作武侠动作游戏时能力提升10%", Screen());
        Assert.False(Active(File + "staffinfo/start/start2"));
        Send("send CloseStaffFile");
        Until(() => !Active("Anchor/staffFiles"), 10);

        //拍卖的员工(21 0: state, staffId, 排名数, myPrice, curNum, myRank, leftTime, 技能)
        run.Server.Replace("21 0 -> 21 0 byte:1 int:9 short:0 long:0 int:0 int:0 int:3600 short:1 int:500002");
        Send("send OpenStaffSellPaneHandle");
        // The auction reply must be read (staffId 9) before the info button is used.
        Assert.True(Until(() => ClientSocketData.sellStaffData.openSellStaffPanel_Read.staffId == 9, 300));
        Send("send SellStaffInfoBtnClick");
        Assert.Contains(File + "staffinfo/name/name: 周推广", Screen());
    }

    [Fact]
    public void RecruitingChecksTheDiamondsWaitsForTheAnswerAndKeepsAFailedOneOut()
    {
        using GameRun run = AtOffice();
        Send("send OpenRecruitBtn");
        Assert.True(Until(() => Screen().Contains(Hall + "FirstUI/Headhunters/HiringFive/RecruitmentNMonery: 450"), 300));
        //猎头招5次要450钻，只有100：提示，不发请求
        Send("send ClickOpenCompleteRecruitment @StaffRecruitment/StaffRecruitment/FirstUI/Headhunters/HiringFive");
        Assert.True(Active(Hall + "tip/ChooseTipPanel_Label"));
        Assert.DoesNotContain((18, 1), run.Sent());

        //招1次100钻，够：发出；服务器回复之前再按不再发
        run.Server.Replace("18 1 -> 18 2");
        Send("send ClickOpenCompleteRecruitment @StaffRecruitment/StaffRecruitment/FirstUI/Headhunters/HiringOne");
        Assert.True(Until(() => run.Sent().Contains((18, 1)), 100));
        Send("send ClickOpenCompleteRecruitment @StaffRecruitment/StaffRecruitment/FirstUI/Headhunters/HiringOne");
        Until(() => false, 5);
        Assert.Equal((3, 1), LastRecruit(run));
        Assert.Single(run.Sent().FindAll(r => r == (18, 1)));
        //迟到的回复是失败：没人加入，不翻牌
        run.Server.Replace("18 0 -> 18 1 byte:1 short:0");
        Send("send OpenRecruitBtn");
        Assert.True(Until(() => ClientSocketData.recruitmentData.readStaffRecruitmentDataType.type == ProcessMessageType.receive, 300));
        Until(() => false, 5);
        Assert.False(Active(Hall + "RecruitmentPanel"));
        Assert.Equal(4, MainScripts.playDataManage.company.staffList.Count);
    }

    [Fact]
    public void SeatingChecksTheLockedDeskTheRefusedEnterAndTheFullSlots()
    {
        using GameRun run = AtOffice();
        // table5_2 is locked until company level 2: a tip shows and the choose panel stays closed.
        Send("tap SceneRoot/Scene/scene/sence/table5_2");
        Assert.True(Until(() => Screen().Contains("公司达到2级开启该座位"), 10));
        Assert.False(Active("Anchor/ChooseStaffPanel"));

        // A result byte of 1 refuses the enter. The request leaves the queue, but the state stays
        // 0 and no seat label appears.
        run.Server.Replace("12 3 -> 12 3 byte:1 int:11 byte:1 byte:1");
        Send("tap " + Desk);
        Until(() => Active(Choose + "chooseSaffItem11/roleModel"), 100);
        Send("tap " + Choose + "chooseSaffItem11/roleModel");
        Assert.True(Until(() => ClientSocketData.staffData.staffEnterQueue.Count == 0 && LastEnter(run) == (11, 1), 300));
        Until(() => false, 5);
        Assert.Equal(0, MainScripts.playDataManage.company.staffList[11].state);
        Assert.False(Active("SceneRoot/Scene/senceUI(Clone)/uiseat2_1/staffInfo"));

        //出战位只有1个(场景1)，美术的已被王美美占了
        Send("send OpenStaffManage");
        Send("send StaffManageChooseButton 3");
        // Clearing the recorded requests lets Assert.Empty see only what the click sends.
        run.Server.Requests.Clear();
        Send("send StaffEnter_Click 11");
        // Staff 13 already fills the single slot, so entering 11 shows the full message and sends
        // no request.
        Assert.Contains("出战人员已满", Screen());
        Assert.Empty(run.Sent());
    }

    ///<summary>(type, num) of the last recruit request (18 1) the client sent</summary>
    static (int, int) LastRecruit(GameRun run)
    {
        Read_Cache cache = run.LastSent(18, 1);
        // Reads two bytes from the last 18 1 request, or gives (0, 0) when none was sent.
        return cache == null ? (0, 0) : (cache.ReadByte(), cache.ReadByte());
    }

    ///<summary>(staffId, enterPos) of the last staff enter request (12 3)</summary>
    static (int, int) LastEnter(GameRun run)
    {
        Read_Cache cache = run.LastSent(12, 3);
        // Reads the int and then the byte of the last enter request, or gives (0, 0) when none was
        // sent.
        return cache == null ? (0, 0) : (cache.ReadInt(), cache.ReadByte());
    }
}
