/*
 * Walks the four steps of placing a concrete order and the edge cases around them. StartOrder
 * covers step 1 and FillDetails step 2, and they must be called in that order because FillDetails
 * expects the order information screen. ModifyTests reuses both helpers. The tests cover a placed
 * and rated order, the checks made before an offer, an offer that times out, a draft offered back
 * and an order turned into a pre-order in contingency. Tests that need a changed backend seed
 * start their own session and pass it to StartOrder.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Job: place a concrete order, steps 1 to 4 and the completed order.
    /// </summary>
    public class OrderTests
    {
        /// <summary>
        /// Signs in, enters Concrete and picks the project and the product (step 1).
        /// </summary>
        internal static Session StartOrder(Session session = null, string project = "Torres del Parque")
        {
            // With no session passed it signs in a fresh one; passing one lets a test change the
            // seed first, as the timeout and contingency tests do.
            session ??= SessionTests.SignIn();
            session.Tap("Concreto");
            session.Tap("HACER UN PEDIDO");
            session.Tap("PRODUCTO REGULAR");
            session.Tap("Selecciona tu proyecto");
            session.Tap(project);
            session.Tap("CONCRETO 3000 PSI");
            session.Expect("INFORMACIÓN DEL PEDIDO");
            return session;
        }

        /// <summary>
        /// Fills step 2 with the sixth order day offered (past the seeded orders) at 07:00 and
        /// continues to step 3.
        /// </summary>
        internal static void FillDetails(Session session, string quantity = "16", string interval = "30", string hour = "07")
        {
            session.Tap("Uso del producto");
            session.Tap("Placas y losas");
            session.Tap("Fecha de entrega");
            session.Do("tap 7");
            session.Tap("Hora de entrega");
            // The hour takes two taps, the hour group and then its full slot, e.g. "07" then
            // "07:00".
            session.Tap(hour);
            session.Tap(hour + ":00");
            session.Under("Cantidad (m³)", "type", quantity);
            // A null interval leaves the truck interval field as it already is.
            if (interval != null)
            {
                session.Under("Intervalo entre camiones", "type", interval);
            }
            session.Tap("Método de descargue");
            session.Tap("Descarga directa");
            session.Tap("CONTINUAR");
        }

        [Fact]
        public void AnOrderWithAChangedLoadAndAPurchaseOrderIsPlacedAndRated()
        {
            using var session = StartOrder();
            FillDetails(session);
            session.Expect("PROGRAMACIÓN DEL PEDIDO");

            session.Tap("TU OPCIÓN");
            session.Expect("CONFIRMACIÓN DEL PEDIDO");
            // A letter is typed into trip 1 before the real value 6, and the flow must still go on
            // to confirm.
            session.Under("Viaje 1", "type", "x");
            session.Under("Viaje 1", "type", "6");
            session.Under("Viaje 3", "type", "3");
            session.Tap("Seleccionar orden de compra");
            session.Tap("OC-4500012345");
            // Choosing the purchase order shows how much of it has been used.
            session.Expect("Has consumido el");
            session.Tap("CONFIRMAR PEDIDO");

            session.Expect("NÚMERO DE PEDIDO");
            var order = session.Backend.State.Seed["orders"].AsArray().Last();
            Assert.Contains(order["OrderCode"].ToString(), session.Phone.Screen());
            // Invariant culture keeps "16.0" parsing the same on any machine; the total stays 16
            // after the per-trip edits.
            Assert.Equal(16m, decimal.Parse(order["Quantity"].ToString(), System.Globalization.CultureInfo.InvariantCulture));

            // Picks 10 as the rating before sending it.
            session.Tap("10");
            session.Tap("Enviar calificación");
            session.Expect("Gracias");
            session.Tap("Nuevo pedido");
            session.Expect("PRODUCTO REGULAR");
        }

        [Fact]
        public void TheDetailsAreCheckedBeforeTheOfferIsAskedFor()
        {
            using var session = StartOrder();
            // With nothing filled, the date is the first missing detail reported.
            session.Tap("CONTINUAR");
            session.Expect("Selecciona una fecha.");
            session.Do("answer ok");

            // The comma typed into the quantity field is replaced when FillDetails types its own
            // quantity.
            session.Under("Cantidad (m³)", "type", ",");
            // An interval of 20 is below the 30-minute minimum, so the offer is not asked for.
            FillDetails(session, interval: "20");
            session.Expect("El intervalo es de mínimo 30 minutos");
            session.Do("answer ok");

            // Three trucks of 7, 7 and 6 m³ every 150 minutes from 17:00 finish within the day.
            FillDetails(session, "20", "150", "17");
            session.Expect("PROGRAMACIÓN DEL PEDIDO");
        }

        [Fact]
        public void AnOfferThatExpiresSendsTheUserBackWithTheTimeoutMessage()
        {
            // Setting offerSeconds to 3 in the seed lets the offer expire within the test's wait,
            // so step 3 appears and then times out.
            using var session = StartOrder(Session.Start(seed => seed["offerSeconds"] = 3).SignedIn());
            FillDetails(session);
            session.Expect("PROGRAMACIÓN DEL PEDIDO");

            session.Expect("El tiempo de tu solicitud ha terminado");
            session.Do("answer ok");
            session.Expect("INFORMACIÓN DEL PEDIDO");
        }

        [Fact]
        public void ADraftIsOfferedBackWhenTheProjectIsChosenAgain()
        {
            using var session = StartOrder();
            // Going back from step 2 to product selection leaves a draft for this project.
            session.Do("back");
            session.Expect("SELECCIÓN DE PRODUCTO");

            session.Tap("Torres del Parque");
            session.Expect("Tienes un pedido en proceso");
            // Answering "Si" restores the draft at step 2 with the chosen product.
            session.Do("answer Si");

            session.Expect("INFORMACIÓN DEL PEDIDO");
            Assert.Contains("CONCRETO 3000 PSI", session.Phone.Screen());
        }

        [Fact]
        public void InContingencyTheOrderBecomesAPreOrder()
        {
            // A contingency status of "1" in the seed turns the order into one held for review.
            using var session = StartOrder(Session.Start(seed => seed["contingency"]["status"] = "1").SignedIn());
            FillDetails(session);
            session.Expect("Pedido en Revisión");
            session.Do("answer ok");
            session.Tap("TU OPCIÓN");
            session.Tap("Seleccionar orden de compra");
            session.Tap("OC-4500012345");
            session.Tap("CONFIRMAR PEDIDO");

            session.Expect("Tu pedido ha quedado en revisión");
            // The pre-order number 500001 must be on the final screen.
            Assert.Contains("500001", session.Phone.Screen());
        }
    }
}
