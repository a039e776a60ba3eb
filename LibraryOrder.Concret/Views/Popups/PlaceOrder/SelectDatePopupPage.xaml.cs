using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Popups.PlaceOrder
{
    /// <summary>
    /// Lista emergente de las fechas de entrega habilitadas.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectDatePopupPage : PopupPage
    {
        public SelectDatePopupPage()
        {
            InitializeComponent();
        }
    }
}
