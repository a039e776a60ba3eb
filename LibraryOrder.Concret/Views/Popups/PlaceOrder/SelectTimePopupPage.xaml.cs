using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Popups.PlaceOrder
{
    /// <summary>
    /// Lista emergente de la hora de entrega: la hora y luego sus minutos disponibles.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectTimePopupPage : PopupPage
    {
        public SelectTimePopupPage()
        {
            InitializeComponent();
        }
    }
}
