// The phone's main (UI) thread: one thread running posted work in order, as the
// SynchronizationContext of everything the app does on it.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace DeviceStandIn
{
    internal sealed class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<WorkItem> _queue = new BlockingCollection<WorkItem>();
        private readonly Thread _thread;
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private long _lastActivity;
        private int _running;

        public MainThread()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        /// <summary>An exception that escaped posted work (an async void method of the app...).</summary>
        public event Action<Exception> UnhandledException;

        /// <summary>Called on the main thread after each piece of work.</summary>
        public event Action AfterWork;

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Exchange(ref _lastActivity, _clock.ElapsedMilliseconds);
            _queue.Add(new WorkItem(d, state, null));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            Invoke(() => d(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>How long <see cref="Invoke"/> waits for the main thread before calling it blocked.</summary>
        public static readonly TimeSpan InvokeTimeout = TimeSpan.FromSeconds(60);

        /// <summary>Runs <paramref name="action"/> on the main thread and waits; its exception is rethrown here.</summary>
        public void Invoke(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }

            // Not disposed: after a timeout the work may still run and set it.
            var done = new ManualResetEventSlim();
            ExceptionDispatchInfo failure = null;
            _queue.Add(new WorkItem(_ =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = ExceptionDispatchInfo.Capture(e);
                }
            }, null, done));
            if (!done.Wait(InvokeTimeout))
            {
                // The app blocks its own main thread (waiting on a task that needs it...): a phone
                // would freeze; this one says so instead of hanging.
                throw new TimeoutException($"The main thread did not respond within {InvokeTimeout.TotalSeconds:0} s.");
            }

            failure?.Throw();
        }

        /// <summary>
        /// Whether nothing is queued or running, and nothing was for <paramref name="quietMilliseconds"/>.
        /// </summary>
        public bool IsQuiet(long quietMilliseconds)
        {
            return _queue.Count == 0
                && Volatile.Read(ref _running) == 0
                && _clock.ElapsedMilliseconds - Interlocked.Read(ref _lastActivity) >= quietMilliseconds;
        }

        private void Run()
        {
            SetSynchronizationContext(this);
            foreach (WorkItem item in _queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref _running, 1);
                try
                {
                    item.Callback(item.State);
                }
                catch (Exception e)
                {
                    UnhandledException?.Invoke(e);
                }
                finally
                {
                    try
                    {
                        AfterWork?.Invoke();
                    }
                    catch (Exception e)
                    {
                        UnhandledException?.Invoke(e);
                    }

                    Interlocked.Exchange(ref _lastActivity, _clock.ElapsedMilliseconds);
                    Volatile.Write(ref _running, 0);
                    item.Done?.Set();
                }
            }
        }

        private sealed class WorkItem
        {
            public WorkItem(SendOrPostCallback callback, object state, ManualResetEventSlim done)
            {
                Callback = callback;
                State = state;
                Done = done;
            }

            public SendOrPostCallback Callback { get; }

            public object State { get; }

            public ManualResetEventSlim Done { get; }
        }
    }
}
