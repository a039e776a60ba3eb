using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryBase.Cement.Views.Pages.Navigation
{
    /// <summary>
    /// Inicio del módulo de cemento; aún no tiene pantallas.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CementContainerPage : ContentPage
    {
        public CementContainerPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Muestra las pantallas del módulo que quedaron pendientes; la llama el inicio al aparecer.
        /// </summary>
        public static void ShowModals()
        {
            // El módulo de cemento aún no tiene pantallas: no hay nada que mostrar.
        }
    }
}
