// Stand-in for Prism (Prism.Events): IEventAggregator, PubSubEvent, PubSubEvent<T>, ThreadOption (all delivered inline).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
        /// <summary>
        /// Subscribers are held by strong references and Subscribe returns nothing, unlike Prism,
        /// which keeps weak references by default and returns a SubscriptionToken for
        /// unsubscribing.
        /// </summary>
        private readonly List<Delegate> _subscriptions = new List<Delegate>();

        protected void InternalSubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                _subscriptions.Add(action ?? throw new ArgumentNullException(nameof(action)));
            }
        }

        protected IEnumerable<Delegate> Subscribers()
        {
            lock (_subscriptions)
            {
                return _subscriptions.ToList();
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action) => InternalSubscribe(action);

        public void Subscribe(Action action, ThreadOption threadOption) => InternalSubscribe(action);

        public void Publish()
        {
            foreach (Action action in Subscribers())
            {
                action();
            }
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action) => InternalSubscribe(action);

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption) => InternalSubscribe(action);

        public void Publish(TPayload payload)
        {
            foreach (Action<TPayload> action in Subscribers())
            {
                action(payload);
            }
        }
    }
}
