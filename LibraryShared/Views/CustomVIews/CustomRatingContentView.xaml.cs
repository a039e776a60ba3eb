using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.CustomVIews
{
    /// <summary>
    /// Calificación de la experiencia: puntaje de 0 a 10 y envío. Su BindingContext es un
    /// CustomRatingContentViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomRatingContentView : ContentView
    {
        public CustomRatingContentView()
        {
            InitializeComponent();
        }
    }
}
