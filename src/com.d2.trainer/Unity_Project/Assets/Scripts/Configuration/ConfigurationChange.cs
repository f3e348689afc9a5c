/*
 * Holds the game's tuning values as fields on one class: timings, thresholds, case tables, UI
 * text, colours and positions. No method here reads or changes them. The const members are fixed
 * when compiled. The public static fields can be reassigned at runtime, and that change is seen by
 * every reader.
 */
using UnityEngine;

public class ConfigurationChange {

    /// <summary>
    /// Static rather than const, so it can be changed at runtime.
    /// </summary>
    public static float DELAY_OPEN_VIEW_TIME = 0.1f; //打开界面延时

    public const float BEFORE_SCHEME_TIME = 12f;
    public const float EVERY_SCHEME_INTERVAL_TIME = 13.2f;
    public const float EVERY_SCHEME_AFTER_EVENT_TIME = 0.2f;
    public const float DEBUG_STAGE_TIME = 5f;
    public const float POPULARIZE_STAGE_TIME = 10f;
    public const int OPEN_OUTSIDE_LV = 10; 

    /// <summary>
    /// The six node values rise strictly: 10, 30, 50, 70, 100, 101.
    /// </summary>
    public static int CONST_NODE_1 = 10;
    public static int CONST_NODE_2 = 30;
    public static int CONST_NODE_3 = 50;
    public static int CONST_NODE_4 = 70;
    public static int CONST_NODE_5 = 100;
    public static int CONST_NODE_6 = 101;
    public const float EVERY_SCHEME_UPDATE_TIME = 2.5f;

    /// <summary>
    /// The ID 7 is skipped, so the IDs are 2 to 6 and then 8.
    /// </summary>
    public static byte PVE_STYLE = 2;//属性对应ID
    public static byte PVP_STYLE = 3;
    public static byte MBA_STYLE = 4;
    public static byte ART_STYLE = 5;
    public static byte TEC_STYLE = 6;
    public static byte CHAM_STYLE = 8;

    public const float CHANGE_ONE_BAR_TIME = 1f;
    public const float BEFORE_CHANGE_ONE_BAR_TIME = 0.8f;
    public const float UPDATE_SCHEME_SPEAK_INTERVAL = 1.5f;

    public static int DEDUCT_NODE_VALUE = 5;


    public const float EVERY_COMMENT_INTERVAL_TIME = 0.7f;
    public const float EVERY_COMMENT_POINT_OK_TIME = 0.7f;

    /// <summary>
    /// Has 4 rows by 10 columns, matching SALE_CASE_NUM and SALE_TIME below. If either constant
    /// changes, the array size must change with it, or indexing up to those counts throws
    /// IndexOutOfRangeException. For example, SALES_CASE[3, 0] is 1 and SALES_CASE[3, 9] is 10.
    /// </summary>
    public static int[,] SALES_CASE = new int[4, 10] {  {15,14,13,7,6,5,4,3,2,1},
                                                        {10,5,8,3,6,9,4,7,2,1},
                                                        { 10, 7, 8, 9, 6, 3, 4, 5, 1, 2 },
                                                        { 1, 1, 1, 10, 10, 10, 10, 10, 10, 10 }};

    public const float CALCULATE_POPULARIZE_TIME = 4f;
    public const float EVERY_SALES_TIME = 1f;
    public const float EVERY_SALES_INTERVAL_TIME = 0.5f;
    public const int SALE_TIME = 10;
    public const int SALE_CASE_NUM = 4;

    public const int BUG_TIME = 7;
    public const int BUG_CASE_NUM = 4;

    /// <summary>
    /// Has 4 rows by 7 columns, matching BUG_CASE_NUM and BUG_TIME. Every row sums to 4; for
    /// example, row 1 is 2 + 1 + 1 = 4.
    /// </summary>
    public static int[,] BUG_POP_CASE = new int[4, 7]{
        { 1, 0, 1, 0, 1, 0, 1 },
        { 2, 0, 1, 0, 1, 0, 0 },
        { 0, 0, 2, 0, 2, 0, 0 },
        { 0, 0, 1, 0, 1, 0, 2 },
    };

    public static Vector3 BREAK_OUT_EFF_SIZE = new Vector3(0.01f, 0.01f, 0.01f);
    public static Vector3 BREAK_OUT_EFF_POS = new Vector3(0f, 0f, 0f);
    public static string breakOutName = "BreakOut";

    public const float ADD_VALUE_INTERVAL_TIME = 0.2f;
    public const float POP_ONE_POINT_MAX_TIME = 1f;

    /// <summary>
    /// Has 5 rows by 5 columns, matching POP_POINT_NUM and POP_POINT_TIME. The row sums differ: 5,
    /// 15, 23, 15, 15.
    /// </summary>
    public static int[,] POP_POINT_CASE = new int[5, 5]{
        { 1, 1, 1, 1, 1 },
        { 5, 4, 3, 2, 1 },
        { 9, 4, 7, 2, 1 },
        { 3, 4, 5, 1, 2 },
        { 1, 2, 3, 4, 5 }
    };



    public const int POP_POINT_TIME = 5;
    public const int POP_POINT_NUM = 5;


    public const float QUICK_CHANGE_VALUE_TIME = 2f;

    public const int BAI_JIN_LOW = 34;
    public const int BAI_DIANTANG_LOW = 37;
    public const int BAI_SHENZOU_LOW = 39;
    public const int CHOU_ZUO_LOW = 8;
    public const int ZHA_ZUO_LOW = 12;
    /// <summary>
    /// Together with ZHA_ZUO_LOW this gives the bounds 12 and 17.
    /// </summary>
    public const int ZHA_ZUO_HIGHT = 17;
    public const int SHOW_HOT_LEVEL = 10;

