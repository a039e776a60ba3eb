/*
 * Holds the data to register a user: contact and document fields, Nit and VerifyNit as separate
 * strings, a city id, the requested roles, terms acceptance and a TipoNegocioEnum type.
 */
using Common.Base.Enum;
using Domain.Base.Models.PortalLogin;
using System.Collections.Generic;

namespace Domain.Base.Models.User
{
    public class RegisterUserModel
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Nit { get; set; }
        public string VerifyNit { get; set; }
        public string DocumentNumber { get; set; }
        public int CityId { get; set; }
        public List<RoleModel> RolesList { get; set; }
        public bool TermsAndConditions { get; set; }
        public TipoNegocioEnum TypeEnum { get; set; }
    }
}
