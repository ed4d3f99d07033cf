/*
 * Keeps one AdEntity per slot name, filled by InitAd from the server's ad config. Every load, show
 * and play call looks up its slot and passes the entity to the matching GDT util, which is a
 * singleton for each ad type. InitAd has to succeed before any slot call; until then every lookup
 * misses, is only logged, and nothing loads. Results are written to the log under the tag
 * "AdManager", not returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ad entry point. InitAd fetches the ad config from the game server; every other call takes a slot
/// name, finds its AdEntity and hands it to the GDT util for that ad type.
/// </summary>
public class AdManager {
    private const string TAG = "AdManager";

    /// <summary>
    /// Created when the class is first used; the private constructor leaves this as the only
    /// instance.
    /// </summary>
    private static AdManager singleInstance = new AdManager();
    private Dictionary<string, AdEntity> adEntityMap = new Dictionary<string, AdEntity>();

    private AdManager() {
    }

    public static AdManager Instance {
        get { return singleInstance; }
    }

    public void InitAd(Action<bool> callback) {
        // HttpTool._Get is synchronous, so the callback has run before InitAd returns.
        HttpTool.Instance._Get(NetConfig.URL_AD_CONFIG, null, (List<AdEntity> result) => {
            foreach (AdEntity entity in result) {
                // A later entry with the same slotName overwrites an earlier one. A second InitAd
                // also keeps old slots that are missing from the new config.
                adEntityMap[entity.slotName] = entity;
            }
            Debug.unityLogger.Log(TAG, "InitAd " + adEntityMap.Count + " slots");
            callback(true);
        }, (code, msg) => {
            Debug.unityLogger.Log(TAG, "InitAd fail " + code + " " + msg);
            callback(false);
        });
    }

    /// <summary>
    /// Hands the slot's AdEntity to use; a name with no config is logged and nothing is loaded.
    /// </summary>
    private void WithAdEntity(string name, Action<AdEntity> use) {
        if (adEntityMap.ContainsKey(name)) {
            use(adEntityMap[name]);
        } else {
            Debug.unityLogger.Log(TAG, name + " 没有广告配置");
        }
    }

    /// <summary>
    /// Builds the result callback. For example, LogResult("video", "play level")(true) logs "video
    /// play level True".
    /// </summary>
    private Action<bool> LogResult(string name, string action) {
        return (success) => Debug.unityLogger.Log(TAG, name + " " + action + " " + success);
    }

    public void LoadCacheRewardVideoAd(string name) {
        // The reward loader reports the loaded ad object, so a non-null object is logged as
        // success.
        WithAdEntity(name, (entity) => GDTRewardAdUtil.Instance.LoadCacheRewardAd(entity, (loaded) => LogResult(name, "load")(loaded != null)));
    }

    public void PlayCacheRewardVideoAd(string name, string scene, ZXADRewardVideoListener listener) {
        WithAdEntity(name, (entity) => GDTRewardAdUtil.Instance.playCacheRewardAd(entity, listener, LogResult(name, "play " + scene)));
    }

    public void LoadSplashAd(ZXADSplashListener listener) {
        // The splash slot name is fixed as "splash", so no caller chooses it.
        WithAdEntity("splash", (entity) => GDTSplashAdUtil.Instance.LoadSplashAd(entity, listener));
    }

    public void LoadCacheBannerAd(string name) {
        WithAdEntity(name, (entity) => GDTBannerAdUtil.Instance.LoadCacheBannerAd(entity, LogResult(name, "load")));
    }

    public void ShowCacheBannerAd(string name, string scene) {
        WithAdEntity(name, (entity) => GDTBannerAdUtil.Instance.ShowCacheBannerAd(entity, LogResult(name, "show " + scene)));
    }

    public void CloseBannerAd() {
        // Closing needs no slot, so it works even before InitAd.
        GDTBannerAdUtil.Instance.CloseBannerAd();
    }

    public void LoadCacheFeedAd(string name) {
        WithAdEntity(name, (entity) => GDTFeedAdUtil.Instance.LoadCacheFeedAd(entity, LogResult(name, "load")));
    }

    public void ShowCacheFeedAd(string name, string scene) {
        WithAdEntity(name, (entity) => GDTFeedAdUtil.Instance.ShowCacheFeedAd(entity, LogResult(name, "show " + scene)));
    }

    public void CloseFeedAd() {
        GDTFeedAdUtil.Instance.CloseFeedAd();
    }

    public void LoadCacheInterstitialAd(string name) {
        WithAdEntity(name, (entity) => GDTInterstitialAdUtil.Instance.LoadCacheInterstitialAd(entity, LogResult(name, "load")));
    }

    public void PlayCacheInterstitialAd(string name, string scene) {
        WithAdEntity(name, (entity) => GDTInterstitialAdUtil.Instance.PlayCacheInterstitialAd(entity, LogResult(name, "play " + scene)));
    }

    public void LoadCacheFSVideoAd(string name) {
        WithAdEntity(name, (entity) => GDTFullScreenAdUtil.Instance.LoadCacheFullScreenVideoAd(entity, (loaded) => LogResult(name, "load")(loaded != null)));
    }

    public void PlayCacheFSVideoAd(string name, string scene, ZXADFullScreenVideoListener listener) {
        WithAdEntity(name, (entity) => GDTFullScreenAdUtil.Instance.PlayCacheFullScreenVideoAd(entity, listener, LogResult(name, "play " + scene)));
    }
}
