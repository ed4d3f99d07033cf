/*
 * Presses the ad demo screen's buttons by name through Scene.Run, then checks the log, the result
 * text and AndroidDemoUtils.views for each ad kind. Each Start resets the ad singletons and
 * caches, so a load in one test never feeds a play in another. Some tests serve their own
 * ad_config route to get empty or shared codeIds. Assertions match whole logged messages, so
 * rewording a logged message breaks them.
 */
using System.Linq;
using Tencent.GDT;
using Xunit;

/// <summary>The AdDemo screen's buttons, through AdManager, the GDT utils and the SDK stand-in.</summary>
public class AdTests : GameTest
{
    string Result { get { return TextOf("ad_demo/result"); } }

    [Fact]
    public void InitGetsTheConfigAndALoadBeforeItFindsNoSlot()
    {
        Start();
        // Reset after Start gives AdManager empty fields again, so this load finds no slot and no
        // pull is logged.
        Reset(typeof(AdManager));
        // Clearing the captured log makes the DoesNotContain below see only what this load wrote.
        log.GetStringBuilder().Clear();
        Get<AdDemo>("ad_demo").OnClickLoadRewardAd();
        Assert.Contains("AdManager: video 没有广告配置", log.ToString());
        Assert.DoesNotContain("event pull_success GDT video", log.ToString());
        Run("ad_demo.OnClickInitAd", "ad_demo.OnClickLoadRewardAd");
        // Once initialised, the video pull is logged with group g1 and codeId 1001.
        Assert.Contains("AdManager: InitAd 6 slots", log.ToString());
        Assert.Contains("event pull_success GDT video g1 1001", log.ToString());
    }

    [Fact]
    public void RewardVideoPlaysToCloseAndAPlayWithNothingCachedChangesNothing()
    {
        Start();
        Run("ad_demo.OnClickInitAd", "ad_demo.OnClickLoadRewardAd", "ad_demo.OnClickPlayRewardAd");
        Assert.Equal("Reward onAdClose", Result);
        Assert.Contains("event show_success GDT video", log.ToString());
        // A second play logs no missing cache, but a third does; setting the text to "before"
        // first shows that the failed play leaves the result text as it was.
        Run("ad_demo.OnClickPlayRewardAd");
        Assert.DoesNotContain("GDT 激励视频 缓存不存在", log.ToString());
        Get<UnityEngine.UI.Text>("ad_demo/result").text = "before";
        Run("ad_demo.OnClickPlayRewardAd");
        Assert.Contains("GDT 激励视频 缓存不存在", log.ToString());
        Assert.Equal("before", Result);
    }

    [Fact]
    public void SplashShowsThenSkips()
    {
        Start();
        Run("ad_demo.OnClickInitAd", "ad_demo.OnClickPlaySplshAd");
        Assert.Equal("开屏跳过", Result);
        Assert.Contains("event show_success GDT splash", log.ToString());
    }

    [Fact]
    public void BannerShowsItsViewAndCloses()
    {
        Start();
        Run("ad_demo.OnClickInitAd", "ad_demo.OnClickLoadBannerAd", "ad_demo.OnClickShowBannerAd");
        Assert.Equal(new[] { "banner 1003" }, AndroidDemoUtils.views.Select(v => v.name));
        Run("ad_demo.OnClickCloseBanner");
        Assert.Empty(AndroidDemoUtils.views);
        // Neither show after the close finds a cached banner, so no view is added.
        Run("ad_demo.OnClickShowBannerAd", "ad_demo.OnClickShowBannerAd");
        Assert.Contains("GDT Banner广告没有缓存数据了", log.ToString());
        Assert.Empty(AndroidDemoUtils.views);
    }

    [Fact]
    public void FeedRendersShowsAndCloses()
    {
        Start();
        Run("ad_demo.OnClickInitAd", "ad_demo.OnClickLoadFeed", "ad_demo.OnClickShowFeed");
        Assert.Contains("GDT: OnAdViewRenderSuccess", log.ToString());
        Assert.Equal(new[] { "feed 1004" }, AndroidDemoUtils.views.Select(v => v.name));
        Run("ad_demo.OnClickCloseFeed");
        Assert.Empty(AndroidDemoUtils.views);
    }

