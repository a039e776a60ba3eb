namespace Infraestructure.Base.DTO.Request.Alerts
{
    /// <summary>
    /// Consulta de las alertas generales de una sección para el NIT actual.
    /// </summary>
    public class GeneralAlertsRequestDTO
    {
        public string Nit { get; set; }

        public int SectionID { get; set; }
    }
}
