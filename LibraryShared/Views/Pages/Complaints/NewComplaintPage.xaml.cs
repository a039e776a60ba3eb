using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages.Complaints
{
    /// <summary>
    /// Reclamo nuevo; Prism le asigna el view model del módulo.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewComplaintPage : ContentPage
    {
        public NewComplaintPage()
        {
            InitializeComponent();
        }
    }
}
