/*
 * Fills one withdrawal-history row with the title followed by the amount and 元, the time, and the
 * result text taken straight from the given record.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithdrawDetailItemControl : MonoBehaviour
{
    public Text withdrawDetailItemTitle; //item 标题
    public Text withdrawDetailItemTime; //item 时间
    public Text withdrawDetailItemStatus; //item 是否提现成功

    public void updateData(WithdrawDetailData.WithdrawDetail data)
    {
        withdrawDetailItemTitle.text = data.title + "：" + data.wdAmount + "元";
        withdrawDetailItemTime.text = data.time;
        withdrawDetailItemStatus.text = data.result;
    }

}
