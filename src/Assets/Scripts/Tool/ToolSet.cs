/*
 * Static helpers shared by the UI: number and time formatting, UTF-8 byte trimming, rows of digit
 * sprites, VIP icons, the global time scale, and staff-based rules for making a game. The staff
 * helpers read the company in MainScripts.playDataManage. UpSpeen and RestoreSpeen change
 * Time.timeScale for the whole game. ResourceToStr and FROM_UNIXTIME pass straight through to
 * CommonFunction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 工具：数值和时间的格式化、数字图片，以及各界面共用的游戏规则
/// </summary>
public static class ToolSet
{
    #region 数值
    /// <summary>
    /// 大数显示：不足1万原样，1万起以"万"为单位，1亿起以"亿"为单位，最多保留decimals位小数(末尾的0不显示)
    /// </summary>
    public static string RegularizationValue(this long value, int decimals = 2)
    {
        // Values under 10000 in magnitude, negatives included, are returned as plain integers.
        if (Math.Abs(value) < 10000)
        {
            return value.ToString();
        }
        string unit = "万";
        // Decimal division avoids binary rounding, so 123456 becomes exactly 12.3456.
        decimal num = value / 10000m;
        if (Math.Abs(value) >= 100000000)
        {
            unit = "亿";
            num = value / 100000000m;
        }
        decimal pow = (decimal)Math.Pow(10, decimals);
        // This truncates instead of rounding. With decimals 2, 12.3456 × 100 = 1234.56, which
        // truncates to 1234 and gives 12.34万. Likewise 99999999 gives 9999.99万, not 10000万.
        num = Math.Truncate(num * pow) / pow;
        // The # placeholders drop trailing zeros, so 120000 shows as 12万 rather than 12.00万. The
        // invariant culture keeps a dot as the decimal separator.
        return num.ToString("0." + new string('#', decimals), System.Globalization.CultureInfo.InvariantCulture) + unit;
    }

    /// <summary>
    /// 大数显示，整数：1万起以"万"为单位，1亿起以"亿"为单位，不要小数
    /// </summary>
    public static string RegularizationIntValue(this long value)
    {
        return value.RegularizationValue(0);
    }

    public static string RegularizationIntValue(this int value)
    {
        return ((long)value).RegularizationValue(0);
    }

    /// <summary>
    /// 资源数量：1万起以"万"为单位取整，同CommonFunction.ResourceToStr
    /// </summary>
    public static string ResourceToStr(this int value)
    {
        return CommonFunction.ResourceToStr(value);
    }
    #endregion

    #region 时间
    /// <summary>
    /// 秒数显示：type 0 为 "时:分:秒"(不足1小时为 "分:秒")，type 1 为 "X天X小时X分X秒"(略去前面为0的单位)
    /// </summary>
    public static string RegularizationTime(this int seconds, int type = 0)
    {
        // Negative input is treated as 0, so a passed deadline shows 00:00.
        if (seconds < 0)
        {
            seconds = 0;
        }
        // Trace for 90061 seconds: day 1, hour 1, minute 1, second 1.
        int day = seconds / 86400;
        int hour = seconds % 86400 / 3600;
        int minute = seconds % 3600 / 60;
        int second = seconds % 60;
        if (type == 0)
        {
            // Type 0 uses total hours, not the hour within the day, so 90061 seconds shows
            // 25:01:01 and 61 seconds shows 01:01.
            int hours = seconds / 3600;
            return hours > 0 ? string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minute, second)
                : string.Format("{0:D2}:{1:D2}", minute, second);
        }
        // Any type other than 0 comes here. Once a larger unit is shown, every smaller one is
        // kept. So 90061 gives 1天1小时1分1秒, 3600 gives 1小时0分0秒, and seconds always appear.
        StringBuilder str = new StringBuilder();
        if (day > 0)
        {
            str.Append(day + "天");
        }
        if (day > 0 || hour > 0)
        {
            str.Append(hour + "小时");
        }
        if (day > 0 || hour > 0 || minute > 0)
        {
            str.Append(minute + "分");
        }
        str.Append(second + "秒");
        return str.ToString();
    }

    /// <summary>
    /// 距今多久：不足1分钟"刚刚"，不足1小时"X分钟前"，不足1天"X小时前"，否则"X天前"
    /// </summary>
    public static string RegularizationTime2(int seconds)
    {
        if (seconds < 60)
        {
            return "刚刚";
        }
        if (seconds < 3600)
        {
            return seconds / 60 + "分钟前";
        }
        if (seconds < 86400)
        {
            // Integer division rounds down, so 7199 seconds gives 1小时前 and 172799 gives 1天前.
            return seconds / 3600 + "小时前";
        }
        return seconds / 86400 + "天前";
    }

    /// <summary>
    /// 时间戳(秒)转本地时间
    /// </summary>
    public static DateTime FROM_UNIXTIME(long timeStamp)
    {
        return CommonFunction.FROM_UNIXTIME(timeStamp);
    }

    /// <summary>
    /// 到endTime的倒计时 "时:分:秒"，已到为 "00:00:00"
    /// </summary>
    public static string CountDownTimeByEndTime(DateTime endTime)
    {
        // DateTime.Now is local time, so endTime must be local as well.
        TimeSpan left = endTime - DateTime.Now;
        if (left.TotalSeconds <= 0)
        {
            return "00:00:00";
        }
        // Total hours may go past 24. For example, 2 days and 3 minutes left shows 48:03:00.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }
    #endregion

    #region 文字
    /// <summary>
    /// 表里的换行写作 "\n" 两个字符，换成真正的换行
    /// </summary>
    public static string GetTextWithNewLine(string text)
    {
        return text.Replace("\\n", "\n");
    }

    /// <summary>
    /// 按UTF-8字节数截取：不超过byteLength个字节，不截断一个字
    /// </summary>
    public static string bSubstring(string str, int byteLength)
    {
        int count = 0;
        for (int i = 0; i < str.Length; i++)
        {
            // Each UTF-16 char is counted on its own: a CJK character adds 3 and ASCII adds 1.
            // With byteLength 4, "ab中" needs 1 + 1 + 3 = 5, which is more than 4, so "ab" is
            // returned.
            count += Encoding.UTF8.GetByteCount(str.Substring(i, 1));
            if (count > byteLength)
            {
                return str.Substring(0, i);
            }
        }
        return str;
    }
    #endregion

    #region 数字图片
    /// <summary>
    /// 用图片显示数字：template是一个数字图片(UISprite)，每个字符复制一份放在它的父对象下，
    /// 从template的位置起每个隔space排开，图片名为template图片名的前缀加字符；template本身隐藏。返回放出的图片
    /// </summary>
    public static List<GameObject> setTextNumToPicture(GameObject template, string text, int space)
    {
        List<GameObject> list = new List<GameObject>();
        string spriteName = template.GetComponent<UISprite>().spriteName;
        // The prefix drops the last character of the template's sprite name. A template sprite
        // num0 gives num, so text "42" uses num4 and num2. An empty name gives an empty prefix
        // rather than calling Substring with -1.
        string prefix = string.IsNullOrEmpty(spriteName) ? string.Empty : spriteName.Substring(0, spriteName.Length - 1);
        for (int i = 0; i < text.Length; i++)
        {
            GameObject obj = (GameObject)UnityEngine.Object.Instantiate(template);
            obj.transform.SetParent(template.transform.parent, false);
            obj.name = template.name + i;
            // Positions count from the template's position. With space 25, the third character
            // sits 50 units to the right.
            obj.transform.localPosition = template.transform.localPosition + new Vector3(i * space, 0f, 0f);
            obj.GetComponent<UISprite>().spriteName = prefix + text[i];
            // Each copy is activated explicitly, because a template hidden by an earlier call
            // passes its inactive state on to its copies.
            obj.SetActive(true);
            list.Add(obj);
        }
        template.SetActive(false);
        return list;
    }

    /// <summary>
    /// 数字连续变化时用：先删掉上一次的图片(oldList)，再放出新的，间隔取25
    /// </summary>
    public static List<GameObject> setTextNumToPictureQuickly(GameObject template, string text, List<GameObject> oldList)
    {
        if (oldList != null)
        {
            foreach (GameObject obj in oldList)
            {
                // Destroy takes effect at the end of the frame, so the old and new sprites both
                // exist until then.
                UnityEngine.Object.Destroy(obj);
            }
        }
        return setTextNumToPicture(template, text, 25);
    }
    #endregion

    #region VIP
    /// <summary>
    /// VIP等级(1~3)的图标
    /// </summary>
    public static string VipIcon(int vipLevel)
    {
        switch (vipLevel)
        {
            case 1: return "icon9031";
            case 2: return "icon9032";
            // Any level other than 1 or 2, including 0, gets the third icon.
            default: return "icon9033";
        }
    }

    /// <summary>
    /// 按购买VIP的花费(12、30、45钻)给图标，同VipHandle
    /// </summary>
    public static string VipIconByCost(int cost)
    {
        switch (cost)
        {
            case 12: return VipIcon(1);
            case 30: return VipIcon(2);
            // Any cost other than 12 or 30 gets the level 3 icon.
            default: return VipIcon(3);
        }
    }
    #endregion

    #region 游戏速度
    /// <summary>
    /// VIP加速制作游戏
    /// </summary>
    public const float UP_SPEEN = 2f;

    public static void UpSpeen()
    {
        // Time.timeScale is global, so every scaled timer, including EffectHandle's play_time,
        // runs twice as fast until RestoreSpeen is called.
        Time.timeScale = UP_SPEEN;
    }

    /// <summary>
    /// 恢复正常速度
    /// </summary>
    public static void RestoreSpeen()
    {
        Time.timeScale = 1f;
    }
    #endregion

    #region 员工与制作游戏
    /// <summary>
    /// 在场景里上班的某类员工
    /// </summary>
    public static List<Staff> getStaffList(StaffType staffType)
    {
        // The filter keeps staff whose state is 0, the value of StaffState.StaffFree.
        return Staff.StaffInType(staffType).FindAll(staff => staff.state == 0);
    }

    /// <summary>
    /// 按员工给游戏加的值取员工：1趣味(策划) 2画面(美术) 3稳定性(程序) 4吸引力(市场)
    /// </summary>
    public static List<Staff> getStaffList(int valueType)
    {
        // Adding 1 maps the value type to the staff type: 1 becomes Designer (2), 2 Artist (3), 3
        // Programmer (4) and 4 Market (5).
        return getStaffList((StaffType)(valueType + 1));
    }

    /// <summary>
    /// 场景里上班的员工的品质之和
    /// </summary>
    public static int getAllStaffGrade()
    {
        int grade = 0;
        foreach (Staff staff in MainScripts.playDataManage.company.staffList.Values)
        {
            if (staff.state == 0)
            {
                // Only staff with state 0 add their grade, so the sum matches the working staff
                // that getStaffList returns.
                grade += staff.grade;
            }
        }
        return grade;
    }

    /// <summary>
    /// 制作一款游戏的研发费：向上取整(公司等级/4) * 500 * 员工品质之和^1.3，同游戏总结里的研发费
    /// </summary>
    public static int getMakeGameNeedMoney()
    {
        return MakeGameMoney(MainScripts.playDataManage.company.companyInfo.m_CompanyLevel, getAllStaffGrade());
    }

    public static int MakeGameMoney(int companyLevel, int staffGrade)
    {
        // Dividing by 4f avoids integer division. Example: level 5 with grade sum 10 gives
        // ceil(5/4) = 2, and 10^1.3 ≈ 19.95. So 2 × 500 × 19.95 ≈ 19952.6, and the int cast
        // truncates it to 19952.
        return (int)(Math.Ceiling(companyLevel / 4f) * 500 * Math.Pow(staffGrade, 1.3));
    }

    /// <summary>
    /// 不能参与制作的员工(在恢复中)的名字，以"、"隔开；都能参与时为空
    /// </summary>
    public static string hasStaffUseIf()
    {
        List<string> names = new List<string>();
        foreach (Staff staff in MainScripts.playDataManage.company.staffList.Values)
        {
            // Only working staff whose AngelSurTime is above 0 are listed. With none, joining the
            // empty array gives an empty string.
            if (staff.state == 0 && staff.AngelSurTime > 0)
            {
                names.Add(staff.m_Name);
            }
        }
        return string.Join("、", names.ToArray());
    }

    /// <summary>
    /// 游戏总结的评语：index 0 策划、1 美术、2 程序，按主题与类型组合在该项的契合度(1最好~5)
    /// </summary>
    public static string getFristComment(BaseTypeemphasisTemplate template, int index)
    {
        string[] items = { "策划", "美术", "程序" };
        string[] levels = { "完美契合", "十分契合", "比较契合", "一般", "不太契合" };
        int[] ranks = { template.m_rank1, template.m_rank2, template.m_rank3 };
        // The rank is clamped to 1 through 5, so any table value maps to a level. For example,
        // m_rank2 of 2 with index 1 gives 美术与题材十分契合. index must be 0, 1 or 2, or the array lookups
        // throw.
        int rank = Mathf.Clamp(ranks[index], 1, levels.Length);
        return items[index] + "与题材" + levels[rank - 1];
    }

    /// <summary>
    /// 游戏总结的第二条评语：这个组合的代表作
    /// </summary>
    public static string getSecondComment(BaseTypeemphasisTemplate template)
    {
        return "同类代表作《" + template.m_game + "》";
    }
    #endregion
}
