using System.Collections.Generic;

namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// An application with the companies (NIT) and roles the user has in it.
    /// </summary>
    public class CompanyRolesApplicationModel
    {
        public string ApplicationId { get; set; }

        public string ApplicationName { get; set; }

        public List<CompanyRolesModel> ListCompanyRolesContract { get; set; }
    }
}
