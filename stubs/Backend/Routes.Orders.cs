// Stand-in for the company's servers: placing a concrete order. Projects of a company, frequent
// products and mixes, product uses and pour methods, the order calendar (holidays, dates, hours),
// the contingency status, timed offers and their confirmation (orders get a sequential code and a
// price), pre-orders in contingency, purchase orders, the order section's alert and the rating.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        partial void MapOrders()
        {
            Map("POST", "/col/concrete/general//api/Job/JobsByClient", JobsByClient);
            Map("GET", "/col/concrete/placeorders/api/Product/GetProductsByJob", ProductsByJob);
            Map("POST", "/col/concrete/takein//api/Toma/ObtenerMezclas", ProjectMixes);
            Map("GET", "/col/concrete/placeorders/api/Product/Usages", ProductUsages);
            Map("GET", "/col/concrete/placeorders//api/PourMethod/GetPourMethods", PourMethods);
            Map("POST", "/col/concrete/placeorders//api/FestiveDay/GetFestiveDays", FestiveDays);
            Map("POST", "/col/concrete/placeorders//api/Segmentation/GetSegmentationByDate", SegmentationByDate);
            Map("POST", "/col/concrete/placeorders//api/Segmentation/GetPostSegmentation", PostSegmentation);
            Map("GET", "/col/concrete/placeorders//api/Contingency/GetContingencyStatus", ContingencyStatus);
            Map("POST", "/col/concrete/placeorders//api/Availability/GetAvailability", Availability);
            Map("POST", "/col/concrete/placeorders//api/Order/ConfirmOrder", ConfirmNewOrder);
            Map("POST", "/col/concrete/placeorders//api/Order/CancelToken", CancelOfferToken);
            Map("POST", "/col/concrete/placeorders//api/Contingency/ConfirmOrderInContingency", ConfirmInContingency);
            Map("POST", "/col/concrete/placeorders//api/PurchaseOrder/GetAllActivePurchaseOrdersByFilters", ActivePurchaseOrders);
            Map("POST", "/col/concrete/alerts//api/Alert/GetAlertsToDisplayApp", AlertsToDisplay);
            Map("POST", "/col/concrete/general//api/QualtricsMakeOrder/QualtricsExperience", QualtricsExperience);
            MapModifyOrder();
            MapOrderServices();
        }

        #region Projects and products

        /// <summary>
        /// POST Job/JobsByClient {Nit, Codigo_cliente}: the projects of that company (of that
        /// client code when one is sent), for a user who belongs to it; IsExpired is worked out
        /// from ExpirationDate. A company the user does not belong to has no projects for them.
        /// </summary>
        private object JobsByClient(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var nit = Text(Field(call.Body, "Nit"))?.Trim();
            var clientCode = Text(Field(call.Body, "Codigo_cliente"))?.Trim();
            if (string.IsNullOrEmpty(nit))
            {
                return Fail(call, 400, "Debe indicar el NIT de la empresa.");
            }
            var projects = HoldsCompany(user, nit)
                ? StateObjects("projects").Where(p => Text(p["Nit"]) == nit && (string.IsNullOrEmpty(clientCode) || Text(p["ClientCode"]) == clientCode))
                : Enumerable.Empty<JsonObject>();
            return Envelope(ToJsonArray(projects.Select(AccountJson)));
        }

        /// <summary>
        /// A project as the app's AccountDTO.
        /// </summary>
        private static JsonObject AccountJson(JsonObject project)
        {
            var account = new JsonObject();
            foreach (var field in new[]
                     {
                         "ChildCode", "WorkName", "ClientCode", "ExpirationDate", "NumberLoad", "IsFavorite", "MinBomb", "FutureDays", "ViewPricing",
                         "AdvisorCode", "City", "CustomerName", "IsPricing", "JobAddress", "LoadSize", "Nit", "Segment", "SuggestProduct", "Type", "Zone", "EnabledPO"
                     })
            {
                account[field] = project[field]?.DeepClone();
            }
            account["IsExpired"] = IsProjectExpired(project);
            return account;
        }

        /// <summary>
        /// GET Product/GetProductsByJob?projectId=: the project's frequent products, most ordered
        /// first: the ones its orders used (Quantity is the total ordered, cancelled orders left
        /// out) and then the project's usual ones from the seed; Top is the rank. An unknown
        /// project has none.
        /// </summary>
        private object ProductsByJob(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var project = UserProject(user, call.Query("projectId"));
            if (project == null)
            {
                return new JsonArray();
            }
            var code = Text(project["ChildCode"]);
            var ordered = Orders().Where(o => Text(o["ProjectCode"]) == code && !IsCancelled(o))
                .GroupBy(o => Text(o["ProductCode"]))
                .ToDictionary(g => g.Key, g => g.Sum(o => Amount(o["Quantity"]) ?? 0m));
            var usual = (project["FrequentProducts"] as JsonArray ?? new JsonArray()).Select(Text).ToList();
            var codes = ordered.OrderByDescending(pair => pair.Value).Select(pair => pair.Key)
                .Concat(usual)
                .Distinct()
                .Where(c => FindProduct(c) != null)
                .ToList();
            var list = new JsonArray();
            for (var i = 0; i < codes.Count; i++)
            {
                var product = FindProduct(codes[i]);
                list.Add(new JsonObject
                {
                    ["city"] = Text(project["City"]),
                    ["code"] = codes[i],
                    ["description"] = Text(product["Description"]),
                    ["image"] = string.Empty,
                    ["name"] = Text(product["Name"]),
                    ["negotiatedPrice"] = Truthy(project["ViewPricing"]) ? UnitPrice(codes[i]).ToString("0", CultureInfo.InvariantCulture) : null,
                    ["pdf"] = Text(product["Pdf"]),
                    ["quantity"] = ordered.TryGetValue(codes[i], out var total) ? total : 0m,
                    ["resistence"] = Text(product["Resistance"]),
                    ["settlement"] = Text(product["Slump"]),
                    ["size"] = Text(product["Size"]),
                    ["top"] = (i + 1).ToString(CultureInfo.InvariantCulture)
                });
            }
            return list;
        }

        /// <summary>
        /// POST Toma/ObtenerMezclas {country, projectId} (basic auth): every mix that can be poured
        /// in the project's city; an unknown project or a country other than COL has none.
        /// </summary>
        private object ProjectMixes(Call call)
        {
            if (!IsServiceCaller(call))
            {
                return null;
            }
            var country = Text(Field(call.Body, "country"));
            var project = FindProject(Text(Field(call.Body, "projectId")));
            if (project == null || (!string.IsNullOrEmpty(country) && country != "COL"))
            {
                return new JsonArray();
            }
            return ToJsonArray(ProjectProducts(project).Select(product => (JsonNode)new JsonObject
            {
                ["code"] = Text(product["Code"]),
                ["codeAndName"] = $"{Text(product["Code"])} - {Text(product["Name"])}",
                ["itemType"] = Text(product["ItemType"]),
                ["minQuantity"] = Text(product["MinQuantity"]),
                ["name"] = Text(product["Name"]),
                ["psi"] = Text(product["Psi"]),
                ["slump"] = Text(product["Slump"])
            }));
        }

        /// <summary>
        /// GET Product/Usages: what the concrete is for (seed "productUsages").
        /// </summary>
        private object ProductUsages(Call call)
        {
            return SignedInUser(call) == null ? Refused() : StateArray("productUsages").DeepClone();
        }

        /// <summary>
        /// GET PourMethod/GetPourMethods: how the concrete is unloaded (seed "pourMethods"; code
        /// "10" is the pump, which the app takes out of its list).
        /// </summary>
        private object PourMethods(Call call)
        {
            return SignedInUser(call) == null ? Refused() : StateArray("pourMethods").DeepClone();
        }

        #endregion

        #region Calendar

        /// <summary>
        /// POST FestiveDay/GetFestiveDays: the order days of the project (ResponseSegmentacionDTO).
        /// </summary>
        private object FestiveDays(Call call)
        {
            return Segmentation(call, false);
        }

        /// <summary>
        /// POST Segmentation/GetPostSegmentation: the same days with their hours, asked for in
        /// contingency with the project's city and zone.
        /// </summary>
        private object PostSegmentation(Call call)
        {
            return Segmentation(call, false);
        }

        /// <summary>
        /// POST Segmentation/GetSegmentationByDate: the hours of the day sent in currentClientDate
        /// (the app sends it as "Mon Jun 02 2025"), as the only available date; a day that cannot
        /// be ordered comes with every hour empty.
        /// </summary>
        private object SegmentationByDate(Call call)
        {
            return Segmentation(call, true);
        }

        /// <summary>
        /// The calendar of a project: minDate is the first day with a start left 18 hours from now,
        /// maxDate today plus the future days and no later than the expiration (futureDays in the
        /// request, else the project's), notAvailableDates the holidays and Sundays between them
        /// (every day once the project expired), availableDates the other days with their start
        /// times per hour (hour0 to hour23, "HH:mm" every 30 minutes from 06:00 to 17:00).
        /// </summary>
        private object Segmentation(Call call, bool oneDay)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            var project = UserProject(user, Text(Field(body, "jobCode")));
            var future = Field(body, "futureDays");
            var min = MinOrderDay();
            var max = MaxOrderDay(project, (int?)Amount(Field(future, "futureDays")), Text(Field(future, "expirationDate")));
            var expired = max < min;
            if (expired)
            {
                max = min;
            }
            var notAvailable = new JsonArray();
            var available = new JsonArray();
            for (var day = min; day <= max; day = day.AddDays(1))
            {
                if (expired || IsClosedDay(day))
                {
                    notAvailable.Add(day.ToString(OrderDayFormat, CultureInfo.InvariantCulture));
                }
                else if (!oneDay)
                {
                    available.Add(AvailableDateJson(day, DaySlots(day)));
                }
            }
            if (oneDay)
            {
                if (!TryOrderDay(Text(Field(body, "currentClientDate")), out var asked))
                {
                    return Fail(call, 400, "La fecha consultada no es válida.");
                }
                var open = !expired && IsOrderDay(asked, min, max);
                available.Add(AvailableDateJson(asked, open ? DaySlots(asked) : new List<TimeSpan>()));
            }
            return new JsonObject
            {
                ["availableDates"] = available,
                ["minDate"] = min.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["maxDate"] = max.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["notAvailableDates"] = notAvailable
            };
        }

        private static JsonObject AvailableDateJson(DateTime day, List<TimeSpan> slots)
        {
            var hours = new JsonObject();
            for (var hour = 0; hour < 24; hour++)
            {
                hours["hour" + hour] = ToJsonArray(slots.Where(slot => slot.Hours == hour)
                    .Select(slot => (JsonNode)slot.ToString(@"hh\:mm", CultureInfo.InvariantCulture)));
            }
            return new JsonObject
            {
                ["date"] = day.ToString(OrderDayFormat, CultureInfo.InvariantCulture),
                ["hours"] = hours
            };
        }

        /// <summary>
        /// GET Contingency/GetContingencyStatus: the state's "contingency" status ("0" normal, "1"
        /// in contingency) in the contingency envelope {message {error, message}, data}.
        /// </summary>
        private object ContingencyStatus(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var contingency = _state.Seed["contingency"] as JsonObject ?? new JsonObject();
            var status = Text(contingency["status"]) ?? "0";
            return ContingencyEnvelope(new JsonObject
            {
                ["hoursContingency"] = Text(contingency["hours"]) ?? (status == "1" ? "4" : "0"),
                ["idState"] = status == "1" ? "2" : "1",
                ["minsContingency"] = Text(contingency["minutes"]) ?? "0",
                ["modifiedDate"] = Text(contingency["modifiedDate"]) ?? Now.Date.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["module"] = "TOMA_PEDIDOS",
                ["numEvent"] = Text(contingency["event"]) ?? (status == "1" ? "1" : "0"),
                ["status"] = status
            }, null);
        }

        private static JsonObject ContingencyEnvelope(JsonNode data, string error)
        {
            return new JsonObject
            {
                ["message"] = new JsonObject { ["error"] = error != null, ["message"] = error ?? "OK" },
                ["data"] = data
            };
        }

        #endregion

        #region Offer and order

        /// <summary>
        /// POST Availability/GetAvailability (StoreOrderDTO): an offer for the wish (see BuildOffer)
        /// under a new token that lasts "offerSeconds" (180), with a new order code reserved for
        /// all its options and each option's price (quantity times the product's unit price).
        /// Unknown project or product: 404; expired project: 409; a day, time or quantity that
        /// does not read: 400.
        /// </summary>
        private object Availability(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var body = call.Body;
            var project = UserProject(user, Text(Field(body, "projectCode")));
            if (project == null)
            {
                return Fail(call, 404, "El proyecto no existe o no pertenece a tus empresas.");
            }
            if (IsProjectExpired(project))
            {
                return Fail(call, 409, "La cuenta seleccionada ya caducó.");
            }
            var product = FindProduct(Text(Field(body, "productCode")));
            if (product == null)
            {
                return Fail(call, 404, "El producto no existe.");
            }
            var quantity = Amount(Field(body, "quantity"));
            if (!TryOrderDay(Text(Field(body, "deliveryDate")), out var day)
                || !TryOrderTime(Text(Field(body, "selectedDelivery")), out var time)
                || quantity == null || quantity <= 0)
            {
                return Fail(call, 400, "La fecha, la hora o la cantidad del pedido no son válidas.");
            }
            var bomb = Truthy(Field(body, "useBomb"));
            var future = Field(Field(body, "dateAndHours"), "futureDays");
            var wish = new OfferWish
            {
                Project = project,
                ProductCode = Text(product["Code"]),
                Quantity = quantity.Value,
                Day = day,
                Time = time,
                Interval = (int?)Amount(Field(body, "selectedSpacing")) ?? 0,
                PourMethod = bomb ? "10" : PourMethodOr(Text(Field(body, "selectedPourMethod"))),
                FutureDays = (int?)Amount(Field(future, "futureDays")),
                Expiration = Text(Field(future, "expirationDate"))
            };
            var days = BuildOffer(wish);
            if (days.Count == 0)
            {
                return Fail(call, 409, "No hay fechas disponibles para programar pedidos en este proyecto.");
            }
            var seconds = StateInt("offerSeconds", 180);
            var orderCode = TakeSequence("nextOrderCode", 100101);
            var offer = StoreOffer("NEW", orderCode.ToString(CultureInfo.InvariantCulture), seconds, user, null, project, body, days);
            var enabledPo = Text(project["EnabledPO"]) == "1";
            var unitPrice = UnitPrice(wish.ProductCode);
            var web = new JsonObject
            {
                ["creditStatus"] = "0",
                ["customerCode"] = Text(project["ClientCode"]),
                ["maxLoadSize"] = (int)LoadSizeOf(project),
                ["plantCode"] = Text(project["PlantCode"]),
                ["productCode"] = wish.ProductCode,
                ["projectAddress"] = Text(project["JobAddress"]),
                ["projectCode"] = Text(project["ChildCode"]),
                ["token"] = Text(offer["Token"]),
                ["tokenExpirationTime"] = seconds
            };
            var groupKeys = new[] { "optionGroupOne", "optionGroupTwo", "optionGroupThree" };
            for (var i = 0; i < groupKeys.Length; i++)
            {
                web[groupKeys[i]] = i < days.Count ? OptionGroupJson(days[i], orderCode, enabledPo, unitPrice) : null;
            }
            return web;
        }

        /// <summary>
        /// One day of an offer as the app's OptionGroupDTO.
        /// </summary>
        private static JsonObject OptionGroupJson(OfferDay day, int orderCode, bool enabledPo, decimal unitPrice)
        {
            var options = new JsonArray();
            foreach (var option in day.Options)
            {
                var loads = new JsonArray();
                var times = LoadTimes(option.Start, option.Loads.Count, option.Interval);
                for (var i = 0; i < option.Loads.Count; i++)
                {
                    loads.Add(new JsonObject
                    {
                        ["initialTimeString"] = times[i].ToString("HH:mm", CultureInfo.InvariantCulture),
                        ["intervals"] = (i == 0 ? 0 : option.Interval).ToString(CultureInfo.InvariantCulture),
                        ["loadSize"] = Quantity(option.Loads[i]),
                        ["mixerCode"] = (i + 1).ToString(CultureInfo.InvariantCulture)
                    });
                }
                options.Add(new JsonObject
                {
                    ["dateString"] = option.Day.ToString(OrderDayFormat, CultureInfo.InvariantCulture),
                    ["deliveryDate"] = option.Day.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                    ["duration"] = option.Minutes.ToString(CultureInfo.InvariantCulture),
                    ["enabledConfirm"] = true,
                    ["enabledPO"] = enabledPo,
                    ["endTimeString"] = option.End.ToString("HH:mm", CultureInfo.InvariantCulture),
                    ["id"] = option.Id,
                    ["message"] = option.Message,
                    ["orderCode"] = orderCode,
                    ["price"] = Math.Round(option.Quantity * unitPrice, 0),
                    ["quantity"] = (double)option.Quantity,
                    ["spacing"] = option.Interval.ToString(CultureInfo.InvariantCulture),
                    ["startTimeString"] = option.Start.ToString("HH:mm", CultureInfo.InvariantCulture),
                    ["type"] = option.Type,
                    ["typeName"] = OptionTypeNames.TryGetValue(option.Type, out var name) ? name : null,
                    ["loads"] = loads
                });
            }
            return new JsonObject
            {
                ["deliveryDate"] = day.Day.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["waitingPlant"] = day.WaitingPlant,
                ["waitingPlantMessage"] = day.WaitingPlant ? "La planta no tiene disponibilidad este día: tu pedido quedará en revisión y te confirmaremos la programación." : string.Empty,
                ["options"] = options
            };
        }

        /// <summary>
        /// POST Order/ConfirmOrder (BaseConfirmOrderDTO): with an open, unexpired token, stores the
        /// order under the offer's code for the option chosen (selectedId): product, quantity,
        /// day, time and loads of the option (or the loads sent when loadDistributionChange is
        /// true: each above 0 and up to the load size, adding up to the quantity), the price
        /// (quantity times the unit price), PO and notes; the token is used up and the purchase
        /// order's balance goes down. An option "PE1" leaves the order EN REVISION. Any failure
        /// (unknown, used, released or expired token, wrong option, project or loads) answers an
        /// empty body (null), which the app retries once and then reports as "Error en la
        /// respuesta a su solicitud por favor intente más tarde".
        /// </summary>
        private object ConfirmNewOrder(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return null;
            }
            var body = call.Body;
            var offer = FindOffer(Text(Field(body, "token")));
            var problem = OfferProblem(offer, "NEW");
            if (problem != null)
            {
                return NoAnswer(call, OfferProblemStatus(problem));
            }
            var option = (offer["Options"] as JsonArray).OfType<JsonObject>()
                .FirstOrDefault(o => Amount(o["Id"]) == Amount(Field(body, "selectedId")));
            var sentCode = Text(Field(body, "orderCode"));
            var sentJob = Text(Field(body, "jobCode"));
            if (option == null
                || (!string.IsNullOrEmpty(sentCode) && sentCode != Text(offer["OrderCode"]))
                || (!string.IsNullOrEmpty(sentJob) && sentJob != Text(offer["ProjectCode"])))
            {
                return NoAnswer(call, 400);
            }
            var project = FindProject(Text(offer["ProjectCode"]));
            var loads = (option["Loads"] as JsonArray).Select(load => Amount(load) ?? 0m).ToList();
            if (Truthy(Field(body, "loadDistributionChange")) && Field(body, "loads") is JsonArray sent && sent.Count > 0)
            {
                var sentLoads = sent.Select(load => Amount(load) ?? 0m).ToList();
                if (sentLoads.Any(load => load <= 0 || load > LoadSizeOf(project)) || Math.Abs(sentLoads.Sum() - loads.Sum()) > 0.005m)
                {
                    return NoAnswer(call, 400);
                }
                loads = sentLoads;
            }
            var request = offer["Request"];
            var productCode = Text(Field(request, "productCode"));
            var quantity = loads.Sum();
            var waiting = Text(option["Message"]) == WaitingPlantCode;
            var bomb = Truthy(Field(request, "useBomb"));
            var poNumber = Text(Field(body, "poNumber"))?.Trim();
            var order = new JsonObject
            {
                ["OrderCode"] = Text(offer["OrderCode"]),
                ["Nit"] = Text(project["Nit"]),
                ["ClientCode"] = Text(project["ClientCode"]),
                ["ProjectCode"] = Text(project["ChildCode"]),
                ["PlantCode"] = Text(project["PlantCode"]),
                ["ProductCode"] = productCode,
                ["ProductName"] = Text(FindProduct(productCode)?["Name"]),
                ["UsageCode"] = Text(Field(request, "selectedUse")),
                ["PourMethod"] = bomb ? "10" : PourMethodOr(Text(Field(request, "selectedPourMethod"))),
                ["Bomb"] = bomb,
                ["Adjustment"] = Truthy(Field(request, "requiredAdjustment")),
                ["AdjustQuantity"] = Text(Field(request, "adjustmentQuantity")),
                ["Quantity"] = quantity,
                ["DeliveryDate"] = Text(option["Day"]),
                ["StartTime"] = Text(option["Time"]),
                ["Interval"] = (int?)Amount(option["Interval"]) ?? 0,
                ["Loads"] = ToJsonArray(loads.Select(load => (JsonNode)load)),
                ["Price"] = OrderPrice(productCode, quantity),
                ["PONumber"] = string.IsNullOrEmpty(poNumber) ? null : poNumber,
                ["Notes"] = Text(Field(body, "notes")),
                ["Status"] = waiting ? StatusInReview : StatusScheduled,
                ["Confirmed"] = Truthy(Field(body, "confirmed")),
                ["Type"] = "NORMAL",
                ["Source"] = Text(Field(body, "source")) ?? "APP",
                ["Line"] = "1",
                ["CreatedBy"] = Text(user["Email"]),
                ["ContactName"] = $"{Text(user["Name"])} {Text(user["LastName"])}".Trim(),
                ["ContactPhone"] = Text(user["Phone"]),
                ["CreationDate"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["Token"] = Text(offer["Token"])
            };
            StateArray("orders").Add(order);
            offer["Status"] = "USED";
            offer["SelectedId"] = Amount(option["Id"]);
            ChargePurchaseOrder(Text(project["ChildCode"]), productCode, poNumber, quantity);
            var start = OrderStart(order);
            return new JsonObject
            {
                ["creationDate"] = Text(order["CreationDate"]),
                ["email"] = Text(user["Email"]),
                ["isQualification"] = true,
                ["message"] = waiting
                    ? $"Tu pedido {Text(order["OrderCode"])} quedó en revisión: la planta confirmará la programación en el transcurso del día."
                    : $"Tu pedido {Text(order["OrderCode"])} quedó programado para el {start.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)} a las {start.ToString("HH:mm", CultureInfo.InvariantCulture)}.",
                ["nit"] = Text(project["Nit"]),
                ["orderStatus"] = "1",
                ["sequence"] = "1",
                ["transaction"] = Guid.NewGuid().ToString("N"),
                ["urlBase"] = null,
                ["urlQualification"] = null
            };
        }

        /// <summary>
        /// An order placed against an active purchase order of the project takes its quantity off
        /// that product's balance.
        /// </summary>
        private void ChargePurchaseOrder(string jobCode, string productCode, string poNumber, decimal quantity)
        {
            if (string.IsNullOrEmpty(poNumber))
            {
                return;
            }
            var line = StateObjects("purchaseOrders")
                .Where(po => Text(po["jobCode"]) == jobCode && Text(po["purchaseOrderCode"]) == poNumber && Truthy(po["status"]))
                .SelectMany(po => (po["purchaseOrderProducts"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                .FirstOrDefault(product => Text(product["productCode"]) == productCode);
            if (line != null)
            {
                line["currentQuantity"] = Math.Max(0m, (Amount(line["currentQuantity"]) ?? 0m) - quantity);
            }
        }

        /// <summary>
        /// POST Order/CancelToken {Token}: releases an open offer (its code is not used again).
        /// </summary>
        private object CancelOfferToken(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var offer = FindOffer(Text(Field(call.Body, "Token")));
            if (offer == null)
            {
                call.Status = 404;
                return new JsonObject { ["Released"] = false, ["Status"] = "UNKNOWN" };
            }
            var released = Text(offer["Status"]) == "OPEN";
            if (released)
            {
                offer["Status"] = "RELEASED";
            }
            return new JsonObject { ["Token"] = Text(offer["Token"]), ["Released"] = released, ["Status"] = Text(offer["Status"]) };
        }

        /// <summary>
        /// The pour method sent, or direct unloading ("20") when none is.
        /// </summary>
        private static string PourMethodOr(string code)
        {
            return string.IsNullOrWhiteSpace(code) ? "20" : code.Trim();
        }

        private static object NoAnswer(Call call, int status)
        {
            call.Status = status;
            return null;
        }

        /// <summary>
        /// POST Contingency/ConfirmOrderInContingency (list of ConfirmOrderContingencyDTO): while
        /// the status is "1", stores each one as a pre-order EN REVISION with the next pre-order
        /// number (Preorder, from "nextPreorder") and answers IdSolicitud "PRE-" + the first number;
        /// in normal operation, or with an unknown project or product, a day outside the project's
        /// calendar, a time outside the schedule or no quantity, it answers message.error true.
        /// </summary>
        private object ConfirmInContingency(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            if ((Text(_state.Seed["contingency"]?["status"]) ?? "0") != "1")
            {
                return ContingencyEnvelope(null, "La toma de pedidos está en operación normal: programa tu pedido con las opciones de entrega.");
            }
            if (call.Body is not JsonArray requests || requests.Count == 0)
            {
                return ContingencyEnvelope(null, "No se recibió ningún pedido.");
            }
            var orders = new List<JsonObject>();
            foreach (var request in requests.OfType<JsonObject>())
            {
                var project = UserProject(user, Text(Field(request, "ChildCode")));
                var line = Field((Field(Field(request, "Products"), "Product") as JsonArray)?.FirstOrDefault(), "Product");
                var product = FindProduct(Text(Field(line, "ProductCode")));
                var quantity = Amount(Field(line, "Quantity")) ?? 0m;
                if (project == null || IsProjectExpired(project))
                {
                    return ContingencyEnvelope(null, "El proyecto no existe o ya caducó.");
                }
                if (product == null || quantity <= 0)
                {
                    return ContingencyEnvelope(null, "El producto o la cantidad del pedido no son válidos.");
                }
                if (!TryOrderDay(Text(Field(request, "OrderDate")), out var day)
                    || !IsOrderDay(day, MinOrderDay(), MaxOrderDay(project, null, null))
                    || !TryOrderTime(Text(Field(request, "StartTime")), out var time)
                    || time < FirstSlot || time > LastSlot
                    || FirstAllowedTime(day) is not TimeSpan allowed || time < allowed)
                {
                    return ContingencyEnvelope(null, "La fecha u hora del pedido no está disponible.");
                }
                var bomb = (Amount(Field(request, "ServiceCode")) ?? 0m) == 1m;
                var quantityLoads = SplitLoads(quantity, LoadSizeOf(project));
                orders.Add(new JsonObject
                {
                    ["Nit"] = Text(project["Nit"]),
                    ["ClientCode"] = Text(project["ClientCode"]),
                    ["ProjectCode"] = Text(project["ChildCode"]),
                    ["PlantCode"] = Text(project["PlantCode"]),
                    ["ProductCode"] = Text(product["Code"]),
                    ["ProductName"] = Text(product["Name"]),
                    ["UsageCode"] = Text(Field(line, "UsageCode")),
                    ["PourMethod"] = bomb ? "10" : "20",
                    ["Bomb"] = bomb,
                    ["Adjustment"] = (Amount(Field(request, "AdjustQuantity")) ?? 0m) > 0,
                    ["AdjustQuantity"] = Text(Field(request, "AdjustQuantity")),
                    ["Quantity"] = quantity,
                    ["DeliveryDate"] = day.ToString(OrderDayFormat, CultureInfo.InvariantCulture),
                    ["StartTime"] = time.ToString(@"hh\:mm", CultureInfo.InvariantCulture),
                    ["Interval"] = quantityLoads.Count > 1 ? Math.Max(30, (int?)Amount(Field(request, "Intervals")) ?? 0) : 0,
                    ["Loads"] = ToJsonArray(quantityLoads.Select(load => (JsonNode)load)),
                    ["Price"] = OrderPrice(Text(product["Code"]), quantity),
                    ["PONumber"] = string.IsNullOrWhiteSpace(Text(Field(request, "Po"))) ? null : Text(Field(request, "Po")),
                    ["Notes"] = Text(Field(request, "Instructions")),
                    ["Status"] = StatusInReview,
                    ["Confirmed"] = false,
                    ["Type"] = "PREORDEN",
                    ["Source"] = "CONTINGENCIA",
                    ["Line"] = "1",
                    ["CreatedBy"] = Text(Field(request, "UserMail")) ?? Text(user["Email"]),
                    ["ContactName"] = Text(Field(request, "UserName")),
                    ["ContactPhone"] = Text(Field(request, "UserPhone")),
                    ["CreationDate"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                    ["Payload"] = request.DeepClone()
                });
            }
            var preorders = new JsonArray();
            string requestId = null;
            foreach (var order in orders)
            {
                var number = TakeSequence("nextPreorder", 500001);
                requestId ??= "PRE-" + number.ToString(CultureInfo.InvariantCulture);
                order["OrderCode"] = number.ToString(CultureInfo.InvariantCulture);
                order["RequestId"] = requestId;
                var payload = order["Payload"];
                order.Remove("Payload");
                StateArray("orders").Add(order);
                preorders.Add(new JsonObject { ["Code"] = 200, ["Preorder"] = number, ["Payload"] = payload });
            }
            return ContingencyEnvelope(new JsonObject { ["IdSolicitud"] = requestId, ["Preorders"] = preorders }, null);
        }

        #endregion

        #region Purchase orders, alerts, rating

        /// <summary>
        /// POST PurchaseOrder/GetAllActivePurchaseOrdersByFilters {jobCode, productCode}: the
        /// project's purchase orders that are active (status true, not expired) and still have a
        /// balance of that product (of any product when none is sent).
        /// </summary>
        private object ActivePurchaseOrders(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var project = UserProject(user, Text(Field(call.Body, "jobCode")));
            if (project == null)
            {
                return new JsonArray();
            }
            var productCode = Text(Field(call.Body, "productCode"));
            var active = StateObjects("purchaseOrders").Where(po =>
                Text(po["jobCode"]) == Text(project["ChildCode"])
                && Truthy(po["status"])
                && (!TryOrderDay(Text(po["expirationDate"]), out var expires) || expires >= Now.Date)
                && (po["purchaseOrderProducts"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Any(line =>
                    (string.IsNullOrEmpty(productCode) || Text(line["productCode"]) == productCode) && (Amount(line["currentQuantity"]) ?? 0m) > 0));
            return ToJsonArray(active.Select(po => po.DeepClone()));
        }

        /// <summary>
        /// POST Alert/GetAlertsToDisplayApp {Nit, SectionID}: the seed's alert of that section that
        /// is on now (AlertState true, between StartDate and FinalDate, and for that NIT when the
        /// alert lists NITs); otherwise an alert with AlertState false.
        /// </summary>
        private object AlertsToDisplay(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var section = (int?)Amount(Field(call.Body, "SectionID")) ?? 0;
            var nit = Text(Field(call.Body, "Nit"));
            var alert = StateObjects("alerts").FirstOrDefault(a =>
                (int?)Amount(a["SectionID"]) == section
                && Truthy(a["AlertState"])
                && (!DateTime.TryParse(Text(a["StartDate"]), CultureInfo.InvariantCulture, DateTimeStyles.None, out var from) || from <= Now)
                && (!DateTime.TryParse(Text(a["FinalDate"]), CultureInfo.InvariantCulture, DateTimeStyles.None, out var to) || to >= Now)
                && (a["Nits"] is not JsonArray nits || nits.Count == 0 || nits.Any(n => Text(n) == nit)));
            if (alert != null)
            {
                return alert.DeepClone();
            }
            return new JsonObject
            {
                ["AlertID"] = 0,
                ["AlertState"] = false,
                ["StartDate"] = Now.Date.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["FinalDate"] = Now.Date.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["SectionID"] = section,
                ["ModalTypeID"] = 0,
                ["IsExpirationAlert"] = false
            };
        }

        /// <summary>
        /// POST QualtricsMakeOrder/QualtricsExperience (ScoreRequestModel): records the rating
        /// (Quality 1 to 10) in the state's "ratings" and answers Data "OK"; another value is
        /// refused (400, Data null).
        /// </summary>
        private object QualtricsExperience(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var quality = (int?)Amount(Field(call.Body, "Quality"));
            if (quality == null || quality < 0 || quality > 10)
            {
                return Fail(call, 400, "La calificación debe estar entre 0 y 10.");
            }
            StateArray("ratings").Add(new JsonObject
            {
                ["User"] = Text(user["Email"]),
                ["SurveyId"] = Text(Field(call.Body, "SurveyId")),
                ["Quality"] = quality,
                ["QualityText"] = Text(Field(call.Body, "QualityText")),
                ["ResponseId"] = Text(Field(call.Body, "ResponseId")),
                ["Data"] = Field(call.Body, "Data")?.DeepClone(),
                ["Date"] = Now.ToString(OrderStampFormat, CultureInfo.InvariantCulture)
            });
            return Envelope(JsonValue.Create("OK"));
        }

        #endregion
    }
}
