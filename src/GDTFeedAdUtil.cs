using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tencent.GDT;

/// <summary>
/// Feed cache. The queue is static, holds at most one ad per successful load, and is used first in,
/// first out.
/// </summary>
public class GDTFeedAdUtil {
    private static GDTFeedAdUtil singleInstance = new GDTFeedAdUtil();
    private static Queue<NativeExpressAdView> feedAdCacheList = new Queue<NativeExpressAdView>();

    private NativeExpressAdView feedAd;
    private GDTFeedAdUtil() {
    }

    public static GDTFeedAdUtil Instance
    {
        get { return singleInstance; }
    }

    public void LoadCacheFeedAd(AdEntity entity,Action<bool> callback) {

        // FULL_WIDTH by AUTO_HEIGHT lets the SDK fit the ad to the screen width.
        NativeExpressAd gdt_FeedAd = new NativeExpressAd(entity.codeId, GetAdSize());
        gdt_FeedAd.SetListener(new FeedAdListener(entity,callback));
        // Requests exactly one ad, so only adList[0] is ever used.
        gdt_FeedAd.LoadAd(1);
    }

	public void CloseFeedAd()
    {
        if (feedAd != null)
        {
            feedAd.CloseAd();
        }
    }

    public void ShowCacheFeedAd(AdEntity entity, Action<bool> callback) {
        // Closes the feed ad currently shown before taking the next one from the queue.
        CloseFeedAd();
        if (feedAdCacheList.Count > 0) {
            feedAd = feedAdCacheList.Dequeue();
            // Rendering happens only at show time. Render success or failure arrives later through
            // the listener's render callbacks.
            feedAd.Render();
           
            AndroidDemoUtils.ShowView(feedAd.GetAndroidNativeView(), true);
            // True here means only that an ad was taken from the cache and attached. Render
            // failure is reported separately as a show failure, not through this callback.
            callback(true);
        }else {
            callback(false);
            Debug.Log("GDT Feed广告没有缓存数据了");
        }
    }

    private AdSize GetAdSize()
    {
        return new AdSize(AdSize.FULL_WIDTH, AdSize.AUTO_HEIGHT);
    }

    private sealed class FeedAdListener : INativeExpressAdListener
    {
        private AdEntity entity;
        private Action<bool> callback;

        public FeedAdListener(AdEntity entity,Action<bool> callback) {
            this.entity = entity;
            this.callback = callback;
        }

        public void OnAdLoaded(List<NativeExpressAdView> adList)
        {
            // The pull is reported as a success even when adList is empty; the empty case then
            // calls back false.
            EventUtils.onEventPullSuccess(entity);


            // An empty result calls back false and caches nothing.
            if (adList.Count == 0)
            {
                callback(false);
                var msg = "no ad";
                Debug.unityLogger.Log(Constants.tagForLog, msg);
                return;
            }
            NativeExpressAdView ad = adList[0];

            // 如果当前条目是视频广告，可以提前预加载视频
            if (ad.IsVideoAd())
            {
                // Starts the video download early so playback can begin sooner when the ad is
                // shown.
                ad.PreloadVideo();
            }
            feedAdCacheList.Enqueue(ad);
            callback(true);
            var message = "OnAdLoaded";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnError(AdError error)
        {
            EventUtils.onEventPullFail(entity, error.GetErrorCode() + "", error.GetErrorMsg());

            callback(false);
            var message = "OnError" + error.GetErrorMsg();
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnAdViewRenderSuccess(NativeExpressAdView adView)
        {
            //广告渲染成功
            EventUtils.onEventShowSuccess(entity);


            var message = "OnAdViewRenderSuccess";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnAdViewRenderFailed(NativeExpressAdView adView)
        {
            //广告渲染失败
            EventUtils.onEventShowFail(entity);
            var message = "OnAdViewRenderFailed";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnAdExposured(NativeExpressAdView adView)
        {
            // 广告曝光
            var message = "OnAdExposured";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnAdClicked(NativeExpressAdView adView)
        {
            EventUtils.onEventAdClick(entity);

            var message = "OnAdClicked";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnAdLeaveApp(NativeExpressAdView adView)
        {
            var message = "OnAdLeaveApp";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnAdClosed(NativeExpressAdView adView)
        {

            EventUtils.onEventAdComplete(entity);

            var message = "OnAdClosed";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnDetailPageShown(NativeExpressAdView adView)
        {
            var message = "OnDetailPageShown";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnDetailPageClosed(NativeExpressAdView adView)
        {
            var message = "OnDetailPageClosed";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoDetailPageShown(NativeExpressAdView adView)
        {
            var message = "OnVideoDetailPageShown";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoDetailPageClosed(NativeExpressAdView adView)
        {
            var message = "OnVideoDetailPageClosed";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoCached(NativeExpressAdView adView)
        {
            var message = "OnVideoCached";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoInit(NativeExpressAdView adView)
        {
            var message = "OnVideoInit";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoLoading(NativeExpressAdView adView)
        {
            var message = "OnVideoLoading";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoStarted(NativeExpressAdView adView)
        {
            var message = "OnVideoStarted";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoPaused(NativeExpressAdView adView)
        {
            var message = "OnVideoPaused";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoCompleted(NativeExpressAdView adView)
        {
            var message = "OnVideoCompleted";
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }

        public void OnVideoError(NativeExpressAdView adView, AdError error)
        {
            var message = "OnVideoError" + error.GetErrorMsg();
            Debug.unityLogger.Log(Constants.tagForLog, message);
        }
    }
}
