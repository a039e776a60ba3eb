/*
 * Changes an already placed order through the modify screen and checks which order codes that
 * screen accepts. The first test places an order with OrderTests.StartOrder and FillDetails, then
 * reads its code from the backend state. It then changes the quantity and date and checks both the
 * screen and the stored order. The second test reseeds two orders relative to the current time and
 * tries an unknown code, one due too soon and one far enough ahead. Consult is the shared step
 * that types a code and asks for it.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Job: modify an existing order.
    /// </summary>
    public class ModifyTests
    {
        private static void Consult(Session session, string orderCode)
        {
            session.Under("Número de pedido", "type", orderCode);
            session.Tap("CONSULTAR");
        }

        [Fact]
        public void APlacedOrderGetsANewQuantityAndDate()
        {
            using var session = OrderTests.StartOrder();
            OrderTests.FillDetails(session);
            session.Tap("TU OPCIÓN");
            session.Tap("Seleccionar orden de compra");
            session.Tap("OC-4500012345");
            session.Tap("CONFIRMAR PEDIDO");
            session.Expect("NÚMERO DE PEDIDO");
            // The new order is the last entry of the backend's orders array; its code is what the
            // modify screen must find.
            var order = session.Backend.State.Seed["orders"].AsArray().Last();
            var code = order["OrderCode"].ToString();
            session.Tap("Ver pedidos");

            session.Tap("MODIFICAR UN PEDIDO");
            Consult(session, code);
            session.Expect("NUEVOS DATOS DEL PEDIDO");
            session.Under("Mínimo 2 m³", "type", "21");
            session.Tap("Fecha de entrega");
            // Picks the element numbered 9 on the delivery-date picker just opened.
            session.Do("tap 9");
            // The entry under this caption takes the purchase order again; without it the flow
            // would not reach the offer.
            session.Under("Este pedido requiere orden de compra.", "type", "OC-4500012345");
            session.Tap("CONTINUAR");
            session.Tap("TU OPCIÓN");
            session.Tap("CONFIRMAR PEDIDO");

            session.Expect("Pedido modificado");
            var screen = session.Phone.Screen();
            Assert.Contains(code, screen);
            Assert.Contains("Cantidad (m³)\n21", screen);
            // Split('.') drops any decimal part the backend stores, so "21.0" and "21" both
            // compare as "21".
            Assert.Equal("21", order["Quantity"].ToString().Split('.')[0]);
        }

        [Fact]
        public void OnlyAKnownOrderDueInThreeHoursOrMoreCanBeModified()
        {
            using var session = Session.Start(seed =>
            {
                // Replacing DayOffset and StartTime with MinutesFromNow pins each order relative
                // to now: 90 minutes falls under the three-hour limit (180), 230 falls above it.
                foreach (var (code, minutes) in new[] { ("100097", 90), ("100098", 230) })
                {
                    var order = seed["orders"].AsArray().First(o => o["OrderCode"].ToString() == code).AsObject();
                    order.Remove("DayOffset");
                    order.Remove("StartTime");
                    order["MinutesFromNow"] = minutes;
                }
            }).SignedIn();
            session.Tap("Concreto");
            session.Tap("MODIFICAR UN PEDIDO");

            // 999999 is not a seeded order code, so the lookup must fail before any time check.
            Consult(session, "999999");
            session.Expect("No encontramos un pedido con ese número");
            session.Do("answer ok");

            Consult(session, "100097");
            session.Expect("faltan menos de 3 horas");
            session.Do("answer ok");

            // Three hours and fifty minutes ahead is enough.
            Consult(session, "100098");
            session.Expect("NUEVOS DATOS DEL PEDIDO");
        }
    }
}
