/*
 * Caches and shows GDT native express (feed) ads through a singleton. LoadCacheFeedAd requests one
 * ad sized at full width and automatic height. When the listener gets OnAdLoaded, it takes the
 * first view, preloads its video if it is a video ad, and enqueues it in a static queue.
 * ShowCacheFeedAd closes the current view, dequeues the oldest cached one, renders it and passes
 * its Android view to AndroidDemoUtils. It reports success to the caller at once instead of
 * waiting for the render callback. The listener reports render success or failure, clicks and
 * closes to EventUtils, while the video and detail-page callbacks only log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tencent.GDT;

public class GDTFeedAdUtil {
    private static GDTFeedAdUtil singleInstance = new GDTFeedAdUtil();
    /// <summary>
    /// Static FIFO of loaded views, shared by every FeedAdListener; shows take views oldest first.
    /// </summary>
    private static Queue<NativeExpressAdView> feedAdCacheList = new Queue<NativeExpressAdView>();

    /// <summary>
    /// View most recently shown; CloseFeedAd acts on this one only.
    /// </summary>
    private NativeExpressAdView feedAd;
    private GDTFeedAdUtil() {
    }

    public static GDTFeedAdUtil Instance
    {
        get { return singleInstance; }
    }

    public void LoadCacheFeedAd(AdEntity entity,Action<bool> callback) {

        NativeExpressAd gdt_FeedAd = new NativeExpressAd(entity.codeId, GetAdSize());
        gdt_FeedAd.SetListener(new FeedAdListener(entity,callback));
        // Requests a single ad, matching the listener's use of adList[0] only.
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
        // Closing comes before the cache check, so an empty cache still clears the view on screen.
        CloseFeedAd();
        if (feedAdCacheList.Count > 0) {
            feedAd = feedAdCacheList.Dequeue();
            feedAd.Render();
           
            AndroidDemoUtils.ShowView(feedAd.GetAndroidNativeView(), true);
            // true here means a view was dequeued and its render started; the render outcome
            // arrives later through OnAdViewRenderSuccess or OnAdViewRenderFailed.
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
            // The pull is recorded as a success even when adList is empty, because this event
            // fires before the count check below.
            EventUtils.onEventPullSuccess(entity);


            if (adList.Count == 0)
            {
                callback(false);
                Debug.unityLogger.Log(Constants.tagForLog, "no ad");
                return;
            }
            // Only the first view is cached; LoadAd(1) asks for one.
            NativeExpressAdView ad = adList[0];

            // 如果当前条目是视频广告，可以提前预加载视频
            if (ad.IsVideoAd())
            {
                ad.PreloadVideo();
            }
            feedAdCacheList.Enqueue(ad);
            callback(true);
            Debug.unityLogger.Log(Constants.tagForLog, "OnAdLoaded");
        }

        public void OnError(AdError error)
        {
            // Only LoadCacheFeedAd attaches this listener, so every error here is recorded as a
            // pull failure.
            EventUtils.onEventPullFail(entity, error.GetErrorCode() + "", error.GetErrorMsg());

            callback(false);
            Debug.unityLogger.Log(Constants.tagForLog, "OnError" + error.GetErrorMsg());
        }

        public void OnAdViewRenderSuccess(NativeExpressAdView adView)
        {
            //广告渲染成功
            EventUtils.onEventShowSuccess(entity);


            Debug.unityLogger.Log(Constants.tagForLog, "OnAdViewRenderSuccess");
        }

        public void OnAdViewRenderFailed(NativeExpressAdView adView)
        {
            //广告渲染失败
            EventUtils.onEventShowFail(entity);
            Debug.unityLogger.Log(Constants.tagForLog, "OnAdViewRenderFailed");
        }

        public void OnAdExposured(NativeExpressAdView adView)
        {
            // 广告曝光
            Debug.unityLogger.Log(Constants.tagForLog, "OnAdExposured");
        }

        public void OnAdClicked(NativeExpressAdView adView)
        {
            EventUtils.onEventAdClick(entity);

            Debug.unityLogger.Log(Constants.tagForLog, "OnAdClicked");
        }

        public void OnAdLeaveApp(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnAdLeaveApp");
        }

        public void OnAdClosed(NativeExpressAdView adView)
        {

            // Closing the view is what records completion; a view the user never closes produces
            // no complete event.
            EventUtils.onEventAdComplete(entity);

            Debug.unityLogger.Log(Constants.tagForLog, "OnAdClosed");
        }

        public void OnDetailPageShown(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnDetailPageShown");
        }

        public void OnDetailPageClosed(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnDetailPageClosed");
        }

        public void OnVideoDetailPageShown(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoDetailPageShown");
        }

        public void OnVideoDetailPageClosed(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoDetailPageClosed");
        }

        public void OnVideoCached(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoCached");
        }

        public void OnVideoInit(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoInit");
        }

        public void OnVideoLoading(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoLoading");
        }

        public void OnVideoStarted(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoStarted");
        }

        public void OnVideoPaused(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoPaused");
        }

        public void OnVideoCompleted(NativeExpressAdView adView)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoCompleted");
        }

        public void OnVideoError(NativeExpressAdView adView, AdError error)
        {
            Debug.unityLogger.Log(Constants.tagForLog, "OnVideoError" + error.GetErrorMsg());
        }
    }
}
