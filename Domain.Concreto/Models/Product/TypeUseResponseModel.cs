namespace Domain.Concreto.Models.Product
{
    /// <summary>
    /// A usage type for the concrete (what it is used for). UpdateDate is kept as raw text.
    /// </summary>
    public class TypeUseResponseModel
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public string UpdateDate { get; set; }
        public string Version { get; set; }
    }
}
