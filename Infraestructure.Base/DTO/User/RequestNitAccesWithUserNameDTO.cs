using System.Collections.Generic;
using Base.Infraestructure.DTO.Application;

namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Solicitud de acceso a los roles de una aplicación para un NIT.
    /// </summary>
    public class RequestNitAccesWithUserNameDTO
    {
        public string ApplicationIdentifier { get; set; }

        public string UserName { get; set; }

        public List<RoleApplicationDTO> RolesList { get; set; }
    }
}
