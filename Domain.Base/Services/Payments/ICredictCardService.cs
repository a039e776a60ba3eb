using Domain.Base.Models.Payments;

namespace Domain.Base.Services.Payments
{
    /// <summary>
    /// Reglas de las tarjetas de crédito: franquicia, número y vencimiento.
    /// </summary>
    public interface ICredictCardService
    {
        TypeCardModel ValidateTypeCard(string numberCard);

        bool ValidateExpiredDate(string dateExpired);

        bool ValidateCardNumber(string cardNumber);
    }
}
