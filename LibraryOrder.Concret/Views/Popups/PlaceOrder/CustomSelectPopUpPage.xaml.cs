using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Popups.PlaceOrder
{
    /// <summary>
    /// Lista emergente para elegir un elemento de la lista recibida en "Source".
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomSelectPopUpPage : PopupPage
    {
        public CustomSelectPopUpPage()
        {
            InitializeComponent();
        }
    }
}
