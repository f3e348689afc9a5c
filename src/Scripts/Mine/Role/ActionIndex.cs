/// <summary>
/// Holds two sets of constants. CAREER has five integer career codes. ActionIndex has the string
/// names of animation clips, which ScenceObject.Play uses as keys into the Animation component and
/// which the idle loop, walking and talk routines pick from.
/// </summary>
public class CAREER
{
    public const int PRETTY_GIRL = 0;
    public const int BLADE = 1;
    public const int STICK = 2;
    public const int CHIVALROUS = 3;
    public const int CHIVALROsUS = 4;
}


/// <summary>
/// 角色动作定义
/// </summary>
public class ActionIndex
{
    /// <summary>
    /// 走
    /// </summary>
    public const string m_walk = "act1002";
    /// <summary>
    /// 待机动作
    /// </summary>
    public const string m_wait = "act1001";

    public const string m_rest = "act1003";

    public const string m_work = "act1004";

    public const string m_tried = "act1005";

    public const string m_workHard = "act1006";

    public const string m_happyUp = "act1007";

    public const string m_sitTalk = "act1008";

    public const string m_lookAround = "act1009";

    public const string m_feelSleepy = "act10010";

    public const string m_struggle = "act10011";

    public const string m_Sad = "act1012";

    public const string m_Tumble = "act1013";

    public const string m_Fight = "act1014";

    public const string m_Ram = "act1015";
}
