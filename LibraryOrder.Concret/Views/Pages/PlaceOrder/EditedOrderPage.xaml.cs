/*
 * Xamarin.Forms page that, on disappearing, shows the stored parent page again.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditedOrderPage : ContentPage {
        Page _parentPage;

        protected override void OnDisappearing() {
            base.OnDisappearing();
            // With no parent stored, leaving the page unhides nothing.
            if (_parentPage != null)
                _parentPage.IsVisible = true;
        }
    }
}
