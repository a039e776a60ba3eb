/*
 * One dispatch row of an order. It holds BombId and BombString, driver, mixer, last status, plant,
 * dispatched and accumulated quantities, Remision, scheduled time, time on job and purchase order.
 */
using System;

namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderDetailModel
    {
        public int BombId { get; set; }
        /// <summary>
        /// OrderRequestsMaker compares this with "SI", ignoring case, to set the cancel request's
        /// Bomb value.
        /// </summary>
        public string BombString { get; set; }
        public string DriverName { get; set; }
        public string Efficiency { get; set; }
        public string LastStatusId { get; set; }
        public string LastStatus { get; set; }
        public string Mixer { get; set; }
        public decimal Despachado { get; set; }
        public string PlantName { get; set; }
        public string PlantCode { get; set; }
        public decimal QuantityAccumulated { get; set; }
        public decimal QuantityDispatched { get; set; }
        public string Remision { get; set; }
        public DateTime ScheduledTime { get; set; }
        /// <summary>
        /// TimeOnJob is nullable, unlike the other quantities.
        /// </summary>
        public decimal? TimeOnJob { get; set; }
        public string PurchaseOrder { get; set; }
    }
}
