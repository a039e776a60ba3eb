using Prism.Events;

namespace LibraryShared.Classes.Events
{
    /// <summary>
    /// Se publica cuando el usuario cambia la compañía (NIT) seleccionada.
    /// </summary>
    public class UpdateNitSelected : PubSubEvent
    {
    }
}
