/// <summary>
/// 服务器地址与接口
/// </summary>
public class NetConfig
{
    /// <summary>
    /// 服务器地址; a setting, pointed at the server before the first request.
    /// </summary>
    public static string HOST = "http://127.0.0.1:8080";

    public const string URL_AD_CONFIG = "/ad_config";
    public const string URL_SIGN_LIST = "/sign_list";
    public const string URL_WD_HISTORY = "/withdraw_history";
    public const string URL_MY_WALLET = "/my_wallet";
    public const string URL_QUESTION = "/question";
}
