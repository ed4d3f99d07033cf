/*
 * Runs the game's screens through the GameTest harness and checks what they show and do. Start,
 * sometimes given a setting string, opens each scenario, and Run sends it commands. Assertions
 * then read scene objects, text, sprites, tweens and the shared log.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The screens that read the game server through HttpTool: clock-in, wallet, withdraw history.</summary>
public class ScreenTests : GameTest
{
    /// <summary>
    /// Gives the name of the sprite on the Image found at the path, so tests can compare button and
    /// card states by name.
    /// </summary>
    static string Sprite(string path) { return Get<Image>(path).sprite.name; }

    [Fact]
    public void ClockInDrawsTheDaysShowsTheBannerAndSigns()
    {
        Start();
        Run("dialog.showClockIn");
        // Day 1 counts as signed, with its shade and tag showing. Day 3 is the selectable day, and
        // day 4 shows neither mark.
        Assert.True(Active("day1/shade") && Active("day1/tag") && !Active("day1/select"));
        Assert.True(Active("day3/select") && !Active("day3/shade") && !Active("day4/select") && !Active("day4/tag"));
        Assert.Equal("sign_on", Sprite("sign_button"));
        // Exactly one tween runs on the sign button while signing is possible.
        Assert.Single(DOTween.TweensByTarget(Get<RectTransform>("sign_button"), true));
        Assert.False(Active("dismiss"));
        Assert.Contains("AndroidDemoUtils.ShowView banner 1003", log.ToString());
        Assert.Equal(2, Count("AdManager: banner load True"));
        // The dismiss control stays hidden until two time units have passed.
        Run("wait 2");
        Assert.True(Active("dismiss"));
        Run("clock_in.sign");
        Assert.Contains("event signButton_click", log.ToString());
        Assert.Contains("AudioSource music Play", log.ToString());
        DialogControl dialog = Get<DialogControl>("dialog");
        Assert.True(!Active("clock_in") && Active("pass_level"));
        // Signing closes clock-in and opens pass_level with type 3, number 1 and both flags off.
        Assert.Equal((3, 1, false, false), (dialog.passLevelType, dialog.passLevelNum, dialog.passLevelFlag, dialog.passLevelFlag2));
        // With two days at status 0, the button is still on.
        Start("sign_list=[{\"status\":0},{\"status\":0}]");
        Run("dialog.showClockIn");
        Assert.Equal("sign_on", Sprite("sign_button"));
    }

    [Fact]
    public void WithNoDayToSignOrNoServerTheSignButtonDoesNothing()
    {
        // No day here has status 0, so the button shows off and signing leaves the screen open.
        Start("sign_list=[{\"status\":2},{\"status\":1}]");
        Run("dialog.showClockIn", "clock_in.sign");
        Assert.Equal("sign_off", Sprite("sign_button"));
        Assert.True(Active("clock_in"));
        Start("none=0");
        Run("dialog.showClockIn", "clock_in.sign");
        Assert.True(Active("clock_in"));
        Assert.DoesNotContain("signButton_click", log.ToString());
    }

    [Fact]
    public void WalletShowsTheOptionsAndMarksTheTappedOne()
    {
        Start();
        Run("show my_wallet", "my_wallet/1.itemClick");
        // Three options are shown, and only the first carries the new-user tag.
        Assert.Equal(new[] { "0.3元", "5元", "20元" }, new[] { TextOf("my_wallet/0/number"), TextOf("my_wallet/1/number"), TextOf("my_wallet/2/number") });
        Assert.True(Active("my_wallet/0/tag") && !Active("my_wallet/1/tag"));
        Assert.Equal("新人专享", TextOf("my_wallet/0/tag/tag_text"));
        Assert.Equal("wallet_bg_selected", Sprite("my_wallet/1"));
        // The tapped card's amount turns white, while untapped cards keep the brown text.
        Assert.Equal("#FFFFFF", Get<Text>("my_wallet/1/number").color.ToString());
        Assert.Equal("wallet_bg", Sprite("my_wallet/2"));
        Assert.Equal("#BC875B", Get<Text>("my_wallet/0/number").color.ToString());
    }

    [Fact]
    public void WithdrawHistoryPagesFiveAtATime()
    {
        Start();
        Run("show withdraw_details");
        Transform list = Get<Transform>("withdraw_details");
        // Five records fit on a page. Three pages with 2 records on the last give 5 + 5 + 2 = 12
        // records.
        Assert.Equal((5, "1 / 3"), (list.childCount, TextOf("withdraw_page")));
        Assert.Equal("提现：0.3元", TextOf("withdraw_details/0/title"));
        Assert.Equal("2026-11-01 10:00", TextOf("withdraw_details/0/time"));
        Run("withdraw_details.nextPage");
        Assert.Equal((5, "2 / 3", "2026-11-06 10:00"), (list.childCount, TextOf("withdraw_page"), TextOf("withdraw_details/0/time")));
        // The first call moves to page 3. The second stays there, because there is no page 4.
        Run("withdraw_details.nextPage", "withdraw_details.nextPage");
        Assert.Equal((2, "3 / 3"), (list.childCount, TextOf("withdraw_page")));
        // lastPage steps back one page rather than jumping to the end.
        Run("withdraw_details.lastPage");
        Assert.Equal((5, "2 / 3"), (list.childCount, TextOf("withdraw_page")));
    }

    [Fact]
    public void AnEmptyHistoryShowsNoItems()
    {
        Start("withdraw_history=[]");
        Run("show withdraw_details");
        Assert.Equal((0, "0 / 0"), (Get<Transform>("withdraw_details").childCount, TextOf("withdraw_page")));
    }

    [Fact]
    public void HttpToolFailsOnANonZeroCodeOrNoServerAndTheScreenKeepsItsPage()
    {
        Start();
        var failures = new List<string>();
        // An unknown route reports code 404 and a message through the failure callback.
        HttpTool.Instance._Get<string>("/missing", null, null, (code, msg) => failures.Add(code + " " + msg));
        Run("show withdraw_details");
        // Nothing listens on port 1, so the request fails and reports code -1.
        NetConfig.HOST = "http://127.0.0.1:1";
        HttpTool.Instance._Get<string>(NetConfig.URL_WD_HISTORY, null, null, (code, msg) => failures.Add(code));
        Run("withdraw_details.nextPage");
        Assert.Equal(new[] { "404 no such route: missing", "-1" }, failures);
        // The failed next-page request leaves the count at 3 and the page at 1.
        Assert.Equal((3, "1 / 3"), (Get<WithdrawDetailsControl>("withdraw_details").pageCount, TextOf("withdraw_page")));
    }
}
