using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Pages.MyQueries
{
    /// <summary>
    /// Inicio de las consultas: el selector del proyecto y, elegido uno, la vista actual (el estado
    /// de cartera). Cada módulo la hereda con su view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyQueriesHomePageBase : ContentPage
    {
        public MyQueriesHomePageBase()
        {
            InitializeComponent();
        }
    }
}
