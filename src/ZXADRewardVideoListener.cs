/// <summary>
/// 激励视频回调
/// </summary>
public interface ZXADRewardVideoListener
{
    /// <summary>
    /// Gets the slot's AdEntity, which AdUtils.RewardListener passes to its action.
    /// </summary>
    void onAdClose(AdEntity entity);
    void onAdShow();
    void onAdVideoBarClick();
    void onError(string errorMsg);
    void onSuccess();
}
