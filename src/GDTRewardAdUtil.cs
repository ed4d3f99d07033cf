/*
 * Caches and plays GDT rewarded video ads per slot, keyed by codeGroup concatenated with slotName.
 * LoadCacheRewardAd creates the ad with a load-phase listener (isLoad true) and starts loading.
 * The ad is cached and the entity returned only when OnVideoCached fires; OnAdLoaded does nothing.
 * playCacheRewardAd dequeues the oldest ad for the key, swaps in a show-phase listener that
 * forwards to the caller's ZXADRewardVideoListener, and shows it with sound on. isLoad decides
 * whether an error is a pull failure answered with null or a show failure answered with false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tencent.GDT;
public class GDTRewardAdUtil {

    private static GDTRewardAdUtil singleInstance = new GDTRewardAdUtil();
    /// <summary>
    /// Store and fetch both use codeGroup + slotName as the key; codeId only picks the ad unit when
    /// the ad is created.
    /// </summary>
    private Dictionary<string, Queue<RewardVideoAd>> mRewardCacheMap = new Dictionary<string, Queue<RewardVideoAd>>();

    private GDTRewardAdUtil() {
    }

    public static GDTRewardAdUtil Instance {
        get { return singleInstance; }
    }

    public void LoadCacheRewardAd(AdEntity entity, Action<AdEntity> callback) {
        RewardVideoAd reward = new RewardVideoAd(entity.codeId);
        reward.SetListener(new RewardVideoAdListener(this, entity, reward, callback ,true));
        reward.SetVideoMuted(false);
        reward.LoadAd();
    }

    public void playCacheRewardAd(AdEntity entity, ZXADRewardVideoListener listener, Action<bool> callback) {
        // If nothing is cached for this key, the caller gets false but the listener gets no
        // onError.
        RewardVideoAd reward = GetRewardVideoAd(entity.codeGroup + entity.slotName);
        if (reward != null) {
            reward.SetListener(new RewardVideoAdListener(listener, entity, callback, false));
            reward.SetVideoMuted(false);
            reward.ShowAD();
        } else {
            callback(false);
            Debug.Log("GDT 激励视频 缓存不存在");
        }
    }

    private void SetRewardVideoAd(string key, RewardVideoAd reward) {
        // A null or empty key skips caching, so that ad cannot be returned by GetRewardVideoAd.
        if (key == null || key == "") {
            return;
        }
        Queue<RewardVideoAd> queue;
        if (mRewardCacheMap.ContainsKey(key)) {
            queue = mRewardCacheMap[key];
        } else {
            queue = new Queue<RewardVideoAd>();
        }
        queue.Enqueue(reward);

        mRewardCacheMap[key] = queue;
    }

    private RewardVideoAd GetRewardVideoAd(string key) {
        if (mRewardCacheMap.ContainsKey(key)) {
            Queue<RewardVideoAd> queue = mRewardCacheMap[key];
            if (queue != null && queue.Count > 0) {
                return queue.Dequeue();
            }
        }
        return null;
    }

    sealed class RewardVideoAdListener : IRewardVideoAdListener {
        /// <summary>
        /// Chooses which constructor's fields are in use: true means gdtAdUtils, rewardVideo and
        /// loadcallback are set; false means listener and showcallback are set.
        /// </summary>
        private bool isLoad;//接口复用
        private GDTRewardAdUtil gdtAdUtils;
        private AdEntity entity;
        private RewardVideoAd rewardVideo;

        private Action<AdEntity> loadcallback;
        private Action<bool> showcallback;
        private ZXADRewardVideoListener listener;

        public RewardVideoAdListener(GDTRewardAdUtil gdtAdUtils, AdEntity entity, RewardVideoAd reward, Action<AdEntity> loadcallback, bool isLoad) {
            this.isLoad = isLoad;
            this.gdtAdUtils = gdtAdUtils;
            this.entity = entity;
            this.rewardVideo = reward;
            this.loadcallback = loadcallback;
        }

        public RewardVideoAdListener(ZXADRewardVideoListener listener, AdEntity entity, Action<bool> showcallback ,bool isLoad) {
            this.isLoad = isLoad;
            this.entity = entity;
            this.listener = listener;
            this.showcallback = showcallback;//播放回调
        }

        public void OnAdClicked() {
            EventUtils.onEventAdClick(entity);
            if (listener != null) {
                listener.onAdVideoBarClick();
            }
        }

        public void OnAdClosed() {

            if (listener != null) {
                listener.onAdClose(entity);
            }
        }

        public void OnAdExposured() {
            if (listener != null) {
                listener.onSuccess();
            }
        }

        /// <summary>
        /// Loading counts as complete only once the video is cached, in OnVideoCached.
        /// </summary>
        public void OnAdLoaded() {
        }

        public void OnAdShown() {
            EventUtils.onEventShowSuccess(entity);
            if (listener != null) {
                listener.onAdShow();
                // showcallback(true) sits inside the listener check, so with a null listener the
                // play caller is not told the show succeeded.
                showcallback(true);
            }
        }

        public void OnError(AdError error) {
            if (isLoad) {
                EventUtils.onEventPullFail(entity, error.GetErrorCode() + "", error.GetErrorMsg());
                loadcallback(null);
            }else {
                EventUtils.onEventShowFail(entity);
                showcallback(false);
            }
            if (listener != null) {
                listener.onError("GDT RewardVideo ErrorCode" + error.GetErrorCode() + " Msg:" + error.GetErrorMsg());
            }
            Debug.unityLogger.Log("AdManager", entity.adPlatform + " 激励视频 Error Group" + entity.codeGroup + " Code" + " " + error.GetErrorCode() + " msg" + error.GetErrorMsg());

        }

        public void OnRewarded() {
            // Earning the reward is recorded as ad completion; the caller's listener gets no call
            // here.
            EventUtils.onEventAdComplete(entity);
        }

        public void OnVideoCached() {
            if (isLoad) {
                EventUtils.onEventPullSuccess(entity);
                // Must use the same key as playCacheRewardAd, or cached ads cannot be found when
                // played.
                gdtAdUtils.SetRewardVideoAd(entity.codeGroup + entity.slotName, rewardVideo);
                loadcallback(entity);
            }
        }

        public void OnVideoCompleted() {
        }
    }


}
