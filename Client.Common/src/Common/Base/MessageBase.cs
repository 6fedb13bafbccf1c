using System;
using Client.Common.Prism;

namespace Client.Common.Base
{
    /// <summary>
    /// Sends the client's messages; MessageReceiver.MessageReceive registers their receivers.
    /// </summary>
    public static class MessageBase
    {
        public static void Notify(string key, string arg = "")
        {
            NotifyObject(key, arg);
        }

        public static void NotifyObject(this string key, object arg)
        {
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(key, arg);
        }

        /// <summary>
        /// Sends the message, then runs callBack once the receivers have handled it.
        /// </summary>
        public static void NotifyCallBack(string key, Action callBack, object arg)
        {
            NotifyObject(key, arg);
            callBack?.Invoke();
        }
    }
}
