/*
 * Code-behind for a second popup page whose content is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Popups.PlaceOrder
{
    public partial class SelectProductUsePopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public SelectProductUsePopupPage()
        {
            // Loads the layout declared in the XAML.
            InitializeComponent();
        }
    }
}
