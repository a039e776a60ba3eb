using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryOrder.Concret.ViewModels.Popups.PlaceOrder
{
    /// <summary>
    /// Lista emergente de las fechas de entrega habilitadas; devuelve la elegida a la página
    /// anterior como "SelectedDate".
    /// </summary>
    public class SelectDatePopupPageViewModel : ViewModelBase
    {
        #region Fields

        private ICollection<SelectDateItemViewModel> _dates;

        #endregion

        #region Properties

        /// <summary>
        /// Fechas que se pueden elegir.
        /// </summary>
        public ICollection<SelectDateItemViewModel> Dates
        {
            get => _dates;
            set
            {
                if (Equals(_dates, value)) return;
                _dates = value;
                OnPropertyChanged(nameof(Dates));
            }
        }

        public DelegateCommand CloseCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo SelectDatePopupPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public SelectDatePopupPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            CloseCommand = new DelegateCommand(CloseCommandExecute);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Lee "Dates" (las fechas habilitadas, List&lt;DateTime&gt;); sin fechas la lista queda vacía.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            var dates = parameters.GetValue<IEnumerable<DateTime>>("Dates") ?? Enumerable.Empty<DateTime>();
            Dates = new ObservableCollection<SelectDateItemViewModel>(dates.Select(date => new SelectDateItemViewModel(date, SelectDate)));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Vuelve con la fecha elegida. IsBusy evita que un segundo toque vuelva atrás dos veces.
        /// </summary>
        private async void SelectDate(DateTime date)
        {
            if (IsBusy) return;
            IsBusy = true;
            await NavigationService.GoBackAsync(new NavigationParameters { { "SelectedDate", date } });
            IsBusy = false;
        }

        /// <summary>
        /// Cierra la lista sin elegir fecha.
        /// </summary>
        private async void CloseCommandExecute()
        {
            if (IsBusy) return;
            IsBusy = true;
            await NavigationService.GoBackAsync();
            IsBusy = false;
        }

        #endregion
    }

    /// <summary>
    /// Fecha de la lista emergente: la fecha, su texto y el comando que la elige.
    /// </summary>
    public class SelectDateItemViewModel
    {
        #region Constructor

        public SelectDateItemViewModel(DateTime date, Action<DateTime> select)
        {
            Date = date;
            Text = date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            SelectCommand = new DelegateCommand(() => select(date));
        }

        #endregion

        #region Properties

        public DateTime Date { get; }

        public string Text { get; }

        public DelegateCommand SelectCommand { get; }

        #endregion
    }
}
