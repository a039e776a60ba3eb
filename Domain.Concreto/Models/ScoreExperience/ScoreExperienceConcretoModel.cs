/*
 * Holds a flat set of settable string properties with no behavior of its own. It carries the same
 * kinds of fields as ScoreExperienceCementoModel, but the order number is named OrderNumber rather
 * than NumberOrder, so any mapping must use each class's own name.
 */
namespace Domain.Concreto.Models.ScoreExperience
{
    public class ScoreExperienceConcretoModel
    {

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
