/*
 * Plain data for a sign-up request with no checks of its own; the caller fills it.
 */
using System.Collections.Generic;
using Base.Infraestructure.DTO.Application;
using Common.Base.Enum;

namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Registro de un usuario nuevo.
    /// </summary>
    public class RegisterUserDTO
    {
        public string Email { get; set; }

        public string Name { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        public string Nit { get; set; }

        /// <summary>
        /// This is a second NIT field beside Nit, and nothing here compares the two.
        /// </summary>
        public string VerifyNit { get; set; }

        public string DocumentNumber { get; set; }

        public int CityId { get; set; }

        /// <summary>
        /// This list is null until assigned, since it has no initializer.
        /// </summary>
        public List<RoleApplicationDTO> RolesList { get; set; }

        public bool TermsAndConditions { get; set; }

        /// <summary>
        /// When unset, this holds the enum's zero value.
        /// </summary>
        public TipoNegocioEnum TypeEnum { get; set; }
    }
}
