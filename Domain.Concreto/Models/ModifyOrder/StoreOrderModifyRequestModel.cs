/*
 * Full order snapshot sent when storing a modification. It covers order, product, usage and
 * project identity; delivery date and start time, each paired with a Text variant and backed by a
 * ModelHour object; quantities and adjustment; creator and contact; PO and comments; and the
 * previous PO and quantity kept beside the new ones.
 */
using Base.Infraestructure.DTO.ConsultOrder;

namespace Domain.Concreto.Models.ModifyOrder
{
    public class StoreOrderModifyRequestModel
    {
        public string TypeApp { get; set; }
        public bool IsResidentialClient { get; set; }
        public string OrderCode { get; set; }
        public string Line { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string UsageCode { get; set; }
        public string MixUsageName { get; set; }
        public string OrderDate { get; set; }
        public string DeliveryDateText { get; set; }
        public string DeliveryDate { get; set; }
        public string StarTime { get; set; }
        public string StarTimeText { get; set; }
        public ModelHour ModelHour { get; set; }
        public string OrderQuantity { get; set; }
        public string OrderAdjustment { get; set; }
        public string ProjectName { get; set; }
        public string ProjectCode { get; set; }
        /// <summary>
        /// TruckSpacing and HoldOnQuantity are ints here, while the consult reply carries
        /// HoldOnQuantity as text and spacing as a nullable int.
        /// </summary>
        public int TruckSpacing { get; set; }
        public int HoldOnQuantity { get; set; }
        public string UserCreator { get; set; }
        public string UserEmail { get; set; }
        /// <summary>
        /// ServiceCode is a bool here, whereas the contingency confirmation holds an int with the
        /// same name.
        /// </summary>
        public bool ServiceCode { get; set; }
        public bool Avaliable { get; set; }
        public string Country { get; set; }
        public string PONumber { get; set; }
        public string OrderComments { get; set; }
        public string OldPO { get; set; }
        /// <summary>
        /// OldOrderQuantity is a decimal, whereas OrderQuantity and OrderAdjustment are strings.
        /// </summary>
        public decimal OldOrderQuantity { get; set; }
        public string SelectedPourMethod { get; set; }
    }
}
