using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryBase.Concret.Views.Pages.Navigation
{
    /// <summary>
    /// Página principal del módulo de concreto: el menú lateral y, como detalle, la página a la que
    /// se navega después de ella.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConcretMainPage : MasterDetailPage
    {
        public ConcretMainPage()
        {
            InitializeComponent();
        }
    }
}
