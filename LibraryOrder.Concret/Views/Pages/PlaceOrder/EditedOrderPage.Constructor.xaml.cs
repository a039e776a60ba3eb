/*
 * Creates this content page and loads its XAML-defined layout.
 */
using Xamarin.Forms;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    public partial class EditedOrderPage : ContentPage
    {
        public EditedOrderPage()
        {
            // Without this call, controls named in the XAML stay null.
            InitializeComponent();
        }
    }
}
