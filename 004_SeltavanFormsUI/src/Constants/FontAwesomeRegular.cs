/*
 * Gives the regular-weight icon font's family name for the running platform and holds no glyph
 * constants. Android gets a file#family string, iOS the family name alone, and every other
 * platform an Assets/Fonts path with a family suffix.
 */
using Xamarin.Forms;

namespace Seltavan.Forms.UI.Constants
{
    public static class FontAwesomeRegular
    {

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
                    return "Font Awesome 5 Free-Regular-400.otf#Font Awesome 5 Free Regular" ;

                case Device.iOS:
                    return "Font Awesome 5 Free Regular";

                default:
                    // Assuming all other platforms are UWP
                    return "Assets/Fonts/Font Awesome 5 Free-Regular-400.otf#Font Awesome 5 Free";
            }
        }
    }
}
