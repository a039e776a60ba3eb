namespace Domain.Base.Models.Payments
{
    /// <summary>
    /// A credit card brand: Re is the number pattern, Blocks the digit groups shown and
    /// MaxLengthSecurityCode the length of its security code.
    /// </summary>
    public class TypeCardModel
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public string Imag { get; set; }

        public string Abre { get; set; }

        public string Re { get; set; }

        public int[] Blocks { get; set; }

        public int MaxLengthSecurityCode { get; set; }
    }
}
