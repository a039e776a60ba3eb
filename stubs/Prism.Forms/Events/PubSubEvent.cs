// Stand-in for Prism.Core (not served here): only the members PelsaTo uses.
// Subscribers are held strongly and called synchronously on the publishing thread.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    /// <summary>
    /// One event object per event type, shared by the whole app.
    /// </summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>Base of the events handed out by <see cref="IEventAggregator"/>.</summary>
    public abstract class EventBase
    {
        private readonly List<KeyValuePair<SubscriptionToken, Delegate>> _subscriptions = new List<KeyValuePair<SubscriptionToken, Delegate>>();

        /// <summary>Whether the subscription behind <paramref name="token"/> (may be null) is active.</summary>
        public bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                return token != null && _subscriptions.Any(s => s.Key == token);
            }
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Key == token);
            }
        }

        internal SubscriptionToken AddSubscription(Delegate action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var token = new SubscriptionToken();
            lock (_subscriptions)
            {
                _subscriptions.Add(new KeyValuePair<SubscriptionToken, Delegate>(token, action));
            }

            return token;
        }

        /// <summary>The subscribed actions, in subscription order, as they are now.</summary>
        internal List<Delegate> Snapshot()
        {
            lock (_subscriptions)
            {
                return _subscriptions.Select(s => s.Value).ToList();
            }
        }
    }

    /// <summary>An event without payload.</summary>
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action)
        {
            return AddSubscription(action);
        }

        /// <summary>Calls every subscriber now, on this thread.</summary>
        public void Publish()
        {
            foreach (Delegate subscriber in Snapshot())
            {
                ((Action)subscriber)();
            }
        }
    }

    /// <summary>An event carrying a <typeparamref name="TPayload"/>.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return AddSubscription(action);
        }

        /// <summary>Calls every subscriber now, on this thread.</summary>
        public void Publish(TPayload payload)
        {
            foreach (Delegate subscriber in Snapshot())
            {
                ((Action<TPayload>)subscriber)(payload);
            }
        }
    }

    /// <summary>Identifies one subscription.</summary>
    public sealed class SubscriptionToken
    {
    }

    internal sealed class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }

                return (TEventType)existing;
            }
        }
    }
}
