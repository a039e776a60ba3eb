/*
 * A key and value pair that RequestContactModel carries as a message variable.
 */
namespace Domain.Base.Models.Utils
{
    public class MessageVariableModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
