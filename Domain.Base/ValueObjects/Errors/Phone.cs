/*
 * Builds phone validation errors; each property read creates a new Error wrapping a
 * WsControlledErrorException with a user-facing message.
 */
using Domain.Base.Core.Primitives;
using Common.Base.Exceptions;

namespace Domain.Base.ValueObjects.Errors
{
    public class Phone
    {
        public static Error InvalidPhone =>
            new Error(new WsControlledErrorException("Debe ingresar un teléfono válido"));

        public static Error EmptyPhone =>
            new Error(new WsControlledErrorException("El campo teléfono no puede estar vacío"));
    }
}
