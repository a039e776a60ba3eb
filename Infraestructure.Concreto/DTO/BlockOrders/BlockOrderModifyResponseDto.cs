namespace Infraestructure.Concreto.DTO.BlockOrders
{
    /// <summary>
    /// Reply to a lock request: ResponseCode 0 is success; TimeExpiration is how long the lock
    /// lasts.
    /// </summary>
    public class BlockOrderModifyResponseDto
    {
        public string Message { get; set; }
        public int ResponseCode { get; set; }
        public int TimeExpiration { get; set; }
    }
}
