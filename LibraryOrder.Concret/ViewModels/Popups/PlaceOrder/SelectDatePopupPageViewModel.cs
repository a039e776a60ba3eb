using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using LibraryShared.ViewModels.Popups;
using Prism.Navigation;

namespace LibraryOrder.Concret.ViewModels.Popups.PlaceOrder
{
    /// <summary>
    /// Lista emergente de las fechas de entrega habilitadas; devuelve la elegida a la página
    /// anterior como "SelectedDate".
    /// </summary>
    public class SelectDatePopupPageViewModel : SelectPopupPageViewModelBase
    {
        #region Fields

        private ICollection<SelectItemViewModel> _dates;

        #endregion

        #region Properties

        /// <summary>
        /// Fechas que se pueden elegir.
        /// </summary>
        public ICollection<SelectItemViewModel> Dates
        {
            get => _dates;
            set
            {
                if (Equals(_dates, value)) return;
                _dates = value;
                OnPropertyChanged(nameof(Dates));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo SelectDatePopupPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public SelectDatePopupPageViewModel(INavigationService navigationService) : base(navigationService)
        {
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
            Dates = new ObservableCollection<SelectItemViewModel>(dates.Select(date => new SelectItemViewModel(date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                () => GoBackWith(new NavigationParameters { { "SelectedDate", date } }))));
        }

        #endregion
    }
}
