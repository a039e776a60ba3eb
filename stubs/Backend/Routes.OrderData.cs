// Stand-in for the company's servers: the concrete-order data shared by the order paths (projects,
// plants, products, the calendar, stored orders and offers), read from and written to the state
// seeded from seed.json, with the rules that build an offer and describe an order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        private const string OrderDayFormat = "yyyy-MM-dd";
        private const string OrderStampFormat = "yyyy-MM-ddTHH:mm:ss";
        private const string StatusScheduled = "PROGRAMADO";
        private const string StatusInReview = "EN REVISION";
        private const string StatusCancelled = "CANCELADO";
        private const string WaitingPlantCode = "PE1";
        private const int TypeYourOption = 4;
        private const int TypeInPlant = 6;

        /// <summary>
        /// The option types the app knows (OptionEnum) with the names sent as typeName.
        /// </summary>
        private static readonly Dictionary<int, string> OptionTypeNames = new Dictionary<int, string>
        {
            [1] = "ÁGIL",
            [2] = "FLEXIBLE",
            [3] = "RECOMENDADA",
            [4] = "TU OPCIÓN",
            [5] = "MANUAL",
            [6] = "EN PLANTA"
        };

        private static readonly string[] OrderDayFormats =
        {
            "yyyy-MM-dd", "dd-MM-yyyy", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ssK",
            "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "dd/MM/yyyy", "ddd MMM dd yyyy", "yyyy/MM/dd"
        };

        #region State

        /// <summary>
        /// The state's array under the given key, created empty when the seed has none.
        /// </summary>
        private JsonArray StateArray(string key)
        {
            if (_state.Seed[key] is JsonArray array)
            {
                return array;
            }
            array = new JsonArray();
            _state.Seed[key] = array;
            return array;
        }

        private IEnumerable<JsonObject> StateObjects(string key)
        {
            return StateArray(key).OfType<JsonObject>();
        }

        private int StateInt(string key, int fallback)
        {
            return (int?)Amount(_state.Seed[key]) ?? fallback;
        }

        /// <summary>
        /// Takes the next number of a sequence kept in the state ("nextOrderCode", "nextPreorder").
        /// </summary>
        private int TakeSequence(string key, int first)
        {
            var next = StateInt(key, first);
            _state.Seed[key] = next + 1;
            return next;
        }

        private static DateTime Now => DateTime.Now;

        #endregion

        #region Projects, plants, products

        private JsonObject FindProject(string code)
        {
            code = code?.Trim();
            return string.IsNullOrEmpty(code) ? null : StateObjects("projects").FirstOrDefault(p => Text(p["ChildCode"]) == code);
        }

        /// <summary>
        /// True when the user holds a role in the company (any application).
        /// </summary>
        private bool HoldsCompany(JsonObject user, string nit)
        {
            return user != null && !string.IsNullOrEmpty(nit) && Granted(user).Any(grant => grant.Nit == nit);
        }

        /// <summary>
        /// A project of a company the signed-in user belongs to; others count as unknown.
        /// </summary>
        private JsonObject UserProject(JsonObject user, string code)
        {
            var project = FindProject(code);
            return project != null && HoldsCompany(user, Text(project["Nit"])) ? project : null;
        }

        private IEnumerable<JsonObject> UserProjects(JsonObject user)
        {
            return StateObjects("projects").Where(p => HoldsCompany(user, Text(p["Nit"])));
        }

        private static bool IsProjectExpired(JsonObject project)
        {
            return !TryOrderDay(Text(project["ExpirationDate"]), out var expiration) || expiration.Date < Now.Date;
        }

        private JsonObject FindPlant(string code)
        {
            return StateObjects("plants").FirstOrDefault(p => Text(p["PlantCode"]) == code);
        }

        private JsonObject FindProduct(string code)
        {
            code = code?.Trim();
            return string.IsNullOrEmpty(code) ? null : StateObjects("products").FirstOrDefault(p => Text(p["Code"]) == code);
        }

        /// <summary>
        /// The products that can be poured in the project's city (a product without cities is
        /// sold everywhere).
        /// </summary>
        private IEnumerable<JsonObject> ProjectProducts(JsonObject project)
        {
            var city = Text(project["City"]);
            return StateObjects("products").Where(product =>
                product["Cities"] is not JsonArray cities || cities.Count == 0 || cities.Any(c => Text(c) == city));
        }

        private decimal UnitPrice(string productCode)
        {
            return Amount(FindProduct(productCode)?["UnitPrice"]) ?? 0m;
        }

        private JsonObject FindPourMethod(string code)
        {
            code = code?.Trim();
            return string.IsNullOrEmpty(code) ? null : StateObjects("pourMethods").FirstOrDefault(p => Text(p["PourMethodCode"])?.Trim() == code);
        }

        /// <summary>
        /// Unloading minutes per cubic metre of a pour method (5 when unknown).
        /// </summary>
        private decimal UnloadMinutesPerUnit(string pourMethod)
        {
            return Amount(FindPourMethod(pourMethod)?["UnldMinsPerUnit"]) ?? 5m;
        }

        private string UsageName(string code)
        {
            return Text(StateObjects("productUsages").FirstOrDefault(u => Text(u["code"]) == code)?["description"]);
        }

        #endregion

        #region Calendar

        private JsonObject Schedule => _state.Seed["schedule"] as JsonObject ?? new JsonObject();

        private TimeSpan FirstSlot => TryOrderTime(Text(Schedule["FirstTime"]), out var time) ? time : new TimeSpan(6, 0, 0);

        private TimeSpan LastSlot => TryOrderTime(Text(Schedule["LastTime"]), out var time) ? time : new TimeSpan(17, 0, 0);

        private int SlotStep => Math.Max(5, (int?)Amount(Schedule["StepMinutes"]) ?? 30);

        /// <summary>
        /// The earliest moment an order can start: now plus the minimum advance (18 hours).
        /// </summary>
        private DateTime EarliestStart => Now.AddHours((double)(Amount(Schedule["MinAdvanceHours"]) ?? 18m));

        /// <summary>
        /// The first start time allowed on a day, to the hour as the app checks it; null for a day
        /// that is already too close.
        /// </summary>
        private TimeSpan? FirstAllowedTime(DateTime day)
        {
            var earliest = EarliestStart;
            if (day.Date < earliest.Date)
            {
                return null;
            }
            return day.Date == earliest.Date ? new TimeSpan(earliest.Hour, 0, 0) : TimeSpan.Zero;
        }

        /// <summary>
        /// The start times offered on a day: every step between the first and last time, from the
        /// first allowed one.
        /// </summary>
        private List<TimeSpan> DaySlots(DateTime day)
        {
            var slots = new List<TimeSpan>();
            var first = FirstAllowedTime(day);
            if (first == null)
            {
                return slots;
            }
            for (var time = FirstSlot; time <= LastSlot; time = time.Add(TimeSpan.FromMinutes(SlotStep)))
            {
                if (time >= first.Value)
                {
                    slots.Add(time);
                }
            }
            return slots;
        }

        private bool IsFestive(DateTime day)
        {
            var text = day.ToString(OrderDayFormat, CultureInfo.InvariantCulture);
            return StateArray("festiveDays").Any(d => Text(d) == text);
        }

        /// <summary>
        /// A holiday, or a weekday the plants do not work (Sunday).
        /// </summary>
        private bool IsClosedDay(DateTime day)
        {
            var closed = (Schedule["ClosedWeekdays"] as JsonArray ?? new JsonArray()).Select(Text);
            return IsFestive(day) || closed.Any(name => string.Equals(name, day.DayOfWeek.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The first day with a slot left after the minimum advance.
        /// </summary>
        private DateTime MinOrderDay()
        {
            var day = EarliestStart.Date;
            return DaySlots(day).Count > 0 ? day : day.AddDays(1);
        }

        /// <summary>
        /// The last day an order can be placed for: today plus the project's future days, and no
        /// later than its expiration (the request's values win over the project's).
        /// </summary>
        private DateTime MaxOrderDay(JsonObject project, int? futureDays, string expiration)
        {
            var days = futureDays ?? (int?)Amount(project?["FutureDays"]) ?? 15;
            var max = Now.Date.AddDays(days);
            if (TryOrderDay(expiration ?? Text(project?["ExpirationDate"]), out var expires) && expires.Date < max)
            {
                max = expires.Date;
            }
            return max;
        }

        private bool IsOrderDay(DateTime day, DateTime min, DateTime max)
        {
            return day.Date >= min && day.Date <= max && !IsClosedDay(day);
        }

        #endregion

        #region Orders

        /// <summary>
        /// The stored orders. A seed order may give its day relative to today ("DayOffset" and
        /// "StartTime") or its start relative to now ("MinutesFromNow"), and a lock relative to now
        /// ("LockedMinutes"); those are fixed here the first time the order is read, and the
        /// missing loads, plant and price are worked out from the project and product.
        /// </summary>
        private IEnumerable<JsonObject> Orders()
        {
            var orders = StateObjects("orders").ToList();
            foreach (var order in orders.Where(o => o["DeliveryDate"] == null || o["Loads"] == null))
            {
                CompleteSeedOrder(order);
            }
            return orders;
        }

        private void CompleteSeedOrder(JsonObject order)
        {
            var project = FindProject(Text(order["ProjectCode"]));
            if (order["DeliveryDate"] == null)
            {
                var start = Now.Date.AddHours(8);
                if (Amount(order["MinutesFromNow"]) is decimal minutes)
                {
                    start = Now.AddMinutes((double)minutes);
                    start = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, 0);
                }
                else
                {
                    var day = Now.Date.AddDays((double)(Amount(order["DayOffset"]) ?? 1m));
                    start = day + (TryOrderTime(Text(order["StartTime"]), out var time) ? time : new TimeSpan(8, 0, 0));
                }
                order["DeliveryDate"] = start.ToString(OrderDayFormat, CultureInfo.InvariantCulture);
                order["StartTime"] = start.ToString("HH:mm", CultureInfo.InvariantCulture);
            }
            if (Amount(order["LockedMinutes"]) is decimal lockMinutes && order["LockedUntil"] == null)
            {
                order["LockedUntil"] = Now.AddMinutes((double)lockMinutes).ToString("o", CultureInfo.InvariantCulture);
            }
            var quantity = Amount(order["Quantity"]) ?? 0m;
            if (order["Loads"] == null)
            {
                order["Loads"] = ToJsonArray(SplitLoads(quantity, LoadSizeOf(project)).Select(load => (JsonNode)load));
            }
            order["Nit"] ??= Text(project?["Nit"]);
            order["ClientCode"] ??= Text(project?["ClientCode"]);
            order["PlantCode"] ??= Text(project?["PlantCode"]);
            order["ProductName"] ??= Text(FindProduct(Text(order["ProductCode"]))?["Name"]);
            order["Price"] ??= OrderPrice(Text(order["ProductCode"]), quantity);
            order["Interval"] ??= 0;
            order["Status"] ??= StatusScheduled;
            order["Type"] ??= "NORMAL";
            order["Source"] ??= "SEED";
            order["Line"] ??= "1";
            order["CreationDate"] ??= Now.AddDays(-7).ToString(OrderStampFormat, CultureInfo.InvariantCulture);
            var creator = ((_state.Seed["users"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>()
                .FirstOrDefault(u => string.Equals(Text(u["Email"]), Text(order["CreatedBy"]), StringComparison.OrdinalIgnoreCase));
            order["ContactName"] ??= creator == null ? null : $"{Text(creator["Name"])} {Text(creator["LastName"])}".Trim();
            order["ContactPhone"] ??= Text(creator?["Phone"]);
        }

        private JsonObject FindOrder(string code)
        {
            code = code?.Trim();
            return string.IsNullOrEmpty(code) ? null : Orders().FirstOrDefault(o => Text(o["OrderCode"]) == code);
        }

        private static DateTime OrderStart(JsonObject order)
        {
            TryOrderDay(Text(order["DeliveryDate"]), out var day);
            TryOrderTime(Text(order["StartTime"]), out var time);
            return day.Date + time;
        }

        private static List<decimal> OrderLoads(JsonObject order)
        {
            return (order["Loads"] as JsonArray ?? new JsonArray()).Select(load => Amount(load) ?? 0m).ToList();
        }

        /// <summary>
        /// When each load reaches the job: the start plus one interval per load before it.
        /// </summary>
        private static List<DateTime> LoadTimes(DateTime start, int loads, int interval)
        {
            return Enumerable.Range(0, loads).Select(i => start.AddMinutes(i * interval)).ToList();
        }

        /// <summary>
        /// The minutes an order keeps the job busy: the intervals between loads plus the unloading
        /// of the last one.
        /// </summary>
        private int OrderMinutes(List<decimal> loads, int interval, string pourMethod)
        {
            if (loads.Count == 0)
            {
                return 0;
            }
            return (loads.Count - 1) * interval + (int)Math.Ceiling(loads.Last() * UnloadMinutesPerUnit(pourMethod));
        }

        private DateTime OrderEnd(JsonObject order)
        {
            return OrderStart(order).AddMinutes(OrderMinutes(OrderLoads(order), (int?)Amount(order["Interval"]) ?? 0, Text(order["PourMethod"])));
        }

        private static bool IsCancelled(JsonObject order)
        {
            return Text(order["Status"]) == StatusCancelled;
        }

        /// <summary>
        /// The state of an order now: cancelled, in review, scheduled, being delivered (from the
        /// moment the first truck leaves the plant) or delivered.
        /// </summary>
        private (int Id, string Name) OrderState(JsonObject order)
        {
            if (IsCancelled(order))
            {
                return (5, StatusCancelled);
            }
            if (Text(order["Status"]) == StatusInReview)
            {
                return (2, StatusInReview);
            }
            var now = Now;
            if (now < OrderStart(order).AddMinutes(-TravelMinutes(order)))
            {
                return (1, StatusScheduled);
            }
            return now < OrderEnd(order) ? (3, "EN CURSO") : (4, "ENTREGADO");
        }

        private int TravelMinutes(JsonObject order)
        {
            return (int?)Amount(FindProject(Text(order["ProjectCode"]))?["TravelMinutes"]) ?? 30;
        }

        /// <summary>
        /// Who holds the order's modification lock, or null when it is free or the lock expired.
        /// </summary>
        private static string LockHolder(JsonObject order)
        {
            var holder = Text(order["LockedBy"]);
            if (string.IsNullOrEmpty(holder) || !DateTime.TryParse(Text(order["LockedUntil"]), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var until))
            {
                return null;
            }
            return until > Now ? holder : null;
        }

        /// <summary>
        /// Hours left before the order starts (negative once it started).
        /// </summary>
        private static double HoursToStart(JsonObject order)
        {
            return (OrderStart(order) - Now).TotalHours;
        }

        private int ModifyLimitHours => StateInt("modifyLimitHours", 3);

        private decimal OrderPrice(string productCode, decimal quantity)
        {
            return Math.Round(quantity * UnitPrice(productCode), 0);
        }

        #endregion

        #region Loads and offers

        private static decimal LoadSizeOf(JsonObject project)
        {
            var size = Amount(project?["LoadSize"]) ?? 7m;
            return size > 0 ? size : 7m;
        }

        /// <summary>
        /// Full loads of the project's load size and the rest in a last load: 16 m3 at 7 gives
        /// 7, 7 and 2.
        /// </summary>
        private static List<decimal> SplitLoads(decimal quantity, decimal loadSize)
        {
            var loads = new List<decimal>();
            var left = quantity;
            while (left > 0)
            {
                var load = Math.Min(loadSize, left);
                loads.Add(load);
                left -= load;
            }
            return loads;
        }

        /// <summary>
        /// The wish an offer is built for: project, product, quantity, day and time, the interval
        /// between trucks and the pour method; ExcludeOrder is the order being modified, which
        /// does not take capacity from itself.
        /// </summary>
        private sealed class OfferWish
        {
            public JsonObject Project { get; init; }

            public string ProductCode { get; init; }

            public decimal Quantity { get; init; }

            public DateTime Day { get; init; }

            public TimeSpan Time { get; init; }

            public int Interval { get; init; }

            public string PourMethod { get; init; }

            public int? FutureDays { get; init; }

            public string Expiration { get; init; }

            public string ExcludeOrder { get; init; }
        }

        /// <summary>
        /// One option of an offer: a start on a day with its loads, type and message.
        /// </summary>
        private sealed class OfferOption
        {
            public int Id { get; set; }

            public DateTime Day { get; init; }

            public TimeSpan Time { get; init; }

            public int Type { get; init; }

            public string Message { get; init; }

            public List<decimal> Loads { get; init; }

            public int Interval { get; init; }

            public int Minutes { get; init; }

            public decimal Quantity => Loads.Sum();

            public DateTime Start => Day.Date + Time;

            public DateTime End => Start.AddMinutes(Minutes);
        }

        /// <summary>
        /// A day of an offer: its date, its options and whether it waits for the plant.
        /// </summary>
        private sealed class OfferDay
        {
            public DateTime Day { get; init; }

            public bool WaitingPlant { get; init; }

            public List<OfferOption> Options { get; } = new List<OfferOption>();
        }

        /// <summary>
        /// Whether the plant can take an order between start and end: fewer overlapping orders
        /// than its capacity (cancelled orders and the one being modified do not count).
        /// </summary>
        private bool PlantFree(string plantCode, DateTime start, DateTime end, string excludeOrder)
        {
            var capacity = (int?)Amount(FindPlant(plantCode)?["Capacity"]) ?? 1;
            var busy = Orders().Count(order => !IsCancelled(order)
                                               && Text(order["PlantCode"]) == plantCode
                                               && Text(order["OrderCode"]) != excludeOrder
                                               && OrderStart(order) < end
                                               && start < OrderEnd(order));
            return busy < capacity;
        }

        /// <summary>
        /// Builds up to three days of options for a wish:
        /// - day one is the day asked for (or the nearest order day when it cannot be ordered):
        ///   the time asked for as "TU OPCIÓN" (type 4) when the day can be ordered, the time is
        ///   within the schedule (06:00 to 17:00, and no sooner than 18 hours from now) and the
        ///   plant is free for the whole order then; the nearest free earlier start as
        ///   type 1 and the nearest free later start as type 3;
        /// - when day one has no free start at all, it waits for the plant: one option at the time
        ///   asked for with message "PE1" (type 6, "EN REVISIÓN");
        /// - days two and three are the next order days with a free start: the time asked for
        ///   (type 2) or, when it is busy or off the schedule, the free start nearest to it
        ///   (type 5).
        /// Loads are the project's load size; the interval is the one asked for (30 minutes when
        /// several loads come without one).
        /// </summary>
        private List<OfferDay> BuildOffer(OfferWish wish)
        {
            var project = wish.Project;
            var plant = Text(project["PlantCode"]);
            var loads = SplitLoads(wish.Quantity, LoadSizeOf(project));
            var interval = loads.Count > 1 ? (wish.Interval > 0 ? wish.Interval : 30) : 0;
            var minutes = OrderMinutes(loads, interval, wish.PourMethod);
            var minDay = MinOrderDay();
            var maxDay = MaxOrderDay(project, wish.FutureDays, wish.Expiration);
            var nextId = 1;

            OfferOption Option(DateTime day, TimeSpan time, int type, string message)
            {
                return new OfferOption
                {
                    Id = nextId++,
                    Day = day.Date,
                    Time = time,
                    Type = type,
                    Message = message,
                    Loads = loads.ToList(),
                    Interval = interval,
                    Minutes = minutes
                };
            }

            List<TimeSpan> FreeSlots(DateTime day)
            {
                return DaySlots(day).Where(time => PlantFree(plant, day.Date + time, day.Date + time.Add(TimeSpan.FromMinutes(minutes)), wish.ExcludeOrder)).ToList();
            }

            var orderDays = new List<DateTime>();
            for (var day = minDay; day <= maxDay; day = day.AddDays(1))
            {
                if (!IsClosedDay(day))
                {
                    orderDays.Add(day);
                }
            }
            var days = new List<OfferDay>();
            if (orderDays.Count == 0)
            {
                return days;
            }

            var asked = wish.Day.Date;
            var first = orderDays.Contains(asked)
                ? asked
                : orderDays.Where(d => d >= asked).DefaultIfEmpty(orderDays.Last()).First();
            var firstFree = FreeSlots(first);
            var offerDay = new OfferDay { Day = first, WaitingPlant = firstFree.Count == 0 };
            if (firstFree.Count == 0)
            {
                offerDay.Options.Add(Option(first, wish.Time, TypeInPlant, WaitingPlantCode));
            }
            else
            {
                var allowed = FirstAllowedTime(first);
                var askedFree = first == asked
                                && allowed != null
                                && wish.Time >= allowed.Value
                                && wish.Time >= FirstSlot
                                && wish.Time <= LastSlot
                                && PlantFree(plant, first + wish.Time, first + wish.Time.Add(TimeSpan.FromMinutes(minutes)), wish.ExcludeOrder);
                if (askedFree)
                {
                    offerDay.Options.Add(Option(first, wish.Time, TypeYourOption, string.Empty));
                }
                var earlier = firstFree.Where(t => t < wish.Time).DefaultIfEmpty(TimeSpan.MinValue).Max();
                if (earlier != TimeSpan.MinValue)
                {
                    offerDay.Options.Add(Option(first, earlier, 1, string.Empty));
                }
                var later = firstFree.Where(t => t > wish.Time).DefaultIfEmpty(TimeSpan.MaxValue).Min();
                if (later != TimeSpan.MaxValue)
                {
                    offerDay.Options.Add(Option(first, later, 3, string.Empty));
                }
            }
            days.Add(offerDay);

            var others = orderDays.Where(d => d > first).Concat(orderDays.Where(d => d < first).Reverse());
            foreach (var day in others)
            {
                if (days.Count == 3)
                {
                    break;
                }
                var free = FreeSlots(day);
                if (free.Count == 0)
                {
                    continue;
                }
                var other = new OfferDay { Day = day };
                var time = free.Contains(wish.Time) ? wish.Time : free.OrderBy(t => Math.Abs((t - wish.Time).TotalMinutes)).First();
                other.Options.Add(Option(day, time, time == wish.Time ? 2 : 5, string.Empty));
                days.Add(other);
            }
            return days.OrderBy(d => d == days[0] ? 0 : 1).ThenBy(d => d.Day).ToList();
        }

        /// <summary>
        /// Keeps an offer under a new token until it expires (now plus the given seconds).
        /// </summary>
        private JsonObject StoreOffer(string kind, string orderCode, int seconds, JsonObject user, string userLogin, JsonObject project, JsonNode request, List<OfferDay> days)
        {
            var options = new JsonArray();
            foreach (var day in days)
            {
                foreach (var option in day.Options)
                {
                    options.Add(new JsonObject
                    {
                        ["Id"] = option.Id,
                        ["Day"] = option.Day.ToString(OrderDayFormat, CultureInfo.InvariantCulture),
                        ["Time"] = option.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture),
                        ["Type"] = option.Type,
                        ["Message"] = option.Message,
                        ["Interval"] = option.Interval,
                        ["Loads"] = ToJsonArray(option.Loads.Select(load => (JsonNode)load))
                    });
                }
            }
            var offer = new JsonObject
            {
                ["Token"] = Guid.NewGuid().ToString(),
                ["Kind"] = kind,
                ["OrderCode"] = orderCode,
                ["Status"] = "OPEN",
                ["CreatedAt"] = Now.ToString("o", CultureInfo.InvariantCulture),
                ["ExpiresAt"] = Now.AddSeconds(seconds).ToString("o", CultureInfo.InvariantCulture),
                ["User"] = Text(user?["Email"]) ?? userLogin,
                ["ProjectCode"] = Text(project["ChildCode"]),
                ["Request"] = request?.DeepClone(),
                ["Options"] = options
            };
            StateArray("offers").Add(offer);
            return offer;
        }

        private JsonObject FindOffer(string token)
        {
            token = token?.Trim();
            return string.IsNullOrEmpty(token) ? null : StateObjects("offers").FirstOrDefault(o => Text(o["Token"]) == token);
        }

        /// <summary>
        /// Why an offer cannot be used now: unknown, already used, released or expired; null when
        /// it can.
        /// </summary>
        private static string OfferProblem(JsonObject offer, string kind)
        {
            if (offer == null || Text(offer["Kind"]) != kind)
            {
                return "UNKNOWN";
            }
            var status = Text(offer["Status"]);
            if (status != "OPEN")
            {
                return status;
            }
            DateTime.TryParse(Text(offer["ExpiresAt"]), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var expires);
            return expires < Now ? "EXPIRED" : null;
        }

        private static int OfferProblemStatus(string problem)
        {
            return problem switch
            {
                "UNKNOWN" => 404,
                "USED" => 409,
                _ => 410
            };
        }

        #endregion

        #region Order JSON

        /// <summary>
        /// The loads of an order as the lists show them (OrderDetailResponseDTO): each load's truck,
        /// its state now (from the plant, on the way, unloading, delivered) and what was delivered.
        /// </summary>
        private JsonArray OrderLoadsJson(JsonObject order)
        {
            var loads = OrderLoads(order);
            var times = LoadTimes(OrderStart(order), loads.Count, (int?)Amount(order["Interval"]) ?? 0);
            var plant = FindPlant(Text(order["PlantCode"]));
            var travel = TravelMinutes(order);
            var unloadPerUnit = UnloadMinutesPerUnit(Text(order["PourMethod"]));
            var cancelled = IsCancelled(order) || Text(order["Status"]) == StatusInReview;
            var accumulated = 0m;
            var list = new JsonArray();
            for (var i = 0; i < loads.Count; i++)
            {
                var mixer = LoadMixer(order, i);
                var unload = (int)Math.Ceiling(loads[i] * unloadPerUnit);
                var (statusId, statusName) = LoadState(times[i], travel, unload, cancelled);
                var dispatched = statusId >= 3;
                accumulated += loads[i];
                list.Add(new JsonObject
                {
                    ["bombEnum"] = Truthy(order["Bomb"]) ? 1 : 0,
                    ["bombString"] = Truthy(order["Bomb"]) ? "SI" : "NO",
                    ["driverName"] = dispatched ? Text(mixer?["Driver"]) : null,
                    ["efficiency"] = statusId == 5 ? "100%" : string.Empty,
                    ["lastStatus"] = statusId.ToString(CultureInfo.InvariantCulture),
                    ["lastStatusName"] = statusName,
                    ["mixerCode"] = dispatched ? Text(mixer?["MixerCode"]) : null,
                    ["orderedQuantity"] = loads[i],
                    ["plant"] = Text(plant?["Name"]),
                    ["plantCode"] = Text(order["PlantCode"]),
                    ["quantityAccumulated"] = accumulated,
                    ["quantityDispatched"] = dispatched ? loads[i] : 0m,
                    ["remission"] = dispatched ? $"R-{Text(order["OrderCode"])}-{i + 1}" : null,
                    ["scheduledTime"] = times[i].ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                    ["timeOnJob"] = statusId == 5 ? (JsonNode)unload : null,
                    ["purchaseOrder"] = Text(order["PONumber"])
                });
            }
            return list;
        }

        /// <summary>
        /// The truck (seed "mixers") that carries a load: the trucks in turn from the order code.
        /// </summary>
        private JsonObject LoadMixer(JsonObject order, int load)
        {
            var mixers = StateObjects("mixers").ToList();
            var first = int.TryParse(Text(order["OrderCode"]), out var number) ? number : 0;
            return mixers.Count == 0 ? null : mixers[(first + load) % mixers.Count];
        }

        /// <summary>
        /// A load's state now: 1 scheduled, 2 loading at the plant (15 minutes before it leaves),
        /// 3 on the way, 4 unloading, 5 delivered; 0 for an order cancelled or in review.
        /// </summary>
        private static (int Id, string Name) LoadState(DateTime atJob, int travel, int unload, bool stopped)
        {
            if (stopped)
            {
                return (0, "SIN DESPACHO");
            }
            var now = Now;
            if (now < atJob.AddMinutes(-travel - 15))
            {
                return (1, "PROGRAMADO");
            }
            if (now < atJob.AddMinutes(-travel))
            {
                return (2, "CARGANDO EN PLANTA");
            }
            if (now < atJob)
            {
                return (3, "EN TRÁNSITO");
            }
            return now < atJob.AddMinutes(unload) ? (4, "DESCARGANDO") : (5, "ENTREGADO");
        }

        /// <summary>
        /// An order as the order lists show it (OrderResponseDTO: header and loads), with the
        /// actions allowed now.
        /// </summary>
        private JsonObject OrderListJson(JsonObject order)
        {
            var project = FindProject(Text(order["ProjectCode"]));
            var (stateId, stateName) = OrderState(order);
            var loads = OrderLoadsJson(order);
            var dispatched = loads.OfType<JsonObject>().Sum(load => Amount(load["quantityDispatched"]) ?? 0m);
            var delivered = loads.OfType<JsonObject>().Count(load => Text(load["lastStatus"]) == "5");
            var hoursLeft = HoursToStart(order);
            var header = new JsonObject
            {
                ["adjustment"] = Truthy(order["Adjustment"]) ? "SI" : "NO",
                ["allowCancel"] = (stateId == 1 || stateId == 2),
                ["allowClaim"] = stateId == 4,
                ["allowConfirm"] = stateId == 1 && !Truthy(order["Confirmed"]),
                ["allowModify"] = stateId == 1 && hoursLeft >= ModifyLimitHours && LockHolder(order) == null,
                ["clientCode"] = Text(order["ClientCode"]),
                ["clientName"] = CompanyName(Text(order["Nit"])) ?? Text(project?["CustomerName"]),
                ["deliveryDate"] = OrderStart(order).Date.ToString(OrderStampFormat, CultureInfo.InvariantCulture),
                ["madeTrips"] = delivered,
                ["scheduledTrips"] = loads.Count,
                ["orderLine"] = Text(order["Line"]) ?? "1",
                ["orderNumber"] = Text(order["OrderCode"]),
                ["productCode"] = Text(order["ProductCode"]),
                ["productName"] = Text(order["ProductName"]),
                ["productUse"] = UsageName(Text(order["UsageCode"])),
                ["projectCode"] = Text(order["ProjectCode"]),
                ["projectName"] = Text(project?["WorkName"]),
                ["quantityDispatched"] = dispatched,
                ["quantityRequired"] = (Amount(order["Quantity"]) ?? 0m).ToString("0.00", CultureInfo.InvariantCulture),
                ["showModal"] = false,
                ["startTime"] = Text(order["StartTime"]),
                ["statusEnum"] = stateId,
                ["statusName"] = stateName,
                ["totalLinesNumber"] = "1",
                ["truckSapcing"] = ((int?)Amount(order["Interval"]) ?? 0).ToString(CultureInfo.InvariantCulture),
                ["type"] = Text(order["Type"]) ?? "NORMAL"
            };
            return new JsonObject { ["header"] = header, ["loads"] = loads };
        }

        #endregion

        #region Request values

        /// <summary>
        /// A basic-auth call with a user name is the company's service account (neither the user
        /// nor the password is checked); a call without basic credentials is refused with 401.
        /// </summary>
        private bool IsServiceCaller(Call call)
        {
            var header = call.Context.Request.Headers.Authorization.ToString();
            if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase) && header.Length > 6)
            {
                return true;
            }
            call.Status = 401;
            return false;
        }

        /// <summary>
        /// A day in the formats the app sends (yyyy-MM-dd, dd-MM-yyyy, ISO, "Mon Jun 02 2025").
        /// </summary>
        private static bool TryOrderDay(string text, out DateTime day)
        {
            day = default;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            if (DateTime.TryParseExact(text.Trim(), OrderDayFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
            {
                day = day.Date;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A time of day as "HH:mm" (or "HH:mm:ss"), or the time of an ISO date and time.
        /// </summary>
        private static bool TryOrderTime(string text, out TimeSpan time)
        {
            time = default;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            text = text.Trim();
            if (text.Length > 8 && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var stamp))
            {
                time = stamp.TimeOfDay;
                return true;
            }
            return TimeSpan.TryParseExact(text, new[] { @"h\:mm", @"hh\:mm", @"hh\:mm\:ss" }, CultureInfo.InvariantCulture, out time)
                   && time >= TimeSpan.Zero && time < TimeSpan.FromDays(1);
        }

        /// <summary>
        /// A number, from a JSON number or from text in invariant culture.
        /// </summary>
        private static decimal? Amount(JsonNode node)
        {
            if (node is not JsonValue value)
            {
                return null;
            }
            var text = value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
            return decimal.TryParse(text?.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var number) ? number : null;
        }

        /// <summary>
        /// true, 1, "1", "true", "SI" and "S" count as yes.
        /// </summary>
        private static bool Truthy(JsonNode node)
        {
            if (node is not JsonValue value)
            {
                return false;
            }
            return value.GetValueKind() switch
            {
                JsonValueKind.True => true,
                JsonValueKind.Number => Amount(node) == 1m,
                JsonValueKind.String => new[] { "1", "TRUE", "SI", "S" }.Contains(value.GetValue<string>().Trim().ToUpperInvariant()),
                _ => false
            };
        }

        private static string Quantity(decimal quantity)
        {
            return quantity.ToString("0.##", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
