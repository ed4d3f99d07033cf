/*
 * Caches and shows GDT unified banner ads through one shared singleton. LoadCacheBannerAd creates
 * a 375x60 banner, attaches a load-phase listener and calls LoadAndShowAd; that listener enqueues
 * the banner into a static queue when OnAdLoaded fires. ShowCacheBannerAd closes the current
 * banner and dequeues the oldest cached one. It then gives that banner a show-phase listener and
 * hands its Android view to AndroidDemoUtils. Listeners report pull, show, click and close events
 * to EventUtils and answer callers through an Action<bool>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tencent.GDT;

public class GDTBannerAdUtil {

    /// <summary>
    /// Created once when the type initialises; the private constructor keeps this the only
    /// instance.
    /// </summary>
    private static GDTBannerAdUtil singleInstance = new GDTBannerAdUtil();

    /// <summary>
    /// Banner most recently shown; CloseBannerAd acts on this one only, and each successful show
    /// replaces it.
    /// </summary>
    private UnifiedBannerAd gdtBannerAd;

    /// <summary>
    /// Static FIFO filled by listeners: loaded banners wait in load order and each show takes the
    /// oldest.
    /// </summary>
    private static Queue<UnifiedBannerAd> bannerCacheList = new Queue<UnifiedBannerAd>();

    private GDTBannerAdUtil() {
    }

    public static GDTBannerAdUtil Instance{
        get { return singleInstance; }
    }

    public void CloseBannerAd() {
        if (gdtBannerAd != null) {
            gdtBannerAd.CloseAd();
        }
    }

    public void LoadCacheBannerAd(AdEntity entity,Action<bool> callback) {
        UnifiedBannerAd bannerAd = new UnifiedBannerAd(entity.codeId, new AdSize(375, 60));
        bannerAd.SetListener(new BannerListener(bannerAd, entity, callback,true));
        bannerAd.LoadAndShowAd();
    }

    public void ShowCacheBannerAd(AdEntity entity, Action<bool> callback) {
        // Closing happens before the cache check, so a show with an empty cache still removes the
        // banner on screen.
        CloseBannerAd();

        if (bannerCacheList.Count > 0) {
            gdtBannerAd = bannerCacheList.Dequeue();
            // The replacement listener has isLoad false, so later errors are recorded as show
            // failures instead of pull failures.
            gdtBannerAd.SetListener(new BannerListener(gdtBannerAd, entity, callback,false));
            AndroidDemoUtils.ShowView(gdtBannerAd.GetAndroidNativeView(), true);
        }else {
            callback(false);
            Debug.Log("GDT Banner广告没有缓存数据了");
        }
    }

    private  sealed class BannerListener : IUnifiedBannerAdListener {

        private AdEntity entity;
        private System.Action<bool> callback;
        private UnifiedBannerAd bannerAD;
        /// <summary>
        /// True for the listener attached at load time; it picks which EventUtils failure event
        /// OnError sends.
        /// </summary>
        private bool isLoad;

        public BannerListener(UnifiedBannerAd bannerAD, AdEntity entity, System.Action<bool> callback, bool isLoad) {
            this.entity = entity;
            this.bannerAD = bannerAD;
            this.callback = callback;
            this.isLoad = isLoad;
        }


        public void OnAdLoaded() {
            EventUtils.onEventPullSuccess(entity);

            Debug.unityLogger.Log(Constants.tagForLog, "OnAdLoaded");
            // This is the only place a banner enters the cache, so a banner whose load errors is
            // not queued.
            bannerCacheList.Enqueue(bannerAD);
            callback(true);
        }

        public void OnError(AdError error) {
            if (isLoad) {
                EventUtils.onEventPullFail(entity, error.GetErrorCode() + "", error.GetErrorMsg());
            }else {
                EventUtils.onEventShowFail(entity);
            }
            Debug.unityLogger.Log(Constants.tagForLog, "OnError" + error.GetErrorMsg());
            callback(false);
        }

        public void OnAdExposured()
        {
            EventUtils.onEventShowSuccess(entity);

            callback(true);

            Debug.unityLogger.Log(Constants.tagForLog, "OnAdExposured");

        }

        public void OnAdClicked()
        {
            EventUtils.onEventAdClick(entity);

            Debug.unityLogger.Log(Constants.tagForLog, "OnAdClicked");
        }

        public void OnAdLeaveApp() {
            Debug.unityLogger.Log(Constants.tagForLog, "OnAdLeaveApp");
        }

        public void OnAdClosed() {

            EventUtils.onEventAdComplete(entity);

            Debug.unityLogger.Log(Constants.tagForLog, "OnAdClosed");
        }

        public void OnDetailPageShown() {
            Debug.unityLogger.Log(Constants.tagForLog, "OnDetailPageShown");
        }

        public void OnDetailPageClosed() { 
            Debug.unityLogger.Log(Constants.tagForLog, "OnDetailPageClosed");
        }
    }
}
