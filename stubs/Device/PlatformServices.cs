// Xamarin.Forms' platform services for a phone with no screen: the main thread, timers, fixed
// font sizes, and what Application needs (system resources, properties store).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceStandIn
{
    internal sealed class PlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly MainThread _mainThread;
        private readonly Action<string> _record;

        public PlatformServices(MainThread mainThread, Action<string> record)
        {
            _mainThread = mainThread;
            _record = record;
        }

        /// <summary>Timers of an app that has been closed stop at their next tick.</summary>
        public int Generation { get; set; }

        public bool IsInvokeRequired => !_mainThread.IsCurrent;

        /// <summary>
        /// Android: the app's own `Device.RuntimePlatform == Device.Android` branches (store link,
        /// OS sent to the version check) take the Android side.
        /// </summary>
        public string RuntimePlatform => Xamarin.Forms.Device.Android;

        /// <summary>
        /// Always Light here, where a phone reports the theme the user has set.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            _mainThread.Post(_ => action(), null);
        }

        public Ticker CreateTicker()
        {
            return new InstantTicker(_mainThread);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
                var text = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    text.Append(b.ToString("x2"));
                }

                return text.ToString();
            }
        }

        /// <summary>
        /// Fixed sizes for every element type and either useOldSizes value, where the platforms'
        /// own services derive them from the device.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Header:
                    return 19;
                case NamedSize.Title:
                    return 24;
                default:
                    return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default here, where the platform services return their system
        /// colors for the names they know.
        /// </summary>
        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            // The cancellation token is not passed on, so a cancelled download still runs to its
            // end.
            return Http.GetStreamAsync(uri);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("The phone stand-in has no isolated storage.");
        }

        public void OpenUriAction(Uri uri)
        {
            // Only records the URI, where a phone would hand it to another app to open.
            _record("open-uri: " + uri);
        }

        /// <summary>A real timer whose ticks run on the main thread; it stops when the callback says so.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            int generation = Generation;
            Timer timer = null;
            timer = new Timer(_ => _mainThread.Post(__ =>
            {
                bool again = generation == Generation && callback();
                if (again)
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    timer.Dispose();
                }
            }, null));
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication()
        {
            _record("quit: the app asked to close");
        }

        /// <summary>
        /// Every view measures 0 by 0 here, where the platform measures its native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(0, 0));
        }

        /// <summary>
        /// Animations switched off (as in a phone's developer options): every animation jumps
        /// to its end on the main thread.
        /// </summary>
        private sealed class InstantTicker : Ticker
        {
            private readonly MainThread _mainThread;

            public InstantTicker(MainThread mainThread)
            {
                _mainThread = mainThread;
            }

            public override bool SystemEnabled => false;

            protected override void EnableTimer()
            {
                _mainThread.Post(_ => SendFinish(), null);
            }

            protected override void DisableTimer()
            {
            }
        }
    }

    /// <summary>The system resources Application asks for: none.</summary>
    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    /// <summary>Application.Properties kept in memory for the process.</summary>
    internal sealed class PropertiesStore : IDeserializer
    {
        private IDictionary<string, object> _properties = new Dictionary<string, object>();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(_properties));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            _properties = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }
    }
}
