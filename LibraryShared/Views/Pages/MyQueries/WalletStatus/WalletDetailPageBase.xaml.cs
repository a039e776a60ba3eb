using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Detalle de cartera del proyecto recibido. Cada módulo la hereda con su view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalletDetailPageBase : ContentPage
    {
        public WalletDetailPageBase()
        {
            InitializeComponent();
        }
    }
}
