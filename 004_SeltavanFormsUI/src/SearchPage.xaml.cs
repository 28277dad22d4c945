/*
 * Builds the search page from its XAML and hides the navigation bar.
 */
using Xamarin.Forms;

using Seltavan.Forms.UI.Constants;

namespace Seltavan.Forms.UI
{
    public partial class SearchPage : ContentPage
    {
        public SearchPage()
        {
            InitializeComponent();

            // Applies only when a NavigationPage hosts this page.
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
