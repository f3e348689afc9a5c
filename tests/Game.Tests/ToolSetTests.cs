/*
 * Calls ToolSet's static helpers directly and pins their exact results. The helpers cover number
 * and time formatting, cutting text by UTF-8 bytes, VIP icons, number sprites, time scale, and the
 * staff and money rules. The rule tests need a company, so SetCompany builds a PlayDataManage
 * without running its constructor and fills it with staff made by NewStaff. It then stores the
 * result in MainScripts.playDataManage, and each such test clears that static in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

///<summary>ToolSet: the number and time formatting the UI shows, and the game rules its callers ask of it</summary>
[Collection("Engine")]
public class ToolSetTests
{
    /// <summary>
    /// Only the fields the rules read are set. The state defaults to 0, and so does recoverTime,
    /// which is stored in AngelSurTime.
    /// </summary>
    static Staff NewStaff(int id, string name, StaffType type, int grade, byte state = 0, int recoverTime = 0)
    {
        Staff staff = new Staff();
        staff.m_SerialId = id;
        staff.m_Name = name;
        staff.staffType = type;
        staff.grade = grade;
        staff.state = state;
        staff.AngelSurTime = recoverTime;
        return staff;
    }

    ///<summary>a company of the given level with these staff, as MainScripts.playDataManage</summary>
    static void SetCompany(int level, params Staff[] staffs)
    {
        // GetUninitializedObject skips every constructor and field initializer, so company is the
        // only field given a value here.
        PlayDataManage data = (PlayDataManage)RuntimeHelpers.GetUninitializedObject(typeof(PlayDataManage));
        data.company = new Company();
        data.company.companyInfo.m_CompanyLevel = level;
        foreach (Staff staff in staffs)
        {
            // Staff are keyed by serial id, so two staff with the same id would make Add throw.
            data.company.staffList.Add(staff.m_SerialId, staff);
        }
        MainScripts.playDataManage = data;
    }

    [Fact]
    public void RegularizationValueShowsTenThousandsAndHundredMillions()
    {
        // Below 10000 the digits stay as they are. From 10000 the value is divided by 10000 and
        // given 万, and from a hundred million it is given 亿.
        Assert.Equal("9999", 9999L.RegularizationValue(2));
        Assert.Equal("1万", 10000L.RegularizationValue(2));
        Assert.Equal("1.23万", ToolSet.RegularizationValue(12345, 2));
        Assert.Equal("1.2万", ToolSet.RegularizationValue(12000L));
        Assert.Equal("1.15万", 11500L.RegularizationValue(2));
        // 99999999 is 9999.9999万, and rounding would give 10000.00. Showing 9999.99 means the
        // extra digits are cut off, which 12345 → 1.23万 and 11500 → 1.15万 also fit.
        Assert.Equal("9999.99万", 99999999L.RegularizationValue(2));
        Assert.Equal("1.23亿", 123456789L.RegularizationValue(2));
        // The Int variant keeps no decimals: 5.6789万 shows as 5万, 12.3456789亿 as 12亿, and a
        // negative value below one unit stays plain.
        Assert.Equal("5万", 56789.RegularizationIntValue());
        Assert.Equal("12亿", 1234567890L.RegularizationIntValue());
        Assert.Equal("-500", (-500).RegularizationIntValue());
        Assert.Equal("3万", 35000.ResourceToStr());
    }

    [Fact]
    public void TimesAreClockOrChineseUnitsOrAgo()
    {
        // Mode 0, the default, is a clock: 3725 is 3600 + 120 + 5, so 01:02:05, and a negative
        // time shows 00:00.
        Assert.Equal("00:59", 59.RegularizationTime());
        Assert.Equal("01:02:05", ToolSet.RegularizationTime(3725, 0));
        Assert.Equal("00:00", (-3).RegularizationTime(0));
        Assert.Equal("45秒", 45.RegularizationTime(1));
        Assert.Equal("1分1秒", 61.RegularizationTime(1));
        // Mode 1 spells out the units and keeps a zero unit in the middle: 7205 is 2 hours, 0
        // minutes and 5 seconds. 90061 is 86400 + 3600 + 60 + 1.
        Assert.Equal("2小时0分5秒", 7205.RegularizationTime(1));
        Assert.Equal("1天1小时1分1秒", 90061.RegularizationTime(1));

        // RegularizationTime2 gives elapsed time in its largest unit. 30 seconds is 刚刚, 300
        // seconds is 5 minutes, 7300 seconds is 2 hours, and 3 days plus 5 seconds is 3 days.
        Assert.Equal("刚刚", ToolSet.RegularizationTime2(30));
        Assert.Equal("5分钟前", ToolSet.RegularizationTime2(300));
        Assert.Equal("2小时前", ToolSet.RegularizationTime2(7300));
        Assert.Equal("3天前", ToolSet.RegularizationTime2(3 * 86400 + 5));

        Assert.Equal(CommonFunction.FROM_UNIXTIME(1400000000), ToolSet.FROM_UNIXTIME(1400000000));
        // 3723 seconds is 1 hour, 2 minutes and 3 seconds. The extra half second keeps the result
        // at 03 while the call runs, and an end time already past shows all zeros.
        Assert.Equal("01:02:03", ToolSet.CountDownTimeByEndTime(DateTime.Now.AddSeconds(3723.5)));
        Assert.Equal("00:00:00", ToolSet.CountDownTimeByEndTime(DateTime.Now.AddSeconds(-10)));
    }

    [Fact]
    public void TextGetsItsNewLinesAndIsCutByUtf8Bytes()
    {
        // An escaped backslash-n in the text becomes a real line break.
        Assert.Equal("第一行\n第二行", ToolSet.GetTextWithNewLine("第一行\\n第二行"));
        // Each Chinese character is 3 UTF-8 bytes: three make 9, within the limit of 10, and a
        // fourth would make 12. In "ab游戏帝国" the two letters and two characters make 8, and a third
        // character would make 11.
        Assert.Equal("游戏帝", ToolSet.bSubstring("游戏帝国", 10));
        Assert.Equal("ab游戏", ToolSet.bSubstring("ab游戏帝国", 10));
        Assert.Equal("abc", ToolSet.bSubstring("abc", 10));
    }

    [Fact]
    public void VipIconsFollowTheLevelOrTheCost()
    {
        Assert.Equal("icon9031", ToolSet.VipIcon(1));
        Assert.Equal("icon9032", ToolSet.VipIcon(2));
        Assert.Equal("icon9033", ToolSet.VipIcon(3));
        // VipIconByCost maps costs 12, 30 and 45 to the same icons as levels 1, 2 and 3.
        Assert.Equal("icon9031", ToolSet.VipIconByCost(12));
        Assert.Equal("icon9032", ToolSet.VipIconByCost((byte)30));
        Assert.Equal("icon9033", ToolSet.VipIconByCost(45));
    }

    [Fact]
    public void NumberPicturesAreLaidOutBesideTheTemplate()
    {
        EngineLoop.Reset();
        GameObject parent = new GameObject("salas");
        GameObject template = new GameObject("salesNum");
        template.transform.parent = parent.transform;
        template.transform.localPosition = new Vector3(10, 5, 0);
        template.AddComponent<UISprite>().spriteName = "num0";

        // Each character of "1.5万" gets a copy of the template with sprite num plus that
        // character. With a step of 25, the fourth copy sits at 10 + 3 × 25 = 85, at the
        // template's height.
        List<GameObject> first = ToolSet.setTextNumToPicture(template, "1.5万", 25);
        Assert.Equal(4, first.Count);
        Assert.Equal("num.", first[1].GetComponent<UISprite>().spriteName);
        Assert.Equal("num万", first[3].GetComponent<UISprite>().spriteName);
        Assert.Equal(new Vector3(85, 5, 0), first[3].transform.localPosition);
        Assert.Same(parent.transform, first[0].transform.parent);
        // The template is hidden, while the copies are active under the template's parent.
        Assert.False(template.activeSelf);
        Assert.True(first[0].activeSelf);

        // The quick variant takes the previous list and returns only the new copies, two for "42".
        List<GameObject> second = ToolSet.setTextNumToPictureQuickly(template, "42", first);
        // Unity destroys objects at the end of a frame, so one frame runs before the old copies
        // are checked.
        EngineLoop.Frame();
        Assert.Equal(2, second.Count);
        Assert.Equal("num2", second[1].GetComponent<UISprite>().spriteName);
        // Unity's == reports a destroyed object as null, which Assert.Null would not see, so the
        // check uses ==.
        Assert.True(first[0] == null);
        EngineLoop.Reset();
    }

    [Fact]
    public void SpeedIsRaisedAndRestored()
    {
        ToolSet.UpSpeen();
        Assert.Equal(ToolSet.UP_SPEEN, Time.timeScale);
        // RestoreSpeen must bring the global Time.timeScale back to exactly 1.
        ToolSet.RestoreSpeen();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StaffAtWorkAreListedByTypeAndByTheValueTheyAdd()
    {
        // Staff 1 is the boss, staff 3 has a recovery time of 600, and staff 5 is in state 1.
        SetCompany(1,
            NewStaff(1, "老板", StaffType.Boss, 1),
            NewStaff(2, "林小策", StaffType.Designer, 2),
            NewStaff(3, "阿美", StaffType.Artist, 3, recoverTime: 600),
            NewStaff(4, "市场", StaffType.Market, 2),
            NewStaff(5, "外出", StaffType.Market, 4, state: 1));
        try
        {
            // Only state-0 staff of the asked type are listed. StaffType.sell and the number 4
            // both give market staff 4, not staff 5. The number 2 gives the artist, and there is
            // no programmer.
            Assert.Equal(new[] { 2 }, ToolSet.getStaffList(StaffType.Designer).ConvertAll(s => s.m_SerialId));
            Assert.Equal(new[] { 4 }, ToolSet.getStaffList(StaffType.sell).ConvertAll(s => s.m_SerialId));
            Assert.Equal(new[] { 4 }, ToolSet.getStaffList(4).ConvertAll(s => s.m_SerialId));
            Assert.Equal(new[] { 3 }, ToolSet.getStaffList(2).ConvertAll(s => s.m_SerialId));
            Assert.Empty(ToolSet.getStaffList(StaffType.Programmer));
            // 1 + 2 + 3 + 2 = 8: the boss's grade counts, and the grade 4 of staff 5, in state 1,
            // does not.
            Assert.Equal(8, ToolSet.getAllStaffGrade());
            // hasStaffUseIf returns the name of a staff still recovering, and an empty string once
            // every AngelSurTime is 0.
            Assert.Equal("阿美", ToolSet.hasStaffUseIf());

            MainScripts.playDataManage.company.staffList[3].AngelSurTime = 0;
            Assert.Equal(string.Empty, ToolSet.hasStaffUseIf());
        }
        finally
        {
            MainScripts.playDataManage = null;
        }
    }

    [Fact]
    public void MakeGameMoneyGrowsEveryFourLevelsAndWithTheStaffGrades()
    {
        // The amount steps up every four levels: levels 1 and 4 give 500 and level 5 gives 1000. A
        // second argument of 0 gives 0.
        Assert.Equal(500, ToolSet.MakeGameMoney(1, 1));
        Assert.Equal(500, ToolSet.MakeGameMoney(4, 1));
        Assert.Equal(1000, ToolSet.MakeGameMoney(5, 1));
        Assert.Equal(0, ToolSet.MakeGameMoney(3, 0));

        SetCompany(5, NewStaff(1, "a", StaffType.Designer, 2), NewStaff(2, "b", StaffType.Artist, 3),
            NewStaff(3, "c", StaffType.Programmer, 4, state: 1));
        try
        {
            // The base 5 is the grades 2 + 3 of the staff in state 0, leaving out the programmer's
            // 4. The factor 2 × 500 matches MakeGameMoney at level 5, and 5^1.3 ≈ 8.103, so 1000 ×
            // 8.103 ≈ 8103.
            Assert.Equal(8103, ToolSet.getMakeGameNeedMoney()); // 2 * 500 * 5^1.3
        }
        finally
        {
            MainScripts.playDataManage = null;
        }
    }

    [Fact]
    public void CommentsFollowTheRanksAndTheRepresentativeGame()
    {
        BaseTypeemphasisTemplate template = new BaseTypeemphasisTemplate();
        template.m_rank1 = 1;
        template.m_rank2 = 3;
        template.m_rank3 = 5;
        template.m_game = "侠客行";
        // Index 0, 1 and 2 pick the design, art and program ranks: rank 1 gives 完美契合, rank 3 gives
        // 比较契合 and rank 5 gives 不太契合.
        Assert.Equal("策划与题材完美契合", ToolSet.getFristComment(template, 0));
        Assert.Equal("美术与题材比较契合", ToolSet.getFristComment(template, 1));
        Assert.Equal("程序与题材不太契合", ToolSet.getFristComment(template, 2));
        // The second comment names the template's representative game inside 《》.
        Assert.Equal("同类代表作《侠客行》", ToolSet.getSecondComment(template));
    }
}
