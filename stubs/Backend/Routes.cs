// Stand-in for the company's servers: the paths, each computed from the request and the state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        private readonly BackendState _state;
        private readonly Dictionary<string, Func<Call, object>> _handlers = new Dictionary<string, Func<Call, object>>();

        public Routes(BackendState state)
        {
            _state = state;
            Map("GET", "/col/portal/general//api/Version/GetCurrentVersion", CurrentVersion);
            Map("GET", "/col/portal/users//api/User/GetUserInfo", UserInfo);
            Map("GET", "/col/portal/users//api/User/VerifyTokenUserMobile", VerifyTokenUserMobile);
            Map("GET", "/col/portal/users//api/Application/GetApplications", Applications);
            Map("POST", "/col/portal/users//api/Role/GetNitsRolesAllApps", NitsRolesAllApps);
            Map("POST", "/col/portal/users//api/Role/RequestNitAccesWithUserNameAllApps", RequestNitAccess);
            Map("POST", "/col/portal/users//api/Application/VerifyNit", VerifyNit);
            Map("GET", "/col/concrete/placeorders//api/Contingency/GetContingencyStatusDetail", ContingencyStatusDetail);
            MapWallet();
            MapComplaints();
            MapOrders();
        }

        /// <summary>The wallet-status paths (Routes.Wallet.cs).</summary>
        partial void MapWallet();

        /// <summary>The complaints paths (Routes.Complaints.cs).</summary>
        partial void MapComplaints();

        /// <summary>The concrete-order paths (Routes.Orders.cs, Routes.ModifyOrder.cs, Routes.OrderServices.cs).</summary>
        partial void MapOrders();

        private void Map(string method, string path, Func<Call, object> handler)
        {
            _handlers[method + " " + path] = handler;
        }

        public async Task HandleAsync(HttpContext context)
        {
            var key = context.Request.Method + " " + context.Request.Path.Value;
            if (!_handlers.TryGetValue(key, out var handler))
            {
                context.Response.StatusCode = 404;
                Console.Error.WriteLine($"backend: no path {key}");
                return;
            }
            var body = await new StreamReader(context.Request.Body, Encoding.UTF8).ReadToEndAsync();
            var call = new Call(context, string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body));
            object result;
            lock (_state.Lock)
            {
                result = handler(call);
            }
            if (call.Status != 200)
            {
                context.Response.StatusCode = call.Status;
            }
            if (result is FileAnswer file)
            {
                context.Response.ContentType = file.ContentType;
                context.Response.Headers.ContentDisposition = "attachment; filename=" + file.FileName;
                await context.Response.Body.WriteAsync(file.Content);
                return;
            }
            context.Response.ContentType = "application/json";
            await context.Response.WriteAsync(result is JsonNode node ? node.ToJsonString() : JsonSerializer.Serialize(result));
        }

        /// <summary>
        /// The app's envelope: Data, Header {Code, Message}, Message.
        /// </summary>
        private static JsonObject Envelope(JsonNode data, int code = 200, string message = "OK")
        {
            return new JsonObject
            {
                ["Data"] = data,
                ["Header"] = new JsonObject { ["Code"] = code, ["Message"] = message },
                ["Message"] = code == 200 ? null : message
            };
        }

        private object CurrentVersion(Call call)
        {
            var os = call.Query("os") ?? "Android";
            return Envelope(_state.Seed["versions"]?[os]?.DeepClone() ?? JsonValue.Create("1.0.0"));
        }
    }

    /// <summary>
    /// A file to answer instead of JSON: its name (Content-Disposition), type and bytes.
    /// </summary>
    internal sealed record FileAnswer(string FileName, string ContentType, byte[] Content);

    /// <summary>
    /// One request: its query, body and bearer token, and the status to answer.
    /// </summary>
    internal sealed class Call
    {
        public Call(HttpContext context, JsonNode body)
        {
            Context = context;
            Body = body;
        }

        public HttpContext Context { get; }

        public JsonNode Body { get; }

        public int Status { get; set; } = 200;

        public string Query(string name) => Context.Request.Query.TryGetValue(name, out var value) ? value.ToString() : null;

        public string Token
        {
            get
            {
                var header = Context.Request.Headers.Authorization.ToString();
                return header.StartsWith("Bearer ", StringComparison.Ordinal) ? header.Substring(7) : null;
            }
        }
    }
}
