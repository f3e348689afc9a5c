/*
 * Drives the staff and boss training windows through GameRun. WithStaff starts at the main view
 * with the train script and a chosen reply file, then waits for four staff. Each test then opens a
 * window with GoToPromote or OpenStaffView and sends button commands. Results are checked in three
 * places: labels on screen, the staff held in MainScripts.playDataManage, and the message pairs in
 * run.Sent(). The helpers at the end read a staff's first attribute level, tap a skill lock, and
 * tick a staff in the dismiss list.
 */
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>
/// train staff (UIStaffFosterHandle, the older UIGameStaffHandle) and train the boss (UIBossFosterHandle), from the main view
/// against the stand-in (replies/train.txt: four staff, company level 10, 300 experience, a company met at random)
///</summary>
[Collection("Engine")]
public class TrainJobTests
{
    /// <summary>
    /// These are panel roots, and each label path is built by appending to one of them.
    /// </summary>
    const string Foster = "Anchor/StaffFosterPanel/";
    const string Boss = "Anchor/BossFosterPanel/BossPanel/";

    [Fact]
    public void TrainsAStaffAttributeAndBefriendsTheCompanyMet()
    {
        using GameRun run = WithStaff("train_staff");
        // GoToPromote 2 opens the staff training window, while the boss tests open theirs with
        // GoToPromote 1.
        Send("send GoToPromote 2");
        //陈策划(两星)排在最前；玩法Lv1
        Assert.Equal("陈策划", Label(Foster + "staffInfo/name/nameLabel"));
        Assert.Equal("1", Label(Foster + "FosterPanel/FosterList/FosterItem0/Lv"));

        // The label moving from 1 to 2 shows the reply has arrived, and Level(12) confirms that
        // staff 12's data changed as well.
        Send("send FosterHandle_Event 1");
        Assert.True(Until(() => Label(Foster + "FosterPanel/FosterList/FosterItem0/Lv") == "2", 300));
        // The value label carries a colour code before the number.
        Assert.Equal("[000000]24", Label(Foster + "FosterPanel/FosterList/FosterItem0/info/nowVaule"));
        Assert.Equal(2, Level(12));
        //培养中结识的公司
        Assert.Equal("BitStudio", Label(Foster + "Addfriend/themeName"));
        // Answering the prompt with 2002 closes it at once, and the (24, 2) message is then
        // awaited.
        Send("send SendAddFriend 2002");
        Assert.False(Active(Foster + "Addfriend"));
        Assert.True(Until(() => run.Sent().Contains((24, 2)), 300));
        //培训界面里看这名员工的档案
        Send("send OpenStaffFileFromFoster");
        Assert.Contains("Anchor/staffFiles/StaffFiles/staffinfo/name/name: 陈策划", Screen());
    }

    [Fact]
    public void RerollsTheUnlockedSkillsThenLevelsOneUpWithExperience()
    {
        using GameRun run = WithStaff("train_staff");
        Send("send GoToPromote 2");
        Send("send ChooseStaffPanele 1");
        // The reroll cost doubles with one locked skill: 50 with none and 100 with one.
        Assert.Equal("X50", Label(Foster + "SkillPanel/botton/Button/cost"));
        Lock(0);
        Assert.Equal("X100", Label(Foster + "SkillPanel/botton/Button/cost"));

        Send("send RefreshSkill");
        // The new name on skill item 2 marks the arrival of the reroll reply.
        Assert.True(Until(() => Label(Foster + "SkillPanel/SkillList/SkillItem2/skillpanel/info/skillName") == "剧本", 600));
        Assert.Equal("灵感", Label(Foster + "SkillPanel/SkillList/SkillItem0/skillpanel/info/skillName"));
        Assert.Equal("武侠迷", Label(Foster + "SkillPanel/SkillList/SkillItem1/skillpanel/info/skillName"));

        // After levelling skill 200101 the label reads Lv 2, and the staff's list ends with
        // 200102, one above the id that was sent.
        Send("send SkillUpLevel 200101");
        Assert.True(Until(() => Label(Foster + "SkillPanel/SkillList/SkillItem2/skillpanel/Lv/Lv") == "2", 300));
        Assert.Equal("剧情设计提升8%", Label(Foster + "SkillPanel/SkillList/SkillItem2/skillpanel/info/skillInfo"));
        Assert.Equal(new[] { 200001, 200002, 200102 }, MainScripts.playDataManage.company.staffList[12].skillList);
    }

