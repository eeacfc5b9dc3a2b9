// Stand-in for Prism (Prism.Events): IEventAggregator, PubSubEvent, PubSubEvent<T>, ThreadOption (all delivered inline).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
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

    public sealed class SubscriptionToken
    {
    }

    public abstract class EventBase
    {
        private readonly List<(SubscriptionToken Token, Delegate Action)> _subscriptions = new List<(SubscriptionToken, Delegate)>();

        protected SubscriptionToken InternalSubscribe(Delegate action)
        {
            var token = new SubscriptionToken();
            lock (_subscriptions)
            {
                _subscriptions.Add((token, action ?? throw new ArgumentNullException(nameof(action))));
            }
            return token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Action.Equals(action));
            }
        }

        protected IEnumerable<Delegate> Subscribers()
        {
            lock (_subscriptions)
            {
                return _subscriptions.Select(s => s.Action).ToList();
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => InternalSubscribe(action);

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption) => InternalSubscribe(action);

        public void Unsubscribe(Action action) => InternalUnsubscribe(action);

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
        public SubscriptionToken Subscribe(Action<TPayload> action) => InternalSubscribe(action);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => InternalSubscribe(action);

        public void Unsubscribe(Action<TPayload> action) => InternalUnsubscribe(action);

        public void Publish(TPayload payload)
        {
            foreach (Action<TPayload> action in Subscribers())
            {
                action(payload);
            }
        }
    }
}
