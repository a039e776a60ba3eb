namespace Infraestructure.Concreto.DTO.Financial
{
    /// <summary>
    /// Wallet (portfolio) query for a customer's project.
    /// </summary>
    public class PurseRequestDTO
    {
        public string ClientCode { get; set; }
        public string WorkCode { get; set; }
        public string Nit { get; set; }
    }
}
