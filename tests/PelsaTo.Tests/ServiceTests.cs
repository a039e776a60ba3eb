/*
 * Exercises the order, payment, utility, data and card services without screens, resolving them
 * from the running app's Prism container. Each test first signs in and waits for the home, so the
 * services work against the seeded backend with a signed-in user. The order tests list orders by
 * day, cancel and confirm, and check the refusals. The others page invoices, send contact and
 * tracking data, ask about holidays and check card numbers and expiry dates.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Base.Exceptions;
using Domain.Base.Models.Request;
using Domain.Base.Models.Utils;
using Domain.Base.Services;
using Domain.Base.Services.Payments;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Request;
using Domain.Concreto.Services;
using Prism;
using Prism.Ioc;
using Xunit;

namespace PelsaTo.Tests
{
    /// <summary>
    /// Jobs with no screen: the order, payment and utility services through the app's container.
    /// </summary>
    public class ServiceTests
    {
        private static T Resolve<T>(Session session) => session.Phone.OnMain(() => PrismApplicationBase.Current.Container.Resolve<T>());

        /// <summary>
        /// Waiting for the company name makes sure sign-in has finished before any service is used.
        /// </summary>
        private static Session SignedIn()
        {
            var session = SessionTests.SignIn();
            session.Expect("Constructora Andina");
            return session;
        }

        [Fact]
        public async Task OrdersAreListedByDeliveryDayAndACancelledOneLeavesTheFutureList()
        {
            using var session = SignedIn();
            var orders = Resolve<IOrderService>(session);
            // InitRegister and FinalRegister ask for records 1 to 20 of client 1004521.
            var filter = new OrderFilterModel { ClientCode = "1004521", InitRegister = 1, FinalRegister = 20 };
            Assert.Contains(await orders.GetTodayOrders(filter), o => o.Header.OrderNumber == "100097");
            Assert.Contains(await orders.GetDeliveredOrders(filter), o => o.Header.OrderNumber == "100095");
            var order = (await orders.GetFutureOrders(filter)).Single(o => o.Header.OrderNumber == "100098");

            // This fills OrderCancelCauses, which the cancel below takes its cause from, so it
            // must run before CancelOrder.
            await orders.GetOrderCancelCauses();
            await orders.ValidatePayBomb(order);
            var cancelled = await orders.CancelOrder("Se aplaza la obra", orders.OrderCancelCauses.First(), order);

            Assert.Contains("cancelado", cancelled.Message);
            // Once cancelled, 100098 must be missing from a fresh future list.
            Assert.DoesNotContain(await orders.GetFutureOrders(filter), o => o.Header.OrderNumber == "100098");
            // Confirms whichever order now comes first in the future list.
            var confirmed = await orders.ConfirmOrder("Confirmado", (await orders.GetFutureOrders(filter)).First());
            Assert.NotNull(confirmed);
        }

        [Fact]
        public async Task CancelAndConfirmAreRefusedWithoutACauseAnOrderNumberOrACancellableOrder()
        {
            using var session = SignedIn();
            var orders = Resolve<IOrderService>(session);
            var filter = new OrderFilterModel { ClientCode = "1004521", InitRegister = 1, FinalRegister = 20 };
            var delivered = (await orders.GetDeliveredOrders(filter)).First();
            await orders.GetOrderCancelCauses();
            var cause = orders.OrderCancelCauses.First();

            // A null cause is refused with a controlled error before the order is looked at.
            var noCause = await Assert.ThrowsAsync<WsControlledErrorException>(() => orders.CancelOrder(null, null, delivered));
            Assert.Equal("Debe elegir una causa de cancelación.", noCause.Message);

            // With a cause given, a delivered order is still refused as not cancellable.
            var notCancellable = await Assert.ThrowsAsync<WsControlledErrorException>(() => orders.CancelOrder(null, cause, delivered));
            Assert.Contains("no se puede cancelar", notCancellable.Message);

            // Without an order number both calls fail. ThrowsAsync<Exception> passes only for the
            // exact Exception type, not a subclass.
            delivered.Header.OrderNumber = null;
            var refused = await Assert.ThrowsAsync<Exception>(() => orders.CancelOrder(null, cause, delivered));
            Assert.Contains("número del pedido", refused.Message);
            var unconfirmed = await Assert.ThrowsAsync<Exception>(() => orders.ConfirmOrder(null, delivered));
            Assert.Contains("número del pedido", unconfirmed.Message);
        }

        [Fact]
        public async Task InvoicesArePagedUntilThereIsNoPageLeft()
        {
            using var session = SignedIn();
            var payments = Resolve<IPaymentService>(session);
            var request = new InvoiceRequestModel { Nit = "900123456" };

            // Pages start at 1: the first holds 10 invoices and the second 4, and page 3 fails
            // with "NoPageExist".
            var first = await payments.GetInvoices(request, 1);
            var second = await payments.GetInvoices(request, 2);
            Assert.Equal(10, first.Count);
            Assert.Equal(4, second.Count);
            var noPage = await Assert.ThrowsAsync<WsControlledErrorException>(() => payments.GetInvoices(request, 3));
            Assert.Equal("NoPageExist", noPage.Message);

            Assert.False(string.IsNullOrEmpty(await payments.GetUrlInvoicePDF(first[0].BillNumber)));
        }

        [Fact]
        public async Task ContactRequestsHolidaysTrackingAndRatingReachTheServers()
        {
            using var session = SignedIn();
            var util = Resolve<IUtilService>(session);

            Assert.False(string.IsNullOrEmpty(await util.RequestContactAsync(new RequestContactModel { Name = "Ana", Email = "ana@correo.com", Description = "Llamar" })));
            // 25 December counts as a holiday and 15 December does not.
            Assert.True(await util.IsHoliday(new DateTime(2026, 12, 25)));
            Assert.False(await util.IsHoliday(new DateTime(2026, 12, 15)));

            await Resolve<IDataPartyService>(session).DataPartySendData(new DataPartyRequestModel { Email = "ana@correo.com", Page = "SelectProductPage" });
            // Each call adds one record to the backend state, so each array holds exactly one
            // entry.
            Assert.Single(session.Backend.State.Seed["dataParty"].AsArray());
            Assert.Single(session.Backend.State.Seed["contactRequests"].AsArray());
        }

        [Fact]
        public void CardsAreRecognisedByTheirNumberAndExpiry()
        {
            using var session = SignedIn();
            var cards = Resolve<ICredictCardService>(session);

            // Visa and American Express numbers are named; the number starting with 6011 gives
            // null.
            Assert.Equal("Visa", cards.ValidateTypeCard("4111111111111111").Name);
            Assert.Equal("American Express", cards.ValidateTypeCard("371449635398431").Name);
            Assert.Null(cards.ValidateTypeCard("6011111111111117"));
            Assert.True(cards.ValidateCardNumber("5555555555554444"));
            // The 13-digit number is refused while the 16-digit one passes.
            Assert.False(cards.ValidateCardNumber("4222222222222"));
            // Expiry is read as MM-yy: the current month is still valid, the month before is not,
            // and month 13 is refused.
            Assert.True(cards.ValidateExpiredDate(DateTime.Today.ToString("MM-yy")));
            Assert.False(cards.ValidateExpiredDate(DateTime.Today.AddMonths(-1).ToString("MM-yy")));
            Assert.False(cards.ValidateExpiredDate("13-40"));
        }
    }
}