    public static Vector3 POP_ICOM_SIZE = new Vector3(1f, 1f, 1f);
    public static Quaternion POP_ICOM_ROTATE = new Quaternion(0, 0, 0, 0);

    public static Vector3 MY_POP_ICOM_POS = new Vector3(130,80,-100);
    public static Vector3 PVP_POP_ICOM_POS = new Vector3(-110, 90, -100);

    /// <summary>
    /// Has three title keys, while UPDATE_ADJUST_DES below has nine entries.
    /// </summary>
    public static string[] UPDATE_ADJUST_TITLE_DES = { "y_title_Plan", "y_title_Arts", "y_title_program" };
    public static string[] UPDATE_ADJUST_DES = { "玩法", "关卡", "剧情", "原画", "动作", "特效", "画面渲染", "人工智能", "数据交互" };
    /// <summary>
    /// Text is in bracketed hex colour tags closed by [-]. {0} is a string.Format placeholder. The
    /// last two entries have no placeholder, so a format argument passed to them is ignored.
    /// </summary>
    public static string[] ADJUST_SET_DES = { "[003169]{0}的偏重设定[-][009619]刚好[-]。", 
        "[003169]{0}的偏重[-][0063E9]应该多一点点[-]",
        "[225B91]{0}的偏重[-][0063E9]应该更多一些[-]",
        "[003169]{0}的偏重[-][0063E9]太少了",
        "[003169]{0}的偏重[-][FC471D]稍微多了一点[-]", 
        "[003169]{0}的偏重[-][FC471D]过多导致溢出[-]",
        "[003169]{0}的偏重[-][FC471D]太多了[-]", 
        "主题与类型搭配得太好，轻易就全满溢出", 
        "主题与类型搭配太差，怎么都调都不满"};

    public static string[] UPDATE_SCHEME_GOOD_DES = { "[003169]主题与类型搭配得太好，轻易就全满溢出[-]", "[003169]主题与类型神搭配啊！[-]", "[003169]调这个偏重很轻松嘛。[-]", "[003169]这个主题与类型搭配得太好了！[-]", "[003169]随便调都可以全满溢出啊[-]。", "[003169]高玩快教我调偏重[-]" };
    public static string[] UPDATE_SCHEME_BAD_DES = { "[003169]先天不足啊！这个主题与类型搭配太烂了。[-]", "[003169]比水和火更不相融的是这个主题与类型。[-]", "[003169]想把三个偏重同时调满就是个幻想。[-]", "[003169]主题与类型的搭配太差了。[-]", "[003169]论主题与类型搭配的重要性的代表性例子啊！", "[003169]就算神也不能把这三个属性调得全满 [-]" };

    public static string[] COMMENT_DES = { "太好了！", "不错！", "一般！", "不大好！", "太糟糕了！" };
    /// <summary>
    /// Seven entries; only the first two take a {0} argument.
    /// </summary>
    public static string[] UPDATE_SCHEME_DES = { "第一轮提升：这是个{0}游戏...", "第二轮提升：主题是{0}...",  "第三轮提升：还可以这么做。", "第四轮提升：有一个绝妙的主意！", "第五轮提升：根本停不下来！！ ", "提升总结。", "提升完毕。" };

    /// <summary>
    /// Unlike the fields around it, this is an instance field. It can only be read through a
    /// ConfigurationChange object.
    /// </summary>
    public string ADJUST_GUILD_DES = "拖动设置{0}中三项属性的偏重。";


    /// <summary>
    /// Has five colours, index-aligned with STAFF_NAME_EFFECT_COLOR. Unity's Color takes components
    /// from 0 to 1, so byte values are divided by 255; for example, 60f / 255f ≈ 0.235.
    /// </summary>
    public static Color[] STAFF_NAME_COLOR = new Color[] { new Color(1f, 1f, 1f),new Color(60f / 255f, 220f / 255f, 70f / 255f),new Color(0f, 222f / 255f, 1f),new Color(184f / 255f, 136f / 255f, 227f / 255f), new Color(1f, 130f / 255f, 19f / 255f)};
    public static Color[] STAFF_NAME_EFFECT_COLOR = new Color[] { new Color(16f / 255f, 73f / 255f, 137f / 255f),new Color(22f / 255f, 110f / 255f, 10f / 255f),new Color(16f / 255f, 73f / 255f, 137f / 255f), new Color(66f / 255f, 0.04f, 73f / 255f), new Color(57f / 255f, 27f / 255f, 7f / 255f) };



    //每个UI条的位置
    public static Vector3[] BAR_STATE_POS_ARR = new Vector3[]{new Vector3(-242.6914f, 0.2219238f, 0f),
                                                                new Vector3(-92.1565f, 0.2219238f, 0f),
                                                                new Vector3(57.32445f, 0.2219238f, 0f),
                                                                new Vector3(209.0451f, 0.2219238f, 0f),
                                                                new Vector3(359.0451f, 0.2219238f, 0f)
                                                            };

    /// <summary>
    /// Three labels, indexed 0 to 2.
    /// </summary>
    public static string[] UPDATE_THREE_STAGE_DES = { "趣味性", "画面", "稳定性" };


    /// <summary>
    /// Has four entries, indexed 0 to 3.
    /// </summary>
    public static string[] THREE_STAFF_JOB = { "策划","美术","程序","市场"};

}
