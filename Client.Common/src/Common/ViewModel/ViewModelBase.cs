using System;
using System.Collections.Generic;
using System.Windows.Input;
using Lib.Log;

namespace Client.Common.ViewModel
{
    /// <summary>
    /// Base of the view models. The view runs LoadedCommand when it loads: LoadedAction then
    /// registers the message receivers (InitAggs) once, and UnLoadedAction drops every receiver
    /// registered for this view model through MessageReceiver.MessageReceive.
    /// </summary>
    public class ViewModelBase : ModelBase
    {
        private readonly List<Action> _receivers = new List<Action>();
        private bool _isAggsInited;
        private bool _isClose;
        private bool _isShowWaiting;
        private bool _isTranslating;
        private bool _isValid;
        private string _title;

        public ViewModelBase()
        {
            LoadedCommand = new RelayCommand(LoadedAction);
        }

        public ICommand LoadedCommand { get; }

        /// <summary>
        /// Set when the view's dialog is to close with OK.
        /// </summary>
        public bool IsClose { get => _isClose; set => SetProperty(ref _isClose, value); }

        public bool IsShowWaiting { get => _isShowWaiting; set => SetProperty(ref _isShowWaiting, value); }

        public bool IsTranslating { get => _isTranslating; set => SetProperty(ref _isTranslating, value); }

        public bool IsValid { get => _isValid; set => SetProperty(ref _isValid, value); }

        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public virtual void LoadedAction()
        {
            if (!_isAggsInited)
            {
                _isAggsInited = true;
                InitAggs();
            }
        }

        public virtual void UnLoadedAction()
        {
            lock (_receivers)
            {
                _receivers.ForEach(unsubscribe => unsubscribe());
                _receivers.Clear();
            }
            _isAggsInited = false;
        }

        /// <summary>
        /// Registers the view model's message receivers.
        /// </summary>
        public virtual void InitAggs()
        {
        }

        internal void AddReceiver(Action unsubscribe)
        {
            lock (_receivers)
            {
                _receivers.Add(unsubscribe);
            }
        }

        public void LogRequest(string name, string data = null)
        {
            Log.Info($"{GetType().Name} {name} -> Request {data}");
        }

        public void LogResult(string name, string data = null)
        {
            Log.Info($"{GetType().Name} {name} -> Result {data}");
        }

        public void LogException(string name, Exception exception)
        {
            Log.Error($"{GetType().Name} {name} -> Failed", exception);
        }
    }
}
