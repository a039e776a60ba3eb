/*
 * A Xamarin.Forms content page whose whole layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaTo.Views.Pages.TordeRa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TordeRaHomePage : ContentPage
    {
        public TordeRaHomePage()
        {
            // Builds the XAML-declared controls, which must exist before any code uses them.
            InitializeComponent();
        }
    }
}
