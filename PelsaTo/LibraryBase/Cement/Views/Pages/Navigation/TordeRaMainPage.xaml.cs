/*
 * A master-detail main page that, each time it appears, sets its detail pane's background to the
 * application-wide GreenColor resource.
 */
using LibraryShared.Views.Navigation;
using Xamarin.Forms;

namespace LibraryBase.Cement.Views.Pages.Navigation
{
    //No se usa Flyout por incompatibilidad con PRISM
    [System.Obsolete("No se usa Flyout por incompatibilidad con PRISM")]
    public partial class TordeRaMainPage : MasterDetailPage
    {
        public TordeRaMainPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The lookup throws if GreenColor is missing from the application resources, and the
            // cast throws if that entry is not a Color.
            Detail.BackgroundColor = (Color)Application.Current.Resources["GreenColor"];
        }
    }
}
