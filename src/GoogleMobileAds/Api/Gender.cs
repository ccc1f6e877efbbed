namespace GoogleMobileAds.Api
{
    // Represents a user's gender.
    public enum Gender
    {
        /// <summary>
        /// Used when the user's gender is not given.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
