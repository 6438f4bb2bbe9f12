namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the native ad type or ad format.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so default(NativeAdType) is CustomTemplate.
        /// </summary>
        CustomTemplate = 0
    };
}
