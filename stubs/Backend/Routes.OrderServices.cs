// Stand-in for the company's servers: the order services the app has no screen for yet (order
// lists by day, truck GPS, cancelling and confirming an order, invoices and their PDF) and the
// portal utilities (contact request, account deletion, holidays, usage tracking), all answered
// from the stored orders, the seed's "bills" and the records these paths keep.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        private void MapOrderServices()
        {
            Map("POST", "/col/concrete/yourorders/api/Order/GetToday", TodayOrders);
            Map("POST", "/col/concrete/yourorders/api/Order/GetFuture", FutureOrders);
            Map("POST", "/col/concrete/yourorders/api/Order/GetDelivered", DeliveredOrders);
            Map("POST", "/col/concrete/yourorders/api/GPS/GPS", TruckGps);
            Map("GET", "/col/concrete/yourorders//api/CauseCancellation/GetCauses", CancelCauses);
            Map("POST", "/col/concrete/general//api/CancelOrder/GetBombeoPayment", PumpPayment);
            Map("POST", "/col/concrete/general//api/CancelOrder/CancelOrder", CancelStoredOrder);
            Map("POST", "/col/concrete/general//api/ConfirmOrder/ConfirmOrder", ConfirmStoredOrder);
            Map("POST", "/col/concrete/general//api/Bill/GetBills", Bills);
            Map("GET", "/col/concrete/general//api/Bill/GetPdfLink", BillPdfLink);
            Map("POST", "/col/portal/general//api/Contact/RequestContact", RequestContact);
            Map("POST", "/col/portal/users//api/User/DeleteAccount", DeleteAccount);
            Map("GET", "/col/portal/general//api/Holiday/IsHoliday", IsHoliday);
            Map("POST", "/col/portal/general//api/DataParty/SendData", DataPartySendData);
        }

        #region Order lists

        /// <summary>
        /// POST Order/GetToday (OrderRequestDTO): the orders delivered on the client's day
        /// (currectClientTime, else today), earliest first, as a bare list.
        /// </summary>
        private object TodayOrders(Call call)
        {
            return OrderList(call, (day, today) => day == today, false, false);
        }

        /// <summary>
        /// POST Order/GetFuture (OrderRequestDTO): the orders after that day, soonest first, as a
        /// bare list.
        /// </summary>
        private object FutureOrders(Call call)
        {
            return OrderList(call, (day, today) => day > today, false, false);
        }

        /// <summary>
        /// POST Order/GetDelivered (OrderRequestDTO): the orders before that day, latest first, as
        /// {orders, totalRegisters}.
        /// </summary>
        private object DeliveredOrders(Call call)
        {
            return OrderList(call, (day, today) => day < today, true, true);
        }

        /// <summary>
        /// The user's orders (projects of the companies they belong to) of the client and project
        /// sent (all when empty) whose day matches, cancelled ones left out, paged by fromRegister
        /// and toRegister (1-based and inclusive; from 0 counts from 0; to 0 means to the end).
        /// </summary>
        private object OrderList(Call call, Func<DateTime, DateTime, bool> dayMatch, bool latestFirst, bool withTotal)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            var clientCode = Text(Field(body, "clientCode"))?.Trim();
            var jobCode = Text(Field(body, "jobCode"))?.Trim();
            var today = TryOrderDay(Text(Field(body, "currectClientTime")), out var clientDay) ? clientDay : Now.Date;
            var visible = UserProjects(user).Select(p => Text(p["ChildCode"])).ToHashSet();
            var orders = Orders().Where(order => !IsCancelled(order)
                                                 && visible.Contains(Text(order["ProjectCode"]))
                                                 && (string.IsNullOrEmpty(clientCode) || Text(order["ClientCode"]) == clientCode)
                                                 && (string.IsNullOrEmpty(jobCode) || Text(order["ProjectCode"]) == jobCode)
                                                 && dayMatch(OrderStart(order).Date, today));
            var sorted = (latestFirst ? orders.OrderByDescending(OrderStart) : orders.OrderBy(OrderStart)).ToList();
            var from = (int?)Amount(Field(body, "fromRegister")) ?? 0;
            var to = (int?)Amount(Field(body, "toRegister")) ?? 0;
            var skip = from >= 1 ? from - 1 : 0;
            var page = sorted.Skip(skip);
            if (to > 0)
            {
                page = page.Take(Math.Max(0, (from >= 1 ? to - from + 1 : to + 1)));
            }
            var list = ToJsonArray(page.Select(order => (JsonNode)OrderListJson(order)));
            return withTotal ? new JsonObject { ["orders"] = list, ["totalRegisters"] = sorted.Count } : list;
        }

        #endregion

        #region GPS

        /// <summary>
        /// POST GPS/GPS {startTime, licensePlate, jobCode, plantConde, clientCode}: where the job,
        /// the plant and the trucks are. Trucks are those of today's loads of the project (of the
        /// order starting at startTime when sent; only the truck with licensePlate when sent),
        /// placed by time: at the plant until they leave, on the way (the project's travel
        /// minutes), at the job while unloading, coming back; a plate with no load today is at
        /// the plant. Unknown project: 404.
        /// </summary>
        private object TruckGps(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            var project = UserProject(user, Text(Field(body, "jobCode")));
            if (project == null)
            {
                return Fail(call, 404, "El proyecto no existe o no pertenece a tus empresas.");
            }
            var plant = FindPlant(Text(Field(body, "plantConde"))) ?? FindPlant(Text(project["PlantCode"]));
            var plate = Text(Field(body, "licensePlate"))?.Trim();
            var hasStart = TryOrderTime(Text(Field(body, "startTime")), out var startTime);
            var travel = (int?)Amount(project["TravelMinutes"]) ?? 30;
            var jobPoint = (Lat: (double)(Amount(project["Latitude"]) ?? 0m), Lon: (double)(Amount(project["Longitude"]) ?? 0m));
            var plantPoint = (Lat: (double)(Amount(plant?["Latitude"]) ?? 0m), Lon: (double)(Amount(plant?["Longitude"]) ?? 0m));
            var now = Now;
            var trucks = new Dictionary<string, (double Lat, double Lon, double Distance)>();
            var todays = Orders().Where(order => Text(order["ProjectCode"]) == Text(project["ChildCode"])
                                                 && OrderStart(order).Date == now.Date
                                                 && OrderState(order).Id is 3 or 4
                                                 && (!hasStart || OrderStart(order).TimeOfDay == startTime));
            foreach (var order in todays)
            {
                var loads = OrderLoads(order);
                var times = LoadTimes(OrderStart(order), loads.Count, (int?)Amount(order["Interval"]) ?? 0);
                var unloadPerUnit = UnloadMinutesPerUnit(Text(order["PourMethod"]));
                for (var i = 0; i < loads.Count; i++)
                {
                    var truckPlate = Text(LoadMixer(order, i)?["Plate"]);
                    if (truckPlate == null || (!string.IsNullOrEmpty(plate) && !string.Equals(plate, truckPlate, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    var leave = times[i].AddMinutes(-travel);
                    var unloaded = times[i].AddMinutes((double)Math.Ceiling(loads[i] * unloadPerUnit));
                    var back = unloaded.AddMinutes(travel);
                    if (string.IsNullOrEmpty(plate) && (now < leave || now >= back))
                    {
                        continue;
                    }
                    double share;
                    if (now < leave || now >= back)
                    {
                        share = 0;
                    }
                    else if (now < times[i])
                    {
                        share = (now - leave).TotalMinutes / travel;
                    }
                    else if (now < unloaded)
                    {
                        share = 1;
                    }
                    else
                    {
                        share = 1 - (now - unloaded).TotalMinutes / travel;
                    }
                    var distance = Math.Abs((now - times[i]).TotalMinutes);
                    if (trucks.TryGetValue(truckPlate, out var known) && known.Distance <= distance)
                    {
                        continue;
                    }
                    trucks[truckPlate] = (plantPoint.Lat + (jobPoint.Lat - plantPoint.Lat) * share, plantPoint.Lon + (jobPoint.Lon - plantPoint.Lon) * share, distance);
                }
            }
            if (!string.IsNullOrEmpty(plate) && trucks.Count == 0 && StateObjects("mixers").Any(m => string.Equals(Text(m["Plate"]), plate, StringComparison.OrdinalIgnoreCase)))
            {
                trucks[plate.ToUpperInvariant()] = (plantPoint.Lat, plantPoint.Lon, 0);
            }
            var mixers = new JsonArray();
            foreach (var truck in trucks)
            {
                mixers.Add(new JsonObject
                {
                    ["latitude"] = Math.Round(truck.Value.Lat, 6),
                    ["length"] = Math.Round(truck.Value.Lon, 6),
                    ["date"] = now.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                    ["licensePlate"] = truck.Key
                });
            }
            return new JsonObject
            {
                ["gpsJob"] = GpsPlace(Text(project["ChildCode"]), Text(project["WorkName"]), Text(project["Zone"]), jobPoint.Lat, jobPoint.Lon),
                ["gpsPlant"] = GpsPlace(Text(plant?["PlantCode"]), Text(plant?["Name"]), Text(plant?["Zone"]), plantPoint.Lat, plantPoint.Lon),
                ["gpsMixer"] = mixers
            };
        }

        private static JsonObject GpsPlace(string code, string name, string zone, double latitude, double longitude)
        {
            return new JsonObject
            {
                ["code"] = code,
                ["name"] = name,
                ["pageMap"] = string.Empty,
                ["zone"] = zone,
                ["location"] = new JsonArray(new JsonObject { ["Latitud"] = latitude, ["Longitud"] = longitude })
            };
        }

        #endregion

        #region Cancel and confirm

        /// <summary>
        /// GET CauseCancellation/GetCauses: the seed's "cancelCauses" {reasonCode, reasonDescription}.
        /// </summary>
        private object CancelCauses(Call call)
        {
            return SignedInUser(call) == null ? Refused() : StateArray("cancelCauses").DeepClone();
        }

        /// <summary>
        /// POST CancelOrder/GetBombeoPayment {Pedido, ...}: Aplica "SI" when the order uses the
        /// pump and starts within "pumpChargeHours" (24) hours, with Cantidad the project's minimum
        /// pumped volume (MinBomb); otherwise "NO" and "0". Unknown order: 404.
        /// </summary>
        private object PumpPayment(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var order = VisibleOrder(user, Text(Field(call.Body, "Pedido")));
            if (order == null)
            {
                return Fail(call, 404, "El pedido no existe.");
            }
            var (applies, quantity) = PumpCharge(order);
            return new JsonObject { ["Aplica"] = applies ? "SI" : "NO", ["Cantidad"] = Quantity(quantity) };
        }

        private (bool Applies, decimal Quantity) PumpCharge(JsonObject order)
        {
            var applies = Truthy(order["Bomb"]) && HoursToStart(order) < StateInt("pumpChargeHours", 24);
            var minimum = Amount(FindProject(Text(order["ProjectCode"]))?["MinBomb"]) ?? 0m;
            return (applies, applies ? minimum : 0m);
        }

        /// <summary>
        /// POST CancelOrder/CancelOrder (OrderCancelRequestDTO): cancels a scheduled or in-review
        /// order with one of the causes (Cancel_Code), recording the comments and, when Bomb is "1"
        /// and the pump payment applies, the pumped volume charged; the order leaves the lists.
        /// ORDER_STATUS "1" is success; "2" (with MESSAGE, which the app shows) for an unknown
        /// order, another client or project, an unknown cause, or an order already cancelled or
        /// under way.
        /// </summary>
        private object CancelStoredOrder(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            if (string.IsNullOrWhiteSpace(Text(Field(body, "Order_Code"))))
            {
                return Envelope(null, 400, "La solicitud no trae el número del pedido.");
            }
            var order = VisibleOrder(user, Text(Field(body, "Order_Code")));
            var client = Text(Field(body, "Cliente"))?.Trim();
            var work = Text(Field(body, "Obra"))?.Trim();
            var cause = Text(Field(body, "Cancel_Code"))?.Trim();
            if (order == null)
            {
                return OrderActionAnswer("2", "El pedido no existe.");
            }
            if ((!string.IsNullOrEmpty(client) && client != Text(order["ClientCode"])) || (!string.IsNullOrEmpty(work) && work != Text(order["ProjectCode"])))
            {
                return OrderActionAnswer("2", "El pedido no corresponde al cliente o la obra indicados.");
            }
            if (!StateObjects("cancelCauses").Any(c => Text(c["reasonCode"]) == cause))
            {
                return OrderActionAnswer("2", "La causa de cancelación no es válida.");
            }
            var state = OrderState(order);
            if (state.Id == 5)
            {
                return OrderActionAnswer("2", "El pedido ya estaba cancelado.");
            }
            if (state.Id > 2)
            {
                return OrderActionAnswer("2", "El pedido ya está en despacho o fue entregado; no se puede cancelar.");
            }
            var (applies, quantity) = PumpCharge(order);
            var charged = applies && Text(Field(body, "Bomb"))?.Trim() == "1";
            order["Status"] = StatusCancelled;
            order["CancelCode"] = cause;
            order["CancelComments"] = Text(Field(body, "Comments"));
            order["CancelledBy"] = Text(user["Email"]);
            order["CancelledAt"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture);
            order["PumpCharge"] = charged ? quantity : 0m;
            order.Remove("LockedBy");
            order.Remove("LockedUntil");
            var message = $"El pedido {Text(order["OrderCode"])} fue cancelado.";
            if (charged)
            {
                message += $" Se cobrará el servicio de bombeo por {Quantity(quantity)} m3.";
            }
            return OrderActionAnswer("1", message);
        }

        /// <summary>
        /// POST ConfirmOrder/ConfirmOrder (OrderConfirmRequestDTO): the client confirms a scheduled
        /// order (Order_Code; Project_Code and Quantity must match when sent); the comments are
        /// kept and the order no longer offers confirmation. Confirming again succeeds.
        /// ORDER_STATUS "2" for an unknown order, another project or quantity, or an order that is
        /// not scheduled; header code 400 with no data when the order number is missing.
        /// </summary>
        private object ConfirmStoredOrder(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            if (string.IsNullOrWhiteSpace(Text(Field(body, "Order_Code"))))
            {
                return Envelope(null, 400, "La solicitud no trae el número del pedido.");
            }
            var order = VisibleOrder(user, Text(Field(body, "Order_Code")));
            if (order == null)
            {
                return OrderActionAnswer("2", "El pedido no existe.");
            }
            var project = Text(Field(body, "Project_Code"))?.Trim();
            var quantity = Amount(Field(body, "Quantity"));
            if ((!string.IsNullOrEmpty(project) && project != Text(order["ProjectCode"]))
                || (quantity != null && quantity != 0 && quantity != Amount(order["Quantity"])))
            {
                return OrderActionAnswer("2", "Los datos no corresponden al pedido.");
            }
            if (OrderState(order).Id != 1)
            {
                return OrderActionAnswer("2", "El pedido no se puede confirmar en su estado actual.");
            }
            var again = Truthy(order["Confirmed"]);
            order["Confirmed"] = true;
            order["ConfirmComments"] = Text(Field(body, "Comments"));
            order["ConfirmedBy"] = Text(user["Email"]);
            order["ConfirmedAt"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture);
            return OrderActionAnswer("1", again
                ? $"El pedido {Text(order["OrderCode"])} ya estaba confirmado."
                : $"El pedido {Text(order["OrderCode"])} quedó confirmado.");
        }

        /// <summary>
        /// An order of a project of the user's companies, or null.
        /// </summary>
        private JsonObject VisibleOrder(JsonObject user, string code)
        {
            var order = FindOrder(code);
            return order != null && UserProject(user, Text(order["ProjectCode"])) != null ? order : null;
        }

        /// <summary>
        /// The answer of cancel and confirm: the app's envelope with an OrderCancelResponseDTO.
        /// </summary>
        private static JsonObject OrderActionAnswer(string status, string message)
        {
            return Envelope(new JsonObject
            {
                ["CREATED"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["MESSAGE"] = message,
                ["ORDER_STATUS"] = status,
                ["TECHNICAL"] = status == "1" ? string.Empty : message,
                ["TRANSACTION"] = Guid.NewGuid().ToString("N")
            });
        }

        #endregion

        #region Invoices

        /// <summary>
        /// POST Bill/GetBills (InvoiceRequestDTO): the invoices of the seed's "bills" of the NIT
        /// sent (of all the user's companies when none is), filtered by JobCode, CustomerCode,
        /// BillNumber (part of it) and the issue and due date ranges, latest first; Page (1-based)
        /// of PageSize (10) rows in Data and the number of matching invoices in Count. A NIT the
        /// user does not belong to has none; a date that does not read: 400.
        /// </summary>
        private object Bills(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            var nit = Text(Field(body, "Nit"))?.Trim();
            var job = Text(Field(body, "JobCode"))?.Trim();
            var customer = Text(Field(body, "CustomerCode"))?.Trim();
            var number = Text(Field(body, "BillNumber"))?.Trim();
            var ranges = new[] { "EmisionFromDate", "EmisionUntilDate", "ExpirationFromDate", "ExpirationUntilDate" }
                .Select(name => Text(Field(body, name)))
                .ToList();
            var limits = new DateTime?[4];
            for (var i = 0; i < ranges.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(ranges[i]))
                {
                    continue;
                }
                if (!TryOrderDay(ranges[i], out var limit))
                {
                    return Fail(call, 400, $"La fecha {ranges[i]} no es válida.");
                }
                limits[i] = limit;
            }
            var bills = StateObjects("bills").Where(bill =>
            {
                var billNit = Text(bill["Nit"]);
                TryOrderDay(Text(bill["EmisionDate"]), out var issued);
                TryOrderDay(Text(bill["ExpirationDate"]), out var due);
                return HoldsCompany(user, billNit)
                       && (string.IsNullOrEmpty(nit) || billNit == nit)
                       && (string.IsNullOrEmpty(job) || Text(bill["JobCode"]) == job)
                       && (string.IsNullOrEmpty(customer) || Text(bill["CustomerCode"]) == customer)
                       && (string.IsNullOrEmpty(number) || (Text(bill["BillNumber"]) ?? string.Empty).Contains(number, StringComparison.OrdinalIgnoreCase))
                       && (limits[0] == null || issued >= limits[0]) && (limits[1] == null || issued <= limits[1])
                       && (limits[2] == null || due >= limits[2]) && (limits[3] == null || due <= limits[3]);
            }).OrderByDescending(bill => Text(bill["EmisionDate"])).ToList();
            var page = Math.Max(1, (int?)Amount(Field(body, "Page")) ?? 1);
            var size = (int?)Amount(Field(body, "PageSize")) is int sent && sent > 0 ? sent : 10;
            var answer = Envelope(ToJsonArray(bills.Skip((page - 1) * size).Take(size).Select(bill => bill.DeepClone())));
            answer["Count"] = bills.Count;
            return answer;
        }

        /// <summary>
        /// GET Bill/GetPdfLink?nroFactura=: the invoice's PDF address in Data; for an invoice that
        /// does not exist (or is of another company) Data is null and Header carries 404 and the
        /// message the app shows.
        /// </summary>
        private object BillPdfLink(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var number = call.Query("nroFactura")?.Trim();
            var bill = StateObjects("bills").FirstOrDefault(b => Text(b["BillNumber"]) == number && HoldsCompany(user, Text(b["Nit"])));
            return bill == null
                ? Envelope(null, 404, $"La factura {number} no existe.")
                : Envelope(JsonValue.Create(Text(bill["PdfLink"])));
        }

        #endregion

        #region Portal utilities

        /// <summary>
        /// POST Contact/RequestContact (RequestContactDTO): records the request in the state's
        /// "contactRequests" and answers its number in Data; a request without Name, or without
        /// Email and Phone, is refused (400).
        /// </summary>
        private object RequestContact(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            if (string.IsNullOrWhiteSpace(Text(Field(body, "Name")))
                || (string.IsNullOrWhiteSpace(Text(Field(body, "Email"))) && string.IsNullOrWhiteSpace(Text(Field(body, "Phone")))))
            {
                return Fail(call, 400, "Indica tu nombre y un correo o teléfono de contacto.");
            }
            var requests = StateArray("contactRequests");
            var id = requests.Count + 1;
            var record = body.DeepClone().AsObject();
            record["ContactRequestId"] = id;
            record["User"] = Text(user["Email"]);
            record["CreationDate"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture);
            requests.Add(record);
            return Envelope(JsonValue.Create(id.ToString(CultureInfo.InvariantCulture)), 200, "Solicitud de contacto registrada");
        }

        /// <summary>
        /// POST User/DeleteAccount {Password}: with a password (encrypted by the app; not read),
        /// the signed-in user is removed, so their token no longer signs in, and recorded in
        /// "deletedAccounts"; Data true. An empty password gives Data false.
        /// </summary>
        private object DeleteAccount(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            if (string.IsNullOrWhiteSpace(Text(Field(call.Body, "Password"))))
            {
                return Envelope(JsonValue.Create(false), 400, "La contraseña es obligatoria.");
            }
            (_state.Seed["users"] as JsonArray)?.Remove(user);
            StateArray("deletedAccounts").Add(new JsonObject
            {
                ["Email"] = Text(user["Email"]),
                ["Nit"] = Text(user["Nit"]),
                ["Date"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture)
            });
            return Envelope(JsonValue.Create(true), 200, "Cuenta eliminada");
        }

        /// <summary>
        /// GET Holiday/IsHoliday?date=yyyy-MM-dd: whether the day is in the seed's "festiveDays"
        /// (a bare true or false); a date that does not read: 400.
        /// </summary>
        private object IsHoliday(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            if (!TryOrderDay(call.Query("date"), out var day))
            {
                return Fail(call, 400, "La fecha no es válida.");
            }
            return JsonValue.Create(IsFestive(day));
        }

        /// <summary>
        /// POST DataParty/SendData (DataPartyDTO): records the usage event in the state's
        /// "dataParty"; Data "OK".
        /// </summary>
        private object DataPartySendData(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            if (call.Body is not JsonObject body)
            {
                return Fail(call, 400, "No se recibió el evento.");
            }
            var record = body.DeepClone().AsObject();
            record["User"] = Text(user["Email"]);
            record["ReceivedAt"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture);
            StateArray("dataParty").Add(record);
            return Envelope(JsonValue.Create("OK"));
        }

        #endregion
    }
}
