using System.Collections.Generic;

namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// A company (NIT) with the user's roles in one application. CompanyEnable is false while the
    /// access to the company waits for approval.
    /// </summary>
    public class CompanyRolesModel
    {
        public string Nit { get; set; }

        public string CompanyName { get; set; }

        public bool CompanyEnable { get; set; }

        public string ApplicationId { get; set; }

        public List<RoleModel> Roles { get; set; }

        /// <summary>
        /// Returns the NIT, so a company shown or converted as text reads as its NIT.
        /// </summary>
        public override string ToString()
        {
            return Nit;
        }
    }
}
