/*
 * Holds the dialog objects the scene wires in and shows or hides each one with SetActive.
 * showPassLevel stores its four arguments in public fields before it activates the pass-level
 * dialog.
 */
using UnityEngine;

/// <summary>
/// 弹窗管理: shows and hides the game's dialogs.
/// </summary>
public class DialogControl : MonoBehaviour
{
    public GameObject answerFail, task, clockIn, turntable, passLevel;

    /// <summary>
    /// 领取奖励的任务id
    /// </summary>
    public int taskSid;

    /// <summary>
    /// 过关弹窗的参数，由showPassLevel设置
    /// </summary>
    public int passLevelType, passLevelNum;
    public bool passLevelFlag, passLevelFlag2;

    /// <summary>
    /// Passing false hides the answer-fail dialog again.
    /// </summary>
    public void showAnswerFial(bool show)
    {
        answerFail.SetActive(show);
    }

    public void closeTask()
    {
        task.SetActive(false);
    }

    public void showClockIn()
    {
        clockIn.SetActive(true);
    }

    public void closeClockIn()
    {
        clockIn.SetActive(false);
    }

    public void showTurntable()
    {
        turntable.SetActive(true);
    }

    public void showPassLevel(int type, int num, bool flag, bool flag2)
    {
        passLevelType = type;
        passLevelNum = num;
        passLevelFlag = flag;
        passLevelFlag2 = flag2;
        passLevel.SetActive(true);
    }
}
