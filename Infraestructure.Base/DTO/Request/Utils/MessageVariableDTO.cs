namespace Base.Infraestructure.DTO.Request.Utils
{
    /// <summary>
    /// Par llave y valor que completa la plantilla del mensaje de contacto.
    /// </summary>
    public class MessageVariableDTO
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
