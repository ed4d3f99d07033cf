/*
 * Renders one task row with its progress and a status-dependent button, and routes clicks to the
 * dialog and music objects found by name: unfinished tasks close the task panel and may open
 * another panel, and claimable tasks record their sid and open the pass-level dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

public class TaskItemControl : MonoBehaviour
{
    public Text taskItemTitle; //item 标题
    public Text taskItemPbText; //item 进度
    public Image taskItemPbProgress; //item 进度——条
    public Image taskItemButton; //item 按钮
    public TaskData itemData; //item 数据
    public Sprite[] buttonImages; //按钮图片
    public int taskType; //任务类型

    public void updateData(TaskData data)
    {
        taskItemTitle.text = data.title;
        taskItemPbText.text = data.current_nums + " / " + data.awardLimit;
        // Progress is current_nums / awardLimit in decimal, rounded to two places, e.g. 3 / 7
        // gives 0.43; an awardLimit of 0 makes the decimal division throw.
        taskItemPbProgress.fillAmount = (float)System.Math.Round((decimal)data.current_nums / data.awardLimit, 2);
        switch (data.status)
        {
            case -1:
                taskItemButton.sprite = buttonImages[2];
                break;
            case 0:
                taskItemButton.sprite = buttonImages[0];
                break;
            default:
                taskItemButton.sprite = buttonImages[1];
                // Statuses other than -1 and 0 pulse the button between its scale and 1.1 every
                // second, looping forever.
                taskItemButton.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                break;
        }
        itemData = data;

    }
    public void itemClick()
    {
        switch (itemData.status)
        {
            case 0: //去完成
                GameObject.Find("music").GetComponent<MusicControl>().playClickAudio();
                if (taskType == 0)
                {
                    // For taskType 0 the sid picks the follow-up: 5 opens clock-in and 6 the
                    // turntable after closing the task panel, the listed sids only close it, and
                    // any other sid does nothing.
                    if (itemData.sid == 1 || itemData.sid == 2 || itemData.sid == 3 || itemData.sid == 4 || itemData.sid == 7 || itemData.sid == 8)
                    {
                        GameObject.Find("dialog").GetComponent<DialogControl>().closeTask();
                    }
                    else if (itemData.sid == 5)
                    {
                        GameObject.Find("dialog").GetComponent<DialogControl>().closeTask();
                        GameObject.Find("dialog").GetComponent<DialogControl>().showClockIn();
                    }
                    else if (itemData.sid == 6)
                    {
                        GameObject.Find("dialog").GetComponent<DialogControl>().closeTask();
                        GameObject.Find("dialog").GetComponent<DialogControl>().showTurntable();
                    }
                }
                else
                {
                    GameObject.Find("dialog").GetComponent<DialogControl>().closeTask();
                }
                break;
            case 1: //领取                
                GameObject.Find("music").GetComponent<MusicControl>().playClickAudio();
                receiveTask();
                break;
            // Unopened tasks and any other status ignore the click.
            case -1: //未开放
                break;
        }

    }
    /// <summary>
    /// Makes the same dialog call as receiveTask, but leaves taskSid as it was and does not close
    /// the task panel.
    /// </summary>
    public void showPassLevelDialog()
    {
        if (taskType == 0)
        {
            GameObject.Find("dialog").GetComponent<DialogControl>().showPassLevel(4, 1, false, false);
        }
        else
        {
            GameObject.Find("dialog").GetComponent<DialogControl>().showPassLevel(0, 1, false, false);
        }
    }
    public void receiveTask()
    {
        // taskSid is set before the panel closes and the pass-level dialog opens; the first
        // showPassLevel argument is 4 for taskType 0, otherwise 0.
        GameObject.Find("dialog").GetComponent<DialogControl>().taskSid = itemData.sid;
        GameObject.Find("dialog").GetComponent<DialogControl>().closeTask();
        if (taskType == 0)
        {
            GameObject.Find("dialog").GetComponent<DialogControl>().showPassLevel(4, 1, false, false);
        }
        else
        {
            GameObject.Find("dialog").GetComponent<DialogControl>().showPassLevel(0, 1, false, false);
        }
    }
}
