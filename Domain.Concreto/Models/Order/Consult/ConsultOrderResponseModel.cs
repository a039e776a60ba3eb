/*
 * Detailed order returned by a consult: contact, status, slump, pouring method, product, plant,
 * schedule and quantity data. AssociatedProductsWithCode, LastStatus, CustomerCode and
 * InformationClientResidential are dynamic, so their members are resolved only at run time, and a
 * wrong name fails only then. Quantities and counts are mostly text, dates are DateTime, and
 * TruckSpacingsMins is nullable.
 */
using Base.Infraestructure.DTO.ConsultOrder;
using System;
using System.Dynamic;

namespace Domain.Concreto.Models.Order.Consult
{
    public class ConsultOrderResponseModel
    {
        public string HoldOnQuantity { get; set; }
        public ModelHour ModelHour { get; set; }
        public dynamic AssociatedProductsWithCode { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string UserCreator { get; set; }
        public string Comments { get; set; }
        public string PourRate { get; set; }
        public dynamic LastStatus { get; set; }
        public string Status { get; set; }
        public string Slump { get; set; }
        public string PoNumber { get; set; }
        public string PouringMethod { get; set; }
        public int? TruckSpacingsMins { get; set; }
        public dynamic CustomerCode { get; set; }
        public string OrderCode { get; set; }
        public DateTime OrderDate { get; set; }
        public string Address { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public string ProductDescription { get; set; }
        public string ProductCode { get; set; }
        public string Lines { get; set; }
        public bool IsMultiLine { get; set; }
        public DateTime ScheduleFor { get; set; }
        public string ProductUsage { get; set; }
        public string PlantCode { get; set; }
        public string PlantName { get; set; }
        public string Quantity { get; set; }
        public AssociatedProducts AssociatedProducts { get; set; }
        public bool IsResidential { get; set; }
        public dynamic InformationClientResidential { get; set; }
        /// <summary>
        /// Bomb is a bool here, whereas the detail rows carry it as BombId and BombString.
        /// </summary>
        public bool Bomb { get; set; }
        public bool Avaliable { get; set; }
    }
}
