namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// A city offered in the registration.
    /// </summary>
    public class CityModel
    {
        public int CityId { get; set; }

        public string Name { get; set; }

        public string Department { get; set; }
    }
}
