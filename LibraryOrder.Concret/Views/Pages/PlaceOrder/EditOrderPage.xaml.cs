using System;
using LibraryOrder.Concret.ViewModels.Pages.PlaceOrder;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditOrderPage : ContentPage
    {
        /// <summary>
        /// Both header grids share this handler; the sender picks which entry gets
        /// focus.
        /// </summary>
        void FocusHeaderEntry(object sender, EventArgs e)
        {
            // Throws if the sender is not a Grid.
            Grid grid = (Grid)sender;
            if (grid == QuantityContainerHeader)
            {
                quantityEntry.Focus();
            }
            else if (grid == IntervalContainerHeader)
            {
                intervalEntry.Focus();
            }
        }

        /// <summary>
        /// Al salir del campo de cantidad se recalculan el intervalo y el ajuste de la cantidad
        /// escrita.
        /// </summary>
        private void QuantityEntry_Unfocused(object sender, FocusEventArgs e)
        {
            (BindingContext as EditOrderViewModel)?.Order?.UnfocusedQuantityCommand.Execute(null);
        }
    }
}
