// The phone: starts Xamarin.Forms' platform on one main thread, creates the app, and lets a
// person (Program) or a test drive it with typed commands while it shows the screen as text.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Essentials;
using Prism.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceStandIn
{
    /// <summary>
    /// Start builds the shared main thread, platform services and HTTP watcher once per process
    /// under StartLock; each Phone then boots a fresh app on that thread and hooks OnAfterWork, so
    /// page lifecycles, browser opens and permission requests are synced and logged after every
    /// piece of work. Do runs a command's handler on the main thread through OnMain, waits until
    /// the main thread is quiet and no HTTP request is in flight, then renders. The numbers that
    /// tap, type and toggle take index the targets of the last render, which is why Do calls Screen
    /// before its first command.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        /// <summary>The main thread counts as idle after this long without work.</summary>
        private const int QuietMilliseconds = 300;

        private static readonly object StartLock = new object();
        private static MainThread _mainThread;
        private static PlatformServices _platform;
        private static HttpWatcher _http;
        private static Phone _current;

        private readonly object _logLock = new object();
        private readonly List<string> _log = new List<string>();
        private readonly ScreenRenderer _renderer = new ScreenRenderer();
        private readonly ScreenTracker _tracker = new ScreenTracker();
        private readonly Dialogs _dialogs;
        private Application _application;
        private TextWriter _originalError;
        private int _browserSeen;
        private int _permissionsSeen;
        private bool _rendered;
        private bool _disposed;

        private Phone()
        {
            _dialogs = new Dialogs(line => Record(line, true));
        }

        /// <summary>Print log lines (dialogs, analytics, permissions...) as they happen (the program sets it).</summary>
        public static bool EchoToConsole { get; set; }

        /// <summary>The running phone, or null.</summary>
        public static Phone Current => _current;

        /// <summary>What happened besides the screen: dialogs shown, browser opens, analytics, errors...</summary>
        public IReadOnlyList<string> Log
        {
            get
            {
                lock (_logLock)
                {
                    return _log.ToList();
                }
            }
        }

        /// <summary>The app as created by <see cref="AppStart"/>.</summary>
        public Application Application => _application;

        /// <summary>The page the user sees (top modal first, inside navigation and master-detail pages).</summary>
        public Page TopPage => OnMain(() =>
        {
            Page page = ScreenTracker.TopRoot(_application);
            for (Page inner = page == null ? null : PageUtilities.GetInnerPage(page); inner != null; inner = PageUtilities.GetInnerPage(inner))
            {
                page = inner;
            }

            return page;
        });

        /// <summary>
        /// Starts the phone with the app's data in <paramref name="dataDirectory"/> (null: the
        /// default folder), creates the app and waits until it is idle. The platform and the main
        /// thread start once per process; each Start creates a fresh app and container.
        /// </summary>
        public static Phone Start(string dataDirectory)
        {
            lock (StartLock)
            {
                if (_current != null)
                {
                    throw new InvalidOperationException("A phone is already running: dispose it first.");
                }

                if (!string.IsNullOrEmpty(dataDirectory))
                {
                    FileSystem.AppDataDirectory = dataDirectory;
                }

                EnsurePlatform();
                var phone = new Phone();
                _current = phone;
                try
                {
                    phone.Boot();
                }
                catch
                {
                    phone.Dispose();
                    throw;
                }

                return phone;
            }
        }

        /// <summary>The screen as text; numbers on it are what the next command refers to.</summary>
        public string Screen()
        {
            ThrowIfDisposed();
            string text = null;
            try
            {
                _mainThread.Invoke(() => text = _renderer.Render(_application, _dialogs.Lines()));
            }
            catch (Exception e)
            {
                // Building the text ran the app's templates and bindings; one of them failed.
                ReportError(e);
                text = $"(the screen could not be shown: {e.Message})" + Environment.NewLine;
            }

            _rendered = true;
            return text;
        }

        /// <summary>
        /// Runs a typed command (tap N, type N TEXT, toggle N, back, web URL, link URI, answer X,
        /// menu, screen, wait), waits until the app is idle and returns the new screen, preceded
        /// by what the command says about itself when it has something to say.
        /// </summary>
        public string Do(string command)
        {
            ThrowIfDisposed();
            if (_mainThread.IsCurrent)
            {
                throw new InvalidOperationException("Do cannot run on the main thread (it waits for it).");
            }

            if (!_rendered)
            {
                Screen();
            }

            string message;
            try
            {
                message = Execute((command ?? string.Empty).Trim());
            }
            catch (Exception e)
            {
                // An exception out of the app's event handler: a phone would crash; this one reports it.
                ReportError(e);
                message = null;
            }

            WaitIdle();
            string screen = Screen();
            return message == null ? screen : message + Environment.NewLine + screen;
        }

        /// <summary>Polls the screen until it contains <paramref name="text"/>.</summary>
        public bool WaitFor(string text, int milliseconds = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                if (Screen().Contains(text))
                {
                    return true;
                }

                if (clock.ElapsedMilliseconds >= milliseconds)
                {
                    return false;
                }

                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits until the main thread has had no work for a moment and no HTTP request is in
        /// flight; false when that did not happen within <paramref name="milliseconds"/>.
        /// </summary>
        public bool WaitIdle(int milliseconds = 30000)
        {
            ThrowIfDisposed();
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < milliseconds)
            {
                if (_mainThread.IsQuiet(QuietMilliseconds) && _http.InFlight == 0)
                {
                    return true;
                }

                Thread.Sleep(20);
            }

            return false;
        }

        public T OnMain<T>(Func<T> function)
        {
            ThrowIfDisposed();
            T result = default;
            _mainThread.Invoke(() => result = function());
            return result;
        }

        public void OnMain(Action action)
        {
            ThrowIfDisposed();
            _mainThread.Invoke(action);
        }

        /// <summary>Closes the app; the main thread stays for the next <see cref="Start"/>.</summary>
        public void Dispose()
        {
            lock (StartLock)
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                _platform.Generation++;
                _mainThread.AfterWork -= OnAfterWork;
                _mainThread.Invoke(() =>
                {
                    _dialogs.Unsubscribe();
                    _tracker.Reset();
                    if (Application.Current == _application || _application == null)
                    {
                        Application.ClearCurrent();
                    }
                });
                if (_originalError != null)
                {
                    Console.SetError(_originalError);
                }

                if (_current == this)
                {
                    _current = null;
                }
            }
        }

        /// <summary>Adds a line to the log (the analytics stand-in and the platform write here).</summary>
        internal void Record(string line, bool echo)
        {
            lock (_logLock)
            {
                _log.Add(line);
            }

            if (echo && EchoToConsole)
            {
                Console.Out.WriteLine(line);
            }
        }

        internal static void RecordOnCurrent(string line)
        {
            Phone phone = _current;
            if (phone != null)
            {
                phone.Record(line, true);
            }
            else
            {
                Console.Out.WriteLine(line);
            }
        }

        private static void EnsurePlatform()
        {
            if (_mainThread != null)
            {
                return;
            }

            // The app is made for phones in Colombia: it formats money and dates in es-CO. The
            // threads' default covers the main thread and every other one.
            CultureInfo culture = CultureInfo.GetCultureInfo("es-CO");
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            _mainThread = new MainThread();
            _mainThread.UnhandledException += e =>
            {
                Phone phone = _current;
                if (phone != null)
                {
                    phone.ReportError(e);
                }
                else
                {
                    Console.Error.WriteLine("ERROR: " + e);
                }
            };
            _platform = new PlatformServices(_mainThread, RecordOnCurrent);
            _mainThread.Invoke(() =>
            {
                Xamarin.Forms.Device.PlatformServices = _platform;
                // The idiom is fixed to phone here, while Xamarin.Forms on a device sets it during
                // Forms.Init from the hardware, so a tablet would report itself as a tablet.
                Xamarin.Forms.Device.SetIdiom(TargetIdiom.Phone);
                Xamarin.Forms.Device.Info = new PhoneInfo();
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                DependencyService.Register<IDeserializer, PropertiesStore>();
            });
            _http = HttpWatcher.Start();
        }

        private void Boot()
        {
            _originalError = Console.Error;
            Console.SetError(new RecordingWriter(_originalError, line => Record(line, false)));
            _browserSeen = Browser.OpenedUris.Count;
            _permissionsSeen = Permissions.Requested.Count;
            _mainThread.Invoke(() => _dialogs.Subscribe());
            _mainThread.AfterWork += OnAfterWork;
            _mainThread.Invoke(() =>
            {
                _application = AppStart.CreateApp();
                _application.SendStart();
                _tracker.Sync(_application);
            });
            WaitIdle();
        }

        /// <summary>After each piece of main-thread work: lifecycles follow the screen, news is logged.</summary>
        private void OnAfterWork()
        {
            if (_disposed || _application == null)
            {
                return;
            }

            _tracker.Sync(_application);
            while (_browserSeen < Browser.OpenedUris.Count)
            {
                // The Xamarin.Essentials stand-in prints these itself.
                Record("browser: " + Browser.OpenedUris[_browserSeen++], false);
            }

            while (_permissionsSeen < Permissions.Requested.Count)
            {
                Record("permission: " + Permissions.Requested[_permissionsSeen++], true);
            }
        }

        private void ReportError(Exception e)
        {
            string line = "ERROR: " + e;
            (_originalError ?? Console.Error).WriteLine(line);
            Record(line, false);
        }

        private string Execute(string command)
        {
            int space = command.IndexOf(' ');
            string verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? string.Empty : command.Substring(space + 1).Trim();
            switch (verb)
            {
                case "":
                case "screen":
                    return null;
                case "wait":
                    return WaitIdle() ? null : "still busy";
                case "tap":
                    return OnMain(() => Tap(rest));
                case "type":
                    return OnMain(() => Type(rest));
                case "toggle":
                    return OnMain(() => Toggle(rest));
                case "back":
                    return OnMain(Back);
                case "web":
                    return OnMain(() => Web(rest));
                case "link":
                    return OnMain(() => Link(rest));
                case "answer":
                    return OnMain(() => _dialogs.Answer(rest));
                case "menu":
                    return OnMain(Menu);
                case "quit":
                    return "quit ends the program; a test disposes the phone";
                default:
                    return $"unknown command '{verb}' (tap N, type N TEXT, toggle N, back, web URL, link URI, answer X, menu, screen, wait, quit)";
            }
        }

        private string Tap(string argument)
        {
            if (!FindTarget(argument, out ScreenTarget target, out string problem))
            {
                return problem;
            }

            switch (target.Element)
            {
                case Switch _:
                case CheckBox _:
                    return Toggle(argument);
                case InputView _:
                case DatePicker _:
                case TimePicker _:
                case Picker _:
                    return $"[{target.Number}] takes text: type {target.Number} TEXT";
            }

            if (target.Tap == null)
            {
                return $"[{target.Number}] does nothing now";
            }

            target.Tap();
            return null;
        }

        private string Type(string argument)
        {
            int space = argument.IndexOf(' ');
            string number = space < 0 ? argument : argument.Substring(0, space);
            string text = space < 0 ? string.Empty : argument.Substring(space + 1);
            if (!FindTarget(number, out ScreenTarget target, out string problem))
            {
                return problem;
            }

            var element = (VisualElement)target.Element;
            switch (element)
            {
                case InputView input:
                    if (input.IsReadOnly)
                    {
                        return $"[{target.Number}] is read-only";
                    }

                    // A keyboard on a device changes Text one keystroke at a time and raises
                    // Completed only when the user submits. Here the whole text arrives in one
                    // set, so there is a single TextChanged. Completed or SearchButtonPressed is
                    // raised on every type command.
                    element.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    input.SetValueFromRenderer(InputView.TextProperty, text);
                    (input as Entry)?.SendCompleted();
                    (input as SearchBar)?.OnSearchButtonPressed();
                    element.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    return null;
                case Picker picker:
                    int index = int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int position)
                        ? position - 1
                        : picker.Items.IndexOf(picker.Items.FirstOrDefault(item => string.Equals(item, text.Trim(), StringComparison.OrdinalIgnoreCase)));
                    if (index < 0 || index >= picker.Items.Count)
                    {
                        return $"choose one of: {string.Join(", ", picker.Items.Select((item, i) => $"{i + 1}={item}"))}";
                    }

                    picker.SetValueFromRenderer(Picker.SelectedIndexProperty, index);
                    return null;
                case DatePicker datePicker:
                    if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                    {
                        return "type a date as yyyy-MM-dd";
                    }

                    datePicker.SetValueFromRenderer(DatePicker.DateProperty, date.Date);
                    return null;
                case TimePicker timePicker:
                    if (!TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out TimeSpan time))
                    {
                        return "type a time as HH:mm";
                    }

                    timePicker.SetValueFromRenderer(TimePicker.TimeProperty, time);
                    return null;
                default:
                    return $"[{target.Number}] takes no text";
            }
        }

        private string Toggle(string argument)
        {
            if (!FindTarget(argument, out ScreenTarget target, out string problem))
            {
                return problem;
            }

            switch (target.Element)
            {
                case Switch toggle:
                    toggle.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
                    return null;
                case CheckBox checkBox:
                    checkBox.SetValueFromRenderer(CheckBox.IsCheckedProperty, !checkBox.IsChecked);
                    return null;
                default:
                    return $"[{target.Number}] is not a switch";
            }
        }

        /// <summary>The hardware back button: closes the open dialog, else asks the page on top.</summary>
        private string Back()
        {
            if (_dialogs.HasPending)
            {
                return _dialogs.Answer("cancel");
            }

            Page root = ScreenTracker.TopRoot(_application);
            if (root == null || !root.SendBackButtonPressed())
            {
                return "back: nothing to go back to (a phone would close the app)";
            }

            return null;
        }

        /// <summary>The WebView on screen navigates to <paramref name="url"/>, as its page would.</summary>
        private string Web(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return "web URL";
            }

            if (!_rendered || _renderer.WebViews.Count == 0)
            {
                _renderer.Render(_application, _dialogs.Lines());
            }

            WebView webView = _renderer.WebViews.FirstOrDefault();
            if (webView == null)
            {
                return "no WebView on screen";
            }

            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            webView.SendNavigating(navigating);
            if (navigating.Cancel)
            {
                return "web: the page cancelled the navigation";
            }

            webView.SetValueFromRenderer(WebView.SourceProperty, source);
            // A real WebView loads the page and can report a failure. Here nothing is loaded, and
            // Navigated always reports Success once the Navigating handler has not cancelled.
            webView.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Success));
            return null;
        }

        private string Link(string uri)
        {
            if (!Uri.TryCreate(uri, UriKind.Absolute, out Uri parsed))
            {
                return "link URI (an absolute URI)";
            }

            _application.SendOnAppLinkRequestReceived(parsed);
            return null;
        }

        /// <summary>Opens or closes the master-detail menu (the hamburger button).</summary>
        private string Menu()
        {
            FlyoutPage flyoutPage = ScreenTracker.VisiblePages(_application).OfType<FlyoutPage>().FirstOrDefault();
            if (flyoutPage == null)
            {
                return "no menu on screen";
            }

            flyoutPage.IsPresented = !flyoutPage.IsPresented;
            return null;
        }

        private bool FindTarget(string argument, out ScreenTarget target, out string problem)
        {
            target = null;
            if (_dialogs.HasPending)
            {
                problem = "a dialog is open: answer it first";
                return false;
            }

            if (!int.TryParse(argument.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int number)
                || number < 1 || number > _renderer.Targets.Count)
            {
                problem = $"no [{argument}] on the screen";
                return false;
            }

            target = _renderer.Targets[number - 1];
            if (target.Element is VisualElement visual && !visual.IsEnabled)
            {
                problem = $"[{number}] is disabled";
                return false;
            }

            problem = null;
            return true;
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(Phone));
            }
        }

        /// <summary>A phone-sized screen (1080x1920 pixels at 2.625).</summary>
        private sealed class PhoneInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(411.43, 731.43);

            public override double ScalingFactor => 2.625;
        }

        /// <summary>Standard error, also kept in the log one written line at a time.</summary>
        private sealed class RecordingWriter : TextWriter
        {
            private readonly TextWriter _inner;
            private readonly Action<string> _record;
            private readonly StringBuilder _line = new StringBuilder();

            public RecordingWriter(TextWriter inner, Action<string> record)
            {
                _inner = inner;
                _record = record;
            }

            public override Encoding Encoding => _inner.Encoding;

            public override void Write(char value)
            {
                _inner.Write(value);
                lock (_line)
                {
                    if (value == '\n')
                    {
                        _record(_line.ToString().TrimEnd('\r'));
                        _line.Clear();
                    }
                    else
                    {
                        _line.Append(value);
                    }
                }
            }

            public override void Write(string value)
            {
                if (value == null)
                {
                    return;
                }

                _inner.Write(value);
                lock (_line)
                {
                    _line.Append(value);
                }
            }

            public override void WriteLine(string value)
            {
                _inner.WriteLine(value);
                lock (_line)
                {
                    _line.Append(value);
                    _record(_line.ToString());
                    _line.Clear();
                }
            }

            public override void Flush()
            {
                _inner.Flush();
            }
        }
    }
}
