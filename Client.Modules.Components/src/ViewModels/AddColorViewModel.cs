/*
 * Popup view model that Prism fills through IInteractionRequestAware: the host sets Notification
 * and FinishInteraction, which closes the popup.
 */
using Core.Model;
using Prism.Interactivity.InteractionRequest;
using System;
using Client.Common.ViewModel;


namespace Client.Modules.Components.ViewModels
{
    public class AddColorViewModel : ViewModelBase, IInteractionRequestAware
    {
        public RelayCommand OKCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get
            {
                return _notification;
            }
            set
            {
                // The cast means a notification that is not an ICallBackNotification throws here;
                // null passes through.
                SetProperty(ref _notification, (ICallBackNotification)value);
            }
        }
        ICallBackNotification _notification;

    }
}
