/*
 * Internal class, since it has no access modifier, holding one NroFactura string.
 */
namespace Infraestructure.Concreto.DTO.Request.Payment
{
    class GetInvoicePDFRequestDTO
    {
        public string NroFactura { get; set; }
    }
}
