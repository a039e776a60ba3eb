/*
 * Block request variant whose lock value, like every other field, is plain text, plus user login
 * and country.
 */
namespace Domain.Concreto.Models.BlockOrders
{
    public class BlockOrderModifyModelRequest
    {
        public string OrderCode { get; set; }
        public string OrderDate { get; set; }
        public string Locked { get; set; }
        public string UserLogin { get; set; }
        public string Country { get; set; }
    }
}
