using System;
using Common.Base.Exceptions;

namespace Common.Concreto.Exceptions
{
    /// <summary>
    /// Error al sincronizar los datos locales con el servicio.
    /// </summary>
    public class SyncErrorException : GeneralException
    {
        public SyncErrorException(string message) : base(message) { }

        public SyncErrorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
