using LibraryOrder.Concret.ViewModels.Pages.PlaceOrder;
using Xamarin.Forms;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    public partial class OrderInformationPage : ContentPage
    {
        private void QuantityEntry_Unfocused(object sender, FocusEventArgs e)
        {
            this.QuantityContainerHeader.IsVisible = false;

            // Al salir del campo se recalculan el intervalo y el ajuste de la cantidad escrita.
            (BindingContext as OrderInformationPageViewModel)?.Order?.UnfocusedQuantityCommand.Execute(null);
        }

        private void QuantityEntry_Focused(object sender, FocusEventArgs e)
        {
            this.QuantityContainerHeader.IsVisible = true;
        }
    }
}
