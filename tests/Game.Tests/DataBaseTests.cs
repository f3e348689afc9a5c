/*
 * Checks DataBase's table loading by adding the component to a fresh object with the engine's
 * resources root pointed at a folder. This is done once with the repo's shipped tables and once
 * with a temp folder holding a single hand-written table. Load resets the engine loop and swaps
 * standard error for a buffer to collect what is logged. It restores stderr and clears the root in
 * a finally block, so later tests see neither. The tests then read rows from the component's
 * public dictionaries by id.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

///<summary>DataBase loads the tables in Resources/TxtObjects when it is added to an object, as the scene does</summary>
[Collection("Engine")]
public class DataBaseTests
{
    ///<summary>adds DataBase to a new object (its Awake loads the tables) and returns it with what it logged as errors</summary>
    static DataBase Load(string resourcesRoot, out string errors)
    {
        EngineLoop.Reset();
        EngineLoop.ResourcesRoot = resourcesRoot;
        // Errors are logged to Console.Error here, so swapping in a StringWriter captures them as
        // text.
        TextWriter stderr = Console.Error;
        StringWriter captured = new StringWriter();
        Console.SetError(captured);
        try
        {
            // Awake runs inside AddComponent, so the tables are loaded, and their errors logged,
            // before the finally block runs.
            return new GameObject("DataBase").AddComponent<DataBase>();
        }
        finally
        {
            Console.SetError(stderr);
            // errors is assigned in the finally block, after AddComponent has run but before the
            // method returns. It therefore holds everything logged during Awake, and it is set
            // even if AddComponent throws.
            errors = captured.ToString();
            // Cleared so that later tests do not load from this folder.
            EngineLoop.ResourcesRoot = null;
        }
    }

    ///<summary>the repo's src/, found from this file (the build output may be outside the repo)</summary>
    static string SrcFolder([CallerFilePath] string file = "")
    {
        // CallerFilePath supplies this source file's path at compile time. Two levels up from
        // tests/Game.Tests is the repo root.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "src"));
    }

    [Fact]
    public void AwakeLoadsTheShippedTablesIntoTheDictionaries()
    {
        string errors;
        DataBase db = Load(SrcFolder(), out errors);

        Assert.DoesNotContain("Error:", errors);
        Assert.DoesNotContain("Exception:", errors);
        Assert.Equal("老板", db.staff[1].m_name);
        Assert.Equal(2, db.staff[2].m_type);
        Assert.Equal(12, db.staff[2].m_story);
        Assert.Equal(500, db.lvup[1].m_exp);
        Assert.Equal("武侠", db.typeexpand[101].m_name);
        Assert.Equal(2, db.typeexpand[101].m_type);
        Assert.Equal(16, db.typeemphasisList.Count);
        Assert.Equal("公司达到{0}级开启该座位", db.cues[10076].m_text);
        Assert.Equal(21, db.engine.Count);
        Assert.Equal(100101, db.task[100001].m_teachid);
        Assert.Equal(0.5f, db.teach[100101].m_delay);
        Assert.Equal("恭喜获得年度最佳游戏！", db.rank[1].m_description1);
        Assert.Equal(1.5f, db.popularizeextend[2].m_coefficient);
        Assert.Equal(1, db.copycity_Type[1]);
        Assert.Equal("普通玩家", db.vip[0].m_description);
        Assert.Equal(30, db.alternative.Count);
    }

    [Fact]
    public void EveryTalkThatTheOfficeDrawsAndEveryChampionshipRoundRewardHasARow()
    {
        DataBase db = Load(SrcFolder(), out _);

        //员工自言自语：StaffActionEvent.StaffTalkMyself随机取80001-80023；吵架(scene 2)和相撞(scene 3)从各自的行里取
        for (int id = 80001; id < 80024; id++)
        {
            Assert.NotEmpty(db.talk[id].m_ask);
        }
        Assert.Contains(db.talk.Values, talk => talk.m_scene == 2);
        Assert.Contains(db.talk.Values, talk => talk.m_scene == 3);
        //锦标赛的晋级奖励：ChampionshipMatchHandle.OpenRewPanel按轮次取18-22
        for (int id = 18; id < 23; id++)
        {
            Assert.True(db.reward[id].m_money > 0);
        }
    }

    [Fact]
    public void MissingTableIsLoggedAndRepeatedIdKeepsTheFirstRow()
    {
        // A unique temp folder, deleted in the finally block, laid out as Resources/TxtObjects
        // like the shipped tables.
        string root = Path.Combine(Path.GetTempPath(), "tables-" + Guid.NewGuid().ToString("N"));
        string folder = Path.Combine(root, "Resources", "TxtObjects");
        Directory.CreateDirectory(folder);
        // A header row (id, name, title), row 1, a blank line, id 1 again, and row 2 with only two
        // columns. No base_typeexpand file is written.
        File.WriteAllText(Path.Combine(folder, "base_staff.txt"), "id\tname\ttitle\n1\t老板\t创始人\n\n1\t重复\t创始人\n2\t林小策\n");
        try
        {
            string errors;
            DataBase db = Load(root, out errors);

            // The length is three, matching the header's three fields.
            Assert.Equal(3, db._staffExplain.Length);
            // Only two rows load: the blank line adds none, and the repeated id 1 is dropped with
            // an error logged as error:1.
            Assert.Equal(2, db.staff.Count);
            Assert.Equal("老板", db.staff[1].m_name);
            Assert.Contains("Error: error:1", errors);
            // Row 2's missing title reads as an empty string, and its absent grade reads as 0.
            Assert.Equal("", db.staff[2].m_title);
            Assert.Equal(0, db.staff[2].m_grade);
            Assert.Contains("Error: base_typeexpand为空", errors);
            Assert.Empty(db.typeexpand);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
