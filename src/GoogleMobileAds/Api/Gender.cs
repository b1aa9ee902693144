namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A gender enum of values {UNKNOWN, MALE, FEMALE} that represents the user's
    /// gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Values are explicit, and Unknown is 0 as the default.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
