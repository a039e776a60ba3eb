using Prism.Events;

namespace LibraryShared.Classes.Events
{
    /// <summary>
    /// Se publica cuando se selecciona la pestaña de toma de pedidos de concreto.
    /// </summary>
    public class SelectOrderPlaceConcreteTabEvent : PubSubEvent
    {
    }
}
