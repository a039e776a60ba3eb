using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages
{
    /// <summary>
    /// Avisa que el usuario no tiene permisos para una aplicación; Prism le asigna su view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestPermissionPage : ContentPage
    {
        public RequestPermissionPage()
        {
            InitializeComponent();
        }
    }
}
