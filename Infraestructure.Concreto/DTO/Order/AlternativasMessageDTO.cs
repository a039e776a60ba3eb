/*
 * Holds one message as three strings: a code, a description and technical detail.
 */
namespace Infraestructure.Concreto.DTO.Order
{
    public class AlternativasMessageDTO
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string Technical { get; set; }
    }
}
