namespace Infraestructure.Concreto.DTO.Financial
{
    /// <summary>
    /// An advance payment and its remaining balance; amounts arrive as text.
    /// </summary>
    public class AdvanceResponseDTO
    {
        public string DateAdvance { get; set; }
        public string DocumentNumber { get; set; }
        public string AdvancePaymen { get; set; }
        public string Balance { get; set; }
    }
}
