/// <summary>
/// 广告位配置：one slot of the ad config that the game server hands out.
/// </summary>
public class AdEntity
{
    /// <summary>
    /// 广告平台
    /// </summary>
    public string adPlatform;

    /// <summary>
    /// 广告组
    /// </summary>
    public string codeGroup;

    /// <summary>
    /// 广告位id
    /// </summary>
    public string codeId;

    /// <summary>
    /// 广告位名称，AdManager按此查找
    /// </summary>
    public string slotName;
}
