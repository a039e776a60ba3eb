using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Partials
{
    /// <summary>
    /// Barra de título de las páginas del pedido: el módulo y "INICIO", que ejecuta el
    /// GoHomeCommand de su contexto (un NavTitleSharedViewModel).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavTitleShared : ContentView
    {
        public NavTitleShared()
        {
            InitializeComponent();
        }
    }
}
