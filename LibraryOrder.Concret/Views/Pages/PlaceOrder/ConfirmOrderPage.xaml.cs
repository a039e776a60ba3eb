using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmOrderPage : ContentPage
    {
        public ConfirmOrderPage()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();

            // Each trip of the loads list is drawn with the row template built in code
            // (ConfirmOrderPage.TripTemplate.xaml.cs).
            BindableLayout.SetItemTemplate(trips, new DataTemplate(() => new TripTemplate().LoadDataTemplate()));
        }
    }
}
