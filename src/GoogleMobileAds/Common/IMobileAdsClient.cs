namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The interface of the mobile ads environment.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initialize the Google Mobile Ads SDK.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Sets the application-level volume as a nonnegative floating-point number.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets the app-level mute state.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets whether app should be paused on background or not.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
