/*
 * Describes one selectable delivery option: its start and end times, duration, quantity, spacing,
 * price, mixer count, confirm flags and the LoadModel entries it is made of.
 */
using Common.Concreto.Enum;
using Domain.Concreto.Models.Product;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class AlternativeOptionModel
    {
        public int OptionId { get; set; }
        public string Duration { get; set; }
        /// <summary>
        /// StartTime and StartTimeString are separate properties, as are EndTime and EndTimeString,
        /// so setting one never updates the other.
        /// </summary>
        public int StartTime { get; set; }
        public string StartTimeString { get; set; }
        public int EndTime { get; set; }
        public string EndTimeString { get; set; }
        public double Quantity { get; set; }
        public string Spacing { get; set; }
        public AlternativeOptionColor ColorString { get; set; }
        public string TypeText { get; set; }
        public string OrderCode { get; set; }
        public int MixerCount { get; set; }
        public decimal Price { get; set; }
        public string Message { get; set; }
        public bool EnabledConfirm { get; set; }
        public bool Enabled_PO { get; set; }
        /// <summary>
        /// LoadModel resolves to the class declared beside WebOrderModel in this namespace, which
        /// is the same type that OptionModel uses.
        /// </summary>
        public List<LoadModel> LoadList { get; set; }

        /// <summary>
        /// Habilita o deshabilita extras
        /// </summary>
        public bool State { get; set; }
        public bool IsPreferential { get; set; } //PEDIDO PREFERENCIAL
    }
}
