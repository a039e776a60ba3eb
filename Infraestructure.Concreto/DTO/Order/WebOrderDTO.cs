/*
 * Holds an order context of customer, project, product and plant codes, credit status, a token
 * with its integer expiration time, and the largest allowed load size. It also carries up to three
 * OptionGroupDTO groups under optionGroupOne, optionGroupTwo and optionGroupThree.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class WebOrderDTO
    {
        [JsonProperty("creditStatus")]
        public string CreditStatus { get; set; }
        [JsonProperty("customerCode")]
        public string CustCode { get; set; }
        [JsonProperty("maxLoadSize")]
        public int MaxLoadSize { get; set; }
        [JsonProperty("plantCode")]
        public string PlantCode { get; set; }
        [JsonProperty("productCode")]
        public string ProdCode { get; set; }
        [JsonProperty("projectAddress")]
        public string ProjAddr { get; set; }
        [JsonProperty("projectCode")]
        public string ProjCode { get; set; }
        [JsonProperty("token")]
        public string Token { get; set; }
        [JsonProperty("tokenExpirationTime")]
        public int TokenExprTime { get; set; }

        /// <summary>
        /// Any group whose key is missing stays null, so callers must check each of the three.
        /// </summary>
        [JsonProperty("optionGroupOne")]
        public OptionGroupDTO OptionDayOne { get; set; }
        [JsonProperty("optionGroupTwo")]
        public OptionGroupDTO OptionDayTwo { get; set; }
        [JsonProperty("optionGroupThree")]
        public OptionGroupDTO OptionDayThree { get; set; }

    }
}
