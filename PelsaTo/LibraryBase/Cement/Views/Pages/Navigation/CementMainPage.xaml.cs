using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryBase.Cement.Views.Pages.Navigation
{
    /// <summary>
    /// Página principal del módulo de cemento: el menú lateral y, como detalle, la página a la que
    /// se navega después de ella.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CementMainPage : MasterDetailPage
    {
        public CementMainPage()
        {
            InitializeComponent();
        }
    }
}
