/*
 * Supplies the brand icon font's family name for the running platform, plus one glyph code to use
 * as label text with that font. FontName works out the name again on every read through a platform
 * switch, with no caching.
 */
using Xamarin.Forms;

namespace Seltavan.Forms.UI.Constants
{
    public static class FontAwesomeBrands
    {
        public const string FacebookF = "\uf39e";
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
                    return "Font Awesome 5 Brands-Regular-400.otf#Font Awesome 5 Brands Regular";

                case Device.iOS:
                    return "Font Awesome 5 Brands Regular";

                default:
                    // Assuming all other platforms are UWP
                    return "Assets/Fonts/Font Awesome 5 Brands-Regular-400.otf#Font Awesome 5 Brands";
            }
        }
    }
}
