/// <summary>
/// The cash amount applies only when type is 1.
/// </summary>
public class ClickRedPacketData
{
    /// <summary>
    /// 红包类型，类型：1现金，非1金币
    /// </summary>
    public int type;

    /// <summary>
    /// 现金红包金额，单位：分
    /// </summary>
    public int cash;
}
