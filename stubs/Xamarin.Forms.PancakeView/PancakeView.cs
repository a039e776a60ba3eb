// Stand-in for the Xamarin.Forms.PancakeView package (not served here): only the members PelsaTo uses.
namespace Xamarin.Forms.PancakeView
{
    /// <summary>
    /// Container the XAML uses only with ContentView's own properties (no corners, borders or
    /// shadows are set), so it adds nothing to ContentView.
    /// </summary>
    public class PancakeView : ContentView
    {
    }
}
