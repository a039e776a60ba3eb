namespace Infraestructure.Concreto.DTO.BlockOrders
{
    /// <summary>
    /// Locks or unlocks an order while it is being modified.
    /// </summary>
    public class BlockOrderModifyRequestDto
    {
        public string OrderCode { get; set; }
        public string OrderDate { get; set; }
        public string Locked { get; set; }
        public string UserLogin { get; set; }
        public string Country { get; set; }
    }
}
