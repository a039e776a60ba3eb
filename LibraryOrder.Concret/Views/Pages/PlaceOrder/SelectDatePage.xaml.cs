using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    public partial class SelectDatePage : ContentPage
    {
        public SelectDatePage()
        {
            // Loads the XAML: the offer countdown, the product and the delivery options by day.
            InitializeComponent();
        }
    }
}
