/*
 * Drives the answer-failed dialog, the task item and the screen adaptation through Scene.Run
 * commands such as "show X", "object.method", "object.method=json" and "screen WxH". It checks
 * active states, texts, sprites and DialogControl fields, finding objects even when they are
 * inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The answer-failed dialog, the task item and the screen adaptation.</summary>
public class DialogTests : GameTest
{
    [Fact]
    public void AnswerFailedGivesUpForANewQuestionOrRecoversAfterTheRewardAd()
    {
        Start();
        // Both ways out close the dialog and leave the same question text; recover also logs the
        // two reward events.
        Run("show answer_fail", "answer_fail.giveUp");
        Assert.False(Active("answer_fail"));
        Assert.Equal("一年有几个季节？", TextOf("answer/question"));
        Run("show answer_fail", "answer_fail.recover");
        Assert.Contains("event reward_levelsPacket", log.ToString());
        Assert.Contains("event reward_all", log.ToString());
        Assert.False(Active("answer_fail"));
        Assert.Equal("一年有几个季节？", TextOf("answer/question"));
    }

    [Fact]
    public void WithNoRewardAdCachedRecoverLeavesTheDialogOpen()
    {
        // Without codeIds no reward ad is cached, so recover keeps the dialog open and logs no
        // reward_all.
        Start(NoCodeIds);
        Run("show answer_fail", "answer_fail.recover");
        Assert.True(Active("answer_fail"));
        Assert.DoesNotContain("reward_all", log.ToString());
    }

    [Fact]
    public void TaskItemShowsItsProgressAndATapOpensClockIn()
    {
        Start();
        Run("show task", "task_item.updateData={\"sid\":5,\"title\":\"签到\",\"current_nums\":1,\"awardLimit\":3,\"status\":0}");
        // current_nums 1 of awardLimit 3 gives "1 / 3". The tuple compares the fill exactly, so it
        // must come out as 0.33f, not 1/3f.
        Assert.Equal(("签到", "1 / 3", 0.33f, "task_go"), (TextOf("task_item/title"), TextOf("task_item/progress"), Get<Image>("task_item/bar").fillAmount, Get<Image>("task_item/button").sprite.name));
        Run("task_item.itemClick");
        Assert.Contains("AudioSource music Play", log.ToString());
        Assert.True(!Active("task") && Active("clock_in"));
    }

    /// <summary>
    /// Each row gives sid, status and taskType, the expected button sprite, and what the tap opens.
    /// Status 1 gives task_receive and pass_level, with passLevelType 4 for taskType 0 and 0 for
    /// taskType 1. Status -1 gives task_locked and keeps task open. Status 0 opens turntable for
    /// sid 6, keeps task for sid 9 and closes everything for the other two rows.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0, "task_go", "")]
    [InlineData(6, 0, 0, "task_go", "turntable")]
    [InlineData(9, 0, 0, "task_go", "task")]
    [InlineData(5, 0, 1, "task_go", "")]
    [InlineData(2, 1, 0, "task_receive", "pass_level 4")]
    [InlineData(2, 1, 1, "task_receive", "pass_level 0")]
    [InlineData(2, -1, 0, "task_locked", "task")]
    public void TaskItemRoutesATapBySidStatusAndType(int sid, int status, int taskType, string sprite, string opened)
    {
        Start();
        Run("show task");
        Get<TaskItemControl>("task_item").taskType = taskType;
        Run("task_item.updateData={\"sid\":" + sid + ",\"title\":\"t\",\"current_nums\":0,\"awardLimit\":1,\"status\":" + status + "}", "task_item.itemClick");
        DialogControl dialog = Get<DialogControl>("dialog");
        // The checks run in order, so the first active name wins.
        string shown = Active("task") ? "task" : Active("turntable") ? "turntable" : Active("clock_in") ? "clock_in" : Active("pass_level") ? "pass_level " + dialog.passLevelType : "";
        Assert.Equal((sprite, opened), (Get<Image>("task_item/button").sprite.name, shown));
        // taskSid takes the sid only when status is 1; otherwise it stays 0.
        Assert.Equal(status == 1 ? sid : 0, dialog.taskSid);
    }

    [Fact]
    public void CameraAndCanvasFollowTheScreen()
    {
        Start();
        // At the default 1080x1920 the size rounds to 8.89 and the canvas matches width (0). A
        // taller 1080x2400 raises only the size, while a wider 1536x2048 keeps 8.89 and switches
        // the match to height (1).
        Assert.Equal((8.89, 0f), (System.Math.Round(Get<Camera>("camera").orthographicSize, 2), Get<CanvasScaler>("canvas").matchWidthOrHeight));
        Run("screen 1080x2400");
        Assert.Equal((11.11, 0f), (System.Math.Round(Get<Camera>("camera").orthographicSize, 2), Get<CanvasScaler>("canvas").matchWidthOrHeight));
        Run("screen 1536x2048");
        Assert.Equal((8.89, 1f), (System.Math.Round(Get<Camera>("camera").orthographicSize, 2), Get<CanvasScaler>("canvas").matchWidthOrHeight));
    }
}
