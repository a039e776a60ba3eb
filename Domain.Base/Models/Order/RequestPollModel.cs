namespace Domain.Base.Models.Order
{
    /// <summary>
    /// The user's answer to the experience survey of an order.
    /// </summary>
    public class RequestPollModel
    {
        public string SurveyId { get; set; }

        public string ResponseId { get; set; }

        public int Quality { get; set; }

        public string QualityText { get; set; }
    }
}
