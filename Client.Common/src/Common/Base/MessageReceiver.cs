using System;
using Client.Common.Prism;
using Client.Common.ViewModel;

namespace Client.Common.Base
{
    public static class MessageReceiver
    {
        /// <summary>
        /// Runs action with the argument of each message sent under key. When owner is a
        /// ViewModelBase, its UnLoadedAction ends the subscription.
        /// </summary>
        public static void MessageReceive(object owner, string key, Action<object> action)
        {
            var messages = EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>();
            var token = messages.Subscribe(key, action, true);
            (owner as ViewModelBase)?.AddReceiver(() => messages.Unsubscribe(key, token));
        }
    }
}
