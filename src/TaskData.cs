/// <summary>
/// 任务数据
/// </summary>
public class TaskData
{
    /// <summary>
    /// 任务id
    /// </summary>
    public int sid;

    /// <summary>
    /// 标题
    /// </summary>
    public string title;

    /// <summary>
    /// 当前进度
    /// </summary>
    public int current_nums;

    /// <summary>
    /// 完成所需次数
    /// </summary>
    public int awardLimit;

    /// <summary>
    /// 状态：0去完成，1领取，-1未开放
    /// </summary>
    public int status;
}
