/*
 * Holds glyph codes for the solid icon font and resolves that font's family name per platform. A
 * Label or Button shows an icon by pairing one of these strings with FontName.
 */
using Xamarin.Forms;

namespace Seltavan.Forms.UI.Constants
{
    public static class FontAwesomeSolid
    {
        /// <summary>
        /// Each constant is a single character that renders as the intended icon only when the
        /// control's FontFamily is set to FontName.
        /// </summary>
        public const string Wrench = "\uf0ad";
        public const string Font = "\uf031";
        public const string StopCircle = "\uf28d";
        public const string PauseCircle = "\uf28b";
        public const string PlayCircle = "\uf144";
        public const string Image = "\uf03e";
        public const string Save = "\uf0c7";

        public static string FontName
        {
            get
            {
                return GetFontName();
            }
        }

        private static string GetFontName()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return "Font Awesome 5 Free-Solid-900.otf#Font Awesome 5 Free Solid";

                case Device.iOS:
                    return "Font Awesome 5 Free Solid";

                default:
                    // Assuming all other platforms are UWP
                    return "Assets/Fonts/Font Awesome 5 Free-Solid-900.otf#Font Awesome 5 Free";
            }
        }
    }
}
