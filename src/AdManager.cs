using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ad entry point. InitAd fetches the ad config from the game server; every other call takes a slot
/// name, finds its AdEntity and hands it to the GDT util for that ad type.
/// </summary>
public class AdManager {
    private const string TAG = "AdManager";

    private static AdManager singleInstance = new AdManager();
    private Dictionary<string, AdEntity> adEntityMap = new Dictionary<string, AdEntity>();

    private AdManager() {
    }

    public static AdManager Instance {
        get { return singleInstance; }
    }

    public void InitAd(Action<bool> callback) {
        HttpTool.Instance._Get(NetConfig.URL_AD_CONFIG, null, (List<AdEntity> result) => {
            foreach (AdEntity entity in result) {
                adEntityMap[entity.slotName] = entity;
            }
            Debug.unityLogger.Log(TAG, "InitAd " + adEntityMap.Count + " slots");
            callback(true);
        }, (code, msg) => {
            Debug.unityLogger.Log(TAG, "InitAd fail " + code + " " + msg);
            callback(false);
        });
    }

    private AdEntity GetAdEntity(string name) {
        if (adEntityMap.ContainsKey(name)) {
            return adEntityMap[name];
        }
        Debug.unityLogger.Log(TAG, name + " 没有广告配置");
        return null;
    }

    private Action<bool> LogResult(string name, string action) {
        return (success) => Debug.unityLogger.Log(TAG, name + " " + action + " " + success);
    }

    public void LoadCacheRewardVideoAd(string name) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTRewardAdUtil.Instance.LoadCacheRewardAd(entity, (loaded) => LogResult(name, "load")(loaded != null));
        }
    }

    public void PlayCacheRewardVideoAd(string name, string scene, ZXADRewardVideoListener listener) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTRewardAdUtil.Instance.playCacheRewardAd(entity, listener, LogResult(name, "play " + scene));
        }
    }

    public void LoadSplashAd(ZXADSplashListener listener) {
        AdEntity entity = GetAdEntity("splash");
        if (entity != null) {
            GDTSplashAdUtil.Instance.LoadSplashAd(entity, listener);
        }
    }

    public void LoadCacheBannerAd(string name) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTBannerAdUtil.Instance.LoadCacheBannerAd(entity, LogResult(name, "load"));
        }
    }

    public void ShowCacheBannerAd(string name, string scene) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTBannerAdUtil.Instance.ShowCacheBannerAd(entity, LogResult(name, "show " + scene));
        }
    }

    public void CloseBannerAd() {
        GDTBannerAdUtil.Instance.CloseBannerAd();
    }

    public void LoadCacheFeedAd(string name) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTFeedAdUtil.Instance.LoadCacheFeedAd(entity, LogResult(name, "load"));
        }
    }

    public void ShowCacheFeedAd(string name, string scene) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTFeedAdUtil.Instance.ShowCacheFeedAd(entity, LogResult(name, "show " + scene));
        }
    }

    public void CloseFeedAd() {
        GDTFeedAdUtil.Instance.CloseFeedAd();
    }

    public void LoadCacheInterstitialAd(string name) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTInterstitialAdUtil.Instance.LoadCacheInterstitialAd(entity, LogResult(name, "load"));
        }
    }

    public void PlayCacheInterstitialAd(string name, string scene) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTInterstitialAdUtil.Instance.PlayCacheInterstitialAd(entity, LogResult(name, "play " + scene));
        }
    }

    public void LoadCacheFSVideoAd(string name) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTFullScreenAdUtil.Instance.LoadCacheFullScreeVideoAd(entity, (loaded) => LogResult(name, "load")(loaded != null));
        }
    }

    public void PlayCacheFSVideoAd(string name, string scene, ZXADFullScreenVideoListener listener) {
        AdEntity entity = GetAdEntity(name);
        if (entity != null) {
            GDTFullScreenAdUtil.Instance.PlayCacheFullScreeVideoAd(entity, listener, LogResult(name, "play " + scene));
        }
    }
}
