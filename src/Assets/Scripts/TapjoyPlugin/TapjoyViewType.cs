/// <summary>
/// Constants for different types of Tapjoy views that can be created.
/// </summary>
public enum TapjoyViewType
{
    /// <summary>
    /// Constant for the offerwall view.
    /// </summary>
    OFFERWALL = 0,
    /// <summary>
    /// Constant for the full screen ad view.
    /// </summary>
    FULL_SCREEN_AD = 1,
    /// <summary>
    /// Constant for the daily reward ad view.
    /// </summary>
    DAILY_REWARD_AD = 2,
    /// <summary>
    /// Constant for the video ad view.
    /// </summary>
    VIDEO_AD = 3
}
