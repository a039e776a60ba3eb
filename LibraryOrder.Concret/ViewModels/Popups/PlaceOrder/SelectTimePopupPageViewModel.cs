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
    /// Lista emergente de la hora de entrega: primero la hora, luego uno de sus minutos
    /// disponibles; devuelve la hora elegida a la página anterior como "SelectedTime" (TimeSpan).
    /// </summary>
    public class SelectTimePopupPageViewModel : SelectPopupPageViewModelBase
    {
        #region Fields

        private Dictionary<int, List<string>> _schedule;

        private ICollection<SelectItemViewModel> _hours;

        private ICollection<SelectItemViewModel> _minutes;

        #endregion

        #region Properties

        /// <summary>
        /// Horas con algún minuto disponible.
        /// </summary>
        public ICollection<SelectItemViewModel> Hours
        {
            get => _hours;
            set
            {
                if (Equals(_hours, value)) return;
                _hours = value;
                OnPropertyChanged(nameof(Hours));
            }
        }

        /// <summary>
        /// Minutos disponibles de la hora elegida, como HH:mm.
        /// </summary>
        public ICollection<SelectItemViewModel> Minutes
        {
            get => _minutes;
            set
            {
                if (Equals(_minutes, value)) return;
                _minutes = value;
                OnPropertyChanged(nameof(Minutes));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo SelectTimePopupPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public SelectTimePopupPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Minutes = new ObservableCollection<SelectItemViewModel>();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Lee "Hours" (las horas, como texto), "Schedule" (los minutos de cada hora) y
        /// "SelectedTime" (la hora ya elegida, TimeSpan.MinValue si no hay), cuya hora queda
        /// abierta con sus minutos.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            _schedule = parameters.GetValue<Dictionary<int, List<string>>>("Schedule") ?? new Dictionary<int, List<string>>();

            var hours = (parameters.GetValue<IList<string>>("Hours") ?? new List<string>())
                .Select(text => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var hour) ? hour : -1)
                .Where(hour => hour >= 0 && hour < 24)
                .ToList();
            Hours = new ObservableCollection<SelectItemViewModel>(hours.Select(hour => new SelectItemViewModel(hour.ToString("00", CultureInfo.InvariantCulture), () => SelectHour(hour))));

            if (parameters.TryGetValue("SelectedTime", out TimeSpan selectedTime) && selectedTime != TimeSpan.MinValue && hours.Contains(selectedTime.Hours))
                SelectHour(selectedTime.Hours);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Muestra los minutos disponibles de la hora elegida.
        /// </summary>
        private void SelectHour(int hour)
        {
            var times = new List<TimeSpan>();
            if (_schedule.TryGetValue(hour, out var minutes) && minutes != null)
            {
                foreach (var minute in minutes)
                {
                    if (TryGetTime(hour, minute, out var time))
                        times.Add(time);
                }
            }

            Minutes = new ObservableCollection<SelectItemViewModel>(times.Select(time => new SelectItemViewModel(time.ToString(@"hh\:mm", CultureInfo.InvariantCulture), () => GoBackWith(new NavigationParameters { { "SelectedTime", time } }))));
        }

        /// <summary>
        /// Un minuto viene como número ("30") o como hora completa ("07:30").
        /// </summary>
        private static bool TryGetTime(int hour, string minute, out TimeSpan time)
        {
            time = TimeSpan.Zero;
            if (string.IsNullOrWhiteSpace(minute))
                return false;

            if (minute.Contains(":"))
                return TimeSpan.TryParse(minute.Trim(), CultureInfo.InvariantCulture, out time);

            if (!int.TryParse(minute.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) || value < 0 || value > 59)
                return false;

            time = new TimeSpan(hour, value, 0);
            return true;
        }

        #endregion
    }
}
