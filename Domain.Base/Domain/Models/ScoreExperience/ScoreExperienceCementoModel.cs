/*
 * Holds a flat set of settable string properties with no behavior of its own. Numeric-looking
 * fields such as Nps and NumberOrder are strings too, so any parsing or checking happens wherever
 * an instance is filled or read.
 */
namespace Domain.Models.ScoreExperience
{
    public class ScoreExperienceCementoModel
    {
        public string Nit { get; set; }
        public string ParentCode { get; set; }
        public string ChildCode { get; set; }
        public string ChildName { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Interaction { get; set; }
        public string NumberOrder { get; set; }
        public string Commerce { get; set; }
        public string Segment { get; set; }
        public string SubSegment { get; set; }
        public string Phone { get; set; }
        public string Source { get; set; }
        public string IdIzo { get; set; }

        public string Nps { get; set; }
        public string Voc { get; set; }
        public string PollReference { get; set; }  
    }
}