    [Fact]
    public void DismissesTheChosenStaffForExperience()
    {
        using GameRun run = WithStaff("train_staff");
        Send("send GoToPromote 2");
        Send("send ChooseStaffPanele 2");
        //阅历：技能前几级的经验×0.6+入职经验(一级技能只有入职经验)：陈策划100，林小策50
        Send("send AllChooseButton");
        // AllChooseButton ticks every staff, and the label shows the experience their dismissal
        // would give. AllReverseButton then leaves none ticked and shows X0.
        Assert.Equal("X150", Label(Foster + "FirePanel/bottom/yueli/num"));
        Send("send AllReverseButton");
        Assert.Equal("X0", Label(Foster + "FirePanel/bottom/yueli/num"));

        // Only staff 12 is ticked. After dismissal its item is gone, item 11 remains, and the
        // company no longer holds key 12.
        Choose("fireStaffItem12");
        Send("send FireChooseStaff");
        Assert.True(Until(() => !Active(Foster + "FirePanel/fireStaffList/fireStaffItem12"), 600));
        Assert.Equal("林小策", Label(Foster + "FirePanel/fireStaffList/fireStaffItem11/name"));
        Assert.False(MainScripts.playDataManage.company.staffList.ContainsKey(12));
        //培养页：头像里只剩林小策
        Send("send ChooseStaffPanele 0");
        Assert.Equal("林小策", Label(Foster + "staffInfo/name/nameLabel"));
    }

    [Fact]
    public void BuysExperienceWithGold()
    {
        using GameRun run = WithStaff("train_staff");
        Send("send GoToPromote 2");
        Send("send OpenBuyYueLiPanel");
        // The count reads 1 after command 0 and 2 after command 1. Two purchases cost 480万.
        Send("send ChangeBuyYueLiCount 0");
        Assert.Equal("1", Label(Foster + "buyYueLiPanel/btn/changeBtn/num"));
        Send("send ChangeBuyYueLiCount 1");
        Assert.Equal("2", Label(Foster + "buyYueLiPanel/btn/changeBtn/num"));
        Assert.Equal("480万", Label(Foster + "buyYueLiPanel/cost"));

        Send("send BuyYueliItem_Click");
        // The +400 tip is awaited first, and 300 at the start plus 400 gives 700.
        Assert.True(Until(() => Screen().Contains(": 阅历+400"), 300));
        Assert.Equal("700", Label(Foster + "SkillPanel/yueli/num"));
    }

    [Fact]
    public void StaffTrainingAnswersNoneChosenEquippedExcellentStaffTooFewDiamondsAndTooLittleExperience()
    {
        using GameRun run = WithStaff("train_fail");
        Send("send GoToPromote 2");
        Send("send ChooseStaffPanele 2");
        // Firing with nobody ticked, and then with the equipped staff 11 ticked, each produces
        // only a tip.
        Send("send FireChooseStaff");
        Assert.Equal("请选择要辞退的员工", Label("Anchor/TipsPanel/Info"));
        Choose("fireStaffItem11");
        Send("send FireChooseStaff");
        Assert.Equal("请先卸下该员工的装备", Label("Anchor/TipsPanel/Info"));
        //四星的郑原画：先问一句
        Send("send StaffFosterChooseButton 3");
        Send("send AllChooseButton");
        Send("send FireChooseStaff");
        Assert.Equal("这是一名优秀员工，确定要解雇吗？", Label("Anchor/ChooseTipPanel/ChooseTipPanel_Label"));
        // The question about an excellent staff comes before any request, so no (12, 5) pair has
        // been sent.
        Assert.DoesNotContain((12, 5), run.Sent());

        //锁两个技能要200钻石，只有100
        Send("send StaffFosterChooseButton 2");
        Send("send ChooseStaffPanele 1");
        Lock(0);
        Lock(1);
        Send("send RefreshSkill");
        // With two skills locked, the reroll stops at the recharge prompt in ResourceTips.
        Assert.Equal("钻石不足，是否前往充值", Label("Anchor/ResourceTips/ChooseTipPanel_Label"));

        // Levelling without enough experience brings up the buy prompt and leaves skill item 1 at
        // Lv 1.
        Send("send SkillUpLevel 200101");
        Assert.True(Until(() => Label("Anchor/ChooseTipPanel/ChooseTipPanel_Label") == "阅历不足，\n是否购买阅历？", 300));
        Assert.Equal("1", Label(Foster + "SkillPanel/SkillList/SkillItem1/skillpanel/Lv/Lv"));
        //钻石不足的刷新只提示，不发请求
        Assert.DoesNotContain((12, 7), run.Sent());
    }

