namespace Infraestructure.Base.DTO.Response.ApplicationInfo
{
    /// <summary>
    /// Rol de una aplicación del portal. Nit y CompanyName indican la empresa para la que el
    /// usuario tiene el rol; un rol del catálogo de la aplicación llega sin ellos.
    /// </summary>
    public class RoleDTO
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
