using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditedOrderPage : ContentPage
    {
        public EditedOrderPage()
        {
            // Builds the layout from the compiled markup; named elements exist only afterward.
            InitializeComponent();
        }
    }
}
