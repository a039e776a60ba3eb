using System.Collections.Generic;

namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// A company (NIT) and its roles, as used when completing the roles a company lacks.
    /// </summary>
    public class CompanyRolesContract
    {
        public string Nit { get; set; }

        public string CompanyName { get; set; }

        public bool CompanyEnable { get; set; }

        public string ApplicationId { get; set; }

        public List<RoleModel> Roles { get; set; }
    }
}
