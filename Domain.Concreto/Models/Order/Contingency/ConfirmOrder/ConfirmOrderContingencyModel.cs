/*
 * Payload for confirming an order through the contingency path. It holds the date, parent and
 * child codes, start time, and unload, interval, service, availability and adjustment values as
 * ints, plus requester contact, PO, instructions, notification type and multiline data. Products
 * nest three levels: ProductListContingencyModel holds MainOrder's order code and a list of
 * ProductMainContingencyModel wrappers, each holding one ProductContingencyModel with sequence,
 * codes, names, decimal quantity and load size. Take carries Nit, project name and delivery.
 */
using Domain.Concreto.Clasess.Helpers;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order.Contingency.ConfirmOrder
{
    public class ConfirmOrderContingencyModel 
    {
        public string OrderDate { get; set; }
        public string ParentCode { get; set; }
        public string ChildCode { get; set; }
        public string StartTime { get; set; }
        public int UnloadTime { get; set; }
        public int Intervals { get; set; }
        public int ServiceCode { get; set; }
        public int Available { get; set; }
        public int AdjustQuantity { get; set; }
        public ProductListContingencyModel Products { get; set; }

        public string UserMail { get; set; }
        public string UserName { get; set; }
        public string UserPhone { get; set; }
        public string Po { get; set; }
        public string Instructions { get; set; }
        public string NotificationType { get; set; }
        public int Multiline { get; set; }
        public int ItemId { get; set; }

        public TakeConfirmModel Take { get; set; }
    }

    public class TakeConfirmModel
    {
        public string Nit { get; set; }
        public string ProjectName { get; set; }
        public string Delivery { get; set; }

    }

    public class MainOrderContingencyModel
    {
        public string OrderCode { get; set; }
    }

    public class ProductContingencyModel
    {
        public int Sequence { get; set; }
        public string ProductCode { get; set; }
        public string UsageCode { get; set; }
        public decimal Quantity { get; set; }
        public int LoadSize { get; set; }
        public string UsageName { get; set; }
        public string ProductName { get; set; }
    }

    public class ProductListContingencyModel
    {
        public MainOrderContingencyModel MainOrder { get; set; }
        public List<ProductMainContingencyModel> Product { get; set; }
    }

    public class ProductMainContingencyModel
    {
        public ProductContingencyModel Product { get; set; }
    }
}
