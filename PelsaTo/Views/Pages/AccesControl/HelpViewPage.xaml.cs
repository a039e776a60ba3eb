using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaTo.Views.Pages.AccesControl
{
    /// <summary>
    /// Pagina de Ayuda
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpViewPage : ContentPage
    {
        /// <summary>
        /// Constructor de la pagina de Ayuda
        /// </summary>
        public HelpViewPage()
        {
            // Loads the XAML, where AutowireViewModel attaches the view model that all bindings
            // read.
            InitializeComponent();
        }
    }
}
