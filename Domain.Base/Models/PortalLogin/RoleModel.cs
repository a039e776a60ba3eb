namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// A role of a portal application. Nit and CompanyName tell the company the user holds the
    /// role for; Selected marks the roles picked for an access request.
    /// </summary>
    public class RoleModel
    {
        public int RoleId { get; set; }

        public string Name { get; set; }

        public bool General { get; set; }

        public bool Enable { get; set; }

        public string ApplicationId { get; set; }

        public string ApplicationName { get; set; }

        public int? SectionId { get; set; }

        public int? Order { get; set; }

        public string Nit { get; set; }

        public string CompanyName { get; set; }

        public bool Selected { get; set; }
    }
}
