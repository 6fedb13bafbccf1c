/*
 * View model for a confirmation dialog raised through a Prism interaction request. It holds the
 * message text, a checkbox state and whether to show that checkbox, and its OK command closes the
 * dialog by setting IsClose. The command is created in the constructor and again in LoadedAction,
 * so a command a caller assigned to OKCommand is replaced once the view loads.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Service.StaticService;
using System;
using Prism.Interactivity.InteractionRequest;

namespace Client.Controls.ViewModel
{
    public class EnsureViewModel : ViewModelBase, IInteractionRequestAware
    {
        private RelayCommand _okCommand;
        public RelayCommand OKCommand
        {
            get { return _okCommand; }
            set { SetProperty(ref _okCommand, value); }
        }
        public Action FinishInteraction { get; set; }
        private EnsureNotification _notification;
        /// <summary>
        /// Gets or sets the notification
        /// </summary>
        public INotification Notification
        {
            get { return _notification; }
            // A non-null value that is not an EnsureNotification makes the cast throw.
            set { SetProperty(ref _notification, (EnsureNotification)value); }
        }
        #region 构造/析构

        public EnsureViewModel()
        { 
            InitData();
        }
       
        #endregion

        public MessageType MessageType { get; set; }

        #region 事件
        private void InitData()
        {
            // IsClose comes from ViewModelBase. OK only sets it, without touching the notification
            // or calling FinishInteraction.
            OKCommand = new RelayCommand(() => { IsClose = true; });
        }
        #endregion
        #region 属性
        private string _content;
        public string Message
        {
            get { return _content; }
            // Unlike Notification, these setters raise PropertyChanged on every assignment, even
            // when the value is unchanged.
            set
            {
                _content = value;
                RaisePropertyChanged("Message");
            }

        }
        public Action<bool> CheckedAction { get; set; }
        private bool _ischecked;
        public bool IsChecked
        {
            get { return _ischecked; }
            set
            {
                _ischecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
        private bool _isshowchecked;
        /// <summary>
        /// 强行各处显示勾选框？
        /// </summary>
        public bool IsShowChecked
        {
            get { return _isshowchecked; }
            set
            {
                _isshowchecked = value;
                RaisePropertyChanged("IsShowChecked");
            }
        }
        #endregion
        /// <summary>
        /// InitData runs again here, creating a new OKCommand after the base load logic.
        /// </summary>
        public override void LoadedAction()
        {
            base.LoadedAction();
            InitData();
        }
    }
}
