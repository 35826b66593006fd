namespace Ads
{
    /// <summary>
    /// State of the Unity rewarded video, switched by the Unity Ads listener's callbacks.
    /// </summary>
    public enum UnityRewardAdState
    {
        None,
        VideoReady,
        VideoDone,
        SkippedPlayback,
        HasError
    }
}
