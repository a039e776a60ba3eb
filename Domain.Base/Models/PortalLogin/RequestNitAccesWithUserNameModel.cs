using System.Collections.Generic;

namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// Access request for the roles of one application, for the given user name.
    /// </summary>
    public class RequestNitAccesWithUserNameModel
    {
        public string ApplicationIdentifier { get; set; }

        public string UserName { get; set; }

        public List<RoleModel> RolesList { get; set; }
    }
}
