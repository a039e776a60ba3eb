// Stand-in for the Xamarin.Essentials package (its netstandard build throws on every device call): only the members PelsaTo uses.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// How a web address is opened.
    /// </summary>
    public enum BrowserLaunchMode
    {
        /// <summary>
        /// Inside the app, where the platform allows it.
        /// </summary>
        SystemPreferred,

        /// <summary>
        /// In the phone's browser app.
        /// </summary>
        External
    }

    /// <summary>
    /// Opens web addresses; here it only records them.
    /// </summary>
    public static class Browser
    {
        /// <summary>
        /// Every address opened so far, oldest first (thread-safe).
        /// </summary>
        public static IList<string> OpenedUris { get; } = new SynchronizedList<string>();

        /// <summary>
        /// Records <paramref name="uri"/> in <see cref="OpenedUris"/> and writes
        /// "browser: URI" to the console; no browser is started.
        /// </summary>
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            OpenedUris.Add(uri);
            Console.Out.WriteLine("browser: " + uri);
            return Task.CompletedTask;
        }
    }
}
