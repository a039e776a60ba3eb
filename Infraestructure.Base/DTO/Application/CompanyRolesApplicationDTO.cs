using System.Collections.Generic;

namespace Infraestructure.Base.DTO.Application
{
    /// <summary>
    /// Aplicación con las empresas (NIT) y roles del usuario en ella.
    /// </summary>
    public class CompanyRolesApplicationDTO
    {
        public string ApplicationId { get; set; }

        public string ApplicationName { get; set; }

        public List<CompanyRolesDTO> ListCompanyRolesContract { get; set; }
    }
}
