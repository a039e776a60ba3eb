namespace Base.Infraestructure.DTO.Application
{
    /// <summary>
    /// Rol de una aplicación enviado en las solicitudes de registro y permisos.
    /// </summary>
    public class RoleApplicationDTO
    {
        public int RoleId { get; set; }

        public string Name { get; set; }

        public bool General { get; set; }

        public bool Enable { get; set; }

        public string ApplicationId { get; set; }

        public string ApplicationName { get; set; }

        public int? SectionId { get; set; }

        public int? Order { get; set; }

        public string Nit { get; set; }

        public string CompanyName { get; set; }
    }
}
