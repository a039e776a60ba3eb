/*
 * Reply to confirming orders in contingency: a request id plus one entry per preorder with its
 * code, number and payload, typed like the orders that were sent.
 */
using System.Collections.Generic;

namespace Infraestructure.Concreto.DTO.Order.Contingency.ConfirmOrder
{
    public class ResponseConfirmOrderContingencyDTO
    {
        public string IdSolicitud { get; set; }
        public List<ResponsePreorderContingencyDTO> Preorders { get; set; }
    }

    public class ResponsePreorderContingencyDTO
    {
        public int Code { get; set; }
        public int Preorder { get; set; }
        public ConfirmOrderContingencyDTO Payload { get; set; }
    }
}
