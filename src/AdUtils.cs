using System;

/// <summary>
/// Shortcuts over AdManager for the game's screens.
/// </summary>
public class AdUtils
{
    /// <summary>
    /// Plays the cached "video" reward ad; action gets the entity once the ad is closed, and the
    /// next ad is loaded then.
    /// </summary>
    public static void PlayRewardAd(string scene, Action<AdEntity> action)
    {
        AdManager.Instance.PlayCacheRewardVideoAd("video", scene, new RewardListener(action));
    }

    private sealed class RewardListener : ZXADRewardVideoListener
    {
        private Action<AdEntity> action;

        public RewardListener(Action<AdEntity> action)
        {
            this.action = action;
        }

        public void onAdClose(AdEntity entity)
        {
            action(entity);
            AdManager.Instance.LoadCacheRewardVideoAd("video");
        }

        public void onAdShow() { }

        public void onAdVideoBarClick() { }

        public void onError(string errorMsg) { }

        public void onSuccess() { }
    }
}
