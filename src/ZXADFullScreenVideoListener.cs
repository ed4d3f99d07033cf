/// <summary>
/// 全屏视频回调
/// </summary>
public interface ZXADFullScreenVideoListener
{
    /// <summary>
    /// Unlike the reward-video listener, onAdClose here gets no AdEntity.
    /// </summary>
    void onAdClose();
    void onAdShow();
    void onAdSkip();
    void onAdVideoBarClick();
    void onError(string errorMsg);
    void onSuccess();
}
