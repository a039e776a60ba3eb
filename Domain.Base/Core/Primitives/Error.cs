using System;

namespace Domain.Base.Core.Primitives
{
    /// <summary>
    /// A validation error, carried as the exception that is thrown when the invalid value is used.
    /// </summary>
    public class Error
    {
        public Error(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public string Message => Exception?.Message;

        public override string ToString() => Message ?? string.Empty;
    }
}
