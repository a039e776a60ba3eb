/*
 * A selectable option with a code, a name and a flag; ToString shows Name, or an empty string when
 * Name is null.
 */
namespace Domain.Concreto.Models.Product
{
    public class OptionItemResponseModel
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
        public override string ToString()
        {
            return string.Format("{0}", Name);
        }
    }
}
