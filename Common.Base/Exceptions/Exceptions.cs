using System;

namespace Common.Base.Exceptions
{
    /// <summary>
    /// Error general de la aplicación.
    /// </summary>
    public class GeneralException : Exception
    {
        public GeneralException() { }

        public GeneralException(string message) : base(message) { }

        public GeneralException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Error controlado de un servicio web: su mensaje se muestra al usuario.
    /// </summary>
    public class WsControlledErrorException : GeneralException
    {
        public string Title { get; }

        public WsControlledErrorException(string message) : base(message) { }

        public WsControlledErrorException(string message, string title) : base(message)
        {
            Title = title;
        }
    }

    /// <summary>
    /// Error en la respuesta de un servicio web.
    /// </summary>
    public class WSErrorException : GeneralException
    {
        public WSErrorException() : base("En este momento presentamos una intermitencia en el servicio. Intenta nuevamente") { }

        public WSErrorException(string message) : base(message) { }

        public WSErrorException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// El usuario inició sesión pero no puede continuar (por ejemplo, sin perfil).
    /// </summary>
    public class UserLoginControlledException : GeneralException
    {
        public UserLoginControlledException(string message) : base(message) { }
    }
}
