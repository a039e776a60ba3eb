namespace Infraestructure.Concreto.DTO.Financial
{
    /// <summary>
    /// Advance payments query for a customer's project.
    /// </summary>
    public class AdvanceRequestDTO
    {
        public string ClientCode { get; set; }
        public string WorkCode { get; set; }
    }
}
