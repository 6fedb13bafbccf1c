/*
 * View model for a message dialog shown through a Prism interaction request. It carries the title,
 * message, button captions, confirm type, flags and callbacks as bindable properties. The OK
 * command closes the dialog by setting the inherited IsClose, and the Cancel command performs no
 * work of its own.
 */
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Service.StaticService;
using Prism.Commands;
using System;
using System.Windows;
using Prism.Interactivity.InteractionRequest;

namespace Client.Controls.ViewModel
{
    public class MessageViewModel : ViewModelBase, IInteractionRequestAware
    {
        private IMessageNotification _notification;
        /// <summary>
        /// This is a public field rather than a property, so changing it raises no PropertyChanged.
        /// </summary>
        public bool FalseActionWhenClose = false;
        private string _content;
        public string Message
        {
            get { return _content; }
            // These hand-written setters notify on every assignment, even when the value is
            // unchanged. Notification instead goes through SetProperty.
            set
            {
                _content = value;
                RaisePropertyChanged("Message");
            }

        }
        public DelegateCommand OKCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }
        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; RaisePropertyChanged("Title"); }
        }
        private Action _Action;
        public Action Action
        {
            get { return _Action; }
            set { _Action = value; RaisePropertyChanged("Action"); }
        }
        private Action _CloseAction;
        public Action CloseAction
        {
            get { return _CloseAction; }
            set { _CloseAction = value; RaisePropertyChanged("CloseAction"); }
        }
        private Action _falseAction;
        public Action FalseAction
        {
            get { return _falseAction; }
            set { _falseAction = value; RaisePropertyChanged("FalseAction"); }
        }


        private bool _IsSepical;
        public bool IsSepical
        {
            get { return _IsSepical; }
            set { _IsSepical = value; RaisePropertyChanged("IsSepical"); }
        }

        private bool _IsSCustom;
        public bool IsCustom
        {
            get { return _IsSCustom; }
            set { _IsSCustom = value; RaisePropertyChanged("IsCustom"); }
        }
        private string _OkContent;
        public string OkContent
        {
            get { return _OkContent; }
            set { _OkContent = value; RaisePropertyChanged("OkContent"); }
        }
        private string _CancelContent;
        public string CancelContent
        {
            get { return _CancelContent; }
            set { _CancelContent = value; RaisePropertyChanged("CancelContent"); }
        }
        private ConfirmType _ConfirmType;
        public ConfirmType ConfirmType
        {
            get { return _ConfirmType; }
            set { _ConfirmType = value; RaisePropertyChanged("ConfirmType"); }
        }

        private bool _IsRemaind;
        /// <summary>
        /// 只是提醒信息
        /// </summary>
        public bool IsRemaind
        {
            get { return _IsRemaind; }
            set { _IsRemaind = value; RaisePropertyChanged("IsRemaind"); }
        }

        /// <summary>
        /// Gets or sets the notification
        /// </summary>
        public INotification Notification
        {
            get { return _notification; }
            // Any non-null notification must implement IMessageNotification, or the cast throws;
            // null clears it.
            set { SetProperty(ref _notification, (IMessageNotification)value); }
        }
        public MessageViewModel()
        {
            this.OKCommand = new DelegateCommand(() =>
            {
                // Setting IsClose is all OK does. It does not mark the notification as confirmed
                // or call FinishInteraction.
                IsClose = true;
            });

            // The Cancel command has an empty body, so executing it changes no state here.
            this.CancelCommand = new DelegateCommand(() =>
            {
            });
        }
    }
}
