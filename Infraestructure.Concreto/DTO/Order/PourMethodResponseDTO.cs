/*
 * Describes a pour method with its codes and descriptions. Unload minutes per unit and update date
 * are nullable, so absent values stay null rather than zero.
 */
using System;

namespace Infraestructure.Concreto.DTO.Order
{
    public class PourMethodResponseDTO
    {
        public string PourMethodCode { get; set; }

        public string Description { get; set; }

        public string ShortDescription { get; set; }

        public string OptimizerCode { get; set; }

        public decimal? UnldMinsPerUnit { get; set; }

        public string Uom { get; set; }

        public DateTime? UpdateDate { get; set; }

        public string UVersion { get; set; }
    }
}
