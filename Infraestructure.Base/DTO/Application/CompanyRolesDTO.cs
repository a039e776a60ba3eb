using System.Collections.Generic;
using Infraestructure.Base.DTO.Response.ApplicationInfo;

namespace Infraestructure.Base.DTO.Application
{
    /// <summary>
    /// Empresa (NIT) con los roles que el usuario tiene en una aplicación. CompanyEnable es falso
    /// mientras el acceso a la empresa está pendiente de aprobación.
    /// </summary>
    public class CompanyRolesDTO
    {
        public string Nit { get; set; }

        public string CompanyName { get; set; }

        public bool CompanyEnable { get; set; }

        public string ApplicationId { get; set; }

        public List<RoleDTO> Roles { get; set; }
    }
}
