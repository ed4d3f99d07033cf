/*
 * Wires demo UI buttons to the AdManager singleton, with a load handler and a show or play handler
 * for each ad format. Each pair passes the same slot name from the private string fields, and
 * every show call also passes "test". The nested listener classes keep a reference to this
 * component. They report each callback they receive by overwriting the RewardAdResult text, so
 * that Text must be assigned before any listener fires. The full-screen listener also asks
 * AdManager to cache another full-screen ad as soon as one is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdDemo : MonoBehaviour {
    /// <summary>
    /// Slot names handed to AdManager; a load handler and its matching show or play handler read
    /// the same field, so editing one value affects both calls.
    /// </summary>
    private string Banner = "banner";
    private string Splash = "splash";
    private string Feed = "bigimage";
    private string FullVideo = "fullvideo";
    private string Reward = "video";
    private  string Interstitial = "Interstitial";

	/// <summary>
	/// Shared status label written by every nested listener, so it shows whichever ad callback
	/// arrived last; if it is unassigned, the first callback throws a NullReferenceException.
	/// </summary>
	public Text RewardAdResult;

 
    public void OnClickLoadRewardAd() {
        AdManager.Instance.LoadCacheRewardVideoAd(Reward);
    }

    public void OnClickPlayRewardAd() {
        // A fresh RewardAdListener per play ties that play's callbacks to this component's label.
        AdManager.Instance.PlayCacheRewardVideoAd(Reward, "test", new RewardAdListener(this));
    }


    private void LoadNextVideo() {
		Debug.unityLogger.Log("开启子线程");
		// 获取广告，填入广告位id
		AdManager.Instance.LoadCacheRewardVideoAd(Reward);
	}

    public void OnClickInitAd() {
        // The init callback body is empty, so nothing in this component waits for or reacts to
        // initialisation finishing.
        AdManager.Instance.InitAd((cb)=> {
             
        });
    }

    public void OnClickPlaySplshAd() {
        // The splash request takes no slot name, unlike every other format here, and gets its
        // listener at load time rather than at a separate show step.
        AdManager.Instance.LoadSplashAd(new SplashAdListener(this)); 
    }

    public void OnClickLoadBannerAd() {
        AdManager.Instance.LoadCacheBannerAd(Banner);
    }

    public void OnClickShowBannerAd() {
        AdManager.Instance.ShowCacheBannerAd(Banner, "test"); 
    }

    public void OnClickCloseBanner() { 
        AdManager.Instance.CloseBannerAd(); 
    }

    public void OnClickLoadFeed() {
        AdManager.Instance.LoadCacheFeedAd(Feed);
        Debug.unityLogger.Log("GetAd1");
    }

    private void OnApplicationFocus(bool focus) {
        Debug.unityLogger.Log("OnApplicationFocus"+focus);
    }

    private void OnApplicationPause(bool pause) { 
        Debug.unityLogger.Log("OnApplicationPause"+pause); 
    }

    public void OnClickShowFeed() {
        AdManager.Instance.ShowCacheFeedAd(Feed, "test");
    }

    public void OnClickCloseFeed() {
        AdManager.Instance.CloseFeedAd();
    }

    public void OnClickLoadInterAd() { 
        AdManager.Instance.LoadCacheInterstitialAd(Interstitial); 
    }

    public void OnClickPlayInterAd() {
        AdManager.Instance.PlayCacheInterstitialAd(Interstitial, "test"); 
    }

    public void OnClickLoadFullScreeVideoAd() { 
        AdManager.Instance.LoadCacheFSVideoAd(FullVideo); 
    }

    public void OnClickPlayFullScreeVideoAd() {
        AdManager.Instance.PlayCacheFSVideoAd(FullVideo, "test", new FullScreenAdListener(this));
    }


    // 广告回调
    public sealed class RewardAdListener:ZXADRewardVideoListener{
        private AdDemo demo;

        public RewardAdListener(AdDemo demo) {
            this.demo = demo;
        }
        public void onAdClose(AdEntity entity) {
            demo.RewardAdResult.text = "Reward onAdClose";
        }

        public void onAdShow() {
            demo.RewardAdResult.text = "Reward onAdShow";
        }

        public void onAdVideoBarClick() {
            demo.RewardAdResult.text = "Reward onAdVideoBarClick";
        }

        public void onError(string errorMsg) {
            demo.RewardAdResult.text = "Reward onError" + errorMsg;
        }

        public void onSuccess() {
            demo.RewardAdResult.text = "Reward onSuccess";
        }
    }

    /// <summary>
    /// onLastError leaves the label unchanged, so the previous splash status stays visible.
    /// </summary>
    private sealed class SplashAdListener : ZXADSplashListener {
        AdDemo demo;

        public SplashAdListener(AdDemo demo) {
            this.demo = demo;
        }
        public void onAdShow() {
            demo.RewardAdResult.text = "开屏展示";
        }

        public void onAdSkip() {
            demo.RewardAdResult.text = "开屏跳过";
        }

        public void onError(string errorMsg) {
            demo.RewardAdResult.text = "开屏错误" + errorMsg;
        }

        public void onLastError() {
           
        }
    }

    /// <summary>
    /// Besides updating the label, this listener triggers a new full-screen load on each show; its
    /// onError writes a fixed string without the message text.
    /// </summary>
    private sealed class FullScreenAdListener: ZXADFullScreenVideoListener {
        private AdDemo demo;

        public FullScreenAdListener(AdDemo demo) {
            this.demo = demo;
        }

        public void onAdClose() {
            demo.RewardAdResult.text = "FullScreenVideoAD onAdClose";
        }

        /// <summary>
        /// Starts loading the next full-screen ad as soon as one is shown, so the cache is refilled
        /// for the next play.
        /// </summary>
        public void onAdShow() {
            // demo.FullVideo is reachable because a nested class can read the outer class's
            // private members; the reload request is issued before the label changes.
            AdManager.Instance.LoadCacheFSVideoAd(demo.FullVideo);


            demo.RewardAdResult.text = "FullScreenVideoAD onAdShow";
        }

        public void onAdSkip() {
            demo.RewardAdResult.text = "FullScreenVideoAD onAdSkip";
        }

        public void onAdVideoBarClick() {
            demo.RewardAdResult.text = "FullScreenVideoAD onAdVideoBarClick";
        }

        public void onError(string errorMsg) {
            demo.RewardAdResult.text = "FullScreenVideoAD onError";
        }

        public void onSuccess() {
            demo.RewardAdResult.text = "FullScreenVideoAD onSuccess";
        }
    }
}
