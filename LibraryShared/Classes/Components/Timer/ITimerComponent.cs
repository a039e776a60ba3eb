using System;
using Domain.Concreto.Clasess;

namespace LibraryShared.Classes.Components.Timer
{
    /// <summary>
    /// Cuenta regresiva de la oferta de entrega. Se comparte entre la selección de la opción y la
    /// confirmación del pedido, que ven el mismo tiempo restante.
    /// </summary>
    public interface ITimerComponent
    {
        /// <summary>
        /// Se lanza al iniciar la cuenta y en cada segundo mientras corre; quien se suscribe con la
        /// cuenta ya iniciada lo recibe de una vez.
        /// </summary>
        event Action Action;

        /// <summary>
        /// Tiempo que queda; llega a cero cuando la cuenta termina y conserva su valor al detenerla.
        /// </summary>
        TimeSpan RemainTime { get; }

        /// <summary>
        /// Color de la cuenta según el tiempo que queda.
        /// </summary>
        TimerStatusEnum State { get; }

        /// <summary>
        /// Indica si la cuenta está corriendo.
        /// </summary>
        bool IsRunning { get; }

        /// <summary>
        /// Inicia la cuenta regresiva desde el número de segundos dado.
        /// </summary>
        /// <param name="seconds">Segundos de vigencia de la oferta.</param>
        void Start(int seconds);

        /// <summary>
        /// Detiene la cuenta sin cambiar el tiempo restante.
        /// </summary>
        void Stop();
    }
}
