/*
 * Logs an error under the calling view model's type name and shows its message in an alert.
 */
using System;
using System.Threading.Tasks;
using Common.Base.Exceptions;
using LibraryShared.ViewModels;
using LibraryShared.Views.Controls.Dialogs;

namespace LibraryShared.Classes.Helpers
{
    /// <summary>
    /// Muestra al usuario el error de una operación.
    /// </summary>
    public static class ExceptionHelper
    {
        public static Task Handle(Exception exception, ViewModelBase viewModel)
        {
            Console.Error.WriteLine($"{viewModel?.GetType().Name}: {exception}");
            // Only WsControlledErrorException gives a title; a blank one becomes null, so the
            // alert shows none.
            var title = (exception as WsControlledErrorException)?.Title?.Trim();
            return new DialogsComponent().Alert(exception.Message, "Aceptar", string.IsNullOrEmpty(title) ? null : title);
        }
    }
}
