/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Seltavan.Forms.UI
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerSettingsPage : ContentPage
    {
        public PlayerSettingsPage()
        {
            InitializeComponent();
        }
    }
}
