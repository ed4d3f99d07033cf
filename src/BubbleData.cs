using UnityEngine;
using LitJson;

/// <summary>
/// Money fields are whole 分, so 150 is 1.50 元.
/// </summary>
public class BubbleData
{
    /// <summary>
    /// 泡泡id
    /// </summary>
    public int id;

    /// <summary>
    /// 泡泡金币数
    /// </summary>
    public int coins;

    /// <summary>
    /// 剩余倒计时秒
    /// </summary>
    public int countDownSecond;

    /// <summary>
    /// 总时间
    /// </summary>
    public int totalSecond;

    /// <summary>
    /// 余额，单位：分
    /// </summary>
    public int balance;

    /// <summary>
    /// 红包金额，单位：分
    /// </summary>
    public int cash;
}
