/*
 * Carries product search criteria: a project id, a text filter, lists of resistance, size and
 * settlement values, boolean flags, and single codes for concrete, colour, resistance, aggregate
 * size and feature.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Product
{
    public class ProductRequestModel
    {
        public string ProjectId { get; set; }

        public string Filter { get; set; }

        /// <summary>
        /// These lists may be null, and nothing here relates them to the single code fields below.
        /// </summary>
        public List<string> Resistance { get; set; }

        public List<string> Size { get; set; }

        public List<string> Settlement { get; set; }

        public bool MostUsedProduct { get; set; }

        public bool FirstTimeRequest { get; set; }

        public bool GetMyProducts { get; set; }

        public bool IsCementWaterRelation { get; set; }

        public bool IsStructuralElements { get; set; }

        public bool IsFloor { get; set; }

        public bool IsFoundation { get; set; }

        public bool IsCoating { get; set; }

        public bool IsOther { get; set; }

        public string ConcreteCode { get; set; }

        public string ColourCode { get; set; }

        public string ResistenceCode { get; set; }

        public string SizeAgregateCode { get; set; }

        public string FeatureCode { get; set; }
    }
}
