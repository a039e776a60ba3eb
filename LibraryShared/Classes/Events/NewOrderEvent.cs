using Prism.Events;

namespace LibraryShared.Classes.Events
{
    /// <summary>
    /// Se publica para empezar un pedido nuevo.
    /// </summary>
    public class NewOrderEvent : PubSubEvent
    {
    }
}
