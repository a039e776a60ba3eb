/*
 * Describes a pour method by its code, descriptions, optimizer code, unload minutes per unit, unit
 * of measure and update data.
 */
using System;

namespace Domain.Concreto.Models.Order
{
    public class PourMethodModel
    {
        #region Properties
        public string PourMethodCode { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public string OptimizerCode { get; set; }
        public decimal? UnldMinsPerUnit { get; set; }
        public string Uom { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string UVersion { get; set; }
        #endregion

        /// <summary>
        /// Falls back to "Indefinido" only when Description is null, and returns any other value as
        /// it is.
        /// </summary>
        public override string ToString()
        {
            return Description ?? "Indefinido";
        }
    }
}
