/*
 * Keeps an observable list of file rows for a conversion tool and runs the tool's work over the
 * selected rows. The constructor calls LoadedAction, which creates the list, hooks its change
 * handler, creates the cancellation source and sets the callbacks that turn picked files into
 * rows. Commands to convert, clear, remove a row and open a result are rebuilt on each get; their
 * can-execute checks block clearing and converting while any row is Processing. Derived views
 * override Convert, usually passing each row's work to ConvertEach. ConvertOnServer shares the
 * cancellation source that UnLoadedAction cancels.
 */
using Client.Modules.Components.Enums;
using Client.Common;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using Client.Modules.Components.Views.ConverterViews;
using Core.ClientService.Client;
using Core.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    public class BaseListOpreationViewModel<T> : CModelBase,  IViewModelCommand where T : ConvertModel
    {
        ObservableCollection<T> _fileinfos;
        public ObservableCollection<T> FileInfos
        {
            get { return _fileinfos; }
            set
            {
                _fileinfos = value;
                RaisePropertyChanged("FileInfos");
            }
        }
        private int _ItemsCount;
        public int ItemsCount
        {
            get
            {
                return _ItemsCount;
            }
            set
            {
                _ItemsCount = value;
                RaisePropertyChanged("ItemsCount");
            }
        }


        private bool _IsQuickShow;
        public bool IsQuickShow
        {
            get { return _IsQuickShow; }
            set
            {
                _IsQuickShow = value;
                RaisePropertyChanged("IsQuickShow");
            }
        }

        /// <summary>
        /// ConvertOnServer reads this token and UnLoadedAction cancels it. Only LoadedAction
        /// assigns it, so once cancelled it stays cancelled until LoadedAction runs again.
        /// </summary>
        public CancellationTokenSource _callTokenSource;

        public BaseListOpreationViewModel()
        {
            // LoadedAction is virtual, so a derived override runs here, before the derived
            // constructor's body.
            LoadedAction();
        }

        #region command
        /// <summary>
        /// 转换命令
        /// </summary>
        public override ICommand HandleCommand
        {
            get
            {
                return new Client.Base.RelayCommand.RelayCommand(() =>
                {
                    // The selected rows are copied into a new list, so later selection changes
                    // don't alter which rows are converted.
                    Convert(FileInfos.Where(X => X.IsSelected).ToList());
                }, () =>
                {
                    // This can-execute check also refreshes IsQuickShow on every requery: true
                    // while at least one row is selected.
                    IsQuickShow = FileInfos != null &&  FileInfos.Any(x => x.IsSelected==true);

                    return FileInfos.Count > 0 && !FileInfos.Any(x => x.Status == ConvertStatus.Processing);
                });
            }
            set { }
        }


        /// <summary>
        /// 清楚命令
        /// </summary>
        public override ICommand ClearListCommand
        {
            get
            {
                return new Client.Base.RelayCommand.RelayCommand(() =>
                {
                    // LoadingType goes back to Init first. Clear then raises CollectionChanged,
                    // which triggers a command requery.
                    LoadingType = LoadingType.Init;
                    FileInfos.Clear();
                },
                () =>
                {
                    return FileInfos.Count > 0 && !FileInfos.Any(x => x.Status == ConvertStatus.Processing);
                });
            }
            set { }
        }

        /// <summary>
        /// 获取选择文件
        /// </summary>
        public override Action<List<string>> HandleFileAction { get; set; }

        /// <summary>
        /// 移除单项
        /// </summary>
        public virtual ICommand RemoveItemCommand
        {
            get
            {
                return new Client.Base.RelayCommand.RelayCommand(obj =>{
                    var convertModel = obj as ConvertModel;
                    if (convertModel != null) {
                        // A row still Processing is kept. The empty check below runs either way.
                        if (convertModel.Status != ConvertStatus.Processing) {
                            FileInfos.Remove(obj as T);
                        }
                        if (!FileInfos.Any()) {
                            LoadingType = LoadingType.Init;
                        }
                    }
                }, o => !(o is ConvertModel model && model.Status == ConvertStatus.Processing));
            }
            set { }
        }


        public Client.Base.RelayCommand.RelayCommand OpenFilePathCommand
        {
            get
            {
                return new Client.Base.RelayCommand.RelayCommand(obj => {
                    var file = obj as ConvertModel;
                    LocalHelper.OpenFilePath(file.TgtPath, false);
                });
            }
            set { }
        }
        #endregion

        public virtual string ViewName { get; set; }
        public override Action HandleNoFilesAction { get; set; }
        public override Action HandleFilesExceptionAction { get; set; }



        public virtual void InitCommand()
        { }

        /// <summary>
        /// Stops the conversions under way on the server.
        /// </summary>
        public virtual void UnLoadedAction()
        {
            _callTokenSource?.Cancel();
        }

        public virtual void LoadedAction()
        {
            // Each call makes a fresh collection and hooks the handler to that new instance.
            FileInfos = new ObservableCollection<T>();
            FileInfos.CollectionChanged += FileInfos_CollectionChanged;

            _callTokenSource = new CancellationTokenSource();

            // Picked files become rows; HandleFileTask runs this off the UI thread.
            HandleFileAction = files =>
            {
                var rows = LocalHelper.BuildData(files).ToList();
                this.RunWithUIDispatcher(() =>
                {
                    rows.ForEach(row => FileInfos.Add(row as T));
                    LoadingType = LoadingType.Completed;
                });
            };
            // The no-files and failure callbacks share one lambda: Completed if rows are already
            // listed, otherwise Init.
            HandleNoFilesAction = HandleFilesExceptionAction = () => LoadingType = FileInfos.Any() ? LoadingType.Completed : LoadingType.Init;
        }

     
        #region Events
        private void FileInfos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every add or remove renumbers all rows from 1 in list order. For example, removing
            // the 2nd of 3 rows gives the old 3rd row Index 2.
            if (FileInfos != null && FileInfos.Any())
            {
                FileInfos.ForEach(x=> {
                    x.Index = FileInfos.IndexOf(x) + 1;
                });
                
            }
            // Forces WPF to re-evaluate the can-execute checks, so the buttons follow the list's
            // new contents.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The base version does no work and only requeries the commands. Derived views override
        /// it.
        /// </summary>
        public virtual Task Convert(List<T> fileInfoList)
        {
            CommandManager.InvalidateRequerySuggested();
            return Task.CompletedTask;
        }
        #endregion

        /// <summary>
        /// Runs the tool's work on each row in turn, off the UI thread: a row is Processing while
        /// its file is worked on, then Successed with the result's path (TgtPath), Canceled, or
        /// Failed (logged) while the next row goes on.
        /// </summary>
        protected async Task ConvertEach(List<T> rows, string tgtType, Func<T, Task<string>> work)
        {
            foreach (var row in rows)
            {
                // The row is set to Processing and its percent to 0 before the work starts. While
                // it stays Processing, the convert and clear checks report false.
                row.Status = ConvertStatus.Processing;
                Report(row, 0);
                try
                {
                    // The work runs on a pool thread. TgtPath is set only when the work returns,
                    // so a failed row keeps its earlier TgtPath.
                    row.TgtPath = await Task.Run(() => work(row));
                    row.TgtType = tgtType;
                    row.Status = ConvertStatus.Successed;
                    Report(row, 100);
                }
                catch (OperationCanceledException)
                {
                    row.Status = ConvertStatus.Canceled;
                }
                catch (Exception ex)
                {
                    // The error is logged and the loop continues, so one bad file doesn't stop the
                    // rest.
                    Lib.Log.Log.Error($"{ViewEnum} {row.FilePath} -> Failed", ex);
                    row.Status = ConvertStatus.Failed;
                }
            }
            // When all rows are done, ConvertEnd gets a requery callback so the commands
            // re-enable.
            ConvertEnd(() => CommandManager.InvalidateRequerySuggested());
        }

        /// <summary>
        /// Converts a row's file on the server into the output folder, reporting the server's
        /// steps as the row's percent.
        /// </summary>
        protected Task<string> ConvertOnServer(T row, TgtFileTypeForPdfOrImage tgtType)
        {
            // Each server step is written to the row as a percent. The shared token lets
            // UnLoadedAction stop the call.
            return ClientManager.PdfConvertAsync(row.FilePath, OutputPath, tgtType, step =>
            {
                Report(row, step.Percent);
                return Task.CompletedTask;
            }, _callTokenSource.Token);
        }

        /// <summary>
        /// The path of a row's result in the output folder: the file's name with the suffix, and
        /// the given extension ("" for a folder) or the file's own.
        /// </summary>
        protected string Target(ConvertModel row, string suffix, string extension = null)
        {
            // The output folder is created on demand. The call does nothing if it already exists.
            Directory.CreateDirectory(OutputPath);
            // For example, FilePath "C:\a\report.docx" with suffix "_merge" gives
            // OutputPath\report_merge.docx; with extension "" it gives OutputPath\report_merge.
            return Path.Combine(OutputPath, Path.GetFileNameWithoutExtension(row.FilePath) + suffix + (extension ?? Path.GetExtension(row.FilePath)));
        }

        /// <summary>
        /// Shows a row's progress; only PdfModel rows carry a percent.
        /// </summary>
        protected static void Report(ConvertModel row, double percent)
        {
            if (row is PdfModel model)
            {
                // The cast drops the fraction, so 45.9 shows as 45.
                model.Percent = (int)percent;
            }
        }
    }
}
