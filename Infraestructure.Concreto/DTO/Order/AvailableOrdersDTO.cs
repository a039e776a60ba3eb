/*
 * Describes available orders in two parallel shapes. AvailableOrdersDTO uses SameOrderDTO and
 * UsageDTO lists. DeleteAvailableOrdersDTO uses ServiceDataameOrdersDTO and UsageOrderDTO, whose
 * upper-case properties mirror the first set field by field. No property has a JsonProperty
 * attribute, so Newtonsoft.Json writes each one under its own C# name, and the upper-case set
 * produces keys such as ORDER_CODE. Prices, quantities, loads and times are carried as strings, so
 * callers must parse them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class AvailableOrdersDTO
    {
        public List<SameOrderDTO> Orders { get; set; }
        public List<UsageDTO> Usages { get; set; }
        public string ProductUnloadTime { get; set; }
        public string ProjectUnloadTime { get; set; }
        public string ServiceUnloadTime { get; set; }
    }
    public class SameOrderDTO
    {
        public string ProductName { get; set; }
        public string OrderCode { get; set; }

        public string TotalPriceOrder { get; set; }

        public string TotalPriceLine { get; set; }

        public string Loads { get; set; }

        public string Quantity { get; set; }

        public string LineSequenceNumber { get; set; }

        public string InitialTime { get; set; }

        public string FinalTime { get; set; }

        /// <summary>
        /// An integer rather than a bool; BOMB_AVAILABLE is its counterpart in the upper-case
        /// shape.
        /// </summary>
        public int EnableBomb { get; set; }
    }
    public class UsageDTO
    {
        public string UsageCode { get; set; }
        public string UnloadTime { get; set; }
    }

    public class DeleteAvailableOrdersDTO
    {
        public List<ServiceDataameOrdersDTO> ORDERS { get; set; }
        public List<UsageOrderDTO> USAGES { get; set; }
        public string PRODUCT_UNLOAD_TIME { get; set; }
        public string PROJECT_UNLOAD_TIME { get; set; }
        public string SERVICE_UNLOAD_TIME { get; set; }
    }

    public class ServiceDataameOrdersDTO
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

    public class UsageOrderDTO
    {
        /// <summary>
        /// Lower-case, unlike its sibling UNLOAD_TIME, so serialization writes the key usage_code.
        /// </summary>
        public string usage_code { get; set; }
        public string UNLOAD_TIME { get; set; }
    }
}
