using System;
using Domain.Concreto.Clasess;
using Xamarin.Forms;

namespace LibraryShared.Classes.Components.Timer
{
    /// <summary>
    /// Cuenta regresiva con un tic por segundo en el hilo principal (Device.StartTimer). El tiempo
    /// restante se calcula desde la hora de fin, así un tic atrasado no alarga la oferta.
    /// </summary>
    public class TimerComponent : ITimerComponent
    {
        #region Attributes
        /// <summary>
        /// Por debajo de este tiempo la cuenta se muestra en rojo.
        /// </summary>
        private static readonly TimeSpan _redLimit = TimeSpan.FromMinutes(1);

        private DateTime _endTime;
        private TimeSpan _totalTime;
        private TimeSpan _remainTime;
        private TimerStatusEnum _state = TimerStatusEnum.Green;
        private bool _isRunning;
        private bool _started;
        private Action _action;

        /// <summary>
        /// Cambia con cada inicio y cada parada, para que el tic de una cuenta anterior se detenga.
        /// </summary>
        private int _generation;
        #endregion

        #region Events
        /// <summary>
        /// Quien se suscribe cuando la cuenta ya se inició recibe de una vez el tiempo que queda,
        /// sin esperar el siguiente tic.
        /// </summary>
        public event Action Action
        {
            add
            {
                _action += value;
                if (_started) value?.Invoke();
            }
            remove
            {
                _action -= value;
            }
        }
        #endregion

        #region Properties
        public TimeSpan RemainTime => _remainTime;

        public TimerStatusEnum State => _state;

        public bool IsRunning => _isRunning;
        #endregion

        #region Methods
        public void Start(int seconds)
        {
            int generation = ++_generation;
            _totalTime = TimeSpan.FromSeconds(Math.Max(0, seconds));
            _endTime = DateTime.UtcNow + _totalTime;
            _isRunning = true;
            _started = true;
            Update();
            _action?.Invoke();

            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // Una cuenta detenida o reiniciada deja de repetir su tic.
                if (generation != _generation || !_isRunning) return false;

                Update();
                if (_remainTime == TimeSpan.Zero) _isRunning = false;

                _action?.Invoke();
                return _isRunning;
            });
        }

        public void Stop()
        {
            _generation++;
            _isRunning = false;
        }

        /// <summary>
        /// Calcula el tiempo restante en segundos enteros y su color: rojo por debajo de un minuto,
        /// naranja por debajo de la mitad del tiempo total y verde en otro caso.
        /// </summary>
        private void Update()
        {
            double seconds = Math.Round((_endTime - DateTime.UtcNow).TotalSeconds);
            _remainTime = seconds > 0 ? TimeSpan.FromSeconds(seconds) : TimeSpan.Zero;

            if (_remainTime < _redLimit)
                _state = TimerStatusEnum.Red;
            else if (_remainTime.Ticks < _totalTime.Ticks / 2)
                _state = TimerStatusEnum.Orange;
            else
                _state = TimerStatusEnum.Green;
        }
        #endregion
    }
}
