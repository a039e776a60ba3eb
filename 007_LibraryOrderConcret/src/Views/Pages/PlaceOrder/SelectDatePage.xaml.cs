using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    public partial class SelectDatePage : ContentPage
    {
        public SelectDatePage()
        {
            // Loads the XAML, which declares no content, so the page starts empty.
            InitializeComponent();
        }
    }
}
