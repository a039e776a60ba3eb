using System;

namespace Infraestructure.Base.DTO.DataParty
{
    /// <summary>
    /// Evento de uso enviado al servicio de analítica de clientes.
    /// </summary>
    public class DataPartyDTO
    {
        public string Email { get; set; }

        public string Nit { get; set; }

        public string Module { get; set; }

        public string Page { get; set; }

        public string Section { get; set; }

        public DateTime Date { get; set; }

        public DataPartyAccountDTO Account { get; set; }
    }
}
