// Stand-in for Prism.Events.PubSubEvent<TPayload>, ThreadOption and SubscriptionToken (Prism.dll, Prism 6).
using System;
using System.Collections.Generic;
using System.Reflection;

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
    /// An event with a payload, handed to each subscriber on the publisher's thread. Subscribers
    /// are held weakly unless keepSubscriberReferenceAlive is set, so a collected subscriber drops
    /// out.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription
            {
                Token = new SubscriptionToken(),
                Action = new DelegateReference(action, keepSubscriberReferenceAlive)
            };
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
            {
                var action = (Action<TPayload>)subscription.Action.Target;
                if (action == null)
                {
                    Unsubscribe(subscription.Token);
                    continue;
                }
                action(payload);
            }
        }

        private class Subscription
        {
            public SubscriptionToken Token;
            public DelegateReference Action;
        }

        /// <summary>
        /// Holds a delegate strongly, or only its target weakly so the subscriber can be collected.
        /// </summary>
        private class DelegateReference
        {
            private readonly Delegate _delegate;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly Type _type;

            public DelegateReference(Delegate d, bool keepAlive)
            {
                if (keepAlive || d.Target == null)
                    _delegate = d;
                else
                {
                    _target = new WeakReference(d.Target);
                    _method = d.Method;
                    _type = d.GetType();
                }
            }

            public Delegate Target
            {
                get
                {
                    if (_delegate != null)
                        return _delegate;
                    var target = _target.Target;
                    return target == null ? null : Delegate.CreateDelegate(_type, target, _method);
                }
            }
        }
    }
}
