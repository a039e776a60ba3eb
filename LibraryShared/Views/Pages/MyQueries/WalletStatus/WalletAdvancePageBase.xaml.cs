using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Anticipos del proyecto recibido. Cada módulo la hereda con su view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalletAdvancePageBase : ContentPage
    {
        public WalletAdvancePageBase()
        {
            InitializeComponent();
        }
    }
}
