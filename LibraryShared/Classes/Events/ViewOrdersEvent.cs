using Prism.Events;

namespace LibraryShared.Classes.Events
{
    /// <summary>
    /// Se publica para ver los pedidos; el texto filtra la lista.
    /// </summary>
    public class ViewOrdersEvent : PubSubEvent<string>
    {
    }
}
