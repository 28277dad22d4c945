/*
 * Resolves the platform-specific FontFamily strings for the light and bold condensed text fonts,
 * running the platform switch again on every property read. Both properties follow one pattern and
 * differ only in file and family names.
 */
using Xamarin.Forms;

namespace Seltavan.Forms.UI.Constants
{
    public static class Fonts
    {
        public static string OpenSansLight
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        return "OpenSansCondensed-Light.ttf#Open Sans Condensed Light";

                    case Device.iOS:
                        return "Open Sans Condensed Light";

                    // On this default branch both weights name the same family after the '#', so
                    // only the file path tells light from bold here.
                    default:
                        // Assuming all other platforms are UWP
                        return "Assets/Fonts/OpenSansCondensed-Light.ttf#Open Sans";
                }
            }
        }

        public static string OpenSansBold
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        return "OpenSansCondensed-Bold.ttf#Open Sans Condensed Bold";

                    case Device.iOS:
                        return "Open Sans Condensed Bold";

                    default:
                        // Assuming all other platforms are UWP
                        return "Assets/Fonts/OpenSansCondensed-Bold.ttf#Open Sans";
                }
            }
        }
    }
}
