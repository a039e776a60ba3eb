using Xunit;
using Email = Domain.Base.ValueObjects.Email;
using Phone = Domain.Base.ValueObjects.Phone;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Jobs: file a new complaint, with the phone and e-mail rules, and find it in the history.
    /// </summary>
    public class ComplaintsTests
    {
        [Fact]
        public void AComplaintIsFiledAfterItsPhoneAndEmailAreCorrectedAndFoundByCodeAndDates()
        {
            // A complaint in the history with no status yet.
            using var session = Session.Start(seed => seed["complaints"]["history"][0]["ComplaintStatus"] = null).SignedIn();
            session.Tap("Concreto");
            session.Tap("QUEJAS Y RECLAMOS");
            session.Tap("NUEVO RECLAMO");
            session.Under("Proyecto", "tap");
            session.Tap("Torres del Parque");
            session.Under("Producto", "tap");
            // Do sends a raw command, so this taps whatever element carries number 2 in the list
            // opened by the Under call above.
            session.Do("tap 2");
            session.Under("Categoría", "tap");
            session.Do("tap 2");
            session.Under("Asunto", "tap");
            session.Do("tap 2");
            session.Under("Mensaje", "type", "El concreto llegó con asentamiento distinto al pedido.");
            // "12ab" holds letters while the e-mail typed next is valid, so the only alert
            // expected after ENVIAR is the phone one.
            session.Under("Teléfono", "type", "12ab");
            session.Under("Correo electrónico", "type", "ana@correo.com");
            session.Tap("ENVIAR");
            session.Expect("Debe ingresar un teléfono válido");
            // The alert must be answered before the fields can be retyped; Expect only waits for
            // text and does not dismiss it.
            session.Do("answer ok");

            session.Under("Teléfono", "type", "3001234567");
            // The phone is now ten digits and passes, so the e-mail without an at sign becomes the
            // single failing field.
            session.Under("Correo electrónico", "type", "ana-correo");
            session.Tap("ENVIAR");
            session.Expect("Debe ingresar un email válido");
            session.Do("answer ok");

            session.Under("Correo electrónico", "type", "ana@correo.com");
            session.Tap("ENVIAR");
            // The code in this message is the one the history must then list and the searches
            // below look up.
            session.Expect("su código de reclamo es: 1004");
            session.Do("answer ok");
            session.Expect("Reclamo N° 1004");

            session.Under("Código del reclamo", "type", "1004");
            session.Tap("BUSCAR");
            session.Expect("Reclamo N° 1004");
            // A search by code must narrow the list to that complaint alone, so seeded complaint
            // 1003 has to be gone.
            Assert.DoesNotContain("Reclamo N° 1003", session.Phone.Screen());

            // Typing an empty text clears the code, so this search depends only on the date filter
            // switched on below; seeded complaint 1001 must fall outside it.
            session.Under("Código del reclamo", "type", "");
            session.Under("Filtrar por fechas", "toggle");
            session.Tap("BUSCAR");
            session.Expect("Reclamo N° 1004");
            Assert.DoesNotContain("Reclamo N° 1001", session.Phone.Screen());
        }
    
        [Theory]
        [InlineData("1234567", true)]
        [InlineData("3001234567", true)]
        [InlineData("12345678", false)]
        [InlineData("30012a4567", false)]
        public void APhoneHasSevenOrTenDigitsAndNoLetters(string phone, bool valid)
        {
            // Seven and ten digits pass; eight digits, or ten characters holding a letter, fail
            // with the same message.
            var result = Phone.Create(phone);
            Assert.Equal(valid, result.IsSuccess);
            if (!valid)
            {
                Assert.Equal("Debe ingresar un teléfono válido", result.Error.Message);
            }
            else
            {
                // A valid phone keeps its text unchanged through GetValue.
                Assert.Equal(phone, result.Value.GetValue());
            }
        }

        [Theory]
        [InlineData("ana@correo.com", true)]
        [InlineData("ana-correo", false)]
        [InlineData(".ana@correo.com", false)]
        public void AnEmailMustHaveAValidFormat(string email, bool valid)
        {
            // A leading dot before the local part is enough to refuse an otherwise well-formed
            // address.
            var result = Email.Create(email);
            Assert.Equal(valid, result.IsSuccess);
            if (!valid)
            {
                Assert.Equal("Debe ingresar un email válido", result.Error.Message);
            }
            else
            {
                Assert.Equal(email, result.Value.GetValue());
            }
        }
    }
}
