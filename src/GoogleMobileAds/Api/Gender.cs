namespace GoogleMobileAds.Api
{
    /// <summary>
    #pragma warning disable 1574
    /// Represents a gender, which can be passed to 
    /// <see cref="AdRequest.Builder.setGender:"/>.
    #pragma warning restore 1574
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female,
    }
}
