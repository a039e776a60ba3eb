namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// The company found for a verified NIT.
    /// </summary>
    public class VerifyNitModel
    {
        public string Nit { get; set; }

        public string CompanyName { get; set; }
    }
}
