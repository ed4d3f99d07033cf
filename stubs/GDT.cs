// Stand-in for Tencent's GDT ad SDK (Tencent.GDT) and the SDK demo's helpers, an ad service that
// cannot run here. A load answers at once: an error when the codeId is empty, else loaded. A show
// plays through at once with a real show's callbacks in order. Views "on screen" are a list.
using System.Collections.Generic;
using UnityEngine;

namespace Tencent.GDT
{
    public class AdError
    {
        private int code;
        private string msg;
        public AdError(int code, string msg) { this.code = code; this.msg = msg; }
        public int GetErrorCode() { return code; }
        public string GetErrorMsg() { return msg; }
    }

    public class AdSize
    {
        public const int FULL_WIDTH = -1;
        public const int AUTO_HEIGHT = -2;
        public int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>What GetAndroidNativeView hands to AndroidDemoUtils.ShowView.</summary>
    public class NativeView { public string name; }

    public abstract class GDTAd
    {
        protected string codeId;
        protected NativeView view;
        protected GDTAd(string codeId, string kind) { this.codeId = codeId; view = new NativeView { name = kind + " " + codeId }; }

        /// <summary>True, after telling the listener, when the ad cannot be loaded.</summary>
        protected bool NoAd(System.Action<AdError> onError)
        {
            if (!string.IsNullOrEmpty(codeId)) return false;
            onError(new AdError(4001, "no ad: empty codeId"));
            return true;
        }

        public NativeView GetAndroidNativeView() { return view; }
        public void CloseAd() { AndroidDemoUtils.views.Remove(view); }
    }

    public interface IRewardVideoAdListener
    {
        void OnAdLoaded(); void OnVideoCached(); void OnError(AdError error);
        void OnAdShown(); void OnAdExposured(); void OnRewarded(); void OnVideoCompleted(); void OnAdClosed();
    }

    public class RewardVideoAd : GDTAd
    {
        private IRewardVideoAdListener listener;
        public bool muted;
        public RewardVideoAd(string codeId) : base(codeId, "reward") { }
        public void SetListener(IRewardVideoAdListener listener) { this.listener = listener; }
        public void SetVideoMuted(bool muted) { this.muted = muted; }
        public void LoadAd()
        {
            if (NoAd(listener.OnError)) return;
            listener.OnAdLoaded();
            listener.OnVideoCached();
        }
        public void ShowAD()
        {
            listener.OnAdShown(); listener.OnAdExposured(); listener.OnRewarded(); listener.OnVideoCompleted(); listener.OnAdClosed();
        }
    }

    public interface IUnifiedInterstitialAdListener
    {
        void OnAdLoaded(); void OnError(AdError error); void OnAdShown(); void OnAdExposured();
        void OnVideoStarted(); void OnVideoCompleted(); void OnAdClosed();
    }

    public class UnifiedInterstitialAd : GDTAd
    {
        private IUnifiedInterstitialAdListener listener;
        public bool muted;
        public UnifiedInterstitialAd(string codeId) : base(codeId, "interstitial") { }
        public void SetListener(IUnifiedInterstitialAdListener listener) { this.listener = listener; }
        public void SetVideoMuted(bool muted) { this.muted = muted; }
        public void LoadAd() { if (!NoAd(listener.OnError)) listener.OnAdLoaded(); }
        public void LoadFullScreenAd() { LoadAd(); }
        public void Show() { listener.OnAdShown(); listener.OnAdExposured(); }
        public void ShowFullScreenAd()
        {
            listener.OnAdExposured(); listener.OnVideoStarted(); listener.OnVideoCompleted(); listener.OnAdClosed();
        }
    }

    public interface IUnifiedBannerAdListener { void OnAdLoaded(); void OnError(AdError error); }

    public class UnifiedBannerAd : GDTAd
    {
        private IUnifiedBannerAdListener listener;
        /// <summary>
        /// This stub ignores the size, which the SDK uses to lay out the banner.
        /// </summary>
        public UnifiedBannerAd(string codeId, AdSize size) : base(codeId, "banner") { }
        public void SetListener(IUnifiedBannerAdListener listener) { this.listener = listener; }
        public void LoadAndShowAd() { if (!NoAd(listener.OnError)) listener.OnAdLoaded(); }
    }

    public interface INativeExpressAdListener
    {
        void OnAdLoaded(List<NativeExpressAdView> adList); void OnError(AdError error);
        void OnAdViewRenderSuccess(NativeExpressAdView adView);
    }

    public class NativeExpressAd : GDTAd
    {
        private INativeExpressAdListener listener;
        /// <summary>
        /// The size is ignored here too.
        /// </summary>
        public NativeExpressAd(string codeId, AdSize size) : base(codeId, "feed") { }
        public void SetListener(INativeExpressAdListener listener) { this.listener = listener; }
        public void LoadAd(int count)
        {
            if (NoAd(listener.OnError)) return;
            var list = new List<NativeExpressAdView>();
            for (int i = 0; i < count; i++) list.Add(new NativeExpressAdView(codeId, listener));
            listener.OnAdLoaded(list);
        }
    }

    public class NativeExpressAdView : GDTAd
    {
        private INativeExpressAdListener listener;
        public NativeExpressAdView(string codeId, INativeExpressAdListener listener) : base(codeId, "feed") { this.listener = listener; }
        /// <summary>
        /// This stub always gives false, where the SDK tells whether the loaded ad is a video.
        /// </summary>
        public bool IsVideoAd() { return false; }
        /// <summary>
        /// This stub's body is empty, so no video is preloaded.
        /// </summary>
        public void PreloadVideo() { }
        public void Render() { listener.OnAdViewRenderSuccess(this); }
    }

    public interface ISplashAdListener { void OnAdPresent(); void OnAdDismissed(); void OnNoAd(AdError error); }

    public class SplashAd : GDTAd
    {
        private ISplashAdListener listener;
        public SplashAd(string codeId) : base(codeId, "splash") { }
        public void SetListener(ISplashAdListener listener) { this.listener = listener; }
        public void LoadAndShowAd()
        {
            if (NoAd(listener.OnNoAd)) return;
            listener.OnAdPresent();
            listener.OnAdDismissed();
        }
    }

    /// <summary>The SDK demo's helper: keeps the views that are on screen.</summary>
    public static class AndroidDemoUtils
    {
        public static List<NativeView> views = new List<NativeView>();
        /// <summary>
        /// This stub ignores atBottom and places nothing; it only records the view once in the
        /// list.
        /// </summary>
        public static void ShowView(NativeView view, bool atBottom)
        {
            Debug.Log("AndroidDemoUtils.ShowView " + view.name);
            if (!views.Contains(view)) views.Add(view);
        }
    }

    public static class Constants { public const string tagForLog = "GDT"; }
}
