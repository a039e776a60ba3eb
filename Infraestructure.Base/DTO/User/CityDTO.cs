namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Ciudad que se puede elegir en el registro.
    /// </summary>
    public class CityDTO
    {
        public int CityId { get; set; }

        public string Name { get; set; }

        public string Department { get; set; }
    }
}
