namespace Base.Infraestructure.DTO.Request.Order
{
    /// <summary>
    /// Respuesta del usuario a la encuesta de experiencia de un pedido.
    /// </summary>
    public class RequestPollDTO
    {
        public string SurveyId { get; set; }

        public string ResponseId { get; set; }

        public int Quality { get; set; }

        public string QualityText { get; set; }
    }
}
