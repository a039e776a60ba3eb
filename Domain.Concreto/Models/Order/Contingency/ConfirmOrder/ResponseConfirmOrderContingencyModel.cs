/*
 * Contingency confirmation reply: an IdSolicitud and a list of preorders. Each preorder has a
 * code, a preorder number and its ConfirmOrderContingencyModel payload.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order.Contingency.ConfirmOrder
{
    public class ResponseConfirmOrderContingencyModel
    {
        public string IdSolicitud { get; set; }

        public List<ResponsePreorderContingencyModel> Preorders { get; set; }
    }

    public class ResponsePreorderContingencyModel
    {
        public int Code { get; set; }
        public int Preorder { get; set; }
        public ConfirmOrderContingencyModel Payload { get; set; }
    }
}
