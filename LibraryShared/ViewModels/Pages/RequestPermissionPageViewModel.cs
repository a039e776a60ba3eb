using System;
using Common.Base.Enum;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages
{
    /// <summary>
    /// Página que avisa que el usuario no tiene permisos para ingresar a una aplicación (Concreto o
    /// Cemento) y lo lleva a la pantalla de permisos.
    /// </summary>
    public class RequestPermissionPageViewModel : ViewModelBase
    {
        #region Fields

        private const string ConcretApplicationId = "85777315-719A-4D46-B69F-D36385E39533";

        private const string CementApplicationId = "CA31FB0D-EB1A-4D69-B94D-C5971735F656";

        private string _appId;

        private RolesEnum? _requestRole;

        private string _message;

        #endregion

        #region Properties

        /// <summary>
        /// Id de la aplicación a la que no se tiene acceso.
        /// </summary>
        public string AppId
        {
            get => _appId;
            set
            {
                if (string.Equals(_appId, value, StringComparison.Ordinal)) return;
                _appId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Rol que pidió la página de origen, si lo envió.
        /// </summary>
        public RolesEnum? RequestRole
        {
            get => _requestRole;
            set
            {
                if (_requestRole == value) return;
                _requestRole = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Mensaje que se muestra al usuario.
        /// </summary>
        public string Message
        {
            get => _message;
            set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal)) return;
                _message = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand RequestPermissionsCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo RequestPermissionPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public RequestPermissionPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            RequestPermissionsCommand = new DelegateCommand(RequestPermissionsCommandExecute);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Lee "AppId" (la aplicación) y, si viene, "RequestRole" (el rol pedido).
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            AppId = parameters.GetValue<string>("AppId");
            RequestRole = parameters.GetValue<RolesEnum?>("RequestRole");

            Message = $"No tienes permisos para ingresar a {GetApplicationName(AppId)}.";
        }

        #endregion

        #region Private Methods

        private async void RequestPermissionsCommandExecute()
        {
            await NavigationService.NavigateAsync("PermissionsNitListPage");
        }

        /// <summary>
        /// Nombre de la aplicación según su id; otro id se nombra "esta aplicación".
        /// </summary>
        private static string GetApplicationName(string appId)
        {
            if (string.Equals(appId, ConcretApplicationId, StringComparison.OrdinalIgnoreCase)) return "Concreto";
            if (string.Equals(appId, CementApplicationId, StringComparison.OrdinalIgnoreCase)) return "Cemento";
            return "esta aplicación";
        }

        #endregion
    }
}
