/*
 * Abstract base view model for the converter pages. The constructor builds the commands for
 * picking files, picking folders, choosing the output path and opening the output folder, then
 * restores this page's saved output settings. A file or folder pick sets LoadingType to Loading,
 * which disables both pick commands. HandleFiles then expands the chosen paths into convertible
 * files through ExecuteRequestIMTask, and HandleFileTask passes a non-empty result to
 * HandleFileAction on the thread pool. Derived classes supply HandleCommand, ClearListCommand and
 * HandleFilesExceptionAction, and may override ViewEnum, whose Value forms every stored settings
 * key.
 */
using Client.Base.ModelBase;
using Client.Base.MVVM;
using Client.Base.RelayCommand;
using Client.Common;
using Client.Modules.Components.Enums;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using Client.Modules.Components.Properties;
using Client.Modules.Components.Views.ConverterViews;
using Client.Service.WcfService;
using Microsoft.Win32;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// The base constructor reads ViewEnum.Value, so a derived class's ViewEnum must already return
    /// a value before the derived constructor body runs.
    /// </summary>
    public abstract class CModelBase : Client.Base.ModelBase.ModelBase
    {


        //选择文件的方式
        public enum SelectType
        {
            /// <summary>
            /// HandleFiles uses this to choose the request label, giving "GetSelectFiles" here and
            /// "GetSelectFolders" for Directory.
            /// </summary>
            Files,
            Directory
        }

        #region 属性

        /// <summary>
        /// Suffix appended to the ViewEnum name to form the stored output-path key, for example
        /// "PdfConvertViewOutputpath".
        /// </summary>
        private const string OutputpathRoot = "Outputpath";

        /// <summary>
        /// While this is Loading, the CanExecute checks of both pick commands return false.
        /// </summary>
        private LoadingType _LoadingType;
        public LoadingType LoadingType
        {
            get { return _LoadingType; }
            set { _LoadingType = value; RaisePropertyChanged("LoadingType"); }
        }
        private bool _IsShowItems;

		public bool IsShowItems
		{
			get { return _IsShowItems; }
			set { _IsShowItems = value; RaisePropertyChanged("IsShowItems"); }
		}
        /// <summary>
        /// Nullable, but callers read .Value without a null check.
        /// </summary>
        public virtual ViewEnum? ViewEnum { get; set; }


        /// <summary>
        /// 选择文件或者文件夹
        /// </summary>
        private void InitCommand()
        {
            // Each run starts with a fresh local list. LoadingType becomes Loading only inside the
            // callback, after the picker has returned paths.
            SelectFilesCommand = new RelayCommand(() =>
            {
                List<string> selectFiles = null;
                Client.Modules.Components.LocalHelper.LocalHelper.GetSelectFiles(this.ViewEnum.Value, async file =>
                {
                    //如果文件筛选进去，页面就隐藏，加载加载动画，
                    LoadingType = LoadingType.Loading;
                    //获取文件列表
                    selectFiles = await HandleFiles(SelectType.Files, file, selectFiles);


                });
            }, () => (LoadingType != LoadingType.Loading));

            //选择文件夹
            SelectFoldersCommand = new RelayCommand(
                () =>
                {
                    List<string> selectFiles = null;

                    // Unlike the file picker, no ViewEnum is passed here. Type filtering for
                    // folders happens later, in GetAllConverterFilesFromPaths.
                    Client.Modules.Components.LocalHelper.LocalHelper.GetSelectFolders(async file =>
                    {
                        //如果文件筛选进去，页面就隐藏，加载加载动画，
                        LoadingType = LoadingType.Loading;
                        //获取文件列表
                        selectFiles = await HandleFiles(SelectType.Directory, file, selectFiles);

                    });
                }, () => (LoadingType != LoadingType.Loading));

            OpenFileCommand = new RelayCommand(async () => {
                
            });
            //选择输出路径
            SelectOutputPathCommand = new RelayCommand(() =>
            {
                // Item1 is true only when the dialog was confirmed. On cancel, OutputPath and its
                // stored value stay unchanged.
                var res = Client.Modules.Components.LocalHelper.LocalHelper.ShowSelectDirectory();
                if (res.Item1 == true)
                {
                    OutputPath = res.Item2;
                }
            });

            OpenDirCommand = new RelayCommand(()=> {
                // The directory is created first so that a saved path deleted since then can still
                // be opened.
                if (!Directory.Exists(OutputPath))
                {
                    Directory.CreateDirectory(OutputPath);
                }
                LocalHelper.OpenFilePath(OutputPath);
            });
        }

        /// <summary>
        /// Expands the picked paths through ExecuteRequestIMTask, labelled for example
        /// "GetSelectFolders,GetAllConverterFilesFromPaths". A non-empty result is awaited through
        /// HandleFileAction. On failure HandleFilesExceptionAction runs and the exception is
        /// rethrown. A null or empty result runs HandleNoFilesAction; for example, a folder with no
        /// convertible files skips HandleFileAction and shows the no-files handling.
        /// </summary>
        private async Task<List<string>> HandleFiles(SelectType selectType, string[] files, List<string> selectFiles)
        {
            var selectStr = selectType == SelectType.Files ? "GetSelectFiles" : "GetSelectFolders";
            selectFiles = await this.ExecuteRequestIMTask(Client.Modules.Components.LocalHelper.LocalHelper.GetAllConverterFilesFromPaths(this.ViewEnum.Value, files), $"{selectStr},GetAllConverterFilesFromPaths", async (obj) =>
            {
                if (obj != null && obj.Any())
                {
                    //去处理文件
                    await HandleFileTask(() => HandleFileAction?.Invoke(obj));
                }

            }, (ex) =>
            {
                HandleFilesExceptionAction?.Invoke();
                throw ex;
            });
            //手动添加文件没有触发变化
            if (selectFiles == null || !selectFiles.Any())
            {
                HandleNoFilesAction?.Invoke();
            }

            return selectFiles;
        }


        /// <summary>
        /// Public so that the persisted output settings can be reloaded after construction.
        /// </summary>
        public void InitVars()
        {
            GetOutputPath();
        }

        private void GetOutputPath()
        {
            // The key is the ViewEnum name plus "IsCurrentPath", for example
            // "PdfConvertViewIsCurrentPath".
            var isCurrent = LocalClientService.GetDicStrsTableData($"{this.ViewEnum.Value}{nameof(IsCurrentPath)}");
            if (string.IsNullOrEmpty(isCurrent))
            {
                // With nothing stored, the default is true. The setter then writes "True" back, so
                // the next load takes the parse branch.
                IsCurrentPath = true;
            }
            else
            {
                // bool.Parse accepts the "True"/"False" text that the IsCurrentPath setter stores
                // through ToString.
                IsCurrentPath = bool.Parse(isCurrent);
            }
            var outputPath = LocalClientService.GetDicStrsTableData($"{this.ViewEnum.Value}{OutputpathRoot}");
            // A missing value or a folder that no longer exists falls back to the desktop.
            // Assigning through the setter also replaces the stale stored value.
            if (string.IsNullOrEmpty(outputPath) || !Directory.Exists(outputPath))
            {
                OutputPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                return;
            }
            OutputPath = outputPath;
        }




        #endregion

        #region 一些界面相关的属性
        /// <summary>
        /// 打开文件命令
        /// </summary>
        public virtual ICommand OpenFileCommand { get; set; }
        /// <summary>
        /// 打开文件夹命令
        /// </summary>
        public virtual ICommand OpenDirCommand { get; set; }
        /// <summary>
        /// 已经选择的文件类型筛选器
        /// </summary>
        public virtual string[] Filters { get; set; }
        /// <summary>
        /// 选择文件命令
        /// </summary>
        public virtual ICommand SelectFilesCommand { get; set; }
        /// <summary>
        /// 选择文件夹命令（批量）
        /// </summary>
        public virtual ICommand SelectFoldersCommand { get; set; }
        /// <summary>
        /// 选择输出路径命令
        /// </summary>
        public virtual ICommand SelectOutputPathCommand { get; set; }
		/// <summary>
		/// 重置
		/// </summary>
		public virtual ICommand ResetCommand { get; set; }
        /// <summary>
        /// 处理界面文件添加之后处理文件方式
        /// </summary>
        public virtual Action<List<string>> HandleFileAction { get; set; }

        /// <summary>
        /// 处理文件没有视图
        /// </summary>
        public virtual Action HandleNoFilesAction { get; set; }
        /// <summary>
        /// 清空列表命令
        /// </summary>
        public abstract ICommand ClearListCommand { get; set; }

        /// <summary>
        /// The desktop initializer gives the getter a value before GetOutputPath runs.
        /// </summary>
        private string _outputPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        /// <summary>
        /// 输出路径
        /// </summary>
        public virtual string OutputPath
        {
            get { return _outputPath; }
            set
            {
                _outputPath = value;
                // Every assignment is persisted at once, including those made during construction
                // by GetOutputPath.
                LocalClientService.SetDicStrsTableData($"{ViewEnum.Value}{OutputpathRoot}", value);
                RaisePropertyChanged("OutputPath");
            }
        }
		private bool _isCurrentPath;

		public virtual bool IsCurrentPath
		{
			get { return _isCurrentPath; }
			set { 
				_isCurrentPath = value;
				// Stored as bool.ToString text so that GetOutputPath can read it back with
				// bool.Parse.
				LocalClientService.SetDicStrsTableData($"{ViewEnum.Value}{nameof(IsCurrentPath)}",value.ToString());
				RaisePropertyChanged("IsCurrentPath"); 
			}
		}

		private bool _IsLoading;

		public bool IsLoading
		{
			get { return _IsLoading; }
			set { _IsLoading = value; RaisePropertyChanged("IsLoading"); }
		}


		private bool _IsLoadComplete;

		public bool IsLoadComplete
		{
			get { return _IsLoadComplete; }
			set { _IsLoadComplete = value; RaisePropertyChanged("IsLoadComplete"); }
		}

		public Client.Modules.Components.LocalHelper.LocalHelper LocalHelper = new Client.Modules.Components.LocalHelper.LocalHelper();
        private bool _IsShowStartAni = true;

        public bool IsShowStartAni
        {
            get { return _IsShowStartAni; }
            set { _IsShowStartAni = value; RaisePropertyChanged("IsShowStartAni"); }
        }

        #endregion
        public void ConvertStart(Action action)
        {
        }
        /// <summary>
        /// 转换完成之后处理
        /// </summary>
        /// <param name="action"></param>
        public  void ConvertEnd(Action action)
        {
            // Runs the action through Execute under the label "ConvertEnd". The handler passed for
            // exceptions does nothing with them.
            this.Execute(() =>
            {
                action.Invoke();
            }, "ConvertEnd", null, exception => { }, true);

        }
        /// <summary>
        /// 初始化cotr
        /// </summary>
        public CModelBase()
        {
            // Commands are built before InitVars. Both depend on ViewEnum.Value being available.
            InitCommand();
            InitVars();
        }
        /// <summary>
        /// 处理文件
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public  async Task HandleFileTask(Action action)
        {
            // The action runs on a thread-pool thread, so HandleFileAction does not run on the UI
            // thread. A null action is allowed and does nothing.
            await Task.Run(delegate
            {
                action?.Invoke();
            });

        }

        /// <summary>
        /// Supplied by each derived page.
        /// </summary>
        public abstract ICommand HandleCommand { get; set; }

        /// <summary>
        /// HandleFiles invokes this before rethrowing a failed file lookup.
        /// </summary>
        public abstract Action HandleFilesExceptionAction { get; set; }
    }
}
