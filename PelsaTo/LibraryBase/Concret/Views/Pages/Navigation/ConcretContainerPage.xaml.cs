using LibraryBase.Concret.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryBase.Concret.Views.Pages.Navigation
{
    /// <summary>
    /// Inicio del módulo de concreto. Las entradas a sus pantallas se agregan en Entries.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConcretContainerPage : ContentPage
    {
        public ConcretContainerPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Muestra las pantallas del módulo que quedaron pendientes; la llama el inicio al aparecer.
        /// </summary>
        public static void ShowModals()
        {
            ConcretContainerPageViewModel.ShowPendingPage();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ShowModals();
        }
    }
}
