namespace Seltavan.Common.Enum
{
    /// <summary>
    /// Screen orientation a page asks for when it is entered.
    /// </summary>
    public enum ScreenOrientation
    {
        Portrait,
        Landscape
    }
}
