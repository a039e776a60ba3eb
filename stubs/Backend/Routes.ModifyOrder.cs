// Stand-in for the company's servers: modifying a concrete order (basic-auth "takein" and "query"
// services). Consult an order, whether its project uses purchase orders, lock it for the change,
// ask for a modification offer and confirm it, which changes the stored order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        private void MapModifyOrder()
        {
            Map("POST", "/col/concrete/query//api/Consulta/ConsultaPedido", ConsultOrder);
            Map("POST", "/col/concrete/takein//api/Toma/ObtenerPO", OrderUsesPurchaseOrders);
            Map("POST", "/col/concrete/takein//api/Toma/BloquearPedido", BlockOrder);
            Map("POST", "/col/concrete/takein//api/Toma/DisponibilidadModificacion", ModifyAvailability);
            Map("POST", "/col/concrete/takein//api/Toma/ConfirmarModificacion", ConfirmModification);
        }

        #region Paths

        /// <summary>
        /// POST Consulta/ConsultaPedido {orderCode, customerCode, projectCode, country} (basic
        /// auth): the stored order with that number (ConsultOrderResponseDTO). An unknown number,
        /// or one of another client or project than the ones sent, answers an empty body (null),
        /// which OrderService.ConsultOrderAsync hands on as a null result.
        /// </summary>
        private object ConsultOrder(Call call)
        {
            if (!IsServiceCaller(call))
            {
                return null;
            }
            var order = RequestedOrder(call.Body, "orderCode");
            return order == null ? null : ConsultJson(order);
        }

        /// <summary>
        /// POST Toma/ObtenerPO {orderCode} (basic auth): true when the order's project manages
        /// purchase orders (EnabledPO "1"); false for other orders and unknown ones.
        /// </summary>
        private object OrderUsesPurchaseOrders(Call call)
        {
            if (!IsServiceCaller(call))
            {
                return null;
            }
            var order = RequestedOrder(call.Body, "orderCode");
            var project = order == null ? null : FindProject(Text(order["ProjectCode"]));
            return JsonValue.Create(Text(project?["EnabledPO"]) == "1");
        }

        /// <summary>
        /// POST Toma/BloquearPedido {OrderCode, Locked, UserLogin} (basic auth): Locked "1" locks
        /// the order for "blockSeconds" (600, TimeExpiration) for that user; "0" releases it.
        /// ResponseCode 0 is success; the app turns any other into its "Tu pedido está siendo
        /// tratado por nuestro centro de despachos..." message: 1 unknown order, 2 locked by
        /// someone else, 3 fewer than "modifyLimitHours" (3) hours to the start, 4 cancelled,
        /// in review or already under way. The same user locking again renews the lock.
        /// </summary>
        private object BlockOrder(Call call)
        {
            if (!IsServiceCaller(call))
            {
                return null;
            }
            var order = RequestedOrder(call.Body, "OrderCode");
            var userLogin = Text(Field(call.Body, "UserLogin"))?.Trim() ?? string.Empty;
            if (order == null)
            {
                return BlockAnswer(1, "El pedido no existe.", 0);
            }
            var holder = LockHolder(order);
            var otherHolder = holder != null && !string.Equals(holder, userLogin, StringComparison.OrdinalIgnoreCase);
            if (Text(Field(call.Body, "Locked"))?.Trim() == "0")
            {
                if (otherHolder)
                {
                    return BlockAnswer(2, $"El pedido {Text(order["OrderCode"])} está bloqueado por otro usuario.", 0);
                }
                order.Remove("LockedBy");
                order.Remove("LockedUntil");
                return BlockAnswer(0, "Pedido desbloqueado.", 0);
            }
            if (otherHolder)
            {
                return BlockAnswer(2, $"El pedido {Text(order["OrderCode"])} está siendo tratado por el centro de despachos.", 0);
            }
            if (OrderState(order).Id != 1)
            {
                return BlockAnswer(4, "El pedido no se puede modificar en su estado actual.", 0);
            }
            if (HoursToStart(order) < ModifyLimitHours)
            {
                return BlockAnswer(3, $"Faltan menos de {ModifyLimitHours} horas para el despacho del pedido.", 0);
            }
            var seconds = StateInt("blockSeconds", 600);
            order["LockedBy"] = userLogin;
            order["LockedUntil"] = Now.AddSeconds(seconds).ToString("o", CultureInfo.InvariantCulture);
            return BlockAnswer(0, "Pedido bloqueado para modificación.", seconds);
        }

        private static JsonObject BlockAnswer(int code, string message, int seconds)
        {
            return new JsonObject { ["Message"] = message, ["ResponseCode"] = code, ["TimeExpiration"] = seconds };
        }

        /// <summary>
        /// POST Toma/DisponibilidadModificacion (StoreOrderModifyRequestDto, basic auth): an offer
        /// for the order with the values sent (orderQuantity, deliveryDate, starTime or modelHour,
        /// truckSpacing, productCode, pourMethod, serviceCode for the pump; the order's own values
        /// for what is not sent), built as a new order's offer but without the order taking
        /// capacity from itself, under a token that lasts "modifyOfferSeconds" (180). Refused with
        /// 404 for an unknown order, 409 when it cannot be modified (state, fewer than 3 hours to
        /// go, locked by someone else than userEmail or userCreator) and 400 for a bad quantity.
        /// </summary>
        private object ModifyAvailability(Call call)
        {
            if (!IsServiceCaller(call))
            {
                return null;
            }
            var body = call.Body;
            var order = RequestedOrder(body, "orderCode");
            if (order == null)
            {
                return Fail(call, 404, "El pedido no existe.");
            }
            var requester = new[] { Text(Field(body, "userEmail")), Text(Field(body, "userCreator")) }.Where(u => !string.IsNullOrWhiteSpace(u)).ToList();
            var holder = LockHolder(order);
            if (holder != null && !requester.Any(u => string.Equals(u.Trim(), holder, StringComparison.OrdinalIgnoreCase)))
            {
                return Fail(call, 409, "El pedido está bloqueado por otro usuario.");
            }
            if (OrderState(order).Id != 1 || HoursToStart(order) < ModifyLimitHours)
            {
                return Fail(call, 409, $"El pedido no se puede modificar: faltan menos de {ModifyLimitHours} horas para su despacho o ya no está programado.");
            }
            var project = FindProject(Text(order["ProjectCode"]));
            var quantity = Amount(Field(body, "orderQuantity")) is decimal sentQuantity && sentQuantity > 0 ? sentQuantity : Amount(order["Quantity"]) ?? 0m;
            if (quantity <= 0)
            {
                return Fail(call, 400, "La cantidad del pedido no es válida.");
            }
            var day = TryOrderDay(Text(Field(body, "deliveryDate")), out var sentDay) ? sentDay : OrderStart(order).Date;
            var time = ModifyTime(body) ?? OrderStart(order).TimeOfDay;
            var bomb = Field(body, "serviceCode") == null ? Truthy(order["Bomb"]) : Truthy(Field(body, "serviceCode"));
            var productCode = FindProduct(Text(Field(body, "productCode"))) != null ? Text(Field(body, "productCode")).Trim() : Text(order["ProductCode"]);
            var spacing = (int?)Amount(Field(body, "truckSpacing")) is int sentSpacing && sentSpacing > 0 ? sentSpacing : (int?)Amount(order["Interval"]) ?? 0;
            var pourMethod = bomb ? "10" : (string.IsNullOrWhiteSpace(Text(Field(body, "pourMethod"))) ? Text(order["PourMethod"]) : Text(Field(body, "pourMethod")).Trim());
            var days = BuildOffer(new OfferWish
            {
                Project = project,
                ProductCode = productCode,
                Quantity = quantity,
                Day = day,
                Time = time,
                Interval = spacing,
                PourMethod = pourMethod,
                ExcludeOrder = Text(order["OrderCode"])
            });
            if (days.Count == 0)
            {
                return Fail(call, 409, "No hay fechas disponibles para modificar el pedido.");
            }
            var request = body.DeepClone();
            request["productCode"] = productCode;
            request["pourMethod"] = pourMethod;
            request["serviceCode"] = bomb;
            var seconds = StateInt("modifyOfferSeconds", StateInt("offerSeconds", 180));
            var offer = StoreOffer("MODIFY", Text(order["OrderCode"]), seconds, null, requester.FirstOrDefault(), project, request, days);
            var orderCode = int.TryParse(Text(order["OrderCode"]), out var number) ? number : 0;
            var product = FindProduct(productCode);
            var answer = new JsonObject
            {
                ["isSimpleModification"] = day == OrderStart(order).Date && time == OrderStart(order).TimeOfDay ? 1 : 0,
                ["token"] = Text(offer["Token"]),
                ["customerCode"] = int.TryParse(Text(project["ClientCode"]), out var client) ? client : 0,
                ["projectCode"] = int.TryParse(Text(project["ChildCode"]), out var job) ? job : 0,
                ["productCode"] = productCode,
                ["plantCode"] = Text(project["PlantCode"]),
                ["projectAddress"] = Text(project["JobAddress"]),
                ["tokenExpirationTime"] = seconds,
                ["maxLoadSize"] = (int)LoadSizeOf(project),
                ["enabledPo"] = Text(project["EnabledPO"]) == "1" ? 1 : 0,
                ["slump"] = Text(product?["Slump"]),
                ["poNumber"] = Text(order["PONumber"]),
                ["haveYourOption"] = days.SelectMany(d => d.Options).Any(o => o.Type == TypeYourOption)
            };
            var groupKeys = new[] { "optionGroupOne", "optionGroupTwo", "optionGroupThree" };
            for (var i = 0; i < groupKeys.Length; i++)
            {
                answer[groupKeys[i]] = i < days.Count ? ModifyGroupJson(days[i], orderCode) : null;
            }
            return answer;
        }

        /// <summary>
        /// POST Toma/ConfirmarModificacion (ConfirmModifyRequestDto, basic auth): with an open,
        /// unexpired modification token, changes the stored order to the option chosen ("option"
        /// is its id): quantity, day, start time, interval and loads (loadSized when its loads add
        /// up to the quantity), the price again, and the PO when "po" is sent; the lock and the
        /// token are released. The code stays the same: newOrderCode is the order's code,
        /// newStartTime its new start. cancelled 1 only gives the token and lock back (message
        /// empty). A token that is unknown (404), used (409), released or expired (410), or an
        /// option that is not in the offer (400), is refused, which the app shows as an error.
        /// </summary>
        private object ConfirmModification(Call call)
        {
            if (!IsServiceCaller(call))
            {
                return null;
            }
            var body = call.Body;
            var offer = FindOffer(Text(Field(body, "token")));
            var problem = OfferProblem(offer, "MODIFY");
            if (problem != null)
            {
                call.Status = OfferProblemStatus(problem);
                return ModifyAnswer(null, null, $"La oferta de modificación no es válida ({problem}).");
            }
            var order = FindOrder(Text(offer["OrderCode"]));
            if ((int?)Amount(Field(body, "cancelled")) == 1)
            {
                offer["Status"] = "RELEASED";
                order?.Remove("LockedBy");
                order?.Remove("LockedUntil");
                return ModifyAnswer(order, null, null);
            }
            var option = (offer["Options"] as JsonArray).OfType<JsonObject>()
                .FirstOrDefault(o => Amount(o["Id"]) == Amount(Field(body, "option")));
            if (option == null || order == null || IsCancelled(order))
            {
                call.Status = 400;
                return ModifyAnswer(null, null, "La opción elegida no pertenece a la oferta.");
            }
            var request = offer["Request"];
            var loads = (option["Loads"] as JsonArray).Select(load => Amount(load) ?? 0m).ToList();
            if (Field(body, "loadSized") is JsonArray sized && sized.Count > 0)
            {
                var sizedLoads = sized.Select(load => Amount(load) ?? 0m).ToList();
                if (sizedLoads.All(load => load > 0) && sizedLoads.Sum() == loads.Sum())
                {
                    loads = sizedLoads;
                }
            }
            var productCode = Text(Field(request, "productCode"));
            var quantity = loads.Sum();
            order["Quantity"] = quantity;
            order["Loads"] = ToJsonArray(loads.Select(load => (JsonNode)load));
            order["DeliveryDate"] = Text(option["Day"]);
            order["StartTime"] = Text(option["Time"]);
            order["Interval"] = (int?)Amount(option["Interval"]) ?? 0;
            order["ProductCode"] = productCode;
            order["ProductName"] = Text(FindProduct(productCode)?["Name"]);
            order["PourMethod"] = Text(Field(request, "pourMethod"));
            order["Bomb"] = Truthy(Field(request, "serviceCode"));
            order["Price"] = OrderPrice(productCode, quantity);
            order["Status"] = Text(option["Message"]) == WaitingPlantCode ? StatusInReview : StatusScheduled;
            var po = Text(Field(body, "po"))?.Trim();
            if (!string.IsNullOrEmpty(po))
            {
                order["PONumber"] = po;
            }
            if (Text(Field(request, "orderComments")) is string comments && comments.Length > 0)
            {
                order["Notes"] = comments;
            }
            order["ModifiedAt"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture);
            order["Modifications"] = ((int?)Amount(order["Modifications"]) ?? 0) + 1;
            order.Remove("LockedBy");
            order.Remove("LockedUntil");
            offer["Status"] = "USED";
            offer["SelectedId"] = Amount(option["Id"]);
            return ModifyAnswer(order, $"Tu pedido {Text(order["OrderCode"])} fue modificado: {Quantity(quantity)} m3 el {OrderStart(order).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)} a las {Text(order["StartTime"])}.", null);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The order a consult names (by its code), or null when it does not exist, or the
        /// customerCode, projectCode or country sent do not match it.
        /// </summary>
        private JsonObject RequestedOrder(JsonNode body, string codeField)
        {
            var order = FindOrder(Text(Field(body, codeField)));
            if (order == null)
            {
                return null;
            }
            var customer = Text(Field(body, "customerCode"))?.Trim();
            var project = Text(Field(body, "projectCode"))?.Trim();
            var country = Text(Field(body, "country"))?.Trim();
            if ((!string.IsNullOrEmpty(customer) && customer != Text(order["ClientCode"]))
                || (!string.IsNullOrEmpty(project) && project != Text(order["ProjectCode"]))
                || (!string.IsNullOrEmpty(country) && !string.Equals(country, "COL", StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }
            return order;
        }

        /// <summary>
        /// The start asked for in a modification: starTime ("HH:mm" or a date and time), else
        /// modelHour {Hour, Minutes}; null when neither reads.
        /// </summary>
        private static TimeSpan? ModifyTime(JsonNode body)
        {
            if (TryOrderTime(Text(Field(body, "starTime")), out var time))
            {
                return time;
            }
            var model = Field(body, "modelHour");
            var hour = (int?)Amount(Field(model, "Hour"));
            var minutes = (int?)Amount(Field(model, "Minutes")) ?? 0;
            return hour is >= 0 and < 24 && minutes is >= 0 and < 60 ? new TimeSpan(hour.Value, minutes, 0) : null;
        }

        /// <summary>
        /// An order as the consult answers it (ConsultOrderResponseDTO).
        /// </summary>
        private JsonObject ConsultJson(JsonObject order)
        {
            var project = FindProject(Text(order["ProjectCode"]));
            var product = FindProduct(Text(order["ProductCode"]));
            var plant = FindPlant(Text(order["PlantCode"]));
            var start = OrderStart(order);
            var state = OrderState(order);
            var pour = Text(order["PourMethod"]);
            return new JsonObject
            {
                ["holdOnQuantity"] = "0",
                ["modelHour"] = new JsonObject
                {
                    ["Hour"] = start.ToString("HH", CultureInfo.InvariantCulture),
                    ["Minutes"] = start.ToString("mm", CultureInfo.InvariantCulture)
                },
                ["associatedProductsWithCode"] = null,
                ["contactName"] = Text(order["ContactName"]),
                ["contactPhone"] = Text(order["ContactPhone"]),
                ["userCreator"] = Text(order["CreatedBy"]),
                ["comments"] = Text(order["Notes"]),
                ["pourRate"] = $"{UnloadMinutesPerUnit(pour).ToString("0.##", CultureInfo.InvariantCulture)} min/m3",
                ["ultimoEstado"] = state.Name,
                ["status"] = state.Name,
                ["slump"] = Text(product?["Slump"]),
                ["poNumber"] = Text(order["PONumber"]),
                ["pouringMethod"] = pour,
                ["truckSpacingsMins"] = (int?)Amount(order["Interval"]) ?? 0,
                ["customerCode"] = Text(order["ClientCode"]),
                ["orderCode"] = Text(order["OrderCode"]),
                ["orderDate"] = start.Date.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["address"] = Text(project?["JobAddress"]),
                ["projectCode"] = Text(order["ProjectCode"]),
                ["projectName"] = Text(project?["WorkName"]),
                ["productDescription"] = Text(order["ProductName"]),
                ["productCode"] = Text(order["ProductCode"]),
                ["lines"] = "1",
                ["multiLine"] = false,
                ["scheduleFor"] = start.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["productUsage"] = UsageName(Text(order["UsageCode"])),
                ["plantCode"] = Text(order["PlantCode"]),
                ["plantName"] = Text(plant?["Name"]),
                ["quantity"] = (Amount(order["Quantity"]) ?? 0m).ToString("0.00", CultureInfo.InvariantCulture),
                ["associatedProducts"] = null,
                ["isResidential"] = false,
                ["informationClientResidential"] = null,
                ["bomb"] = Truthy(order["Bomb"]),
                ["avaliable"] = state.Id == 1 && HoursToStart(order) >= ModifyLimitHours && LockHolder(order) == null
            };
        }

        /// <summary>
        /// One day of a modification offer as a list of the app's OptionGroup (every option
        /// carries its date; times as dates and times).
        /// </summary>
        private static JsonArray ModifyGroupJson(OfferDay day, int orderCode)
        {
            var group = new JsonArray();
            foreach (var option in day.Options)
            {
                var times = LoadTimes(option.Start, option.Loads.Count, option.Interval);
                var loads = new JsonArray();
                for (var i = 0; i < option.Loads.Count; i++)
                {
                    loads.Add(new JsonObject
                    {
                        ["UnloadTime"] = times[i].ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                        ["LoadSize"] = Quantity(option.Loads[i]),
                        ["Intervals"] = (i == 0 ? 0 : option.Interval).ToString(CultureInfo.InvariantCulture),
                        ["MixerCode"] = i + 1
                    });
                }
                group.Add(new JsonObject
                {
                    ["OptionId"] = option.Id,
                    ["Date"] = option.Day.ToString(OrderDayFormat, CultureInfo.InvariantCulture),
                    ["StartTime"] = option.Start.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                    ["EndTime"] = option.End.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                    ["Duration"] = option.Minutes,
                    ["EnabledConfirm"] = 1,
                    ["Message"] = option.Message,
                    ["OrderCode"] = orderCode,
                    ["Quantity"] = (double)option.Quantity,
                    ["Type"] = option.Type,
                    ["Loads"] = loads
                });
            }
            return group;
        }

        /// <summary>
        /// The answer of a modification (ConfirmModifyResponseDto); the app takes a non-empty
        /// message as success. Refusals carry the reason in "error" and an empty message.
        /// </summary>
        private static JsonObject ModifyAnswer(JsonObject order, string message, string error)
        {
            var answer = new JsonObject
            {
                ["newOrderCode"] = Text(order?["OrderCode"]),
                ["newOrderDate"] = order == null ? null : Text(order["DeliveryDate"]),
                ["message"] = message ?? string.Empty
            };
            if (order != null)
            {
                answer["newStartTime"] = OrderStart(order).ToString(OrderStampFormat, CultureInfo.InvariantCulture);
            }
            if (error != null)
            {
                answer["error"] = error;
            }
            return answer;
        }

        #endregion
    }
}
