using System.Collections.Generic;
using Base.Infraestructure.DTO.Application;

namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Solicitud de acceso de un usuario a unos roles.
    /// </summary>
    public class PermissionRequestDTO
    {
        public string UserName { get; set; }

        public List<RoleApplicationDTO> RolesList { get; set; }

        public bool TermsAndConditions { get; set; }

        public bool AdditionalPermission { get; set; }
    }
}
