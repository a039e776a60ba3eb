/*
 * Defines two parallel shapes for a set of orders with their usages and unload times.
 * AvailableOrdersModel uses SameOrderModel and UsageModel with PascalCase names.
 * DeleteAvailableOrdersModel uses ServiceDataameOrdersModel and UsageOrderModel with upper-case
 * names. Each field in one shape has a counterpart in the other, but no code here converts between
 * them.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class AvailableOrdersModel
    {
        public List<SameOrderModel> Orders { get; set; }
        public List<UsageModel> Usages { get; set; }
        public string ProductUnloadTime { get; set; }
        public string ProjectUnloadTime { get; set; }
        public string ServiceUnloadTime { get; set; }
    }

    public class SameOrderModel
    {
        public string ProductName { get; set; }
        public string OrderCode { get; set; }
        /// <summary>
        /// Prices, loads, quantities and times are strings, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        public string TotalPriceOrder { get; set; }
        public string TotalPriceLine { get; set; }
        public string Loads { get; set; }
        public string Quantity { get; set; }
        public string LineSequenceNumber { get; set; }
        public string InitialTime { get; set; }
        public string FinalTime { get; set; }
        /// <summary>
        /// EnableBomb is an int rather than a bool, like its counterpart BOMB_AVAILABLE.
        /// </summary>
        public int EnableBomb { get; set; }
    }

    public class UsageModel
    {
        public string UsageCode { get; set; }
        public string UnloadTime { get; set; }
    }

    public class DeleteAvailableOrdersModel
    {
        public List<ServiceDataameOrdersModel> ORDERS { get; set; }
        public List<UsageOrderModel> USAGES { get; set; }
        public string PRODUCT_UNLOAD_TIME { get; set; }
        public string PROJECT_UNLOAD_TIME { get; set; }
        public string SERVICE_UNLOAD_TIME { get; set; }
    }

    public class ServiceDataameOrdersModel
    {
        public string PRODUCT { get; set; }
        public string ORDER_CODE { get; set; }
        public string TOT_PRICE_ORDER { get; set; }
        public string TOT_PRICE_LINE { get; set; }
        public string LOADS { get; set; }
        public string QUANTITY { get; set; }
        public string LINE_SEQ_NUM { get; set; }
        public string INITIAL_TIME { get; set; }
        public string FINAL_TIME { get; set; }
        public int BOMB_AVAILABLE { get; set; }
    }

    public class UsageOrderModel
    {
        /// <summary>
        /// usage_code is the only lower-case property among these upper-case classes.
        /// </summary>
        public string usage_code { get; set; }
        public string UNLOAD_TIME { get; set; }
    }
}
