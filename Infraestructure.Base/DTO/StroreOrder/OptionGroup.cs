using System;
using System.Collections.Generic;

namespace Base.Infraestructure.DTO.StroreOrder
{
    /// <summary>
    /// Una opción de entrega propuesta al modificar un pedido. Date viene como yyyy-MM-dd, Type es
    /// el tipo de opción y EnabledConfirm vale 1 cuando se puede confirmar.
    /// </summary>
    public class OptionGroup
    {
        public int OptionId { get; set; }

        public string Date { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public int? Duration { get; set; }

        public int EnabledConfirm { get; set; }

        public string Message { get; set; }

        public int OrderCode { get; set; }

        public double Quantity { get; set; }

        public int Type { get; set; }

        public List<OptionGroupLoad> Loads { get; set; } = new List<OptionGroupLoad>();
    }
}
