namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The banner position for the ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions banner at top (status bar) and centered horizontally.
        /// </summary>
        Top,

        /// <summary>
        /// Positions banner at bottom (above soft buttons) and centered horizontally.
        /// </summary>
        Bottom
    }
}
