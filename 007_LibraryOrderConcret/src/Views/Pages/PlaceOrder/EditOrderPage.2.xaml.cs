using LibraryOrder.Concret.ViewModels.Pages.PlaceOrder;
using LibraryShared.Views.CustomVIews;
using Xamarin.CommunityToolkit.UI.Views;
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
            // Set after InitializeComponent so the markup's elements exist before the view model
            // receives this page.
            BindingContext = new EditOrderViewModel(this);
        }

    }
}
