using Newtonsoft.Json;

namespace Domain.Base.Models.Order
{
    /// <summary>
    /// An experience survey answer: the survey, the customer and order data, the score (Quality)
    /// with its comment, and the id the service gave to the first answer (ResponseId).
    /// </summary>
    public class ScoreRequestModel
    {
        public string SurveyId { get; set; }

        public ScoreDateModel Data { get; set; }

        public int Quality { get; set; }

        public string QualityText { get; set; }

        public string ResponseId { get; set; }

        /// <summary>
        /// The request as JSON, for the error logs.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
