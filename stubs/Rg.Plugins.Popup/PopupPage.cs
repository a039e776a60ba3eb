// Stand-in for the Rg.Plugins.Popup package (not served here): only the members PelsaTo uses.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// Base of the app's popups; the app's navigation shows it modally like any other page.
    /// </summary>
    public class PopupPage : ContentPage
    {
    }
}
