/*
 * Product screen payload with a chosen product, a suggestion flag, the user's own products and
 * five OptionItemResponseDTO lists. ProductResponseDTO resolves to the type in this namespace
 * ahead of the imported one. There are no JsonProperty attributes, so the keys match the property
 * names.
 */
using Infraestructure.Concreto.DTO.Product;
using System.Collections.Generic;

namespace Infraestructure.Concreto.DTO.Response
{
    public class ProductDataResponseDTO
    {
        public ProductResponseDTO Producto { get; set; }
        public bool Sugeridos { get; set; }
        public List<ProductResponseDTO> MisProductos { get; set; }
        public List<OptionItemResponseDTO> TipoConcretoList { get; set; }
        public List<OptionItemResponseDTO> ColorList { get; set; }
        public List<OptionItemResponseDTO> ResistenciaList { get; set; }
        public List<OptionItemResponseDTO> TmAgregadoList { get; set; }
        public List<OptionItemResponseDTO> CaracteristicaList { get; set; }
    }
}
