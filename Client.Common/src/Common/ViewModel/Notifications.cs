using System;
using System.Collections.Generic;
using Prism.Interactivity.InteractionRequest;

namespace Client.Common.ViewModel
{
    /// <summary>
    /// A popup request that the popup confirms or not. PopWindowTrigger makes Content the popup's
    /// data context and runs Action once it is loaded; the popup hands its choice back in
    /// CallBackItem, CallBackItems and Tag.
    /// </summary>
    public interface ICallBackNotification : IConfirmation
    {
        Action Action { get; set; }
        object CallBackItem { get; set; }
        List<object> CallBackItems { get; set; }
        object Tag { get; set; }
    }

    /// <summary>
    /// A popup request whose popup hands back a T.
    /// </summary>
    public interface ICallBackNotification<T> : IConfirmation
    {
        T CallBackItem { get; set; }
    }

    public class CallBackNotification : ICallBackNotification
    {
        public string Title { get; set; }
        public object Content { get; set; }
        public bool Confirmed { get; set; }
        public Action Action { get; set; }
        public object CallBackItem { get; set; }
        public List<object> CallBackItems { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>
    /// A request for a notice popup (EnsureView); Content is its EnsureViewModel.
    /// </summary>
    public class EnsureNotification : INotification
    {
        public string Title { get; set; }
        public object Content { get; set; }
    }

    /// <summary>
    /// A request for a message popup (MessageView).
    /// </summary>
    public interface IMessageNotification : INotification
    {
    }
}
