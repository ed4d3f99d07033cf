/*
 * Caches and plays GDT full-screen interstitial video ads per slot, keyed by codeGroup
 * concatenated with codeId. LoadCacheFullScreenVideoAd creates the ad with a load-phase listener.
 * On OnAdLoaded that listener stores the ad in the key's queue and returns the entity; on an error
 * it returns null. PlayCacheFullScreenVideoAd dequeues from the same key, swaps in a show-phase
 * listener that forwards events to the caller's ZXADFullScreenVideoListener, and plays with sound
 * on. Both phases use one listener class, told apart by which constructor set ad, showcallback and
 * isSkipAd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tencent.GDT;

public class GDTFullScreenAdUtil {
    private static GDTFullScreenAdUtil singleInstance = new GDTFullScreenAdUtil();
    /// <summary>
    /// One FIFO per key; a key is added the first time an ad is stored, and a queue that runs empty
    /// stays in the map.
    /// </summary>
    private Dictionary<string, Queue<UnifiedInterstitialAd>> mFSVideoCacheMap = new Dictionary<string, Queue<UnifiedInterstitialAd>>();

	private GDTFullScreenAdUtil() {
    }

    public static GDTFullScreenAdUtil Instance{
        get { return singleInstance; }
    }

    public void LoadCacheFullScreenVideoAd(AdEntity entity, Action<AdEntity> callback) {
        UnifiedInterstitialAd ad = new UnifiedInterstitialAd(entity.codeId);
        ad.SetListener(new UnifiedInterstitialAdListener(entity,this, ad, callback));
        ad.LoadFullScreenAd();
    }

    public void PlayCacheFullScreenVideoAd(AdEntity entity, ZXADFullScreenVideoListener listener, Action<bool> callback) {
        // Example: codeGroup "g" and codeId "123" give the key "g123", which must equal the key
        // OnAdLoaded stored the ad under.
        UnifiedInterstitialAd ad = GetFSVideoAd(entity.codeGroup + entity.codeId);
        if (ad != null) {
            ad.SetListener(new UnifiedInterstitialAdListener(entity, listener, callback));
            ad.SetVideoMuted(false);
            ad.ShowFullScreenAd();
        }else {
            // With no cached ad, the listener and the callback are told the play failed.
            if(listener != null) {
                listener.onError("GDT 全屏视频 缓存不存在");
            }
            callback(false);
            Debug.Log("GDT 全屏视频 缓存不存在");
        }
    }
    private void SetFSVideoAd(string key, UnifiedInterstitialAd video) {
        // A null or empty key skips caching, so an ad loaded under such a key cannot later be
        // fetched by GetFSVideoAd.
        if (key == null || key == "") {
            return;
        }
        Queue<UnifiedInterstitialAd> queue;
        if (mFSVideoCacheMap.ContainsKey(key)) {
            queue = mFSVideoCacheMap[key];
        }else {
            queue = new Queue<UnifiedInterstitialAd>();
        }
        queue.Enqueue(video);

        // Writing back matters only for a newly created queue; for an existing one it stores the
        // same reference again.
        mFSVideoCacheMap[key] = queue;
    }

    private UnifiedInterstitialAd GetFSVideoAd(string key) {
        if (mFSVideoCacheMap.ContainsKey(key)) {
            Queue<UnifiedInterstitialAd> queue = mFSVideoCacheMap[key];
            if (queue != null && queue.Count > 0) {
                return queue.Dequeue();
            }
        }
        return null;
    }

     sealed class UnifiedInterstitialAdListener : IUnifiedInterstitialAdListener
    {
        private AdEntity entity;
        private GDTFullScreenAdUtil gdtAdUtils;
        private UnifiedInterstitialAd ad;

        private ZXADFullScreenVideoListener listener;
        private Action<AdEntity> loadcallback;
        private Action<bool> showcallback;

        /// <summary>
        /// Set true on the show path and cleared by OnVideoCompleted, so OnAdClosed reports a skip
        /// only when the video did not finish.
        /// </summary>
        private bool isSkipAd;

        public UnifiedInterstitialAdListener(AdEntity entity, GDTFullScreenAdUtil gdtAdUtils, UnifiedInterstitialAd ad, Action<AdEntity> loadcallback){
            this.gdtAdUtils = gdtAdUtils;
            this.loadcallback = loadcallback;
            this.ad = ad;

            this.entity = entity;
        }

        public UnifiedInterstitialAdListener(AdEntity entity, ZXADFullScreenVideoListener listener, Action<bool> showcallback) {
            isSkipAd = true;
            this.listener = listener;
            this.showcallback = showcallback;
            this.entity = entity;
        }

        public void OnAdLoaded(){
            EventUtils.onEventPullSuccess(entity);
            // Only the load constructor sets ad, so a show-phase listener does not re-cache the ad
            // it is playing.
            if (ad != null) {
                gdtAdUtils.SetFSVideoAd(entity.codeGroup + entity.codeId,ad);
                loadcallback(entity);
            }
		}

		public void OnError(AdError error) {
            EventUtils.onEventPullFail(entity, error.GetErrorCode() + "", error.GetErrorMsg());
            // A load-phase listener signals failure by passing null to loadcallback; a show-phase
            // listener passes false to showcallback.
            if (ad != null) {
                loadcallback(null);
            }
            if (showcallback != null) {
                showcallback(false);
            }
            Debug.unityLogger.Log("AdManager", "GDT 全屏视频 Error " + error.GetErrorCode() + " meg " + error.GetErrorMsg());
        }

		public void OnAdShown() {
		}

		public void OnAdExposured() {
            EventUtils.onEventShowSuccess(entity);
            if(listener != null) {
                listener.onAdShow();
            }
		}

		public void OnAdClicked() {
            EventUtils.onEventAdClick(entity);
            if (listener != null) {
                listener.onAdVideoBarClick();
            }
		}

		public void OnAdLeaveApp() {
		}

        public void OnAdClosed() {

            EventUtils.onEventAdComplete(entity);
            if (listener != null) {
                // Example: closing mid-video gives onAdSkip then onAdClose, while closing after
                // OnVideoCompleted gives only onAdClose.
                if (isSkipAd) {
                    listener.onAdSkip();
                }
                listener.onAdClose();
            }
        }

        public void OnVideoCached() {
		}

		public void OnVideoInit() {
		}

		public void OnVideoLoading() {
		}

        /// <summary>
        /// Video start, not exposure, is what tells the caller's listener the play succeeded.
        /// </summary>
        public void OnVideoStarted() {
            if(listener != null) {
                listener.onSuccess();
            }

        }

        public void OnVideoPaused() {
        }

        public void OnVideoCompleted() {
            isSkipAd = false;
        }

        public void OnVideoError() {
            EventUtils.onEventShowFail(entity);
            if(listener != null) {
                listener.onError("GDT 全屏视频播放失败");
            }
            // showcallback is set only on the show path.
            if (showcallback != null) {
                showcallback(false);
            }
        }

        public void OnVideoDetailPageShown() {
		}

		public void OnVideoDetailPageClosed() {
		}
    }
}
