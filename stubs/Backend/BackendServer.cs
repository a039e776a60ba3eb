// Stand-in for the company's servers (not reachable here): one minimal-API program on loopback
// that answers the paths the app's WS repositories call, with in-memory state seeded from
// seed.json and computed from each request. Paths are matched exactly as written (with "//").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BackendStandIn
{
    /// <summary>
    /// The backend stand-in: start it, read its address, stop it.
    /// </summary>
    public sealed class BackendServer : IAsyncDisposable
    {
        private readonly WebApplication _app;

        public string Url { get; }

        public BackendState State { get; }

        private BackendServer(WebApplication app, BackendState state, string url)
        {
            _app = app;
            State = state;
            Url = url;
        }

        /// <summary>
        /// Starts the server on the given address ("http://127.0.0.1:0" picks a free port).
        /// </summary>
        public static async Task<BackendServer> StartAsync(string seedPath, string url = "http://127.0.0.1:0")
        {
            var state = new BackendState(JsonNode.Parse(File.ReadAllText(seedPath)));
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            var routes = new Routes(state);
            app.Run(routes.HandleAsync);
            await app.StartAsync();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new BackendServer(app, state, address);
        }

        /// <summary>
        /// Completes when the server is asked to stop (SIGTERM, Ctrl+C).
        /// </summary>
        public Task WaitForShutdownAsync()
        {
            return _app.WaitForShutdownAsync();
        }

        public async ValueTask DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }
    }

    /// <summary>
    /// The servers' data, loaded from the seed and changed by the requests.
    /// </summary>
    public sealed class BackendState
    {
        public BackendState(JsonNode seed)
        {
            Seed = seed;
        }

        public JsonNode Seed { get; }

        public object Lock { get; } = new object();
    }
}
