/*
 * Holds the Spanish text shown to users when an order is too close to dispatch to be changed.
 */
namespace Domain.Concreto.Clasess.Constants
{
    /// <summary>
    /// Shared user-facing messages.
    /// </summary>
    public static class ConcreteMessages
    {
        /// <summary>
        /// OrderModel.Validate returns this as its out message whenever it returns false.
        /// </summary>
        public const string InvalidOrderProcessByTime = "No es posible realizar el proceso debido a que faltan menos de 3 horas para el despacho del pedido. Deberá comunicarse a la línea 01-8000-000-000 o al 300 000 00 00 desde tu celular para más información.";

    }
}
