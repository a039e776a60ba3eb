/*
 * Bundles resistance, size and settlement lists, which share one generic element type, with a list
 * of usage types.
 */
using System.Collections.Generic;

namespace Infraestructure.Concreto.DTO.Product
{

    public class ProductCharacteristicsResponseDTO
    {
        public List<ProductGenericElementResponseDTO> ResistanceList { get; set; }
        public List<ProductGenericElementResponseDTO> SizeList { get; set; }
        public List<ProductGenericElementResponseDTO> SettlementList { get; set; }
        public List<TypeUseResponseDTO> UsageList { get; set; }
    }
}
