using System;
using System.Collections.Generic;
using Prism.Events;

namespace Client.Common.Prism
{
    /// <summary>
    /// The client's messages: each key has its own channel, and a receiver gets the argument the
    /// message was sent with. Receivers run on the sender's thread.
    /// </summary>
    public class MessageEvent : EventBase
    {
        private readonly Dictionary<string, PubSubEvent<object>> _channels = new Dictionary<string, PubSubEvent<object>>();

        public SubscriptionToken Subscribe(string key, Action<object> action, bool keepSubscriberReferenceAlive)
        {
            return Channel(key).Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public void Unsubscribe(string key, SubscriptionToken token)
        {
            Channel(key).Unsubscribe(token);
        }

        public void Publish(string key, object arg)
        {
            Channel(key).Publish(arg);
        }

        private PubSubEvent<object> Channel(string key)
        {
            lock (_channels)
            {
                if (!_channels.TryGetValue(key, out var channel))
                {
                    channel = new PubSubEvent<object>();
                    _channels[key] = channel;
                }
                return channel;
            }
        }
    }
}
