/*
 * Holds one selectable item as a code and a name.
 */
namespace Infraestructure.Concreto.DTO.Product
{
    public class OptionItemResponseDTO
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
