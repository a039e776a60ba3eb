/*
 * Code-behind for a page whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaTo.Views.Pages.TordeRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PermissionsForApplicationPage : ContentPage
    {
        public PermissionsForApplicationPage()
        {
            // Builds the XAML-declared controls; without this call the page renders empty.
            InitializeComponent();
        }
    }
}
