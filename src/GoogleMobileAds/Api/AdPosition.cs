namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies position of an ad within a screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is 0, so an unset AdPosition defaults to Top.
        /// </summary>
        Top = 0,

        Bottom = 1,

        TopLeft = 2,

        TopRight = 3,

        BottomLeft = 4,

        BottomRight = 5,

        Center = 6,
    }
}
