/// <summary>
/// 全局常量
/// </summary>
public class MainConst
{
    /// <summary>
    /// 界面资源包的下载地址前缀，空为默认的资源包位置（与其他界面加载时传的string.Empty相同）
    /// </summary>
    public const string SERVER_HOST_URL = "";
}
