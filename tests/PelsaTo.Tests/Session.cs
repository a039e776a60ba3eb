using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BackendStandIn;
using DeviceStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelsaTo.Tests
{
    /// <summary>
    /// One run of the program: the backend stand-in on a free loopback port, seeded from
    /// stubs/Backend/seed.json (optionally changed by the test), and the app on the device
    /// stand-in with a fresh data folder.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public BackendServer Backend { get; }

        public string DataDirectory { get; }

        public Phone Phone { get; private set; }

        private Session(BackendServer backend, string dataDirectory)
        {
            Backend = backend;
            DataDirectory = dataDirectory;
        }

        public static Session Start(Action<JsonNode> changeSeed = null)
        {
            var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            changeSeed?.Invoke(seed);
            var seedPath = Path.Combine(Path.GetTempPath(), "pelsato-seed-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(seedPath, seed.ToJsonString());
            var backend = BackendServer.StartAsync(seedPath).GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("PELSATO_API_URL", backend.Url + "/");
            var session = new Session(backend, Directory.CreateTempSubdirectory("pelsato-").FullName);
            session.Restart();
            return session;
        }

        /// <summary>
        /// Closes the app and starts it again on the same data folder.
        /// </summary>
        public void Restart()
        {
            Phone?.Dispose();
            // A phone starts a new process; here the app runs again in the same one, so the
            // static AutoMapper configuration is cleared for App to create it again.
            AutoMapper.Mapper.Reset();
            Phone = Phone.Start(DataDirectory);
        }

        /// <summary>
        /// Closes the help and signs in with the token through the portal page.
        /// </summary>
        public Session SignedIn(string token = "token-ana")
        {
            Tap("X");
            Expect("[web https://cologin.portal.example/]");
            Do($"web https://cologin.portal.example/?request={token}");
            return this;
        }

        public string Do(string command) => Phone.Do(command);

        /// <summary>
        /// Taps the numbered element whose line, or the indented lines under it, hold the text.
        /// </summary>
        public string Tap(string text)
        {
            Expect(text);
            string number = null;
            foreach (var line in Phone.Screen().Split('\n'))
            {
                var match = Regex.Match(line, @"^\s*\[(\d+)\]");
                if (match.Success)
                {
                    number = match.Groups[1].Value;
                }
                else if (!line.StartsWith(" "))
                {
                    number = null;
                }
                if (number != null && line.Contains(text))
                {
                    return Do("tap " + number);
                }
            }
            Assert.Fail($"no element \"{text}\" on screen:\n{Phone.Screen()}");
            return null;
        }

        /// <summary>
        /// Runs the command on the first numbered element shown after the line with the label
        /// (a switch or an entry under its caption), e.g. Under("Estado de cartera", "toggle").
        /// </summary>
        public string Under(string label, string command, string text = null)
        {
            Expect(label);
            var lines = Phone.Screen().Split('\n');
            var start = Array.FindIndex(lines, line => line.Contains(label));
            for (var i = start + 1; i < lines.Length; i++)
            {
                var match = Regex.Match(lines[i], @"^\s*\[(\d+)\]");
                if (match.Success)
                {
                    return Do($"{command} {match.Groups[1].Value}{(text == null ? "" : " " + text)}");
                }
            }
            Assert.Fail($"nothing under \"{label}\" on screen:\n{Phone.Screen()}");
            return null;
        }

        public void Expect(string text)
        {
            Assert.True(Phone.WaitFor(text), $"expected \"{text}\" on screen:\n{Phone.Screen()}");
        }

        public void Dispose()
        {
            Phone?.Dispose();
            Backend.DisposeAsync().AsTask().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("PELSATO_API_URL", null);
        }
    }
}
