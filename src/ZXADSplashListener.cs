/// <summary>
/// 开屏广告回调
/// </summary>
public interface ZXADSplashListener
{
    void onAdShow();
    void onAdSkip();
    void onError(string errorMsg);

    /// <summary>
    /// The last platform tried has failed too.
    /// </summary>
    void onLastError();
}
