using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Popups
{
    /// <summary>
    /// Base de las listas emergentes: vuelven a la página anterior con lo elegido, o sin nada al
    /// cerrarlas. IsBusy evita que un segundo toque vuelva atrás dos veces.
    /// </summary>
    public abstract class SelectPopupPageViewModelBase : ViewModelBase
    {
        public DelegateCommand CloseCommand { get; }

        protected SelectPopupPageViewModelBase(INavigationService navigationService) : base(navigationService)
        {
            CloseCommand = new DelegateCommand(() => GoBackWith(null));
        }

        /// <summary>
        /// Vuelve a la página anterior con los parámetros dados (ninguno al cerrar).
        /// </summary>
        protected async void GoBackWith(INavigationParameters parameters)
        {
            if (IsBusy) return;
            IsBusy = true;
            await NavigationService.GoBackAsync(parameters);
            IsBusy = false;
        }
    }
}
