/*
 * Drives the file and memory-library screen's actions. It exports file-library entries through the
 * translation client, searches the loaded sentence pairs, adds pairs to a memory library, toggles
 * column sorting, switches menus between simple and detailed layouts, and loads the Pro domain
 * lists. State is shared through CacheService.Current (user, current file library, domain
 * version), LocalClientService's stored keys ("ExportPath", "CurrentProVersion") and bound
 * properties raised by name. LoadedAction is the entry point: it sets paging, the view mode, the
 * word quota and the menu UI models, then awaits flags, memory menus, file menus and the domain
 * lists in that order.
 */
#region

using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Modules.Components.ItemsProvider;
using Client.Modules.Components.Models;
using Client.Modules.Components.Views;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Core.Model;
using Lib.Log;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Collections.Concurrent;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

#endregion


namespace Client.Modules.Components.ViewModels
{
    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {

        #region 文件翻译列表

        /// <summary>
        /// Each flag is recomputed only when its collection has items, so an empty or null
        /// collection keeps the previous value; both change notifications are raised either way.
        /// </summary>
        private void UpdateFilterStatus()
        {
            if (FileTypeModels != null && FileTypeModels.Any())
                IsAnyFileTypeChecked = FileTypeModels.Any(X => X.IsChecked);

            if (SecretsFilters != null && SecretsFilters.Any())
                IsAnyFilterChecked = SecretsFilters.Any(X => X.IsChecked);

            RaisePropertyChanged("IsAnyFileTypeChecked");
            RaisePropertyChanged("IsAnyFilterChecked");
        }

        /// <summary>
        /// Clears the cancelled marker on every file row that carries it, so a finished cancel does
        /// not keep showing on the next export; ToList snapshots the matches before they are
        /// modified.
        /// </summary>
        private void ResetCancalExport()
        {
            if (FileMenuLists != null && FileMenuLists.Any())
            {
                if (FileMenuLists.Any(X => X.IsCanceledExport))
                {
                    FileMenuLists.Where(X => X.IsCanceledExport).ToList().ForEach(X =>{X.IsCanceledExport = false;});
                }
            }

        }

        /// <summary>
        /// Maps the cached culture string to a LanguageType; any other value, including null, falls
        /// through to en. For example "ko-KR" gives ko and "fr-FR" gives en.
        /// </summary>
        private static LanguageType? GetLang()
        {
            LanguageType? lt = LanguageType.en;
            if (CacheService.Current.SepicalLang == "zh-CN")
            {
                lt = LanguageType.zs;
            }
            else if (CacheService.Current.SepicalLang == "ko-KR")
            {
                lt = LanguageType.ko;
            }
            else if (CacheService.Current.SepicalLang == "th-TH")
            {
                lt = LanguageType.th;
            }

            return lt;
        }

        /// <summary>
        /// Exports one file-library entry. It resets the three outcome flags, marks the row as
        /// exporting, awaits TranslateFileByFileLibId with a per-row cancellation token and a
        /// progress callback, then sets exactly one of IsSuccessedExport, IsCanceledExport or
        /// IsFailedExport. Exceptions are caught, not rethrown. The isshowexception flag controls
        /// both opening the finished file and showing the failure message.
        /// </summary>
        private async Task ExportSingle(FileInfoVModel obj,bool isshowexception)
        {
            var id = (ulong)0;
            var fileName = string.Empty;

            obj.IsFailedExport = false;
            obj.IsCanceledExport = false;
            obj.IsSuccessedExport = false;

            obj.IsExporting = true;
            if (obj != null)
            {
                id = obj.ID;
                obj.ExportPercent = 0;
                obj.IsExporting = true;
                fileName = obj.Name;
            }
            else
            {
                throw new NullReferenceException();
            }
            // IsCancelExport stays true for the whole request; since the catch swallows every
            // exception, control always reaches the reset at the end.
            IsCancelExport = true;
            try
            {
                // Settings are looked up by the lowercased user name. DoubleLang None turns the
                // bilingual output off, and OnLeft sets the Bilingual flag.
                var userconfig = UserConfigurationMapper.MapVmodelToEntity(
                    LocalClientService.GetUserConfiguration((Y, K) =>
                            Y == CacheService.Current.User.UserName.ToLower().ToLower()
                        ));
                var tgtDir = LocalClientService.GetDicStrsTableData("ExportPath", null);

                // A fresh token source is made per export and bound to this row's CancelAction, so
                // the row's cancel action stops only its own request.
                obj.CancellationTokenSource= new CancellationTokenSource();
                // RunMode gives IsAdminDebug priority: admin debug yields Debug, else client debug
                // yields ClientDebug, else Default. The whole object is logged via ToString, but
                // only fileLibId, tgtDir, EBilingualType, RunMode, translateMode and Token are
                // passed to the translation call.
                var param = new { FileID = Guid.NewGuid(), fileLibId = id, tgtDir = tgtDir, EBilingualType = userconfig.DoubleLang != DoubleLangEnum.None, Bilingual = userconfig.DoubleLang == DoubleLangEnum.OnLeft, debug = CacheService.Current.IsDebug, IsPreView = CacheService.Current.IsPreView, translateMode = GetTranslateMode(), Token = obj.CancellationTokenSource.Token,
                    RunMode = CacheService.Current.IsAdminDebug ? RunMode.Debug : CacheService.Current.IsDebug ? RunMode.ClientDebug : RunMode.Default,EBilingual = GetEBilingualType()};
                obj.CancelAction = () =>
                    {
                        obj.CancellationTokenSource.Cancel();
                    };


                Log.Info($"导出文件 RecordLocalEvent Begin");
                // The returned local-event record is handed to the step handler so progress is
                // written to the same event.
                var localdata = LocalClientService.RecordLocalEvent(TranslateType.Export.ToString(), fileName);
                Log.Info($"导出文件 RecordLocalEvent End");

                // Each step moves the row's ExportPercent and the local event's percent.
                Func<StepInfo<CS_TranslateStep>, Task> stepAction = (S) => serv_TranlateAsyncHandler(S, obj, localdata);


                LogRequest("文件导出 TranslateFileByFileLibId", param.ToString());
                // Cancelling the token ends this await with a cancellation exception, which the
                // catch below sorts out from real failures.
                var fileNameComplete = await ClientManager.TranslateFileByFileLibId(param.fileLibId, param.tgtDir, param.EBilingualType,param.RunMode,param.translateMode,stepAction,param.Token);

                // The translated file is opened only when the caller asked for interactive
                // behaviour.
                if (isshowexception)
                    LocalClientService.OpenTransletedFile(fileNameComplete);

                obj.FileNameComplete = fileNameComplete;
                obj.IsSuccessedExport = true;

                //0: pdf  10: txt 20: word 30: excel 40: ppt 50:odt 60:image 70:html
                obj.FileTypeComplete = GetFileType(fileNameComplete).ToString();

                LogRequest("文件导出 成功 TranslateFileByFileLibId", fileNameComplete);

                Log.Info($"导出文件 SuccessedLocalEvent Begin");
                LocalClientService.SuccessedLocalEvent(fileNameComplete, mode: TranslateType.Export.ToString());
                Log.Info($"导出文件 SuccessedLocalEvent End");
            }
            catch (Exception e)
            {
                // TaskCanceledException derives from OperationCanceledException, so any
                // cancellation lands here and is recorded as "Canceled" rather than "Failed".
                if (e is OperationCanceledException || e is TaskCanceledException)
                {
                    obj.IsCanceledExport = true;
                    Log.Info(" 文件导出 TranslateFileByFileLibId -> Canceled!");
                    LocalClientService.CancelOrFailedLocalEvent("Canceled", TranslateType.Export.ToString(), e);
                }
                else
                {

                    obj.IsFailedExport = true;
                    LogRequest("文件导出 失败 TranslateFileByFileLibId", "Failed");
                    Log.Error(e.Message, e);

                    LocalClientService.CancelOrFailedLocalEvent("Failed", TranslateType.Export.ToString(), e);
                    if (isshowexception)
                        RequestViewHelper.Info(LangHelper.Language.StringError_ExportFileFailed ?? "");
                }
            }
            // Runs after success, cancel and failure alike, so the row always leaves the exporting
            // state with its percent back at 0.
            if (obj != null)
            {
                obj.IsExporting = false;
                obj.ExportPercent = 0;
            }

            IsCancelExport = false;
        }

        /// <summary>
        /// Classifies a path by its lowercased extension. For example "Report.DOCX" gives ".docx"
        /// and then Docx. Extensions containing "htm" (".htm", ".html") give Html. Any other
        /// extension, or none, leaves the Pdf default, so "a.csv" is reported as Pdf.
        /// </summary>
        public FileType GetFileType(string fileType)
        {
            var type = FileType.Pdf;

            var ext = Path.GetExtension(fileType.ToLower());
            switch (ext)
            {
                case ".pdf":
                    type = FileType.Pdf;
                    break;
                case ".txt":
                    type = FileType.Txt;
                    break;
                case ".doc":
                case ".docx":
                    type = FileType.Docx;
                    break;
                case ".xls":
                case ".xlsx":
                    type = FileType.Xlsx;
                    break;
                case ".ppt":
                case ".pptx":
                    type = FileType.Pptx;
                    break;
                case ".odt":
                    type = FileType.Odt;
                    break;
                case ".bmp":
                case ".jpeg":
                case ".jpg":
                case ".gif":
                case ".jfif":
                case ".jp2":
                case ".png":
                case ".tif":
                case ".tiff":
                    type = FileType.Image;
                    break;
                default:
                    if (ext.ToLower().Contains("htm"))
                    {
                        type = FileType.Html;
                    }

                    break;
            }

            return type;
        }

        /// <summary>
        /// The ids are logged comma-joined before the delete request is awaited through
        /// ExecuteRequestAsync.
        /// </summary>
        private async Task DeleteFileLibsAction(List<ulong> ids)
        {
            LogRequest("删除文件目录 DeleteFileLibsAsync", string.Join(",", ids));
            await this.ExecuteRequestAsync(ClientManager.Proxy.DeleteFileLibsAsync(ids), "DeleteFileLibsAsync");
            LogResult("删除文件目录 DeleteFileLibsAsync");
        }

        /// <summary>
        /// Async void wrapper that lets synchronous callers start the search without awaiting it.
        /// </summary>
        private async void LocalQueryFileItems()
        {
            await HandleSearchFileItems();
        }

        /// <summary>
        /// Runs on the thread pool and does nothing while the unfiltered clone is empty. A
        /// non-empty search keeps rows whose Target or Source contains the text, using a
        /// case-sensitive substring match. It renumbers them and rebuilds the virtualized FileItems
        /// over the result.
        /// </summary>
        private Task HandleSearchFileItems()
        {
            return Task.Run(() =>
            {
                if (MainListsFileClone.Count != 0)
                {
                    if (!string.IsNullOrEmpty(FileItemsSearchText))
                    {
                        MainListsFile = new ObservableCollection<MFModel>(MainListsFileClone.Where(T =>
                            T.Target.Contains(FileItemsSearchText) || T.Source.Contains(FileItemsSearchText)).ToList());
                        // Every index writes only its own item, so running in parallel does not
                        // race; numbering is 1-based; rows at odd zero-based positions (the 2nd,
                        // 4th, …) are IsOdd.
                        Parallel.For(0, MainListsFile.Count, T =>
                        {
                            MainListsFile[T].Index = T + 1;

                            if (T % 2 != 0)
                            {
                                MainListsFile[T].IsOdd = true;
                            }
                            else
                            {
                                MainListsFile[T].IsOdd = false;
                            }
                            MainListsFile[T].Target2 = MainListsFile[T].Target; 
                        });
                        // "Clear2Replace" is sent only on the filtered path, before FileItems is
                        // replaced.
                        MessageBase.Notify("Clear2Replace", "");
                        FileItems =
                            new AsyncVirtualizingCollection<MFModel>(new FileItemsProvider(MainListsFile), 200);
                    }
                    else
                    {
                        // An empty search restores every row; numbering and IsOdd are rewritten on
                        // the clone so they match the full list again.
                        MainListsFile = new ObservableCollection<MFModel>(MainListsFileClone);

                        Parallel.For(0, MainListsFileClone.Count, T =>
                        {
                            MainListsFileClone[T].Index = T + 1;
                            if (T % 2 != 0)
                            {
                                MainListsFileClone[T].IsOdd = true;
                            }
                            else
                            {
                                MainListsFileClone[T].IsOdd = false;
                            }

                            MainListsFileClone[T].Target2 = MainListsFileClone[T].Target;
                        });


                        FileItems =
                            new AsyncVirtualizingCollection<MFModel>(new FileItemsProvider(MainListsFileClone), 200);
                    }
                }
            });
        }

        #endregion

        #region  更新记忆库

        /// <summary>
        /// Sends a single source/target pair to memory library id (cast to ulong), tagged with the
        /// current file library's ID.
        /// </summary>
        private async Task AddNewToMemoryLib(int id, string sText, string tText)
        {
            var list = new List<MemoryItemForAdd>()
            {
                new MemoryItemForAdd()
                {
                    SrcContent = sText,
                    TgtContent = tText
                }
            };
            LogRequest("更新记忆库句对(单个) AddOrUpdateMemoryItemsAsync",
                new
                {
                    id = id,
                    MemoryLibId = CacheService.Current.FileLib.ID,
                    contents = string.Join(",", list.Select(T => T.TgtContent))
                }.ToString());
            await this.ExecuteRequestAsync(ClientManager.Proxy
                .AddOrUpdateMemoryItemsAsync((ulong) id, CacheService.Current.FileLib.ID, list), "AddOrUpdateMemoryItemsAsync");
            LogResult("更新记忆库句对(单个) AddOrUpdateMemoryItemsAsync");
        }

        private void SetAddFileCount()
        {
        }
        /// <summary>
        /// Collects the checked rows of the visible list as pairs. With none checked it shows a
        /// message, hides the waiting indicator and returns false. Otherwise it returns true once
        /// the request has been awaited; the request's result is not inspected here.
        /// </summary>
        private async Task<bool> AddNewToMemoryLib(int id)
        {
            var list = new List<MemoryItemForAdd>(
                MainListsFile.Where(t => t.IsChecked).Select(T => new MemoryItemForAdd()
                {
                    SrcContent = T.Source,
                    TgtContent = T.Target
                }));
            if (list.Count == 0)
            {
                RequestViewHelper.Info(LangHelper.Language.StringMsg_SelectNoItems);
                IsShowWaiting = false;
                return false;
            }

            LogRequest("更新记忆库句对(多个) AddOrUpdateMemoryItemsAsync", new
            {
                id = id,
                MemoryLibId = CacheService.Current.FileLib.ID,
                contents = list.Count.ToString()
            }.ToString());
            await this.ExecuteRequestAsync(ClientManager.Proxy
                .AddOrUpdateMemoryItemsAsync((ulong) id, CacheService.Current.FileLib.ID, list), "AddOrUpdateMemoryItemsAsync");
            LogResult("更新记忆库句对(多个) AddOrUpdateMemoryItemsAsync");

            return true;
        }

        #endregion

        #region  排序列表
        /// <summary>
        /// Clears a nullable sort flag in place, so a column shows no direction.
        /// </summary>
        private void SetRefBoolValueNull(ref bool? val)
        {
            if (val.HasValue)
            {
                val = null;
            }
        }
    
        /// <summary>
        /// Only one column sorts at a time. The old value is read first because sortValue may refer
        /// to one of the five fields being cleared. Then null or false becomes true, and true
        /// becomes false. For example, file name at true clicked again becomes false, and a click
        /// on another column nulls file name and sets that column to true.
        /// </summary>
        private void HandleBoolValue(ref bool? sortValue)
        {
            var sortValueOld = sortValue;
            SetRefBoolValueNull(ref isSecretLevelAsc);
            SetRefBoolValueNull(ref isFileMenuCreateTimeAsc);
            SetRefBoolValueNull(ref isFileNameAsc);
            SetRefBoolValueNull(ref isMemoryCountAsc);
            SetRefBoolValueNull(ref isSrcLanguageAsc); 

            if (sortValueOld == null)
                sortValue = true;
            else if (sortValueOld == false)
                sortValue = true;
            else
                sortValue = false;

          
            RaisePropertyChanged("IsSrcLanguageAsc");
            RaisePropertyChanged("IsSecretLevelAsc");
            RaisePropertyChanged("IsMemoryCountAsc");
            RaisePropertyChanged("IsFileNameAsc");
            RaisePropertyChanged("IsFileMenuCreateTimeAsc"); 
        }
        #endregion

        #region  切换父UI列表

        /// <summary>
        /// Toggles the memory menu. Simple becomes detailed and asks for a 1060 minimum width;
        /// detailed puts both menus back to simple at 870, so the two menus are never detailed
        /// together.
        /// </summary>
        public void HandleChangeMemoryMenu()
        {
            if (MemoryMenuModel is MemoryMenuSimpleUIModel)
            {
                MemoryMenuModel = new MemoryMenuDetailUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 1060);
            }
            else
            {
                FileMenuModel = new FileMenuSimpleUIModel();

                MemoryMenuModel = new MemoryMenuSimpleUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 870);
            }
        }

        /// <summary>
        /// Mirror of HandleChangeMemoryMenu for the file menu, with the same widths and the same
        /// reset of both menus when leaving detail.
        /// </summary>
        public void HandleChangeFileMenu()
        {
            if (FileMenuModel is FileMenuSimpleUIModel)
            {
                FileMenuModel = new FileMenuDetailUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 1060);
            }
            else
            {
                FileMenuModel = new FileMenuSimpleUIModel();
                MemoryMenuModel = new MemoryMenuSimpleUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 870);
            }
        }

        /// <summary>
        /// Fetches the user's remaining word quota and date from the server; the count is logged.
        /// </summary>
        private async Task<UserWord> GetLeftWordsCount()
        {
            LogRequest("GetRemainWordsAsync");
            var userWord = await this.ExecuteRequestAsync(ClientManager.Proxy.GetRemainWordsAsync(), "GetRemainWordsAsync");
            LogResult("GetRemainWordsAsync", "RemainWords：" + userWord.RemainWords);

            return userWord;
        }


        #endregion

        #region  浏览记忆参数

        /// <summary>
        /// Async void; needs SelectedMemoryMenu to be set, since its Id is read before loading.
        /// </summary>
        public async void QueryMemoryItems()
        {
            await this.GetMemoryItems(SelectedMemoryMenu.Id);
        }

        /// <summary>
        /// Translate expands section 1, collapses the others, shows memory details, reloads memory
        /// menus only if isloaded, and is the only case returning true. File and TransCheck expand
        /// their own section without collapsing the others.
        /// </summary>
        public async Task<bool> ChangeMainTypeToView(ShowMainType ShowMainType, bool isloaded)
        {
            var showMemorySimple = false;
            switch (ShowMainType)
            {
                case ShowMainType.Translate:
                    IsExpand1 = true;
                    IsExpand2 = false;
                    IsExpand3 = false;
                    DetailUIModel = new MemoryDetailsUIModel();
                    if (isloaded)
                    {
                        await GetMemoryMenus(false);
                    }

                    showMemorySimple = true;
                    break;
                case ShowMainType.File:
                    IsExpand2 = true;
                    DetailUIModel = new FileMenuDetailsUIModel();
                    break;
                case ShowMainType.TransCheck:
                    IsExpand3 = true;
                    break;
                default:
                    break;
            }

            return showMemorySimple;
        }

        public override async void LoadedAction()
        {
            base.LoadedAction();
            // In a customised build, the first custom file whose name contains "LoginLogo" becomes
            // the logo.
            if (CacheService.Current.IsCustom)
            {
                if (CacheService.Current.CustomFiles.Any(X => X.Contains("LoginLogo")))
                {
                    LoginLogo = CacheService.Current.CustomFiles.FirstOrDefault(X => X.Contains("LoginLogo"));
                }
            }
            // Both pagers start at page 1 with 10 rows.
            FileLibsPage = new PageInfoVModel() {Index = 1, Size = 10};
            MemoryItemsPage = new PageInfoVModel() { Index = 1, Size = 10 };

            // Passes false so memory menus are not loaded here; they are loaded later in this
            // method.
            var showMemorySimple = await ChangeMainTypeToView(CacheService.Current.ShowMainType, false);

            var userWord = await GetLeftWordsCount();
            RemainWordsCount = userWord.RemainWords.ToString();
            // A missing due date shows empty, otherwise "yyyy-MM-dd" followed by the localized
            // "due" label.
            DueDate = userWord.DateDue == null
                ? ""
                : userWord.DateDue.Value.ToString("yyyy-MM-dd") + LangHelper.Language.StringLabel_Due;


            MemoryMenuHeadModel = new MemoryMenuHeadSimpleUIModel();
            MemoryMenuModel = new MemoryMenuSimpleUIModel();
            FileMenuHeadModel = new FileMenuHeadSimpleUIModel();
            FileMenuModel = new FileMenuSimpleUIModel();

            var userconfig = UserConfigurationMapper.MapVmodelToEntity(
                LocalClientService.GetUserConfiguration((Y, K) =>
                        Y == CacheService.Current.User.UserName.ToLower()
                    ));

            IsDoubleLang = userconfig.DoubleLang != DoubleLangEnum.None;

            // Flags load first, then memory menus, file menus, the cached domain list and the Pro
            // domain list, each awaited in turn.
            await GetFlags();
            await GetMemoryMenus(false);
            await GetFileMenus();
            await InitDomainModel();
            await InitVersionDomains();
        }

        #region 初始化DomainModels不同版本

        /// <summary>
        /// Delegates to InitDomainModels.
        /// </summary>
        public async Task InitVersionDomains()
        {
            await InitDomainModels();
        }
        #endregion 

        #region  初始化DomainModels

        /// <summary>
        /// Only the "Pro" domain type builds this list. Each server domain becomes a menu item with
        /// Content as name, EnumValue as ID and Code as Tag, and a command that switches domain. An
        /// empty or null list throws.
        /// </summary>
        private async Task InitDomainModels()
        {
            if (CacheService.Current.DomainType != "Pro")
            {
                return;
            }
            var domains = await this.ExecuteRequestAsync(ClientManager.GetUserDomainTypesAsync(), "GetUserDomainTypesAsync");
            if (domains != null && domains.Any())
            {
                DomainModels2 = new ObservableCollection<MenuInfoVModel>(domains.Select(x=> 
                    new MenuInfoVModel()
                    {
                    Name = x.Content, 
                    ID = x.EnumValue,
                    Tag = x.Code,
                    ActionCommand = new RelayCommand(async obj =>
                           {
                    // Clicking the domain already selected does nothing unless
                    // IsChangedProVersionFromAddMemory forces it to be applied again.
                    if (DomainCBModel2 == obj as MenuInfoVModel && !IsChangedProVersionFromAddMemory)
                    {
                        return;
                    }

                               MessageBase.Notify("InitNotifyName", "");

                    // The forcing flag is consumed here, so a later click on the same domain is
                    // ignored again.
                    IsChangedProVersionFromAddMemory = false;

                    DomainCBModel2 =obj as MenuInfoVModel;
                    // None is checked when the stored CurrentProVersion matched no domain at
                    // startup.
                    DomainModels2.Where(X => X.IsChecked).ToList().ForEach(X => X.IsChecked = false);
                    DomainCBModel2.IsChecked = true;

                    // The new domain is persisted, then the domain list is rebuilt and the memory
                    // menus reload with no memory menu selected.
                    await UpdateDomainTypeLocal(DomainCBModel2.Tag.ToString()
                                , DomainCBModel2.ID);

                    await InitDomainModel();

                    SelectedMemoryMenu = null;
                    await GetMemoryMenus(true);

                    // Kept as the chosen item mapped to an entity and back, not as the list item
                    // itself.
                    PreviousProSelect =
                        MenuInfoMapper.MapEntityToVModel(
                            MenuInfoMapper.MapVmodelToEntity(obj as MenuInfoVModel));
                        })
                    }));

                // The startup selection is the item whose Tag equals the stored
                // "CurrentProVersion"; it is null when nothing matches.
                DomainCBModel2 = DomainModels2.FirstOrDefault(X =>
                    X.Tag.ToString() ==
                    LocalClientService.GetDicStrsTableData("CurrentProVersion"));

                if (DomainCBModel2 != null)
                {
                    DomainCBModel2.IsChecked = true;
                    PreviousProSelect =
                        MenuInfoMapper.MapEntityToVModel(
                            MenuInfoMapper.MapVmodelToEntity(DomainCBModel2));
                }
            }
            else
            {
                throw new Exception("No DomainType Items!");
            }
        }

        /// <summary>
        /// Stores the version locally first, then sets it on the server, updates the cached login
        /// version and asks for the theme colour to be reapplied; the callback then sends
        /// "UpdateColorFromProChanged".
        /// </summary>
        private async Task UpdateDomainTypeLocal(string domaintypeversion,int id)
        {
            LocalClientService.SetDicStrsTableData("CurrentProVersion", domaintypeversion);


            #region 设置用户当前版本

           await this.ExecuteRequestAsync(ClientManager.SetUserCurrentDomainTypeAsync(id), "SetUserCurrentDomainTypeAsync");
            CacheService.Current.LoginVersionType = domaintypeversion;
            MessageBase.NotifyCallBack("SetThemeColor", async () =>
            {
                MessageBase.Notify("UpdateColorFromProChanged", "");
            }, ("Normal", domaintypeversion, false));
            #endregion
        }

        #endregion

        /// <summary>
        /// Reads DomainType from the configuration stored for the lowercased user name.
        /// </summary>
        private string GetCurrentProDomainVersion()
        {
            var userconfig = UserConfigurationMapper.MapVmodelToEntity(
                LocalClientService.GetUserConfiguration((y, k) =>
                        y == CacheService.Current.User.UserName.ToLower()
                    ));
            return userconfig.DomainType;
        }
        #region Pro领域类别

        /// <summary>
        /// GetAllDomains is awaited before GetDomains reads the list, and the view models are
        /// mapped to MenuInfo entities.
        /// </summary>
        private async Task<List<MenuInfo>> GetDomains()
        {

            await LocalClientService.GetAllDomains();

            var domains = await LocalClientService.GetDomains();
            return domains.Select(t => MenuInfoMapper.MapVmodelToEntity(t)).ToList();
        }

        /// <summary>
        /// Rebuilds DomainModels from the local domains. When no item matches the cached
        /// DVersionID, DomainCBModel becomes an empty MenuInfoVModel instead of null.
        /// </summary>
        private async Task InitDomainModel()
        {
         

            var domains =await GetDomains();

            DomainModels = new ObservableCollection<MenuInfoVModel>(domains.Select(X => MenuInfoMapper.MapEntityToVModel(X)));

            // The domain version in use stays selected, so pairs are saved to it after a reload.
            DomainCBModel = DomainModels.FirstOrDefault(X => X.ID == CacheService.Current.DVersionID) ?? new MenuInfoVModel();
        }
        #endregion

        /// <summary>
        /// Raises a change notification on set.
        /// </summary>
        public bool IsOffVersion
        {
            get => _IsOffVersion;
            set
            {
                _IsOffVersion = value;
                RaisePropertyChanged("IsOffVersion");
            }
        }
        /// <summary>
        /// Plain auto-property with no change notification, so bindings are not refreshed when it
        /// is set.
        /// </summary>
        public bool IsWHOffVersion { get; set; }


        #endregion
    }
}
