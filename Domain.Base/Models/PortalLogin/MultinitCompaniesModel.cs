namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// One of the companies (NIT) the user can work for.
    /// </summary>
    public class MultinitCompaniesModel
    {
        public string Nit { get; set; }

        public string CompanyName { get; set; }
    }
}