    [Fact]
    public void OlderStaffPanelTrainsAnAttribute()
    {
        using GameRun run = WithStaff("train_old");
        // The older view opens on 林小策. Profession 3 shows 郑原画, and profession 2 shows a staff
        // whose first attribute is Lv.3.
        Send("send OpenStaffView");
        const string view = "Anchor/StaffViewPanel/StaffViewPanel/Content/TechniqueStaff/";
        Assert.Equal("林小策", Label(view + "Head/name"));
        Send("send ChooseProfession 3");
        Assert.Equal("郑原画", Label(view + "Head/name"));
        Send("send ChooseProfession 2");
        Assert.Equal("Lv.3", Label(view + "FosterPanel/Foster/Foster0/lv"));

        Send("send FosterHandle 3");
        //经验条从0涨100(Lv3满经验400)
        UISprite bar = GameObject.Find(view + "FosterPanel/Foster/Foster0/pan/pan").GetComponent<UISprite>();
        // 0.25 is exact as a float, so the bar can be compared with ==. Level(11) then reads 4
        // from the data.
        Assert.True(Until(() => bar.fillAmount == 0.25f, 600));
        Assert.Equal(4, Level(11));
    }

    [Fact]
    public void TrainsThePromotesAndStudiesTheBoss()
    {
        using GameRun run = WithStaff("train_boss");
        Send("send GoToPromote 1");
        Assert.Equal("老板", Label(Boss + "BossFoster/FosterPanel/StaffHead/staffName"));
        Assert.Equal("X100", Label(Boss + "BossFoster/button/jinxiu/jinxiu/num"));

        // Training boss attribute 2 shows on item 1, which rises to Lv 3 with a value of 26. The
        // prompt about a company met also appears here.
        Send("send FosterBossHandle_Event 2");
        Assert.True(Until(() => Label(Boss + "BossFoster/FosterPanel/FosterList/FosterItem1/Lv") == "3", 300));
        Assert.Equal("[000000]26", Label(Boss + "BossFoster/FosterPanel/FosterList/FosterItem1/info/nowVaule"));
        Assert.Equal("BitStudio", Label(Boss + "BossFoster/Addfriend/themeName"));
        Send("send SendAddFriend_Boss 2002");
        Assert.False(Active(Boss + "BossFoster/Addfriend"));

        //晋升到二星：加成100→200，下一次要公司20级
        Send("send SendBossUp");
        // Ability 0 reading 200 marks the promotion reply, and the study button then names the
        // company level required.
        Assert.True(Until(() => Label(Boss + "BossFoster/FosterPanel/StaffHead/info/abilty0/num") == "200", 300));
        Assert.Equal("公司20级才可进修", Label(Boss + "BossFoster/button/jinxiu/jinxiuBtn/Label"));

        // Tab 1 hides the training page. SendBossStady 2 then raises item 1 from 0 to 1.
        Send("send ClickBossTab 1");
        Assert.False(Active(Boss + "BossFoster"));
        Assert.Equal("0", Label(Boss + "BossStady/FosterPanel/FosterList/FosterItem1/info/Lv"));
        Send("send SendBossStady 2");
        Assert.True(Until(() => Label(Boss + "BossStady/FosterPanel/FosterList/FosterItem1/info/Lv") == "1", 300));

        Send("send OpenSkillPanel");
        // The skill panel shows item 0's next-level effect and item 1's unlock condition. The
        // earlier friend request is among the sent pairs.
        Assert.Equal("[004374]下一级效果：[E24911]全体员工效率提升6%", Label(Boss + "skillPanel/skillList/item0/skillInfo/Label"));
        Assert.Equal("激活条件：通过艺术课程的指定考试", Label(Boss + "skillPanel/skillList/item1/skillTips/Label"));
        Assert.Contains((24, 2), run.Sent());
    }

