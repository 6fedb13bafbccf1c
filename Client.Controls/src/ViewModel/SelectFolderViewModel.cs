/*
 * View model for choosing a folder. It keeps the chosen path in FolderPath and passes each change
 * through the optional ChangePathCommand. Opening the picker raises a Prism interaction request
 * whose content is a fresh SelectFolderViewModel, and on confirmation the path is copied back from
 * that inner instance. It can also reset the path to a folder under local application data, or
 * open a folder through Process.Start.
 */
using Client.Common.ViewModel;
using Prism.Interactivity.InteractionRequest;
using System.Diagnostics;
using System.IO;
using System;
using System.Windows.Input;
using Client.Service.StaticService;

namespace Client.Controls.ViewModel
{
    public class SelectFolderViewModel : ViewModelBase, IInteractionRequestAware
    {
        private ICallBackNotification _notification;
        public Action FinishInteraction { get; set; }
        
        public INotification Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, (ICallBackNotification)value); }
        }

        public InteractionRequest<ICallBackNotification> CallSelectFolderWindowRequest { get; set; }

        public SelectFolderViewModel()
        {
            CallSelectFolderWindowRequest = new InteractionRequest<ICallBackNotification>();
            InitCommand();
        }

        /// <summary>
        /// 添加命令
        /// </summary>
        private void InitCommand()
        {
            OpenSelectFolderWindowCommand = new RelayCommand(() =>
            {
                // The dialog works on its own view model instance. The path chosen there only
                // reaches this instance through the callback below.
                this.CallSelectFolderWindowRequest.Raise(new CallBackNotification
                {
                    Title = "选择文件夹",
                    Content = new SelectFolderViewModel()
                }, r =>
                {
                    // If the dialog is not confirmed, FolderPath and ChangePathCommand are left
                    // untouched.
                    if (r.Confirmed)
                    {
                        var dialogViewModel = r.Content as SelectFolderViewModel;
                        FolderPath = dialogViewModel.FolderPath;

                        // Execute is called without checking CanExecute.
                        if (ChangePathCommand != null)//若不为null，则传入
                            ChangePathCommand.Execute(FolderPath);
                    }
                });
            });


            OpenCurrentFolderCommand = new RelayCommand((parameter) =>
            {
                // The parameter must be non-null, or ToString throws. Its string form is what gets
                // started, so a folder path opens in the shell.
                var path = parameter.ToString();
                if (path != FolderPath)
                    Process.Start(parameter.ToString());
                else
                    Process.Start(FolderPath);
            });


            SetToDefaultFolderCommand = new RelayCommand(() =>
            {
                // Path.Combine appends the domain prefix and "Files" as one segment. For example,
                // a DomainPathUnique of "abc" gives LocalApplicationData\abcFiles. The folder
                // itself is not created here.
                FolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CacheService.Current.DomainPathUnique+"Files");
                if (ChangePathCommand != null)//若不为null，则传入
                    ChangePathCommand.Execute(FolderPath);
            });
        }

#region Property

        private string _folderPath;
        /// <summary>
        /// 当前选中的文件夹路经
        /// </summary>
        public string FolderPath
        {
            get { return _folderPath; }
            set { _folderPath = value; RaisePropertyChanged("FolderPath"); }
        }
        /// <summary>
        /// 打开选择文件夹窗口
        /// </summary>
        public RelayCommand OpenSelectFolderWindowCommand { get; set; }
        /// <summary>
        /// 恢复为默认文件夹
        /// </summary>
        public RelayCommand SetToDefaultFolderCommand { get; set; }
        /// <summary>
        /// 打开当前文件夹
        /// </summary>
        public RelayCommand OpenCurrentFolderCommand { get; set; }
        /// <summary>
        /// 路径改变时 通知外部调用该命令  
        /// </summary>
        public ICommand ChangePathCommand { get; set; }
        #endregion
    }
}
