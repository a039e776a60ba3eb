using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    /// <summary>
    /// Entrada del pedido en el módulo de concreto: lleva al catálogo de productos regulares. El
    /// view model viene del registro de navegación.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchProductPage : ContentPage
    {
        public SearchProductPage()
        {
            InitializeComponent();
        }
    }
}
