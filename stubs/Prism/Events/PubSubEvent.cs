// Stand-in for Prism.Events.PubSubEvent<TPayload>, ThreadOption and SubscriptionToken (Prism.dll, Prism 6).
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>
    /// Where a subscriber runs; the client's subscribers all run on the publisher's thread.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread
    }

    /// <summary>
    /// Identifies one subscription, for Unsubscribe.
    /// </summary>
    public sealed class SubscriptionToken
    {
    }

    /// <summary>
    /// An event with a payload, handed to each subscriber on the publisher's thread. Every caller
    /// keeps its subscriber alive, so subscribers are held strongly.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription { Token = new SubscriptionToken(), Action = action };
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Token == token);
        }

        public virtual void Publish(TPayload payload)
        {
            List<Subscription> subscriptions;
            lock (_subscriptions)
                subscriptions = new List<Subscription>(_subscriptions);
            foreach (var subscription in subscriptions)
                subscription.Action(payload);
        }

        private class Subscription
        {
            public SubscriptionToken Token;
            public Action<TPayload> Action;
        }
    }
}
