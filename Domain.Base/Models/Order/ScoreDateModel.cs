/*
 * Holds the customer and order text fields that ScoreRequestModel carries as its Data, and they
 * are serialized with it when the request is written as JSON.
 */
namespace Domain.Base.Models.Order
{
    /// <summary>
    /// Customer and order data sent with an experience survey; same fields as
    /// ScoreExperienceConcretoModel.
    /// </summary>
    public class ScoreDateModel
    {
        /// <summary>
        /// Every field is a string and starts null; with JsonConvert's default settings,
        /// ScoreRequestModel.ToString writes fields that were never set as null.
        /// </summary>
        public string Nit { get; set; }
        public string ParentCode { get; set; }
        public string ChildCode { get; set; }
        public string ChildName { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Interaction { get; set; }
        public string Commerce { get; set; }
        public string Segment { get; set; }
        public string SubSegment { get; set; }
        public string Source { get; set; }
        public string Phone { get; set; }
        public string Nps { get; set; }
        public string Voc { get; set; }
        public string PollReference { get; set; }
        public string OrderNumber { get; set; }
        public string IdIzo { get; set; }
    }
}
