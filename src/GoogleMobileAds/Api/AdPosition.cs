namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions that a <c>BannerView</c> can be displayed at.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// <c>BannerView</c> positioned at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// <c>BannerView</c> positioned at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// <c>BannerView</c> positioned at the top-left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// <c>BannerView</c> positioned at the top-right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// <c>BannerView</c> positioned at the bottom-left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// <c>BannerView</c> positioned at the bottom-right of the screen.
        /// </summary>
        BottomRight,
    }
}
