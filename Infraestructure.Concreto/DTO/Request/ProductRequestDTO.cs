/*
 * Product search criteria that combine a free-text filter, multi-valued lists, boolean switches
 * and single option codes.
 */
using System.Collections.Generic;

namespace Infraestructure.Concreto.DTO.Request
{
    public class ProductRequestDTO
    {
        public string ProjectId { get; set; }
        public string Filter { get; set; }
        /// <summary>
        /// These three lists stay null unless a caller assigns them, because no constructor
        /// initializes them.
        /// </summary>
        public List<string> Resistance { get; set; }
        public List<string> Size { get; set; }
        public List<string> Settlement { get; set; }
        /// <summary>
        /// Each bool defaults to false, so an unset flag reads the same as an explicit false.
        /// </summary>
        public bool MostUsedProduct { get; set; }
        public bool FirstTimeRequest { get; set; }
        public bool GetMyProducts { get; set; }
        public bool IsCementWaterRelation { get; set; }
        public bool IsStructuralElements { get; set; }
        public bool IsFloor { get; set; }
        public bool IsFoundation { get; set; }
        public bool IsCoating { get; set; }
        public bool IsOther { get; set; }
        /// <summary>
        /// Single string codes, one per option category, that sit beside the list filters above.
        /// </summary>
        public string ConcreteCode { get; set; }
        public string ColourCode { get; set; }
        public string ResistenceCode { get; set; }
        public string SizeAgregateCode { get; set; }
        public string FeatureCode { get; set; }
    }
}
