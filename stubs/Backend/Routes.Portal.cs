// Stand-in for the company's servers: the portal's user, application, role and contingency paths,
// answered from the users, companies and applications in seed.json and the access requests made.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        private const string ConcreteModuleId = "85777315-719A-4D46-B69F-D36385E39533";
        private const string CementModuleId = "CA31FB0D-EB1A-4D69-B94D-C5971735F656";
        private const string UnknownNitMessage = "El NIT ingresado no se encuentra registrado como cliente.";

        /// <summary>
        /// The profile fields copied as they are from the seed user.
        /// </summary>
        private static readonly string[] UserFields =
        {
            "Id", "UserId", "Email", "Name", "LastName", "Phone", "Nit", "DocumentNumber", "CityId", "Zone", "CityName"
        };

        /// <summary>
        /// A role of an application's catalogue held by (or asked for) a user in a company.
        /// </summary>
        private sealed record Grant(JsonObject Application, JsonObject Role, string Nit);

        #region Paths

        /// <summary>
        /// GET User/GetUserInfo: the signed-in user, with the roles of their own NIT in RolesList
        /// and those of their other companies in RolesListMultiNit, tagged with the module ids the
        /// app looks up locally.
        /// </summary>
        private object UserInfo(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var granted = Granted(user).ToList();
            var mainNit = Text(user["Nit"]);
            var info = new JsonObject();
            foreach (var field in UserFields)
            {
                info[field] = user[field]?.DeepClone();
            }
            info["UserProfile"] = Profile(user, granted);
            info["RolesList"] = ToJsonArray(granted.Where(grant => grant.Nit == mainNit)
                .Select(grant => RoleJson(grant.Application, grant.Role, Text(grant.Application["ModuleId"]), true, grant.Nit)));
            info["RolesListMultiNit"] = ToJsonArray(granted.Where(grant => grant.Nit != mainNit)
                .Select(grant => RoleJson(grant.Application, grant.Role, Text(grant.Application["ModuleId"]), true, grant.Nit)));
            // Section roles outside the catalogue (such as the order-taking access the order screens
            // check) are listed in the seed as they go out, each with its company NIT.
            foreach (var role in user["sectionRoles"]?.AsArray() ?? new JsonArray())
            {
                var list = Text(role["Nit"]) == mainNit ? info["RolesList"].AsArray() : info["RolesListMultiNit"].AsArray();
                var copy = role.DeepClone().AsObject();
                copy["CompanyName"] = CompanyName(Text(role["Nit"]));
                list.Add(copy);
            }
            return info;
        }

        /// <summary>
        /// GET User/VerifyTokenUserMobile: true for a token that signs in; refused otherwise.
        /// </summary>
        private object VerifyTokenUserMobile(Call call)
        {
            return SignedInUser(call) == null ? Refused() : JsonValue.Create(true);
        }

        /// <summary>
        /// GET Application/GetApplications: the catalogue, each application with every role it
        /// offers (tagged with the application's own id, no company).
        /// </summary>
        private object Applications(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var list = new JsonArray();
            foreach (var application in CatalogueApplications())
            {
                var id = Text(application["ApplicationIdentifier"]);
                list.Add(new JsonObject
                {
                    ["ApplicationIdentifier"] = id,
                    ["Name"] = Text(application["Name"]),
                    ["TermsAndConditions"] = Text(application["TermsAndConditions"]),
                    ["URL"] = Text(application["URL"]),
                    ["RoleList"] = ToJsonArray(CatalogueRoles(application).Select(role => RoleJson(application, role, id, false, null)))
                });
            }
            return list;
        }

        /// <summary>
        /// POST Role/GetNitsRolesAllApps: per application (by the catalogue id, as the app matches
        /// it with RoleList[0].ApplicationId), every company the user holds or asked roles in.
        /// Granted roles come enabled, requested ones not yet approved come disabled; both carry
        /// the company name, so the app shows them on and locked. A company where the user holds
        /// no role yet is pending approval (CompanyEnable false).
        /// </summary>
        private object NitsRolesAllApps(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var granted = Granted(user).ToList();
            var requested = Requested(user).ToList();
            var mainNit = Text(user["Nit"]);
            var nits = granted.Select(grant => grant.Nit)
                .Concat(requested.Select(grant => grant.Nit))
                .Distinct()
                .OrderBy(nit => nit == mainNit ? 0 : 1)
                .ToList();
            var data = new JsonArray();
            // A user with no company at all has nothing to review: the list comes back empty.
            foreach (var application in nits.Count == 0 ? Enumerable.Empty<JsonObject>() : CatalogueApplications())
            {
                var id = Text(application["ApplicationIdentifier"]);
                var companies = new JsonArray();
                foreach (var nit in nits)
                {
                    var held = granted.Where(grant => grant.Application == application && grant.Nit == nit).ToList();
                    var asked = requested.Where(grant => grant.Application == application && grant.Nit == nit
                                                         && !held.Any(h => h.Role == grant.Role));
                    var roles = held.Select(grant => new { grant.Role, Enable = true })
                        .Concat(asked.Select(grant => new { grant.Role, Enable = false }))
                        .OrderBy(item => Number(item.Role["Order"]) ?? int.MaxValue)
                        .Select(item => RoleJson(application, item.Role, id, item.Enable, nit));
                    companies.Add(new JsonObject
                    {
                        ["Nit"] = nit,
                        ["CompanyName"] = CompanyName(nit),
                        ["CompanyEnable"] = granted.Any(grant => grant.Nit == nit),
                        ["ApplicationId"] = id,
                        ["Roles"] = ToJsonArray(roles)
                    });
                }
                data.Add(new JsonObject
                {
                    ["ApplicationId"] = id,
                    ["ApplicationName"] = Text(application["Name"]),
                    ["ListCompanyRolesContract"] = companies
                });
            }
            return Envelope(data, 200, "OK");
        }

        /// <summary>
        /// POST Role/RequestNitAccesWithUserNameAllApps: records the roles asked for the NIT, so
        /// they come back as pending in GetNitsRolesAllApps. Roles already held or already asked
        /// are not recorded again.
        /// </summary>
        private object RequestNitAccess(Call call)
        {
            var user = SignedInUser(call);
            if (user == null)
            {
                return Refused();
            }
            var nit = Text(Field(call.Body, "Nit"))?.Trim();
            var roles = Field(call.Body, "Roles") as JsonArray;
            if (string.IsNullOrEmpty(nit))
            {
                return Fail(call, 400, "Debes ingresar un NIT.");
            }
            if (roles == null || roles.Count == 0)
            {
                return Fail(call, 400, "Debes seleccionar al menos un rol para solicitar acceso.");
            }
            if (CompanyName(nit) == null)
            {
                return Fail(call, 404, UnknownNitMessage);
            }
            var wanted = new List<Grant>();
            foreach (var item in roles)
            {
                var applicationId = Text(Field(item, "ApplicationId"));
                var roleId = Number(Field(item, "RoleApplicationId"));
                var application = FindApplication(applicationId);
                var role = application == null ? null : CatalogueRole(application, roleId);
                if (role == null)
                {
                    return Fail(call, 400, $"El rol {roleId} no existe en la aplicación {applicationId}.");
                }
                wanted.Add(new Grant(application, role, nit));
            }
            var known = Granted(user).Concat(Requested(user)).ToList();
            if (user["requests"] is not JsonArray requests)
            {
                requests = new JsonArray();
                user["requests"] = requests;
            }
            foreach (var grant in wanted)
            {
                if (known.Any(other => other.Application == grant.Application && other.Role == grant.Role && other.Nit == grant.Nit))
                {
                    continue;
                }
                known.Add(grant);
                requests.Add(new JsonObject
                {
                    ["Nit"] = nit,
                    ["ApplicationId"] = Text(grant.Application["ApplicationIdentifier"]),
                    ["RoleId"] = Number(grant.Role["RoleId"]),
                    ["CreationDate"] = DateTime.UtcNow.ToString("o")
                });
            }
            return Envelope(JsonValue.Create("OK"), 200, "Solicitud registrada");
        }

        /// <summary>
        /// POST Application/VerifyNit: the company of a NIT the servers know, or 404.
        /// </summary>
        private object VerifyNit(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var nit = Text(Field(call.Body, "Nit"))?.Trim();
            var companyName = string.IsNullOrEmpty(nit) ? null : CompanyName(nit);
            if (companyName == null)
            {
                return Fail(call, 404, UnknownNitMessage);
            }
            return Envelope(new JsonObject { ["Nit"] = nit, ["CompanyName"] = companyName }, 200, "OK");
        }

        /// <summary>
        /// GET Contingency/GetContingencyStatusDetail: the order-taking contingency status ("0"
        /// normal, "1" in contingency) held in the state's "contingency".
        /// </summary>
        private object ContingencyStatusDetail(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var status = Text(_state.Seed["contingency"]?["status"]) ?? "0";
            var message = status == "1" ? "Toma de pedidos en contingencia" : "Toma de pedidos en operación normal";
            return Envelope(JsonValue.Create(status), 200, message);
        }

        #endregion

        #region Portal data

        /// <summary>
        /// The seed user whose token the request carries; any other token is refused (401).
        /// </summary>
        private JsonObject SignedInUser(Call call)
        {
            var token = call.Token;
            var user = string.IsNullOrEmpty(token)
                ? null
                : ((_state.Seed["users"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>().FirstOrDefault(u => Text(u["token"]) == token);
            if (user == null)
            {
                call.Status = 401;
            }
            return user;
        }

        private static JsonObject Refused()
        {
            return Envelope(null, 401, "La sesión no es válida o ha expirado. Ingresa nuevamente.");
        }

        private static JsonObject Fail(Call call, int code, string message)
        {
            call.Status = code;
            return Envelope(null, code, message);
        }

        private IEnumerable<JsonObject> CatalogueApplications()
        {
            return ((_state.Seed["applications"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>();
        }

        private static IEnumerable<JsonObject> CatalogueRoles(JsonObject application)
        {
            return ((application["RoleList"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>();
        }

        /// <summary>
        /// An application by its catalogue id or by the module id the app uses locally, ignoring
        /// case.
        /// </summary>
        private JsonObject FindApplication(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            return CatalogueApplications().FirstOrDefault(application =>
                string.Equals(Text(application["ApplicationIdentifier"]), id, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Text(application["ModuleId"]), id, StringComparison.OrdinalIgnoreCase));
        }

        private static JsonObject CatalogueRole(JsonObject application, int? roleId)
        {
            return roleId == null ? null : CatalogueRoles(application).FirstOrDefault(role => Number(role["RoleId"]) == roleId);
        }

        /// <summary>
        /// The name of a company the servers know, or null.
        /// </summary>
        private string CompanyName(string nit)
        {
            var company = ((_state.Seed["companies"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>()
                .FirstOrDefault(c => Text(c["Nit"]) == nit);
            return company == null ? null : Text(company["CompanyName"]);
        }

        /// <summary>
        /// The roles the user holds: the seed's "roles" (Nit, ApplicationId, RoleId).
        /// </summary>
        private IEnumerable<Grant> Granted(JsonObject user)
        {
            return Resolve(user["roles"]);
        }

        /// <summary>
        /// The roles the user asked for and that are not yet approved: "requests", written by
        /// RequestNitAccesWithUserNameAllApps.
        /// </summary>
        private IEnumerable<Grant> Requested(JsonObject user)
        {
            return Resolve(user["requests"]);
        }

        /// <summary>
        /// Entries (Nit, ApplicationId as catalogue or module id, RoleId) resolved against the
        /// catalogue; unknown ones are skipped and repeated ones counted once.
        /// </summary>
        private IEnumerable<Grant> Resolve(JsonNode entries)
        {
            var grants = new List<Grant>();
            foreach (var entry in ((entries as JsonArray) ?? new JsonArray()).OfType<JsonObject>())
            {
                var nit = Text(Field(entry, "Nit"));
                var application = FindApplication(Text(Field(entry, "ApplicationId")));
                var role = application == null ? null : CatalogueRole(application, Number(Field(entry, "RoleId")));
                if (role != null && !string.IsNullOrEmpty(nit) && !grants.Any(g => g.Role == role && g.Nit == nit))
                {
                    grants.Add(new Grant(application, role, nit));
                }
            }
            return grants;
        }

        /// <summary>
        /// The seed's profile, with the module flags, the user's name and the company of the
        /// user's NIT worked out from the state. A user without a profile gets null.
        /// </summary>
        private JsonNode Profile(JsonObject user, List<Grant> granted)
        {
            if (user["UserProfile"] is not JsonObject seedProfile)
            {
                return null;
            }
            var profile = (JsonObject)seedProfile.DeepClone();
            profile["HasConcreto"] = granted.Any(grant => IsModule(grant.Application, ConcreteModuleId));
            profile["HasCemento"] = granted.Any(grant => IsModule(grant.Application, CementModuleId));
            profile["NameOfUser"] = $"{Text(user["Name"])} {Text(user["LastName"])}".Trim();
            profile["CompanyName"] = CompanyName(Text(user["Nit"]));
            return profile;
        }

        private static bool IsModule(JsonObject application, string moduleId)
        {
            return string.Equals(Text(application["ModuleId"]), moduleId, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A RoleDTO: the catalogue role, tagged with the given application id, enabled or not,
        /// and with the company when it is for a NIT.
        /// </summary>
        private JsonObject RoleJson(JsonObject application, JsonObject role, string applicationId, bool enable, string nit)
        {
            return new JsonObject
            {
                ["RoleId"] = Number(role["RoleId"]),
                ["Name"] = Text(role["Name"]),
                ["General"] = Flag(role["General"]),
                ["Enable"] = enable,
                ["ApplicationId"] = applicationId,
                ["ApplicationName"] = Text(application["Name"]),
                ["SectionId"] = Number(role["SectionId"]),
                ["Order"] = Number(role["Order"]),
                ["Nit"] = nit,
                ["CompanyName"] = nit == null ? null : CompanyName(nit) ?? nit
            };
        }

        #endregion

        #region JSON helpers

        private static JsonArray ToJsonArray(IEnumerable<JsonNode> items)
        {
            var array = new JsonArray();
            foreach (var item in items)
            {
                array.Add(item);
            }
            return array;
        }

        /// <summary>
        /// A member of a request body, by its exact name or else ignoring case.
        /// </summary>
        private static JsonNode Field(JsonNode node, string name)
        {
            if (node is not JsonObject obj)
            {
                return null;
            }
            if (obj.TryGetPropertyValue(name, out var exact))
            {
                return exact;
            }
            return obj.FirstOrDefault(pair => string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }

        private static string Text(JsonNode node)
        {
            if (node is not JsonValue value)
            {
                return null;
            }
            return value.TryGetValue<string>(out var text) ? text : value.ToJsonString();
        }

        private static int? Number(JsonNode node)
        {
            if (node is not JsonValue value)
            {
                return null;
            }
            if (value.TryGetValue<int>(out var number))
            {
                return number;
            }
            return value.TryGetValue<string>(out var text) && int.TryParse(text, out number) ? number : null;
        }

        private static bool Flag(JsonNode node)
        {
            return node is JsonValue value && value.TryGetValue<bool>(out var flag) && flag;
        }

        #endregion
    }
}
