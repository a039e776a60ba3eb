/*
 * Code-behind for a popup page whose layout is defined in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Popups.PlaceOrder
{
    public partial class SelectProductPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public SelectProductPopupPage()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
