/*
 * Builds the page's XAML-declared controls, then binds them to a new view model that receives this
 * page.
 */
using LibraryOrder.Concret.ViewModels.Pages.PlaceOrder;
using Xamarin.Forms;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    public partial class EditOrderPage : ContentPage
    {

        public EditOrderPage()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the XAML-declared bindings resolve against this
            // view model.
            BindingContext = new EditOrderViewModel(this);
        }

    }
}