    [Fact]
    public void BossTakesTheExamOfItsLessons()
    {
        using GameRun run = WithStaff("train_exam");
        Send("send GoToPromote 1");
        //研习满30次：MBA课程等着考试
        const string mba = Boss + "BossStady/FosterPanel/FosterList/FosterItem0/";
        Send("send ClickBossTab 1");
        // Before the exam the MBA course is LV.2, and only its exam button shows.
        Assert.Equal("LV.2", Label(mba + "classLv"));
        Assert.True(Active(mba + "btn/exam") && !Active(mba + "btn/stady"));
        Send("send OpenExamPanel 1");
        Assert.Equal("MBA课程科考", Label(Boss + "ExamPanel/skill/bg/title"));
        Assert.Equal("校园+休闲", Label(Boss + "ExamPanel/exam/theme/vaule"));
        Assert.Equal("3套", Label(Boss + "ExamPanel/exam/target/vaule"));
        Assert.Equal("管理学", Label(Boss + "ExamPanel/skill/skillName/vaule"));

        Send("send BossExam_Click");
        // Taking the exam closes the boss window and sends (12, 9).
        Assert.True(Until(() => !Active("Anchor/BossFosterPanel"), 300));
        Assert.Contains((12, 9), run.Sent());
        //考试通过(12 10)：MBA课程回到研习，课程等级LV.3
        Assert.True(Until(() => MainScripts.playDataManage.company.staffList[1].examStateList[0] == 0, 300));
        Send("send GoToPromote 1");
        Send("send ClickBossTab 1");
        Assert.Equal("LV.3", Label(mba + "classLv"));
        Assert.True(Active(mba + "btn/stady") && !Active(mba + "btn/exam"));
        // The boss now holds skill 600102, and the next-level effect rises from 6% to 9%.
        Assert.Equal(new[] { 100001, 600102 }, MainScripts.playDataManage.company.staffList[1].skillList);
        Send("send OpenSkillPanel");
        Assert.Equal("[004374]下一级效果：[E24911]全体员工效率提升9%", Label(Boss + "skillPanel/skillList/item0/skillInfo/Label"));
    }

    [Fact]
    public void BossStudyWithoutDiamondsIsRefused()
    {
        using GameRun run = WithStaff("train_fail");
        Send("send GoToPromote 1");
        Send("send ClickBossTab 1");
        Send("send SendBossStady 1");
        Assert.True(Until(() => Screen().Contains(": 钻石不足"), 300));
        // After the refusal the study level stays at 30.
        Assert.Equal("30", Label(Boss + "BossStady/FosterPanel/FosterList/FosterItem0/info/Lv"));
    }

    ///<summary>the main view, once the staff list of replies/train.txt is in</summary>
    static GameRun WithStaff(string replies)
    {
        GameRun run = AtMainView("train", replies);
        // Tests read staffList only after this wait for exactly four entries.
        Assert.True(Until(() => MainScripts.playDataManage.company.staffList.Count == 4, 300));
        return run;
    }

    ///<summary>the level of a staff's first attribute</summary>
    static int Level(int staffId)
    {
        Staff staff = MainScripts.playDataManage.company.staffList[staffId];
        // GetStaffAbilityOfNum(0) gives the key of the first attribute in attributeList.
        return staff.attributeList[staff.GetStaffAbilityOfNum(0)].lv;
    }

    ///<summary>a tap on a skill's lock: the toggle flips, its button sends IsLockClick with the skill's place</summary>
    static void Lock(int index)
    {
        Send("click StaffFosterPanel/SkillPanel/SkillList/SkillItem" + index + "/skillpanel/isLock/Toggle");
        Send("send IsLockClick " + index);
    }

    ///<summary>a tap on a staff's check box in the dismiss list</summary>
    static void Choose(string item)
    {
        Send("click StaffFosterPanel/FirePanel/fireStaffList/" + item + "/sure/Toggle");
    }
}
