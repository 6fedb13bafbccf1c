/*
 * Dialog view model for Prism interaction requests. The notification is held either as a plain or
 * a string-typed callback notification. The OK and Cancel commands set Confirmed to true or false
 * on whichever of the two is set, then ask the host to finish the interaction.
 */
using Client.Common.ViewModel;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Windows.Input;

namespace Client.Controls.ViewModel
{
    public class CallBackViewModel : ViewModelBase, IInteractionRequestAware
    {
        private ICallBackNotification _notification;
        public virtual ICommand OKCommand { get; set; }
        public virtual ICommand CancelCommand { get; set; }
        public Action FinishInteraction { get; set; }

        /// <summary>
        /// Gets or sets the notification
        /// </summary>
        public INotification Notification
        {
            get { return _notification; }
            // The cast throws when a non-null value is not an ICallBackNotification; null is
            // accepted and clears the field.
            set { SetProperty(ref _notification, (ICallBackNotification)value); }
        }
        private ICallBackNotification<string> _notificationT;
        public INotification NotificationT
        {
            get { return _notificationT; }
            // Both notification fields can be set at once, in which case the commands mark both.
            set { SetProperty(ref _notificationT, (ICallBackNotification<string>)value); }
        }
        public CallBackViewModel()
        {
            this.OKCommand = new DelegateCommand(() =>
            {
                if (_notification != null)
                    _notification.Confirmed = true;
                if (_notificationT != null)
                    _notificationT.Confirmed = true;
                // FinishInteraction is supplied by the interaction host. When it is null, the
                // command only records the answer.
                if (FinishInteraction != null)
                    FinishInteraction();
            });
            this.CancelCommand = new DelegateCommand(() =>
            {
                if (_notification != null)
                    _notification.Confirmed = false;
                if (_notificationT != null)
                    _notificationT.Confirmed = false;
                if (FinishInteraction != null)
                    FinishInteraction();
            });
        }
    }
}
