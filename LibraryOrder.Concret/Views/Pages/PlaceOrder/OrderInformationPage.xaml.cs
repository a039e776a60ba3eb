/*
 * Builds the order-information page from XAML, hooks the quantity entry's focus events, and moves
 * focus to an entry when its header grid sends the event.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderInformationPage : ContentPage
    {
        public OrderInformationPage()
        {
            // Layout errors are printed rather than thrown, so construction continues.
            try
            {
                InitializeComponent();

            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
            }

            quantityEntry.Focused += QuantityEntry_Focused;
            quantityEntry.Unfocused += QuantityEntry_Unfocused;
        }
        private void FocusHeaderEntry(object sender, System.EventArgs e)
        {
            var grid = (Grid)sender;

            // Grids other than the two headers leave focus unchanged.
            if (grid == QuantityContainerHeader)
                quantityEntry.Focus();

            else if (grid == IntervalContainerHeader)
                intervalEntry.Focus();

        }
    }
}
