/*
 * Shows a splash ad for a slot in one step: a new SplashAd is given a listener, then loaded and
 * shown at once. The listener turns GDT's callbacks into EventUtils events, log lines under the
 * "GDT" tag, and calls on the game's ZXADSplashListener.
 */
using UnityEngine;
using Tencent.GDT;

/// <summary>
/// Splash ads are loaded and shown in one call, with no cache. GDT is the last platform tried, so a
/// failure here also reports onLastError.
/// </summary>
public class GDTSplashAdUtil {
    private static GDTSplashAdUtil singleInstance = new GDTSplashAdUtil();

    private GDTSplashAdUtil() {
    }

    public static GDTSplashAdUtil Instance {
        get { return singleInstance; }
    }

    public void LoadSplashAd(AdEntity entity, ZXADSplashListener listener) {
        // Each call builds a new SplashAd, so nothing is cached between splashes.
        SplashAd ad = new SplashAd(entity.codeId);
        ad.SetListener(new SplashAdListener(entity, listener));
        ad.LoadAndShowAd();
    }

    private sealed class SplashAdListener : ISplashAdListener {
        private AdEntity entity;
        private ZXADSplashListener listener;

        public SplashAdListener(AdEntity entity, ZXADSplashListener listener) {
            this.entity = entity;
            this.listener = listener;
        }

        public void OnAdPresent() {
            // Load and show are one step, so a present counts as both a pull success and a show
            // success.
            EventUtils.onEventPullSuccess(entity);
            EventUtils.onEventShowSuccess(entity);
            Debug.unityLogger.Log(Constants.tagForLog, "OnAdPresent");
            listener.onAdShow();
        }

        public void OnAdDismissed() {
            EventUtils.onEventAdComplete(entity);
            Debug.unityLogger.Log(Constants.tagForLog, "OnAdDismissed");
            listener.onAdSkip();
        }

        public void OnNoAd(AdError error) {
            EventUtils.onEventPullFail(entity, error.GetErrorCode() + "", error.GetErrorMsg());
            Debug.unityLogger.Log(Constants.tagForLog, "OnNoAd" + error.GetErrorMsg());
            listener.onError(error.GetErrorMsg());
            // onError comes first with the message, then onLastError, since no other platform is
            // left to try.
            listener.onLastError();
        }
    }
}
