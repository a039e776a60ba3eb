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
    /// Lista emergente de la hora de entrega: primero la hora, luego uno de sus minutos
    /// disponibles; devuelve la hora elegida a la página anterior como "SelectedTime" (TimeSpan).
    /// </summary>
    public class SelectTimePopupPageViewModel : ViewModelBase
    {
        #region Fields

        private Dictionary<int, List<string>> _schedule;

        private ICollection<SelectTimeItemViewModel> _hours;

        private ICollection<SelectTimeItemViewModel> _minutes;

        #endregion

        #region Properties

        /// <summary>
        /// Horas con algún minuto disponible.
        /// </summary>
        public ICollection<SelectTimeItemViewModel> Hours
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
        public ICollection<SelectTimeItemViewModel> Minutes
        {
            get => _minutes;
            set
            {
                if (Equals(_minutes, value)) return;
                _minutes = value;
                OnPropertyChanged(nameof(Minutes));
            }
        }

        public DelegateCommand CloseCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo SelectTimePopupPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public SelectTimePopupPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            CloseCommand = new DelegateCommand(CloseCommandExecute);
            Minutes = new ObservableCollection<SelectTimeItemViewModel>();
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
            Hours = new ObservableCollection<SelectTimeItemViewModel>(hours.Select(hour => new SelectTimeItemViewModel(hour.ToString("00", CultureInfo.InvariantCulture), () => SelectHour(hour))));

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

            Minutes = new ObservableCollection<SelectTimeItemViewModel>(times.Select(time => new SelectTimeItemViewModel(time.ToString(@"hh\:mm", CultureInfo.InvariantCulture), () => SelectTime(time))));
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

        /// <summary>
        /// Vuelve con la hora elegida. IsBusy evita que un segundo toque vuelva atrás dos veces.
        /// </summary>
        private async void SelectTime(TimeSpan time)
        {
            if (IsBusy) return;
            IsBusy = true;
            await NavigationService.GoBackAsync(new NavigationParameters { { "SelectedTime", time } });
            IsBusy = false;
        }

        /// <summary>
        /// Cierra la lista sin elegir hora.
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
    /// Hora o minuto de la lista emergente: su texto y el comando que lo elige.
    /// </summary>
    public class SelectTimeItemViewModel
    {
        #region Constructor

        public SelectTimeItemViewModel(string text, Action select)
        {
            Text = text;
            SelectCommand = new DelegateCommand(select);
        }

        #endregion

        #region Properties

        public string Text { get; }

        public DelegateCommand SelectCommand { get; }

        #endregion
    }
}
