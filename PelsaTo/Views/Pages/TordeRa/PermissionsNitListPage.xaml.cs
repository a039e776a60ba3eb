/*
 * Xamarin.Forms page whose constructor only builds its XAML-declared content through
 * InitializeComponent.
 */
using LibraryShared.Views.Navigation;
using Xamarin.Forms;

namespace PelsaTo.Views.Pages.TordeRa
{
    public partial class PermissionsNitListPage : ContentPage
    {
        public PermissionsNitListPage()
        {
            InitializeComponent();
        }
    }
}
