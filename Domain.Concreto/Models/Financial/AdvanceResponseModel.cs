/*
 * One advance entry: date, document number, AdvancePaymen and balance, all held as text.
 */
namespace Domain.Concreto.Models.Financial
{
    public class AdvanceResponseModel
    {
        public string DateAdvance { get; set; }
        public string DocumentNumber { get; set; }
        public string AdvancePaymen { get; set; }
        public string Balance { get; set; }
    }
}
