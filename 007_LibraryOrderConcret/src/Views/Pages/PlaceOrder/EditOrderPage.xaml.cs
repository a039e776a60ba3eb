using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditOrderPage : ContentPage
    {
        public EditOrderPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both header grids share this handler despite its name; the sender picks which entry gets
        /// focus.
        /// </summary>
        void FocusQuantityEntry(object sender, EventArgs e)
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
    }
}
