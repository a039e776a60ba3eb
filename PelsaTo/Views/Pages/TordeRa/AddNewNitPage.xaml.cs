/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaTo.Views.Pages.TordeRa
{
    public partial class AddNewNitPage : ContentPage
    {
        public AddNewNitPage()
        {
            // Loads the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
