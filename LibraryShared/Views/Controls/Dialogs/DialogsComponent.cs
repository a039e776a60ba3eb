using System.Threading.Tasks;
using Prism.Common;
using Xamarin.Forms;

namespace LibraryShared.Views.Controls.Dialogs
{
    /// <summary>
    /// Alertas y confirmaciones sobre la página que está en pantalla.
    /// </summary>
    public class DialogsComponent
    {
        private const string AppTitle = "PelsaTo";

        public Task Alert(string message, string accept = "Aceptar", string title = null)
        {
            return CurrentPage.DisplayAlert(title ?? AppTitle, message, accept ?? "Aceptar");
        }

        public Task<bool> Confirm(string message, string accept, string cancel)
        {
            return CurrentPage.DisplayAlert(AppTitle, message, accept, cancel);
        }

        /// <summary>
        /// Alerta general de la aplicación: texto, imagen o ambos.
        /// </summary>
        public Task MirelorAlert(string text, string imageUrl)
        {
            var message = string.IsNullOrEmpty(imageUrl) ? text : $"{text}\n[{imageUrl}]".Trim();
            return CurrentPage.DisplayAlert(AppTitle, message, "Aceptar");
        }

        private static Page CurrentPage => PageUtilities.GetCurrentPage(Application.Current.MainPage);
    }
}