    [Fact]
    public void InterstitialShowsOnceLoaded()
    {
        Start();
        Run("ad_demo.OnClickInitAd", "ad_demo.OnClickLoadInterAd", "ad_demo.OnClickPlayInterAd");
        Assert.Contains("event show_success GDT Interstitial", log.ToString());
        Assert.Contains("AdManager: Interstitial play test True", log.ToString());
        Run("ad_demo.OnClickPlayInterAd");
        Assert.Contains("GDT 插屏广告没有缓存数据了", log.ToString());
    }

    [Fact]
    public void FullScreenVideoClosesAndItsShowLoadsTheNext()
    {
        Start();
        // A play before any load ends in onError and is logged with False.
        Run("ad_demo.OnClickInitAd", "ad_demo.OnClickPlayFullScreeVideoAd");
        Assert.Equal("FullScreenVideoAD onError", Result);
        Assert.Contains("AdManager: fullvideo play test False", log.ToString());
        Run("ad_demo.OnClickLoadFullScreeVideoAd", "ad_demo.OnClickPlayFullScreeVideoAd");
        Assert.Equal("FullScreenVideoAD onAdClose", Result);
        // Two show_success lines mean this third press found a video with no load between; the
        // single missing-cache line is the press before any load.
        Run("ad_demo.OnClickPlayFullScreeVideoAd");
        Assert.Equal(2, Count("event show_success GDT fullvideo g1 1006"));
        Assert.Equal(1, Count("GDT 全屏视频 缓存不存在"));
    }

    [Fact]
    public void AnEmptyCodeIdFailsThePullAndCachesNothing()
    {
        Start(NoCodeIds);
        Run("ad_demo.OnClickLoadRewardAd", "ad_demo.OnClickPlayRewardAd", "ad_demo.OnClickLoadBannerAd", "ad_demo.OnClickShowBannerAd", "ad_demo.OnClickPlaySplshAd");
        // An empty codeId leaves two spaces before the error 4001 in the pull line, and nothing is
        // cached: the video play and the banner show log a missing cache, and the splash ends in
        // an error text.
        Assert.Contains("event pull_fail GDT video g1  4001", log.ToString());
        Assert.Contains("GDT 激励视频 缓存不存在", log.ToString());
        Assert.Contains("event pull_fail GDT banner g1  4001", log.ToString());
        Assert.Contains("GDT Banner广告没有缓存数据了", log.ToString());
        Assert.StartsWith("开屏错误", Result);
    }

    [Fact]
    public void TwoSlotsNeverShareACache()
    {
        Start("ad_config=[{\"adPlatform\":\"GDT\",\"codeGroup\":\"g1\",\"codeId\":\"7\",\"slotName\":\"video\"},{\"adPlatform\":\"GDT\",\"codeGroup\":\"g1\",\"codeId\":\"7\",\"slotName\":\"video2\"},"
            + "{\"adPlatform\":\"GDT\",\"codeGroup\":\"g1\",\"codeId\":\"8\",\"slotName\":\"fullvideo\"},{\"adPlatform\":\"GDT\",\"codeGroup\":\"g2\",\"codeId\":\"8\",\"slotName\":\"fullvideo2\"}]");
        // Nothing was loaded for either video slot, so video2 finds no cache.
        AdManager.Instance.PlayCacheRewardVideoAd("video2", "test", null);
        Assert.Contains("GDT 激励视频 缓存不存在", log.ToString());
        // Only fullvideo is loaded; fullvideo2 shares its codeId 8 (in group g2) yet finds no
        // cache, so caches follow the slot.
        Run("ad_demo.OnClickLoadFullScreeVideoAd");
        AdManager.Instance.PlayCacheFSVideoAd("fullvideo2", "test", null);
        Assert.Contains("GDT 全屏视频 缓存不存在", log.ToString());
    }
}
