using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages.Complaints
{
    /// <summary>
    /// Historial de reclamos; Prism le asigna el view model del módulo.
    /// </summary>
    /// <remarks>
    /// La lista usa StatusBadgeView de LibraryShared.Concret, que esta biblioteca no referencia:
    /// el XAML de esta página se lee al crearla y no al compilar, cuando ese ensamblado ya está
    /// cargado en la aplicación.
    /// </remarks>
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class ComplaintConsultPage : ContentPage
    {
        public ComplaintConsultPage()
        {
            InitializeComponent();
        }
    }
}
