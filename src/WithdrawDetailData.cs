using System.Collections.Generic;

/// <summary>
/// 提现明细，一页
/// </summary>
public class WithdrawDetailData
{
    /// <summary>
    /// 总页数
    /// </summary>
    public int count;

    public List<WithdrawDetail> list;

    public class WithdrawDetail
    {
        public string title;

        /// <summary>
        /// 提现金额，单位：元
        /// </summary>
        public string wdAmount;

        public string time;

        /// <summary>
        /// 提现结果
        /// </summary>
        public string result;
    }
}
