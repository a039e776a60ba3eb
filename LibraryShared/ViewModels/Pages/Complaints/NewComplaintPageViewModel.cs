using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.Base.ValueObjects;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels.Domain.Complaint;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages.Complaints
{
    /// <summary>
    /// Base del reclamo nuevo: proyecto, producto, categoría y asunto en cascada, el mensaje, el
    /// teléfono y el correo de contacto, el envío y la confirmación con el código del reclamo.
    /// Cada módulo da las listas, el proyecto y el asunto elegidos, y el envío.
    /// </summary>
    public abstract class NewComplaintPageViewModel : ViewModelBase
    {
        #region Constants

        private const string ProductParameter = "SelectedProduct";

        private const string CategoryParameter = "SelectedCategory";

        private const string SubjectParameter = "SubjectSelected";

        private const string SelectProjectTitle = "SELECCIONA TU PROYECTO";

        private const string SelectProductTitle = "SELECCIONA EL PRODUCTO";

        private const string SelectCategoryTitle = "SELECCIONA LA CATEGORÍA";

        private const string SelectSubjectTitle = "SELECCIONA EL ASUNTO";

        private const string MissingProjectMessage = "Debe seleccionar un proyecto";

        private const string MissingProductMessage = "Debe seleccionar un producto";

        private const string MissingCategoryMessage = "Debe seleccionar una categoría";

        private const string MissingSubjectMessage = "Debe seleccionar un asunto";

        private const string MissingMessageMessage = "Debe escribir el mensaje del reclamo";

        #endregion

        #region Fields

        private List<string> _products;

        private string _product;

        private string _category;

        private string _phoneErrorMessage;

        private string _mailErrorMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Proyecto del reclamo.
        /// </summary>
        public abstract object AddressProject { get; set; }

        /// <summary>
        /// Asunto del reclamo, elegido después del producto y la categoría.
        /// </summary>
        public abstract object Subject { get; set; }

        /// <summary>
        /// Nombre del campo de proyecto en la pantalla.
        /// </summary>
        public abstract string ProjectType { get; }

        /// <summary>
        /// Productos sobre los que se puede reclamar.
        /// </summary>
        public List<string> Products
        {
            get => _products;
            set
            {
                if (Equals(_products, value)) return;
                _products = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Producto elegido; al cambiarlo se borran la categoría y el asunto.
        /// </summary>
        public string Product
        {
            get => _product;
            set
            {
                if (string.Equals(_product, value, StringComparison.Ordinal)) return;
                _product = value;
                OnPropertyChanged();
                Category = null;
                ClearSubject();
            }
        }

        /// <summary>
        /// Categoría elegida para el producto; al cambiarla se borra el asunto.
        /// </summary>
        public string Category
        {
            get => _category;
            set
            {
                if (string.Equals(_category, value, StringComparison.Ordinal)) return;
                _category = value;
                OnPropertyChanged();
                ClearSubject();
            }
        }

        /// <summary>
        /// Mensaje del reclamo.
        /// </summary>
        public ComplaintMessageViewModel ComplaintMessage { get; } = new ComplaintMessageViewModel();

        /// <summary>
        /// Teléfono de contacto: 7 o 10 dígitos, sin letras.
        /// </summary>
        public Phone Phone { get; } = new Phone();

        /// <summary>
        /// Correo de contacto.
        /// </summary>
        public Email MailField { get; } = new Email();

        /// <summary>
        /// Error de la última validación del teléfono; null si es válido.
        /// </summary>
        public string PhoneErrorMessage
        {
            get => _phoneErrorMessage;
            set
            {
                if (string.Equals(_phoneErrorMessage, value, StringComparison.Ordinal)) return;
                _phoneErrorMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Error de la última validación del correo; null si es válido.
        /// </summary>
        public string MailErrorMessage
        {
            get => _mailErrorMessage;
            set
            {
                if (string.Equals(_mailErrorMessage, value, StringComparison.Ordinal)) return;
                _mailErrorMessage = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand SelectProjectCommand { get; }

        public DelegateCommand SelectProductCommand { get; }

        public DelegateCommand SelectCategoryCommand { get; }

        public DelegateCommand SelectSubjectCommand { get; }

        public DelegateCommand ValidatePhoneCommand { get; }

        public DelegateCommand ValidateMailCommand { get; }

        public DelegateCommand SendCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo NewComplaintPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        protected NewComplaintPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            SelectProjectCommand = new DelegateCommand(async () => await OpenSelection(GetProjects, null, SelectProjectTitle));
            SelectProductCommand = new DelegateCommand(async () => await OpenSelection(GetProductList, ProductParameter, SelectProductTitle));
            SelectCategoryCommand = new DelegateCommand(SelectCategoryCommandExecute);
            SelectSubjectCommand = new DelegateCommand(SelectSubjectCommandExecute);
            ValidatePhoneCommand = new DelegateCommand(ValidatePhone);
            ValidateMailCommand = new DelegateCommand(ValidateMail);
            SendCommand = new DelegateCommand(SendCommandExecute);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Recibe el producto ("SelectedProduct") y la categoría ("SelectedCategory") elegidos en la
        /// lista. El proyecto ("SelectedAccount") y el asunto ("SubjectSelected") los asigna el
        /// módulo después de esta llamada; por eso la pantalla se entera de ellos un paso después.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (parameters.TryGetValue(ProductParameter, out string product))
            {
                Product = product;
            }
            if (parameters.TryGetValue(CategoryParameter, out string category))
            {
                Category = category;
            }

            await Task.Yield();
            OnPropertyChanged(nameof(AddressProject));
            OnPropertyChanged(nameof(Subject));
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Proyectos que se pueden elegir.
        /// </summary>
        protected abstract Task<List<object>> GetProjects();

        /// <summary>
        /// Categorías del producto elegido.
        /// </summary>
        protected abstract Task<List<string>> GetCategory();

        /// <summary>
        /// Asuntos del producto y la categoría elegidos.
        /// </summary>
        protected abstract Task<List<object>> GetSubject();

        /// <summary>
        /// Envía el reclamo y devuelve el texto de confirmación con su código.
        /// </summary>
        protected abstract Task<string> SendComplaint();

        #endregion

        #region Private Methods

        /// <summary>
        /// Borra el asunto elegido, que depende del producto y la categoría.
        /// </summary>
        private void ClearSubject()
        {
            if (Subject == null) return;
            Subject = null;
            OnPropertyChanged(nameof(Subject));
        }

        private Task<List<object>> GetProductList()
        {
            return Task.FromResult((Products ?? new List<string>()).Cast<object>().ToList());
        }

        private async Task<List<object>> GetCategoryList()
        {
            var categories = await GetCategory();
            return (categories ?? new List<string>()).Cast<object>().ToList();
        }

        private async Task<List<object>> GetSubjectList()
        {
            return await GetSubject() ?? new List<object>();
        }

        /// <summary>
        /// Las categorías dependen del producto; sin él se avisa y no se abre la lista.
        /// </summary>
        private async void SelectCategoryCommandExecute()
        {
            if (string.IsNullOrEmpty(Product))
            {
                await DialogsComponent.Alert(MissingProductMessage, "Aceptar");
                return;
            }
            await OpenSelection(GetCategoryList, CategoryParameter, SelectCategoryTitle);
        }

        /// <summary>
        /// Los asuntos dependen del producto y la categoría; sin ellos se avisa y no se abre la
        /// lista.
        /// </summary>
        private async void SelectSubjectCommandExecute()
        {
            if (string.IsNullOrEmpty(Product) || string.IsNullOrEmpty(Category))
            {
                await DialogsComponent.Alert(string.IsNullOrEmpty(Product) ? MissingProductMessage : MissingCategoryMessage, "Aceptar");
                return;
            }
            await OpenSelection(GetSubjectList, SubjectParameter, SelectSubjectTitle);
        }

        /// <summary>
        /// Abre la lista emergente con los elementos que da <paramref name="getItems"/>; el elegido
        /// vuelve con la clave <paramref name="returnParameter"/> ("SelectedAccount" si es null).
        /// IsBusy evita que un segundo toque abra otra lista.
        /// </summary>
        private async Task OpenSelection(Func<Task<List<object>>> getItems, string returnParameter, string title)
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                List<object> items;
                using (LoadingComponent.Show())
                {
                    items = await getItems();
                }
                var parameters = new NavigationParameters
                {
                    { "AccountList", items },
                    { "ProjectTitle", title }
                };
                if (returnParameter != null)
                {
                    parameters.Add("CustomReturnParameter", returnParameter);
                }
                await NavigationService.NavigateAsync("SelectAccountPopupPage", parameters, true, true);
            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Valida el teléfono con las reglas del objeto de valor y muestra su primer error.
        /// </summary>
        private void ValidatePhone()
        {
            Phone.Value = Phone.Value ?? string.Empty;
            Phone.Validate();
            PhoneErrorMessage = Phone.ErrorCollection.FirstOrDefault()?.Message;
        }

        /// <summary>
        /// Valida el correo con las reglas del objeto de valor y muestra su primer error.
        /// </summary>
        private void ValidateMail()
        {
            MailField.Value = MailField.Value ?? string.Empty;
            MailField.Validate();
            MailErrorMessage = MailField.ErrorCollection.FirstOrDefault()?.Message;
        }

        /// <summary>
        /// Primer dato que falta para enviar el reclamo; null si están todos. El teléfono y el
        /// correo los revisa el envío con sus propios mensajes.
        /// </summary>
        private string GetMissingField()
        {
            if (AddressProject == null) return MissingProjectMessage;
            if (string.IsNullOrEmpty(Product)) return MissingProductMessage;
            if (string.IsNullOrEmpty(Category)) return MissingCategoryMessage;
            if (Subject == null) return MissingSubjectMessage;
            if (ComplaintMessage.IsEmpty) return MissingMessageMessage;
            return null;
        }

        /// <summary>
        /// Valida y envía el reclamo. Un teléfono o correo inválido o vacío detiene el envío con el
        /// mensaje de su objeto de valor. Al registrarse, muestra el código y vuelve a la página
        /// anterior.
        /// </summary>
        private async void SendCommandExecute()
        {
            if (IsBusy) return;

            ValidatePhone();
            ValidateMail();

            var missingField = GetMissingField();
            if (missingField != null)
            {
                await DialogsComponent.Alert(missingField, "Aceptar");
                return;
            }

            try
            {
                IsBusy = true;
                string confirmation;
                using (LoadingComponent.Show())
                {
                    confirmation = await SendComplaint();
                }
                await DialogsComponent.Alert(confirmation, "Aceptar");
                await NavigationService.GoBackAsync();
            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}
