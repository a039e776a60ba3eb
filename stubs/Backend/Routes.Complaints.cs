// Stand-in for the company's servers: the complaint (claim) paths, answered from the catalogue in
// seed.json's "complaints" (products, categories per product, subjects per product and category)
// and its history, to which every complaint created is added.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        private const string NewComplaintStatus = "EN REVISION";
        private const string NewComplaintOrigin = "APP";
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

        partial void MapComplaints()
        {
            Map("GET", "/col/concrete/general//api/Claim/GetAllProducts", ClaimProducts);
            Map("GET", "/col/concrete/general//api/Claim/GetAllComplaintCategory", ClaimCategories);
            Map("GET", "/col/concrete/general//api/Claim/GetAllComplaintSubject", ClaimSubjects);
            Map("POST", "/col/concrete/general//api/Claim/Create", CreateClaim);
            Map("POST", "/col/concrete/general//api/Claim/GetFiltered", FilteredClaims);
        }

        #region Paths

        /// <summary>
        /// GET Claim/GetAllProducts: the products a complaint can be about, as a plain list.
        /// </summary>
        private object ClaimProducts(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            return ToJsonArray(ComplaintProducts().Select(product => (JsonNode)JsonValue.Create(product)));
        }

        /// <summary>
        /// GET Claim/GetAllComplaintCategory?product=: the categories of that product; an unknown
        /// product has none.
        /// </summary>
        private object ClaimCategories(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var categories = ByName(ComplaintCatalogue()?["categories"], call.Query("product")) as JsonArray;
            return categories?.DeepClone() ?? new JsonArray();
        }

        /// <summary>
        /// GET Claim/GetAllComplaintSubject?product=&amp;category=: the subjects (ComplaintSubjectId,
        /// Subject) of that product and category; unknown ones have none.
        /// </summary>
        private object ClaimSubjects(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var subjects = ByName(ByName(ComplaintCatalogue()?["subjects"], call.Query("product")), call.Query("category")) as JsonArray;
            return ToJsonArray(((subjects ?? new JsonArray()).OfType<JsonObject>()).Select(subject => (JsonNode)new JsonObject
            {
                ["ComplaintSubjectId"] = Number(subject["ComplaintSubjectId"]),
                ["Subject"] = Text(subject["Subject"])
            }));
        }

        /// <summary>
        /// POST Claim/Create: stores the complaint for one of the user's projects, with the next
        /// id, today's date and the state "EN REVISION", and answers its id. A project that is not
        /// the user's, an unknown subject or a missing detail is refused (400) with a message.
        /// </summary>
        private object CreateClaim(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var accountId = Text(Field(call.Body, "AccountId"))?.Trim();
            var subjectId = Number(Field(call.Body, "ComplaintReasonId"));
            var detail = Text(Field(call.Body, "Detail"))?.Trim();
            var project = string.IsNullOrEmpty(accountId) ? null : ComplaintProjectsOf(user).FirstOrDefault(p => ComplaintProjectCode(p) == accountId);
            if (project == null)
            {
                return ClaimFail(call, "Debe seleccionar un proyecto válido.");
            }
            var reason = subjectId == null ? null : ComplaintReason(subjectId.Value);
            if (reason == null)
            {
                return ClaimFail(call, "Debe seleccionar un asunto válido.");
            }
            if (string.IsNullOrEmpty(detail))
            {
                return ClaimFail(call, "Debe escribir el mensaje del reclamo.");
            }

            var history = ComplaintHistory();
            var complaintId = NextComplaintId(history);
            history.Add(new JsonObject
            {
                ["ComplaintId"] = complaintId,
                ["AccountId"] = accountId,
                ["ClientId"] = Text(Field(call.Body, "ClientId")) ?? accountId,
                ["OrderNumber"] = Text(Field(call.Body, "OrderNumber")),
                ["OrderDate"] = Text(Field(call.Body, "OrderDate")),
                ["CreateDate"] = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture),
                ["Detail"] = detail,
                ["ComplaintOrigin"] = NewComplaintOrigin,
                ["ComplaintReasonId"] = subjectId.Value,
                ["PhoneNumber"] = Text(Field(call.Body, "PhoneNumber")),
                ["Email"] = Text(Field(call.Body, "Email")),
                ["ComplaintStatus"] = NewComplaintStatus
            });
            return new JsonObject
            {
                ["ComplaintId"] = complaintId,
                ["Message"] = "Reclamo registrado"
            };
        }

        /// <summary>
        /// POST Claim/GetFiltered: the complaints of the user's projects, newest first, filtered by
        /// project (AccountId), complaint id and creation date (StartDate and EndDate as
        /// yyyy-MM-dd, both included); a filter that is null or empty does not filter.
        /// </summary>
        private object FilteredClaims(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var accountId = Text(Field(call.Body, "AccountId"))?.Trim();
            var complaintId = Text(Field(call.Body, "ComplaintId"))?.Trim();
            var startDate = Day(Text(Field(call.Body, "StartDate")));
            var endDate = Day(Text(Field(call.Body, "EndDate")));
            var projects = ComplaintProjectsOf(user).Select(ComplaintProjectCode).ToHashSet();

            var found = ComplaintHistory().OfType<JsonObject>()
                .Where(complaint => projects.Contains(Text(complaint["AccountId"])))
                .Where(complaint => string.IsNullOrEmpty(accountId) || Text(complaint["AccountId"]) == accountId)
                .Where(complaint => string.IsNullOrEmpty(complaintId) || Text(complaint["ComplaintId"]) == complaintId)
                .Select(complaint => new { Complaint = complaint, Created = Moment(Text(complaint["CreateDate"])) })
                .Where(item => startDate == null || item.Created?.Date >= startDate)
                .Where(item => endDate == null || item.Created?.Date <= endDate)
                .OrderByDescending(item => item.Created)
                .Select(item => (JsonNode)HistoryJson(item.Complaint));
            return ToJsonArray(found);
        }

        #endregion

        #region Complaint data

        private JsonNode ComplaintCatalogue()
        {
            return _state.Seed["complaints"];
        }

        /// <summary>
        /// The projects (seed "projects", as JobsByClient returns them) of the companies where the
        /// user holds a role; complaints are filed and read only for these.
        /// </summary>
        private IEnumerable<JsonObject> ComplaintProjectsOf(JsonObject user)
        {
            var nits = Granted(user).Select(grant => grant.Nit).ToHashSet();
            return ((_state.Seed["projects"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>()
                .Where(project => nits.Contains(Text(project["Nit"])));
        }

        private static string ComplaintProjectCode(JsonObject project)
        {
            return Text(project["ChildCode"]);
        }

        private IEnumerable<string> ComplaintProducts()
        {
            return ((ComplaintCatalogue()?["products"] as JsonArray) ?? new JsonArray()).Select(Text).Where(product => product != null);
        }

        /// <summary>
        /// The complaints stored so far ("complaints"."history"), created when missing.
        /// </summary>
        private JsonArray ComplaintHistory()
        {
            if (_state.Seed["complaints"] is not JsonObject catalogue)
            {
                catalogue = new JsonObject();
                _state.Seed.AsObject()["complaints"] = catalogue;
            }
            if (catalogue["history"] is not JsonArray history)
            {
                history = new JsonArray();
                catalogue["history"] = history;
            }
            return history;
        }

        /// <summary>
        /// One more than the highest numeric id stored (the first is 1001).
        /// </summary>
        private static string NextComplaintId(JsonArray history)
        {
            var highest = history.OfType<JsonObject>()
                .Select(complaint => long.TryParse(Text(complaint["ComplaintId"]), out var id) ? id : 0)
                .DefaultIfEmpty(1000)
                .Max();
            return (Math.Max(highest, 1000) + 1).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The reason of a subject id: its product, category and subject from the catalogue, as
        /// the history returns it (ComplaintReasonDTO); null when no subject has that id.
        /// </summary>
        private JsonObject ComplaintReason(int subjectId)
        {
            if (ComplaintCatalogue()?["subjects"] is not JsonObject products)
            {
                return null;
            }
            foreach (var product in products)
            {
                foreach (var category in (product.Value as JsonObject) ?? new JsonObject())
                {
                    var subject = ((category.Value as JsonArray) ?? new JsonArray()).OfType<JsonObject>()
                        .FirstOrDefault(item => Number(item["ComplaintSubjectId"]) == subjectId);
                    if (subject != null)
                    {
                        return new JsonObject
                        {
                            ["Category"] = category.Key,
                            ["ComplaintReasonId"] = subjectId,
                            ["Element"] = Text(subject["Element"]),
                            ["Nivel"] = Text(subject["Nivel"]),
                            ["Product"] = product.Key,
                            ["ProductType"] = Text(subject["ProductType"]),
                            ["Reason"] = Text(subject["Reason"]) ?? Text(subject["Subject"]),
                            ["Subject"] = Text(subject["Subject"])
                        };
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A stored complaint as the history returns it (ComplaintHistoryResponseDTO), with its
        /// reason looked up from the catalogue.
        /// </summary>
        private JsonObject HistoryJson(JsonObject complaint)
        {
            var json = (JsonObject)complaint.DeepClone();
            var reasonId = Number(complaint["ComplaintReasonId"]);
            var reason = reasonId == null ? null : ComplaintReason(reasonId.Value);
            json["OrderDate"] = Text(complaint["OrderDate"]) is string orderDate && Moment(orderDate) != null ? orderDate : "0001-01-01T00:00:00";
            json["Reason"] = reason == null ? null : Text(reason["Reason"]);
            json["Subject"] = reason == null ? null : Text(reason["Subject"]);
            json["ComplaintReason"] = reason;
            return json;
        }

        /// <summary>
        /// A member of a catalogue object by its name, or else ignoring case.
        /// </summary>
        private static JsonNode ByName(JsonNode node, string name)
        {
            if (node is not JsonObject obj || string.IsNullOrEmpty(name))
            {
                return null;
            }
            return obj.TryGetPropertyValue(name, out var exact)
                ? exact
                : obj.FirstOrDefault(pair => string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }

        private static JsonObject ClaimFail(Call call, string message)
        {
            call.Status = 400;
            return new JsonObject { ["ComplaintId"] = null, ["Message"] = message };
        }

        private static DateTime? Day(string text)
        {
            return DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) ? day : null;
        }

        private static DateTime? Moment(string text)
        {
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var moment) ? moment : null;
        }

        #endregion
    }
}
