using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Navigation
{
    /// <summary>
    /// Barra de título del inicio y de las páginas de permisos: el nombre de la aplicación.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavbarTordeRa : ContentView
    {
        public NavbarTordeRa()
        {
            InitializeComponent();
        }
    }
}
