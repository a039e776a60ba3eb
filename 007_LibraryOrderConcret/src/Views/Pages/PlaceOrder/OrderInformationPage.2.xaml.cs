using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderInformationPage : ContentPage
    {
        public OrderInformationPage()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, which creates quantityEntry; the header then
            // shows only while the entry has focus.
            quantityEntry.Focused += QuantityEntry_Focused;
            quantityEntry.Unfocused += QuantityEntry_Unfocused;
        }

        private void QuantityEntry_Unfocused(object sender, FocusEventArgs e)
        {
            this.QuantityContainerHeader.IsVisible = false;
        }

        private void QuantityEntry_Focused(object sender, FocusEventArgs e)
        {
            this.QuantityContainerHeader.IsVisible = true;
        }
    }
}
