/*
 * Defines a Xamarin.Forms page that loads its layout from XAML when constructed.
 */
using Xamarin.Forms;

namespace PelsaTo.Views.Pages
{
  public partial class InitialPage : ContentPage
  {
    public InitialPage()
    {
      InitializeComponent();
    }
  }
}
