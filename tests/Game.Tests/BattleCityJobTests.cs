using System;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>
/// issue 16: the battlefield (UIBattleHandle, Battle_Data 26). replies/battle_city.txt brings the battlefield on opening:
/// PixelCo and 对手公司, skill 100001 ready and 100002 cooling, the 大咖 bonus to claim
///</summary>
[Collection("Engine")]
public class BattleCityJobTests
{
    const string Battle = "Anchor/BattlePanel/BattlePanel/";

    [Fact]
    public void EnterUseSkillsOnARivalClaimTheStarBonusAndLeave()
    {
        using GameRun run = AtMainView("battle_city");
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Active(Battle + "area/area2/player"), 300));
        Assert.Equal("PixelCo", Text("area/area1/player/vaule/company/name"));
        Assert.Equal("对手公司", Text("area/area2/player/vaule/company/name"));
        Assert.Equal("1.5", Text("area/area1/player/vaule/hot/Label"));
        Assert.Equal("降价促销", Text("Skill/Skill/skillItem1/name"));

        //资金使用：选对手
        Send("send ClickPvpSkill 100001");
        Assert.Equal("1000", Text("UseSkillTips/normal/cost/cost"));
        Send("send AffirmUseSkill");
        Assert.True(Active(Battle + "skillUseButton/Button2"));
        Send("send ClickUseSkillTarget 2");
        Assert.True(Until(() => run.Sent().Contains((26, 1)), 300));
        Assert.Equal((100001, 2, 0), LastSkill(run));

        //冷却中：花钻石直接使用
        Send("send ClickPvpSkill 100002");
        Assert.Equal("60", Text("UseSkillTips/isCd/cost/cost"));
        Send("send AffirmUseSkill");
        Assert.Contains("60", GameObject.Find("Anchor/ChooseTipPanel/ChooseTipPanel_Label").GetComponent<UILabel>().text);
        Send("send ChooseTipWindow_Yes 0");
        Send("send ClickUseSkillTarget 2");
        Assert.True(Until(() => LastSkill(run).Item1 == 100002, 300));
        Assert.Equal((100002, 2, 1), LastSkill(run));

        Assert.True(Active(Battle + "getStartRew"));
        Send("send GetStartFansRew");
        Assert.True(Until(() => !Active(Battle + "getStartRew"), 300));
        Assert.Contains((26, 4), run.Sent());

        Send("send CloseBattlePanel");
        Assert.True(Until(() => !Active("Anchor/BattlePanel") && run.Sent().Contains((26, 8)), 300));
        //再次进入
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Active(Battle + "area/area2/player"), 300));
    }

    [Fact]
    public void TheResultShowsTheRankingAndItsRewardIsClaimed()
    {
        using GameRun run = AtMainView("battle_city", "battle_city_end");
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Active(Battle + "battleResult/endPanel"), 300));
        Send("send ShowResult");
        Assert.Equal("C级", Text("battleResult/resultPanel/fans/level"));
        Assert.Equal("9个", Text("battleResult/resultPanel/fans/fans"));
        Assert.Equal("对手公司", Text("battleResult/resultPanel/rank/rank0/name"));
        Assert.Equal("PixelCo", Text("battleResult/resultPanel/rank/rank1/name"));
        Assert.False(Active(Battle + "battleResult/resultPanel/rank/rank2"));
        Assert.Equal("B级", Text("battleResult/resultPanel/grade/grade/Label"));
        Send("send SendGetRew");
        Assert.True(Until(() => !Active(Battle + "battleResult/resultPanel/getRew"), 300));
        Assert.True(Until(() => Screen().Contains("获得资金6000") && Screen().Contains("获得钻石30"), 300));
    }

    [Fact]
    public void LiveGainsTheAlertAndTheFanGainOnTheMainView()
    {
        using GameRun run = AtMainView("battle_city", "battle_city_live");
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Screen().Contains("得到30个粉丝"), 300));
        Assert.True(Until(() => Text("area/area2/player/vaule/info/totalFuns/num") == "90", 300));
        Assert.True(Active("Anchor/MainPane/Right-Btns/BattleBtn/warning"));
        Assert.True(Until(() => Screen().Contains("area/area3/player/vaule/company/name: 新来公司"), 300));
        Assert.True(Until(() => Screen().Contains("BattleBtn/fansPan/info: 人气积累:30/2分钟"), 300));
        Assert.True(Until(() => Screen().Contains("Top-Left-Btns/fans-btn/num: 150"), 1000));
    }

    [Fact]
    public void ALockedSkillAndASkillWithNoRivalToAimAt()
    {
        using GameRun run = AtMainView("battle_city_alone");
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Active(Battle + "area/area1/player"), 300));
        Assert.False(Active(Battle + "getStartRew"));
        Send("send ClickPvpSkill 100001");
        Assert.Equal("全场总发布游戏数达到1款", Text("UseSkillTips/lock/info"));
        Assert.False(Active(Battle + "UseSkillTips/normal"));
        Send("send ClickPvpSkill 100002");
        Send("send AffirmUseSkill");
        Assert.True(Until(() => Screen().Contains("技能无法使用，没有目标可以选择"), 300));
        Assert.False(Active(Battle + "skillUseButton"));
        Assert.DoesNotContain((26, 1), run.Sent());
    }

    static string Text(string path)
    {
        return GameObject.Find(Battle + path).GetComponent<UILabel>().text;
    }

    ///<summary>the last skill request sent: skillId, pos, isUseFund</summary>
    static (int, int, int) LastSkill(GameRun run)
    {
        (int, int, int) last = default;
        lock (run.Server.Requests)
        {
            foreach (byte[] frame in run.Server.Requests)
            {
                Read_Cache cache = new Read_Cache { m_Buffer = frame };
                cache.BeginRead(out int main, out int sub);
                if (main == 26 && sub == 1)
                {
                    last = (cache.ReadInt(), cache.ReadByte(), cache.ReadByte());
                }
            }
        }
        return last;
    }
}
