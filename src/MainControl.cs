using UnityEngine;

/// <summary>
/// 游戏入口: inits the ads and loads the first reward video and banner.
/// </summary>
public class MainControl : MonoBehaviour
{
    /// <summary>
    /// Banner广告开关
    /// </summary>
    public static bool isBannerOpen = true;

    private void Start()
    {
        AdManager.Instance.InitAd((success) =>
        {
            if (success)
            {
                AdManager.Instance.LoadCacheRewardVideoAd("video");
                AdManager.Instance.LoadCacheBannerAd("banner");
            }
        });
    }
}
