namespace GoogleMobileAds.Api
{
    // Represents the location at which to show banner ads.
    public enum AdPosition
    {
        /// <summary>
        /// Banner at the top or bottom edge of the screen.
        /// </summary>
        Top,
        Bottom,
    }
}
