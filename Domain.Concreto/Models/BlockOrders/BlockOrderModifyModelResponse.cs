/*
 * Block reply with a message, a numeric response code and an expiration time count.
 */
namespace Domain.Concreto.Models.BlockOrders
{
    public class BlockOrderModifyModelResponse
    {
        public string Message { get; set; }
        public int ResponseCode { get; set; }
        public int TimeExpiration { get; set; }
    }
}
