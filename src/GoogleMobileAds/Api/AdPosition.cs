namespace GoogleMobileAds.Api
{
    // Represents the position where an ad should be placed.
    public enum AdPosition
    {
        // Place ad at top of screen.
        Top,

        // Place ad at bottom of screen.
        Bottom,

        // Place ad at top left of screen.
        TopLeft,

        // Place ad at top right of screen.
        TopRight,

        // Place ad at bottom left of screen.
        BottomLeft,

        // Place ad at bottom right of screen.
        BottomRight,

        /// <summary>
        /// Place ad at the centre of the screen.
        /// </summary>
        Center
    };
}
