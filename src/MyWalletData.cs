using System.Collections.Generic;

/// <summary>
/// 我的钱包：the withdraw options offered
/// </summary>
public class MyWalletData
{
    public List<Withdraw> list;

    public class Withdraw
    {
        public int id;

        /// <summary>
        /// 金额
        /// </summary>
        public string cashStr;

        /// <summary>
        /// 单位
        /// </summary>
        public string unit;

        /// <summary>
        /// 标签文字，空则不显示标签
        /// </summary>
        public string text;
    }
}
