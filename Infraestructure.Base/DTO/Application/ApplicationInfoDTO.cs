using System.Collections.Generic;
using Infraestructure.Base.DTO.Response.ApplicationInfo;

namespace Base.Infraestructure.DTO.Application
{
    /// <summary>
    /// Aplicación del portal con sus términos y el catálogo de roles que se pueden solicitar.
    /// </summary>
    public class ApplicationInfoDTO
    {
        public string ApplicationIdentifier { get; set; }

        public string Name { get; set; }

        public string TermsAndConditions { get; set; }

        public string URL { get; set; }

        public List<RoleDTO> RoleList { get; set; }
    }
}
