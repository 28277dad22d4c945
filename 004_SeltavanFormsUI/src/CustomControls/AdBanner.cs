/*
 * A plain View that carries a banner size choice and an ad unit id as ordinary, non-bindable
 * properties, and paints itself in the accent color.
 */
using Xamarin.Forms;

namespace Seltavan.Forms.UI.CustomControls
{
    public class AdBanner : View
    {
        public BannerSizes BannerSize { get; set; }
        public string AdUnitId { get; set; }
        public enum BannerSizes
        {
            StandardBanner, LargeBanner, MediumRectangle, FullBanner, LeaderBoard, SmartBannerPortrait
        }

        public AdBanner()
        {
            BackgroundColor = Color.Accent;
        }
    }
}
