// Stand-in for the company's servers: the program stubs/run starts on loopback.
using System;
using System.IO;
using System.Threading.Tasks;

namespace BackendStandIn
{
    public static class Program
    {
        /// <summary>
        /// Backend [--urls http://127.0.0.1:PORT] [--seed PATH]: prints the address, runs until stopped (SIGTERM or Ctrl+C).
        /// </summary>
        public static async Task Main(string[] args)
        {
            var url = "http://127.0.0.1:5080";
            var seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
            for (var i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--urls") url = args[i + 1];
                if (args[i] == "--seed") seed = args[i + 1];
            }
            await using var server = await BackendServer.StartAsync(seed, url);
            Console.WriteLine($"backend listening on {server.Url}");
            await server.WaitForShutdownAsync();
        }
    }
}
