/*
 * Holds a modification reply with customer, project, product and plant codes, a token with its
 * expiration time, the maximum load size and slump. It also carries three option groups as lists
 * of OptionGroup from Base.Infraestructure.DTO.StroreOrder.
 */
using System.Collections.Generic;
using Base.Infraestructure.DTO.StroreOrder;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class StoreOrderModifyResponseDto
    {
        /// <summary>
        /// An integer flag, as is EnabledPo, while HaveYourOption is a real bool.
        /// </summary>
        [JsonProperty("isSimpleModification")]
        public int IsSimpleModification { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }

        /// <summary>
        /// Customer and project codes are integers here, though other order DTOs carry such codes
        /// as strings.
        /// </summary>
        [JsonProperty("customerCode")]
        public int CustomerCode { get; set; }

        [JsonProperty("projectCode")]
        public int ProjectCode { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("plantCode")]
        public string PlantCode { get; set; }

        [JsonProperty("projectAddress")]
        public string ProjectAddress { get; set; }

        [JsonProperty("tokenExpirationTime")]
        public int TokenExpirationTime { get; set; }

        [JsonProperty("maxLoadSize")]
        public int MaxLoadSize { get; set; }

        [JsonProperty("enabledPo")]
        public int EnabledPo { get; set; }

        [JsonProperty("slump")]
        public string Slump { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft may store a string, a number or a JSON token here, and
        /// callers must check the runtime type.
        /// </summary>
        [JsonProperty("poNumber")]
        public object PoNumber { get; set; }

        [JsonProperty("haveYourOption")]
        public bool HaveYourOption { get; set; }

        [JsonProperty("optionGroupOne")]
        public List<OptionGroup> OptionGroupOne { get; set; }

        [JsonProperty("optionGroupTwo")]
        public List<OptionGroup> OptionGroupTwo { get; set; }

        [JsonProperty("optionGroupThree")]
        public List<OptionGroup> OptionGroupThree { get; set; }
    }
}
