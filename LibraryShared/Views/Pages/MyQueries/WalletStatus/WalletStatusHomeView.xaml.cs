using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Entradas del estado de cartera (detalle, anticipos, exportar); su contexto es un
    /// WalletStatusHomeViewModelBase que asigna el view model de la página de consultas.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalletStatusHomeView : ContentView
    {
        public WalletStatusHomeView()
        {
            InitializeComponent();
        }
    }
}
