using UnityEngine;

/// <summary>
/// 签到数据
/// </summary>
public class ClockInData
{
    /// <summary>
    /// 签到信息id
    /// </summary>
    public int id;

    /// <summary>
    /// 签到类型，1金币，2现金
    /// </summary>
    public int type;

    /// <summary>
    /// 标题
    /// </summary>
    public string title;

    /// <summary>
    /// 描述
    /// </summary>
    public string desc;

    /// <summary>
    /// 现金红包，单位：分
    /// </summary>
    public int cash;

    /// <summary>
    /// 状态：0未开始，1签到，2签完，3补签
    /// </summary>
    public int status;

    /// <summary>
    /// 奖励类型，1提现，2转盘抽卡
    /// </summary>
    public int rewardType;

    /// <summary>
    /// 余额，单位：分
    /// </summary>
    public int balance;
}
