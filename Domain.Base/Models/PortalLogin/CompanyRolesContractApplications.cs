using System.Collections.Generic;

namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// An application and its companies, as used when completing the roles a company lacks.
    /// </summary>
    public class CompanyRolesContractApplications
    {
        public string ApplicationId { get; set; }

        public string ApplicationName { get; set; }

        public List<CompanyRolesContract> ListCompanyRolesContract { get; set; }
    }
}
