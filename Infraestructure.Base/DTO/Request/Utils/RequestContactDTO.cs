/*
 * Plain request data for a contact message with no checks of its own; the caller fills it.
 */
using System;
using System.Collections.Generic;

namespace Base.Infraestructure.DTO.Request.Utils
{
    /// <summary>
    /// Solicitud de contacto.
    /// </summary>
    public class RequestContactDTO
    {
        public int ContactRequestId { get; set; }

        public int ContactTypeId { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public string Description { get; set; }

        public string MessageTitle { get; set; }

        /// <summary>
        /// Both lists have no initializer, so each is null until assigned.
        /// </summary>
        public List<MessageVariableDTO> MessageVariables { get; set; }

        public List<string> Accounts { get; set; }

        /// <summary>
        /// This DateTime is non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime EstimateTime { get; set; }
    }
}
