/*
 * Builds email validation errors; each property read creates a new Error wrapping a
 * WsControlledErrorException with a user-facing message.
 */
using Domain.Base.Core.Primitives;
using Common.Base.Exceptions;

namespace Domain.Base.ValueObjects.Errors
{
    public class Email
    {
        public static Error InvalidEmail =>
            new Error(new WsControlledErrorException("Debe ingresar un email válido"));
        public static Error EmptyEmail =>
            new Error(new WsControlledErrorException("El campo email no puede estar vacío"));
    }
}
