using System.Collections.Generic;

namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// A portal application with its terms and the catalogue of roles that can be requested.
    /// </summary>
    public class ApplicationInfoModel
    {
        public string ApplicationIdentifier { get; set; }

        public string Name { get; set; }

        public string TermsAndConditions { get; set; }

        public string URL { get; set; }

        public List<RoleModel> RoleList { get; set; }
    }
}
