/*
 * Caches and shows GDT unified interstitial ads through a singleton with one static FIFO shared by
 * all slots. LoadCacheInterstitialAd creates the ad and calls LoadAd, and its listener enqueues
 * the ad on OnAdLoaded. PlayCacheInterstitialAd dequeues the oldest ad whatever entity it is
 * given, attaches a new listener for the show phase and calls Show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tencent.GDT;

public class GDTInterstitialAdUtil
{
    private static GDTInterstitialAdUtil singleInstance = new GDTInterstitialAdUtil();
    /// <summary>
    /// Not keyed by slot, so an ad loaded for one entity can be shown and reported under another
    /// entity.
    /// </summary>
    private static Queue<UnifiedInterstitialAd> interstitialAdCacheList = new Queue<UnifiedInterstitialAd>();

	private GDTInterstitialAdUtil() {
    }

    public static GDTInterstitialAdUtil Instance 
    {
        get { return singleInstance; }
    }

    public void LoadCacheInterstitialAd(AdEntity entity, Action<bool> callback) {

        UnifiedInterstitialAd ad = new UnifiedInterstitialAd(entity.codeId);

        ad.SetListener(new UnifiedInterstitialAdListener(entity,ad, callback));
        ad.LoadAd();
    }

    public void PlayCacheInterstitialAd(AdEntity entity,Action<bool> callback) {

        if (interstitialAdCacheList.Count > 0) {
            UnifiedInterstitialAd ad = interstitialAdCacheList.Dequeue();
            // The new listener routes later events to this play call's callback; OnError records a
            // pull failure whichever phase the listener serves.
            ad.SetListener(new UnifiedInterstitialAdListener(entity,ad,callback));
            ad.Show();
        }else {
            callback(false);
            Debug.Log("GDT 插屏广告没有缓存数据了");
        }
    }

    sealed class UnifiedInterstitialAdListener : IUnifiedInterstitialAdListener
    {
        private AdEntity entity;
        private UnifiedInterstitialAd ad;
        private Action<bool> callback;

        public UnifiedInterstitialAdListener(AdEntity entity, UnifiedInterstitialAd ad, Action<bool> callback) {
            this.entity = entity;
            this.ad = ad;
            this.callback = callback;
        }

        public void OnAdLoaded() {
            EventUtils.onEventPullSuccess(entity);
            interstitialAdCacheList.Enqueue(ad);
            callback(true);
        }

        public void OnError(AdError error) {
            EventUtils.onEventPullFail(entity, error.GetErrorCode() + "", error.GetErrorMsg());
            callback(false);
        }

        public void OnAdShown() {
            // Show success is recorded here, while the caller hears true only later, on exposure.
            EventUtils.onEventShowSuccess(entity);
        }

        public void OnAdExposured() {
            // Exposure is what answers the play caller with true.
            callback(true);
        }

        public void OnAdClicked() {
            EventUtils.onEventAdClick(entity);
        }

        public void OnAdLeaveApp() {
        }

        public void OnAdClosed() {
        }


        public void OnVideoCached() {
        }

        public void OnVideoInit() {
        }

        public void OnVideoLoading() {
        }

        public void OnVideoStarted() {
        }

        public void OnVideoPaused() {
        }

        public void OnVideoCompleted() {
        }

        public void OnVideoError() {
            EventUtils.onEventShowFail(entity);
        }

        public void OnVideoDetailPageShown() {
        }

        public void OnVideoDetailPageClosed() {
        }
    }

}
