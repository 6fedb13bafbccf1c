// Stand-in for Prism.Interactivity.InteractionRequest (Prism.Wpf.dll, Prism 6): INotification,
// IConfirmation, IInteractionRequestAware, InteractionRequest<T>, InteractionRequestedEventArgs.
using System;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Interactivity")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Interactivity.InteractionRequest")]

namespace Prism.Interactivity.InteractionRequest
{
    public interface INotification
    {
        string Title { get; set; }

        object Content { get; set; }
    }

    public interface IConfirmation : INotification
    {
        bool Confirmed { get; set; }
    }

    /// <summary>
    /// Implemented by a popup's view or view model to receive the notification and a way to close.
    /// </summary>
    public interface IInteractionRequestAware
    {
        INotification Notification { get; set; }

        Action FinishInteraction { get; set; }
    }

    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(INotification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public INotification Context { get; private set; }

        /// <summary>
        /// Run when the interaction is over (the popup window has closed).
        /// </summary>
        public Action Callback { get; private set; }
    }

    /// <summary>
    /// Raised by a view model to ask the view for an interaction; the view's trigger handles it
    /// and runs the callback with the same context when done.
    /// </summary>
    public class InteractionRequest<T> where T : INotification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        public void Raise(T context, Action<T> callback)
        {
            Raised?.Invoke(this, new InteractionRequestedEventArgs(context, () => callback?.Invoke(context)));
        }
    }

    /// <summary>
    /// An EventTrigger on the Raised event of the InteractionRequest bound to SourceObject.
    /// </summary>
    public class InteractionRequestTrigger : System.Windows.Interactivity.EventTrigger
    {
        protected override string GetEventName()
        {
            return "Raised";
        }
    }
}
