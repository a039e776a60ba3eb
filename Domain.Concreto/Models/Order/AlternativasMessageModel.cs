/*
 * Carries a code, a description and a technical text as three independent strings.
 */
namespace Domain.Concreto.Models.Order
{
    public class AlternativasMessageModel
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string Technical { get; set; }

    }
}
