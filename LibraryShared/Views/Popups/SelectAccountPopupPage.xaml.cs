using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Popups
{
    /// <summary>
    /// Lista emergente para elegir un elemento; Prism le asigna su view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectAccountPopupPage : PopupPage
    {
        public SelectAccountPopupPage()
        {
            InitializeComponent();
        }
    }
}
