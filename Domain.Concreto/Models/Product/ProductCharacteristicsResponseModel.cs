/*
 * Groups the resistance, size, settlement and usage lists into one object, and each list stays
 * null until it is assigned.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Product
{
    public class ProductCharacteristicsResponseModel
    {
        public List<ProductGenericElementResponseModel> ResistanceList { get; set; }
        public List<ProductGenericElementResponseModel> SizeList { get; set; }
        public List<ProductGenericElementResponseModel> SettlementList { get; set; }
        public List<TypeUseResponseModel> UsageList { get; set; }
    }
}
