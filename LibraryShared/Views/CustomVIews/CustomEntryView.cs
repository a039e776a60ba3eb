using Xamarin.Forms;

namespace LibraryShared.Views.CustomVIews
{
    /// <summary>
    /// Campo de texto de la aplicación.
    /// </summary>
    public class CustomEntryView : Entry
    {
    }
}
