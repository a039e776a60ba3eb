/*
 * Builds the request objects for consulting, confirming, PayBomb querying and cancelling an order.
 * Each is filled from the header and detail rows of one OrderModel and handed back through an out
 * parameter. The consult builder is static, so it runs without an instance. The other builders
 * need an instance created with a user repository.
 */
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Concreto.DTO.Request;
using System.Linq;
using System.Globalization;
using System;
using Domain.Concreto.Models.Order.Consult;

namespace Domain.Concreto.Clasess.Helpers
{
    public class OrderRequestsMaker
    {
        private IUserRepository _userRepo;

        public OrderRequestsMaker(IUserRepository userRepo)
        {
            _userRepo = userRepo;
        }

        public static void GetOrderDetailModel(out ConsultOrderRequestModel request, OrderModel orderModel)
        {
            var date = FormartDateHelper.FormatDate(orderModel.Header.Date.ToString("MM/dd/yyyy"));
            // Country is fixed to COL. Line appends "/1" to the header order line, so "3" becomes
            // "3/1". OrderDate uses the sortable "s" pattern on the date cut to midnight, giving
            // yyyy-MM-ddT00:00:00.
            request = new ConsultOrderRequestModel
            {
                Country = "COL",
                CustomerCode = orderModel.Header.ClientCode,
                Line = $"{orderModel.Header.OrderLine}/1",
                OrderCode = orderModel.Header.OrderNumber,
                OrderDate = orderModel.Header.Date.Date.ToString("s"),
                ProjectCode = orderModel.Header.ProjectCode
            };
        }

        public void GetConfirmRequestModel(out OrderConfirmRequestDTO request, OrderModel orderModel)
        {
            var user = _userRepo.GetCurrentUser();

            // Quantity is parsed with the invariant culture, so the header total must use a dot
            // separator: "12.5" gives 12.5. Null or non-numeric text throws here. The "s" pattern
            // has a fixed layout whatever culture is passed.
            request = new OrderConfirmRequestDTO
            {
                OrderCode = orderModel.Header.OrderNumber,
                OrderDate = orderModel.Header.Date.ToString("s", CultureInfo.GetCultureInfo("es-US")),
                Lines = orderModel.Header.NumberLines,
                Sequence = orderModel.Header.OrderLine,
                Product = orderModel.Header.ProductName,
                ProjectCode = orderModel.Header.ProjectCode,
                Quantity = decimal.Parse(orderModel.Header.TotalOrderQuantity, CultureInfo.InvariantCulture),
                Time = orderModel.Header.InitHour
            };
        }

        public void GetPayBombRequestModel(out GetPayBombRequestDTO requestDTO, OrderModel orderModel)
        {
            // Date keeps its time of day in the sortable pattern, unlike the consult request,
            // which truncates it to midnight.
            requestDTO = new GetPayBombRequestDTO
            {
                Date = orderModel.Header.Date.ToString("s"),
                Hour = orderModel.Header.InitHour,
                ProjectCode = orderModel.Header.ProjectCode,
                ClientCode = orderModel.Header.ClientCode,
                Order = orderModel.Header.OrderNumber
            };
        }

        public void GetCancelRequestModel(out OrderCancelRequestDTO request, OrderModel orderModel)
        {
            // Details.First() throws on an empty list, whereas PurchaseOrder uses FirstOrDefault
            // and becomes null instead. Bomb is "1" when the first row's BombString equals "SI"
            // ignoring case, otherwise "0". A null BombString throws on ToLower.
            request = new OrderCancelRequestDTO
            {
                OrderCode = orderModel.Header.OrderNumber,
                OrderDate = orderModel.Header.Date.ToString("s"),
                Lines = orderModel.Header.NumberLines,
                Sequence = orderModel.Header.OrderLine,
                Bomb = orderModel.Details.First().BombString.ToLower() == "SI".ToLower() ? "1" : "0",
                Client = orderModel.Header.ClientCode,
                Work = orderModel.Header.ProjectCode,
                Product = orderModel.Header.ProductName,
                ProductCode = orderModel.Header.ProductCode,
                Hour = orderModel.Header.InitHour,
                Quantity = orderModel.Header.TotalOrderQuantity,
                PurchaseOrder = orderModel.Details.FirstOrDefault()?.PurchaseOrder,
                Comments = ""
            };
        }
    }
}
