using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Navigation
{
    /// <summary>
    /// Menú lateral de las páginas principales; su título y su icono los pone la página que lo
    /// contiene. Aún no tiene opciones.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : ContentPage
    {
        public MasterPage()
        {
            InitializeComponent();
        }
    }
}
