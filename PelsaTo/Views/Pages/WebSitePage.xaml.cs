using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaTo.Views.Pages
{
    /// <summary>
    /// Muestra en un WebView la dirección recibida; Prism le asigna su view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebSitePage : ContentPage
    {
        public WebSitePage()
        {
            InitializeComponent();
        }
    }
}
