using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Exportación del estado de cuenta en PDF o en Excel. Cada módulo la hereda con su view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalletExportPageBase : ContentPage
    {
        public WalletExportPageBase()
        {
            InitializeComponent();
        }
    }
}
