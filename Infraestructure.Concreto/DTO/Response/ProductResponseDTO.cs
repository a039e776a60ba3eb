/*
 * One product row read from camelCase JSON, with every member a string except Quantity, a nullable
 * decimal that stays null when its key is missing or null.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class ProductResponseDTO
    {
		[JsonProperty("city")]
		public string City { get; set; }

		[JsonProperty("code")]
		public string Code { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("image")]
		public string Image { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		/// <summary>
		/// NegotiatedPrice arrives as a string, so any price formatting is kept exactly as sent.
		/// </summary>
		[JsonProperty("negotiatedPrice")]
		public string NegotiatedPrice { get; set; }

		[JsonProperty("pdf")]
		public string PDF { get; set; }

		[JsonProperty("quantity")]
		public decimal? Quantity { get; set; }

		[JsonProperty("resistence")]
		public string Resistence { get; set; }

		[JsonProperty("settlement")]
		public string Settlement { get; set; }

		[JsonProperty("size")]
		public string Size { get; set; }

		[JsonProperty("top")]
		public string Top { get; set; }
    }
}
