// Counts the HTTP requests in flight (HttpClient's diagnostic events), so "idle" can also mean
// "no server call pending".
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace DeviceStandIn
{
    internal sealed class HttpWatcher : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        private int _inFlight;

        private HttpWatcher()
        {
        }

        public int InFlight => Math.Max(0, Volatile.Read(ref _inFlight));

        public static HttpWatcher Start()
        {
            var watcher = new HttpWatcher();
            DiagnosticListener.AllListeners.Subscribe(watcher);
            return watcher;
        }

        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this);
            }
        }

        void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> value)
        {
            switch (value.Key)
            {
                case "System.Net.Http.HttpRequestOut.Start":
                    Interlocked.Increment(ref _inFlight);
                    break;
                case "System.Net.Http.HttpRequestOut.Stop":
                    Interlocked.Decrement(ref _inFlight);
                    break;
            }
        }

        void IObserver<DiagnosticListener>.OnCompleted()
        {
        }

        void IObserver<DiagnosticListener>.OnError(Exception error)
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnCompleted()
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnError(Exception error)
        {
        }
    }
}
