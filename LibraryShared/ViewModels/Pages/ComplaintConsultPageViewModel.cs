using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels.Domain.Complaint;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages
{
    /// <summary>
    /// Base del historial de reclamos: filtros por proyecto, código de reclamo y rango de fechas,
    /// la lista de reclamos encontrados y el paso a un reclamo nuevo. Cada módulo da la lista de
    /// proyectos, la consulta y la navegación al reclamo nuevo.
    /// </summary>
    public abstract class ComplaintConsultPageViewModel : ViewModelBase
    {
        #region Constants

        private const string SelectProjectTitle = "SELECCIONA TU PROYECTO";

        private const string NoComplaintsMessage = "No se encontraron reclamos con los filtros seleccionados.";

        private const string InvalidDateRangeMessage = "La fecha inicial no puede ser posterior a la fecha final.";

        #endregion

        #region Fields

        private bool _isDateFilterEnabled;

        private DateTime _initialDate = DateTime.Today.AddMonths(-1);

        private DateTime _endDate = DateTime.Today;

        private ObservableCollection<ComplaintHistoryItemViewModel> _complaints = new ObservableCollection<ComplaintHistoryItemViewModel>();

        private string _resultMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Nombre del filtro de proyecto en la pantalla.
        /// </summary>
        public abstract string ProjectTitle { get; }

        /// <summary>
        /// Proyecto elegido como filtro; sin proyecto se consultan todos.
        /// </summary>
        public abstract object Address { get; set; }

        /// <summary>
        /// Código de reclamo que se busca; vacío no filtra.
        /// </summary>
        public abstract string ComplaintId { get; set; }

        /// <summary>
        /// Indica si el rango de fechas filtra la consulta.
        /// </summary>
        public bool IsDateFilterEnabled
        {
            get => _isDateFilterEnabled;
            set
            {
                if (_isDateFilterEnabled == value) return;
                _isDateFilterEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fecha inicial del rango elegida en la pantalla.
        /// </summary>
        public DateTime InitialDate
        {
            get => _initialDate;
            set
            {
                if (_initialDate == value) return;
                _initialDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fecha final del rango elegida en la pantalla.
        /// </summary>
        public DateTime EndDate
        {
            get => _endDate;
            set
            {
                if (_endDate == value) return;
                _endDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fecha inicial del filtro; null cuando no se filtra por fechas.
        /// </summary>
        public DateTime? InitialDateFilter => IsDateFilterEnabled ? InitialDate.Date : (DateTime?)null;

        /// <summary>
        /// Fecha final del filtro; null cuando no se filtra por fechas.
        /// </summary>
        public DateTime? EndDateFilter => IsDateFilterEnabled ? EndDate.Date : (DateTime?)null;

        /// <summary>
        /// Reclamos encontrados con los filtros.
        /// </summary>
        public ObservableCollection<ComplaintHistoryItemViewModel> Complaints
        {
            get => _complaints;
            set
            {
                if (Equals(_complaints, value)) return;
                _complaints = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Aviso cuando la consulta no encuentra reclamos; null si hay resultados.
        /// </summary>
        public string ResultMessage
        {
            get => _resultMessage;
            set
            {
                if (string.Equals(_resultMessage, value, StringComparison.Ordinal)) return;
                _resultMessage = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand SelectProjectCommand { get; }

        public DelegateCommand SearchCommand { get; }

        public DelegateCommand NewComplaintCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo ComplaintConsultPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        protected ComplaintConsultPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            SelectProjectCommand = new DelegateCommand(SelectProjectCommandExecute);
            SearchCommand = new DelegateCommand(async () => await LoadComplaints());
            NewComplaintCommand = new DelegateCommand(GoToNewComplaint);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Consulta el historial cada vez que la página aparece por navegación: al entrar, al
        /// volver de la lista de proyectos y al volver de un reclamo nuevo. La consulta espera a
        /// que el módulo termine su OnNavigatedTo, porque allí asigna el proyecto recibido.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            await Task.Yield();
            await LoadComplaints();
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Reclamos que cumplen los filtros actuales.
        /// </summary>
        public abstract Task<ObservableCollection<ComplaintHistoryItemViewModel>> GetComplaintList();

        /// <summary>
        /// Proyectos que se ofrecen como filtro.
        /// </summary>
        public abstract Task<List<object>> GetProyets();

        /// <summary>
        /// Abre la pantalla de reclamo nuevo.
        /// </summary>
        protected abstract void GoToNewComplaint();

        #endregion

        #region Private Methods

        /// <summary>
        /// Consulta el historial con los filtros. Un rango con la fecha inicial después de la final
        /// no se consulta.
        /// </summary>
        private async Task LoadComplaints()
        {
            if (IsBusy) return;

            if (IsDateFilterEnabled && InitialDate.Date > EndDate.Date)
            {
                await DialogsComponent.Alert(InvalidDateRangeMessage, "Aceptar");
                return;
            }

            try
            {
                IsBusy = true;
                using (LoadingComponent.Show())
                {
                    Complaints = await GetComplaintList() ?? new ObservableCollection<ComplaintHistoryItemViewModel>();
                }
                ResultMessage = Complaints.Count == 0 ? NoComplaintsMessage : null;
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
        /// Abre la lista de proyectos; el elegido vuelve como "SelectedAccount".
        /// </summary>
        private async void SelectProjectCommandExecute()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                List<object> projects;
                using (LoadingComponent.Show())
                {
                    projects = await GetProyets();
                }
                var parameters = new NavigationParameters
                {
                    { "AccountList", projects },
                    { "ProjectTitle", SelectProjectTitle }
                };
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

        #endregion
    }
}
