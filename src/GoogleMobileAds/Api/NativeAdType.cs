namespace GoogleMobileAds.Api
{
    /// <summary>
    #pragma warning disable 1574
    /// Represents the ad type, which can be passed to 
    /// <see cref="AdLoader.Builder.ForCustomTemplateAd:"/>.
    #pragma warning restore 1574
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only value, used to ask the ad loader for custom template native ads.
        /// </summary>
        CustomTemplate,
    }
}
