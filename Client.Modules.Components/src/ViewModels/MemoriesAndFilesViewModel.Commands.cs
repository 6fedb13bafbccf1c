/*
 * Sets up every command of the memories-and-files view model in one InitCommand pass. A throttled
 * reactive subscription reloads the file menus when the secret or file-type filter selection
 * changes. Relay commands cover filter picking, paging and sorting of file libraries and memory
 * items, export with cancellation, deletion, saving edited items, importing, and dialogs. The
 * commands share state held on the view model (FileMenuLists, MainListsFile, MainListsMemory, the
 * page objects, DetailUIModel) and in CacheService.Current. Several commands run only through
 * other commands or message notifications rather than loading data themselves.
 */
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using Client.Modules.Components.Views;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Core.Model;
using Lib.Log;

using NetRpc;
using NetRpc.Contract;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using DataContract = Core.ClientService.DataContract;
using Client.MapModels;
using System.Windows.Forms;
using Microsoft.Win32;
using Core.ClientService.DataContract;
using System.Reactive.Concurrency;



namespace Client.Modules.Components.ViewModels
{
    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {
        #region Commands
        /// <summary>
        /// Builds the filter subscription and assigns every command property. It must run after
        /// FileTypeModels and SecretsFilters are filled, because their Action is assigned only to
        /// the items present at that moment. It must also run on the UI thread, because the
        /// subscription captures the caller's SynchronizationContext.
        /// </summary>
        private void InitCommand()
        {
            // Only the two filter properties trigger a reload. Each change is turned into a
            // snapshot of both values. Throttle waits until 0.5 s pass with no further change:
            // three clicks 0.2 s apart give one reload, 0.5 s after the last click.
            // DistinctUntilChanged then drops a snapshot equal to the previous one. ObserveOn
            // posts the reload back to the context captured here, so GetFileMenus runs on that
            // thread.
            FilterDisposable = Observable.FromEventPattern<PropertyChangedEventArgs>(this, "PropertyChanged")
                        .Where(e => e.EventArgs.PropertyName == nameof(SecretFilterCheckedInfo) || e.EventArgs.PropertyName == nameof(FileTypeFilterCheckedInfo))
                        .Select(_ => new { SecretFilterCheckedInfo = this.SecretFilterCheckedInfo, FileTypeFilterCheckedInfo = this.FileTypeFilterCheckedInfo })
                        .Throttle(TimeSpan.FromSeconds(0.5))
                        .DistinctUntilChanged()
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe(async t =>
                        {
                            Console.WriteLine("CheckedInfo Changed!");
                            await GetFileMenus();
                        });

            // Single-choice file type selection: every other checked entry is cleared and the
            // clicked one is forced on, even if the click had just unchecked it. So after
            // execution exactly the clicked entry is checked.
            FileTypeSelectedCommand = new RelayCommand<FileTypeVModel>((model) =>
            {
                FileTypeModels.Where(x=>x!=model&&x.IsChecked).ToList().ForEach(x => { x.IsChecked = false; });

                if (!model.IsChecked) { model.IsChecked = true; }


                UpdateFilterStatus();

            }, (model) => {

                // CanExecute is used for a side effect. Each time WPF queries it,
                // IsAnyFileTypeChecked is refreshed from the list. It always returns true, so the
                // command is never disabled.
                if(FileTypeModels!=null&&FileTypeModels.Any())
                {
                    IsAnyFileTypeChecked = FileTypeModels.Any(X => X.IsChecked);
                }

                return true;
            });


            // Items added to FileTypeModels after this point do not receive the command.
            if (FileTypeModels != null && FileTypeModels.Any())
            {
                FileTypeModels.ToList().ForEach(X => X.Action = FileTypeSelectedCommand);
            }

            // Same single-choice pattern as the file type command, applied to the secret-level
            // filters. Its CanExecute refreshes IsAnyFilterChecked.
            FilterSelectedCommand = new RelayCommand<LangModel>((model) =>
            {
                SecretsFilters.Where(x => x != model && x.IsChecked).ToList().ForEach(x => { x.IsChecked = false; });

                if (!model.IsChecked) { model.IsChecked = true; }

                UpdateFilterStatus();

            }, (model) => {

                if (SecretsFilters != null && SecretsFilters.Any())
                {
                    IsAnyFilterChecked = SecretsFilters.Any(X => X.IsChecked);
                }

                return true;
            });


            // Only filters already present now receive FilterSelectedCommand.
            if (SecretsFilters != null && SecretsFilters.Any())
            {
                SecretsFilters.ToList().ForEach(X => X.Action = FilterSelectedCommand);
            }



            // Multi-choice variants: the entry is set to the requested state without touching the
            // others, then GetFilterInfo recomputes from the whole list. The guard avoids a
            // redundant property write when the state already matches.
            FileTypeCheckedCommand = new RelayCommand<FileTypeVModel>(async (model) =>
            {
                if (!model.IsChecked) { model.IsChecked = true; }


                GetFilterInfo();

            });


            FileTypeUncheckedCommand = new RelayCommand<FileTypeVModel>(async (model) =>
            {
                if (model.IsChecked) { model.IsChecked = false; }


                GetFilterInfo();

            });


            FilterCheckedCommand = new RelayCommand<LangModel>(async (model) =>
            {
                if (!model.IsChecked) { model.IsChecked = true; }


                GetFilterInfo();

            });

            FilterUncheckedCommand = new RelayCommand<LangModel>(async (model) =>
            {
                if (model.IsChecked) { model.IsChecked = false; }


                GetFilterInfo();


            });


            // Delegates to QueryFileLibsCommand, which resets to page 1, flips the secret-level
            // sort and reloads. QueryFileLibsCommand is assigned later in this method, which works
            // because the lambda only reads it when it executes.
            SecretSortCommand = new RelayCommand(() =>
            {
                QueryFileLibsCommand.Execute("isSecretLevelAsc");

            }
            );

            ToFilesTranslateCommand = new RelayCommand(() => { });



            // With a single FileInfoVModel as parameter, only that item's own export is cancelled.
            // Otherwise the running batch is stopped. ResetCancalExport runs first in both cases.
            CancelExportCommand = new RelayCommand((obj) =>
            {
                ResetCancalExport();

                if(obj is FileInfoVModel)
                {
                    (obj as FileInfoVModel).CancelAction.Invoke();

                    return;
                }

                // Within a batch, at most one item is expected to have IsExporting set. Its
                // CancelAction aborts the transfer in progress.
                var currentexportModel = FileMenuLists.FirstOrDefault(X => X.IsExporting);

                if (currentexportModel != null) { currentexportModel.CancelAction.Invoke(); }


                // If no item is exporting, currentexportModel is null and IndexOf(null) returns
                // -1. Every other selected item then has a larger index, so all of them are marked
                // canceled. Example: selected rows 1, 3 and 5 with row 3 exporting leaves row 1 as
                // is and marks row 5 canceled.
                var exceptcurrentselects = FileMenuLists.Where(x => x.IsSelected && x != currentexportModel);

                //剩余的勾选项集合


                if (exceptcurrentselects != null && exceptcurrentselects.Any())
                {


                    // The batch goes down the list, so only the selected items below the one being
                    // exported have not started; they are marked canceled, those above keep their
                    // result.
                    var returnmodels = exceptcurrentselects
                      .Where(X => FileMenuLists.IndexOf(X) > FileMenuLists.IndexOf(currentexportModel)).ToList();

                    if (returnmodels != null && returnmodels.Any())
                    {
                        returnmodels.ToList().ForEach(X =>
                        {
                            X.IsCanceledExport = true;
                        });
                    }
                }

                // Clearing the flag makes the loop in ExportMutilFilesCommand break before
                // starting its next item.
                IsMutilExporting = false;
                }
            );

            // IsDelMemoryItems is set by DeleteMemoryItemsCommand. The first menu change after a
            // delete only consumes the flag and returns, keeping the current page and not
            // reloading. Any other change resets paging to page 1 and loads the chosen library.
            MemoryMenuChnagedCommand = new RelayCommand(async (obj) =>
            {

                if (!IsDelMemoryItems)
                {
                    MemoryItemsPage.Index = 1;
                    IsDelMemoryItems = false;
                }
                else { IsDelMemoryItems = false; return; }

                /// 清空明细右边信息
                DetailUIModel = new MemoryDetailsUIModel();

                // Opens the first expander and collapses the third and fourth; the second is left
                // as it was.
                IsExpand0 = true;
                IsExpand2 = IsExpand3 = false;

                // A parameter that is not a MemoryLevelLibModel leaves the detail panel cleared
                // and loads nothing.
                MemoryLevelLibModel model = obj as MemoryLevelLibModel;

                if (model != null)
                {

                    // The chosen library id is stored in the shared cache so other code reading
                    // CacheService.Current sees the same library.
                    CacheService.Current.MemoryLibId = model.Id;

                    SelectedMemoryMenu = model;

                    MemoryTitle = model.Header;

                    //通常为无数据，默认选中第一个
                    if (string.IsNullOrEmpty(model.ItemSource))
                    {
                        // First throws if LangLists is empty. The first entry serves as the
                        // default when the library records no source language.
                        SourceLangCBModel = LangLists.First();

                    }
                    else
                    {

                        // A language is matched by comparing Tag.ToString() with the stored value.
                        // When no entry matches, SourceLangCBModel becomes null.
                        SourceLangCBModel = LangLists.FirstOrDefault(x => x.Tag.ToString() == model.ItemSource);
                    }


                    //通常为无数据，默认选中第一个
                    if (string.IsNullOrEmpty(model.ItemTarget))
                    {
                        // Same rule for the target side, but against LangLists2.
                        TargetLangCBModel = LangLists2.First();
                    }
                    else
                    {

                        TargetLangCBModel = LangLists2.FirstOrDefault(mo => mo.Tag.ToString() == model.ItemTarget);
                    }




                    // Items are loaded only after the language selectors are set, so the query
                    // sees the library's languages.
                    await GetMemoryItems(model.Id);
                }

            }
            );


            // Switches the panel to file libraries: collapses the first, second and fourth
            // expanders, drops the memory menu selection, shows an empty file detail and reloads
            // the file menus.
            ToNewFileMenusCommand = new RelayCommand(async () =>
            {

                IsExpand0 = IsExpand3 = IsExpand1 = false;



                //重置上次选述状态
                MemoryMenuModel = new MemoryMenuSimpleUIModel();

                //右边信息设置为默认显示
                DetailUIModel = new FileMenuDetailsUIModel();



                await GetFileMenus();
            }
            );


            // Opens an item in the online editor. The server returns the URL, and nothing happens
            // when that URL is null or empty.
            CreateTranslatedEditUrlCommand = new RelayCommand(async (obj) =>
            {

                var model = obj as FileInfoVModel;

                if (model != null)
                {
                    Log.Info("CreateTranslatedEditUrlAsync->" + model.ID.ToString() + "," + model.Name);

                    var url = string.Empty;

                    // Custom deployments whose short name is "LSPs" use the third-party endpoint,
                    // which takes a product type and the current language instead of the file
                    // name.
                    if (CacheService.Current.IsCustom && CacheService.Current.CustomNameShort == "LSPs")
                    {
                        var lang = GetLang();

                        url = await this.ExecuteRequestAsync(ClientManager.CreateThirdPartyTranslatedEditUrlAsync(ProductType.CAT, model.ID, lang), nameof(ClientManager.CreateThirdPartyTranslatedEditUrlAsync), null, true, true);

                    }
                    else
                    {
                        url = await this.ExecuteRequestAsync(ClientManager.CreateTranslatedEditUrlAsync(model.ID, model.Name), nameof(ClientManager.CreateTranslatedEditUrlAsync), null, true, true);
                    }





                    if (!string.IsNullOrEmpty(url))
                    {
                        Log.Info("CreateTranslatedEditUrlAsync->" + url);
                        try
                        {
                            // Process.Start with a URL hands it to the system's default handler. A
                            // failure is logged and reported to the user as a missing browser.
                            System.Diagnostics.Process.Start(url);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex.Message, ex);
                            
                            RequestViewHelper.Info(LangHelper.Language.StringError_NoWebExpoloer);
                        }
                    }
                }
            }
            );

            RefrenshMemoryLibCommand = new RelayCommand(async () =>
            {
                await GetMemoryMenus();
            }
            );

            RefrenshFileLibCommand = new RelayCommand(async () =>
            {
                await GetFileMenus();
            });

            // Deletes either the single library passed in or every selected library. When nothing
            // is selected, the user is told and no request is sent.
            DeleteFileLibsCommand = new RelayCommand(async (obj) =>{

                List<ulong> libids = new List<ulong>();

                if (obj is FileInfoVModel)
                {
                    libids.Add((obj as FileInfoVModel).ID);
                }
                else
                {
                    libids = FileMenuLists.Where(t => t.IsSelected).Select(T => T.ID).ToList();
                }
        
                if (libids.Count == 0)
                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_SelectNoItems);
                    return;
                }


                // After the delete the list is reloaded from page 1. CheckAllFileLibs is set to
                // true and then false so the value really changes on its way to false, even when
                // it was already false. If the reload finds no libraries at all, the cached
                // current library and its language names are cleared.
                await DeleteFileLibsAction(libids);
                    /// 重置状态
                    FileLibsPage.Index = 1;

                    /// 重置数据
                    await this.GetFileMenus();

                    /// 重置全选为未全选
                    CheckAllFileLibs = true; CheckAllFileLibs = false;

                    //如果数据库无数据
                    if (FileLibsPage.TotalCount == 0)
                    {
                        CacheService.Current.FileLib = null;
                        FileItemSourceName = FileItemTargetName = null ;

                    } 
            }
            );

            SearchLocalFileItemsCommand = new RelayCommand(async (obj) =>
            {

                // The command parameter is ignored; the search reads its conditions from view
                // model state.
                await HandleSearchFileItems();
            }
            );


            // The lambda passed to HandleChatAddress is the error callback; it shows the chat
            // address error message.
            HandleChatAddressCommand = new RelayCommand(
                () => LocalClientService.HandleChatAddress(() =>
                {
                    RequestViewHelper.Info(LangHelper.Language.StringError_ChatAddressError);
                })

            );


            // Expects a List<object>: element 0 is the edited target text, element 1 is the
            // MFModel row. A non-list parameter or a wrong element type throws when indexed or
            // dereferenced.
            SaveFileItemCommand = new RelayCommand(async (obj) =>
            {
                List<object> contents = obj as List<object>;

                // Blank input is rejected before any request is sent.
                if (string.IsNullOrWhiteSpace(contents[0].ToString().TrimEnd(' ').TrimStart(' ')))
                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_EnterNullText);
                    return;
                }
                MFModel curentmodel = contents[1] as MFModel;

                // Comparison is after trimming both sides, so " abc" against "abc " counts as
                // unchanged and is rejected.
                if (curentmodel.Target.Trim().Equals(contents[0].ToString().Trim()))

                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_EnterSameText);

                    return;
                }

                var items = new List<UpdateFileItem>();

                items.Add(new UpdateFileItem
                {
                    Id = (contents[1] as MFModel).Id,
                    TgtContent = contents[0].ToString()

                });



                // Sends a single UpdateFileItem with the row id and the untrimmed new text.
                await SaveFileItemAction(items);

                var name = contents[1] as MFModel;

                // name and curentmodel refer to the same row object. So the AddNewToMemoryLib call
                // further down already receives the new target text, not the old one.
                name.Target = contents[0].ToString();

                /// 重命名完成标志
                if (!name.Info.Equals("UserMemoryLib"))
                {

                    // Marks the row as user-edited. CommitSaveFileItem then lets listeners refresh
                    // the row before the pair is added to the memory library of the selected
                    // domain.
                    name.Info = "UserMemoryLib";
                }
                MessageBase.NotifyObject("CommitSaveFileItem", name);

                    /// 保存至翻译记忆库
                    await AddNewToMemoryLib(DomainCBModel.ID, curentmodel.Source, curentmodel.Target);

                    /// 刷新语言面板状态
                    MessageBase.Notify("UpdateMemoryLibs", "");

            }
            );



            // Exports the selected libraries one after another. Each export is awaited before the
            // next starts, so at most one transfer of this batch runs at a time.
            ExportMutilFilesCommand = new RelayCommand(async () =>
            {
                IsMutilExporting = true;


                // The selection is copied with ToList so later checkbox changes do not alter the
                // batch in progress.
                var currentmodels = FileMenuLists.Where(x => x.IsSelected).ToList();


                for (int i = 0; i < currentmodels.Count; i++)
                {

                    // Checked before each item, so CancelExportCommand stops the batch at the next
                    // boundary without starting further exports.
                    if (!IsMutilExporting) { break; }

                    await ExportSingle(currentmodels[i], false);
                }


                // The export folder from the stored "ExportPath" setting is opened after the loop,
                // including after a cancelled batch.
                var exportpath = LocalClientService.GetDicStrsTableData("ExportPath");

                LocalClientService.OpenDirectoy(exportpath);


                IsMutilExporting = false;


            }, () =>
            {
                // The button is enabled only while at least one library is selected.
                return FileMenuLists != null && FileMenuLists.Any(X => X.IsSelected);
            });

            // Single-file export passes true as ExportSingle's second argument, where the batch
            // loop passes false.
            ExportFileItemsCommand = new RelayCommand(async (obj) => { await ExportSingle(obj as FileInfoVModel, true); }
            );


            ToLineCommand = new RelayCommand((obj) =>
            {
                // The parameter is a 1-based line number sent on as 0-based: "5" becomes "4". A
                // non-numeric parameter makes int.Parse throw.
                int curentLine = int.Parse(obj.ToString()) - 1;

                MessageBase.Notify("ToFileLine", curentLine.ToString());

            }
            );


            // Adds the current file items to the memory library of the selected domain. The error
            // callback is empty, so a failure only skips the success branch.
            SaveToMemoryCommand = new RelayCommand(
                async () =>
                {



                    var ret = await this.ExecuteRequestAsync(AddNewToMemoryLib(DomainCBModel.ID), nameof(ClientManager.AddOrUpdateMemoryItemsAsync), () =>
                    {
                        return;
                    }, true, true);

                    if (ret)
                    {
                        MessageBase.Notify("UpdateMemoryLibs", "");

                        //更新全选checked
                       CheckAllFileItems = true; CheckAllFileItems = false;


                        RequestViewHelper.Info(LangHelper.Language.StringMsg_AddToMemoryLibSuccessed + " " + DomainCBModel.Name + " ！");

                    }

                  
                }
            );

            // Switches the domain version. An id of 0 or the one already cached is ignored, so
            // reselecting the current value writes nothing.
            SelectedValueChangedCommand = new RelayCommand(
                async (obj) =>
                {


                    MenuInfoVModel selectedItem = obj as MenuInfoVModel;

                    if (selectedItem.ID == 0 || selectedItem.ID == CacheService.Current.DVersionID) { return; }

                    DomainCBModel = selectedItem;

                    var extendinfo = await LocalClientService.GetAppointUserExtendInfos(CacheService.Current.User.UserName.ToLower());

                    // The per-user map is keyed by the domain type's string form. Each domain type
                    // therefore keeps its own selected version, and this write replaces only the
                    // current type's entry.
                    extendinfo.DVersionToGuids[CacheService.Current.DomainType.ToString()] = selectedItem.ID;

                    await LocalClientService.UpdateAppointUserDomainVersions(CacheService.Current.User.UserName.ToLower(), extendinfo);

                    // The cache is updated only after the user record has been persisted.
                    CacheService.Current.DVersionID = selectedItem.ID;


                }
            );


            // Stores the chosen double-language mode in both the user configuration and the cache.
            // The configuration is then sent as a message, not saved here.
            UpdateDoubleLangCommand = new RelayCommand((item) =>
            {
                var model = item as DoubleLangVModel;

                if (model != null)
                {
                    // The user configuration is looked up by the lower-cased user name, matching
                    // how the other commands key per-user data.
                    var entity = LocalClientService.GetUserConfiguration((x, y) => x == CacheService.Current.User.UserName.ToLower());

                    var config = UserConfigurationMapper.MapVmodelToEntity(entity);

                    config.DoubleLang = CacheService.Current.DoubleLangEnum = model.DoubleLangEnum;


                    MessageBase.NotifyObject("UpdateUserConfigrations", config);

                    MessageBase.Notify("UpdateMenuDoubleLang", "");
                }


            }
            );

            // Restores the default memory search: no text, the first entry of each language list,
            // page 1 and no sort direction (null). It then checks the second SearchDates entry,
            // which requires at least two entries.
            ResetSearchMemoryItemsConditionCommand = new RelayCommand(() =>
            {
                this.MemoryItemsSearchText = null;

                this.SourceLangCBModel = this.LangLists.First();
                this.TargetLangCBModel = this.LangLists2.First();


                this.MemoryItemsPage.Index = 1;

                this.IsMemoryItemCreateTimeAsc = null;

                this.SearchDates.Skip(1).First().IsChecked = true;


            });


            ResetSearchFileItemsConditionCommand = new RelayCommand(() =>
            {

                // The text is cleared first so the search that follows runs without it.
                this.FileItemsSearchText = null;

                this.SearchLocalFileItemsCommand.Execute("SearchFileItems");

            });

            // Mirrors DeleteDeleteFileLibs for memory items: deletes either one MFModel or every
            // checked row, and stops with a message when none are chosen.
            DeleteMemoryItemsCommand = new RelayCommand(async (obj) =>
            {

                List<ulong> memoryitemids = new List<ulong>();

                if (obj is MFModel)
                {
                    memoryitemids.Add((obj as MFModel).Id);
                }
                else
                {
                    memoryitemids = MainListsMemory.Where(t => t.IsChecked).Select(T => T.Id).ToList();
                }

                if (memoryitemids.Count == 0)
                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_SelectNoItems);

                    return;
                }

                    // IsDelMemoryItems is set after the delete so the next
                    // MemoryMenuChnagedCommand keeps the current page instead of reloading.
                    // QueryMemoryItems then refreshes the list itself.
                    await DeleteMemoryItemsAction(memoryitemids);

                    //重置全选为未全选
                    CheckAllMemoryItems = true; CheckAllMemoryItems = false;

                    IsDelMemoryItems = true;

                    //删除动作刷新主页的左边面板
                    MessageBase.Notify("UpdateMemoryLibs", "");


                    QueryMemoryItems();

            }
            );

            // Accepts only "CheckedAll" or "UncheckedAll"; any other string changes nothing. The
            // list is copied before iteration because setting IsSelected can raise change
            // handlers.
            UpdateCheckedAllFileLibsCommand = new RelayCommand((obj) =>
            {

                var info = obj.ToString();

                if (info == "CheckedAll")
                {
                    FileMenuLists.ToList().ForEach(t => t.IsSelected = true);
                }
                else if (info == "UncheckedAll")
                {
                    FileMenuLists.ToList().ForEach(t => t.IsSelected = false);
                }

            });

            // Same rule for the file item rows, using IsChecked.
            UpdateCheckedAllFileItemsCommand = new RelayCommand((obj) =>
            {

                var info = obj.ToString();

                if (info == "CheckedAll")
                {
                    MainListsFile.ToList().ForEach(t => t.IsChecked = true);
                }
                else if (info == "UncheckedAll")
                {
                    MainListsFile.ToList().ForEach(t => t.IsChecked = false);
                }

            });

            // Same rule for the memory item rows.
            UpdateCheckedAllMemoryItemsCommand = new RelayCommand((obj) =>
            {

                var info = obj.ToString();

                if (info == "CheckedAll")
                {
                    MainListsMemory.ToList().ForEach(t => t.IsChecked = true);
                }
                else if (info == "UncheckedAll")
                {
                    MainListsMemory.ToList().ForEach(t => t.IsChecked = false);
                }

            });

            // Expects a List<object> holding the source text, the target text and the MFModel row.
            // Both texts must be non-blank.
            SaveLeftMemoryItemCommand = new RelayCommand(async (obj) =>
            {
                List<object> contents = obj as List<object>;

                if (string.IsNullOrWhiteSpace(contents[0].ToString().TrimEnd(' ').TrimStart(' ')) ||
                                        string.IsNullOrWhiteSpace(contents[1].ToString().TrimEnd(' ').TrimStart(' ')))
                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_EnterNullText);

                    return;
                }


                string srcContent = contents[0].ToString();
                string tgtContent = contents[1].ToString();
                ulong currentSrcId = (contents[2] as MFModel).Id;


                // The anonymous object exists for logging; its ToString lists the id and both
                // texts.
                var dto = new
                {
                    memoryItemId = currentSrcId,
                    srcContent,
                    tgtContent
                };

                LogRequest(nameof(ClientManager.Proxy.UpdateMemoryItemAsync), dto.ToString());
                var saved = true;
                // The error callback clears saved. On failure the method returns before touching
                // the row, so the editor stays open with the unsaved text.
                await this.ExecuteRequestAsync(ClientManager.Proxy.UpdateMemoryItemAsync(dto.memoryItemId, dto.srcContent, dto.tgtContent), nameof(ClientManager.Proxy.UpdateMemoryItemAsync), () => saved = false, true, true);
                if (!saved) { return; }

                LogResult(nameof(ClientManager.Proxy.UpdateMemoryItemAsync));

                    // The local row is updated once the server has saved the pair, and the left
                    // editor goes back to display mode.
                    var curentmodel = contents[2] as MFModel;

                        curentmodel.Source = contents[0].ToString();
                        curentmodel.Target = contents[1].ToString();

                        // Leaving edit mode only after success lets the user retry from the same
                        // editor if the request fails.
                        curentmodel.IsLeftShowEdit = false;
                        curentmodel.IsLeftShowDisplay = true;

                    // Flags the left side as modified once the server has accepted the pair.
                    curentmodel.IsLeftModify = true;

            }
            );

            // Same flow as the left save, but on success it switches the right-side editor flags.
            SaveRightMemoryItemCommand = new RelayCommand(async (obj) =>
            {
                List<object> contents = obj as List<object>;

                if (string.IsNullOrWhiteSpace(contents[0].ToString().TrimEnd(' ').TrimStart(' ')) ||
                                        string.IsNullOrWhiteSpace(contents[1].ToString().TrimEnd(' ').TrimStart(' ')))
                {

                    RequestViewHelper.Info(LangHelper.Language.StringMsg_EnterNullText);

                    return;
                }


                string srcContent = contents[0].ToString();
                string tgtContent = contents[1].ToString();
                ulong currentSrcId = (contents[2] as MFModel).Id;


                var dto = new
                {
                    memoryItemId = currentSrcId,
                    srcContent,
                    tgtContent
                };
                LogRequest(nameof(ClientManager.Proxy.UpdateMemoryItemAsync), dto.ToString());

                var saved = true;
                await this.ExecuteRequestAsync(ClientManager.Proxy.UpdateMemoryItemAsync(dto.memoryItemId, dto.srcContent, dto.tgtContent), nameof(ClientManager.Proxy.UpdateMemoryItemAsync), () => saved = false, true, true);
                // As on the left, a failed request leaves the row and the right editor unchanged.
                if (!saved) { return; }

                LogResult(nameof(ClientManager.Proxy.UpdateMemoryItemAsync));

                    var curentmodel = contents[2] as MFModel;

                        curentmodel.Source = contents[0].ToString();
                        curentmodel.Target = contents[1].ToString();

                        curentmodel.IsRightShowEdit = false;
                        curentmodel.IsRightShowDisplay = true;

                    curentmodel.IsRightModify = true;

            }
            );

            // Opens find-and-replace. The callback runs when the window closes: a confirmed close
            // does nothing, while a dismissed one clears the cached find and replace texts and
            // tells listeners to drop their highlights.
            ShowFindAndReplaceCommand = new RelayCommand(() =>
            {
                string title = LangHelper.Language.StringWindow_FindAndReplace;


                CallFindReplaceRequest.Raise(
                new CallBackNotification()
                { Title = title },
                    r =>
                    {
                        //以下代码是Dismiss模式关闭后执行的操作
                        (r.Confirmed == true ? new Action(() => { }) :
                        new Action(() => {


                            /// 清空查找替换临时缓存
                            CacheService.Current.FindText = CacheService.Current.ReplaceText = null;

                            MessageBase.Notify("ClearReplace", "");

                        }))();
                    }
                        );

            }
            );

            // After a confirmed add, the library panel is refreshed. The success dialog's callback
            // re-executes this command, so the user can enter pairs one after another until a
            // dialog is dismissed.
            ShowNewSentencePairCommand = new RelayCommand(() =>
            {

                string title = LangHelper.Language.StringWindow_AddSentencePair;


                CallNewSentencePairRequest.Raise(
                new CallBackNotification()
                { Title = title },
                    r =>
                    {

                        if (r.Confirmed == true)
                        {
                            MessageBase.Notify("UpdateMemoryLibs", "");

                            RequestViewHelper.Confirm(LangHelper.Language.StringMsg_AddSuccessed + "", () => { ShowNewSentencePairCommand.Execute(null); });

                        }
                    }
                        );

            }
            );


            // Each date choice sets MemoryDateType and closes the date popup. This command selects
            // the recent-7 range.
            Rencent7DateCommand = new RelayCommand(() =>
            {
                this.MemoryDateType = ViewModels.MemoryDateType.Rencent7;

                this.IsDateOpen = false;

            }

            );

            // Selects the unrestricted date range.
            AllDateCommand = new RelayCommand(() =>
            {
                this.MemoryDateType = ViewModels.MemoryDateType.All;

                this.IsDateOpen = false;

            }

            );

            CustomDateCommand = new RelayCommand(() => { });

            // Custom dates are applied only on this confirmation, not when the custom option is
            // clicked.
            EnsureCustomDateCommand = new RelayCommand(() =>
            {
                this.MemoryDateType = ViewModels.MemoryDateType.Custom;

                this.IsDateOpen = false;

            });


            // Shows a file library in the detail pane. The memory selection is cleared first so
            // only one side appears selected.
            this.HandleFileToDisplayCommand = new RelayCommand(async (obj) =>
            {
                this.ClearMemoryLibChecked();

                // The detail model is replaced only when it is currently the memory view, so an
                // existing file detail keeps its state.
                if (DetailUIModel is MemoryDetailsUIModel)
                {
                    DetailUIModel = new FileMenuDetailsUIModel();
                }

                CheckAllFileItems = false;


                await this.FileCommonAction(obj as FileInfoVModel);

            });

            // Memory counterpart of the file display command. It also resets item paging to page 1
            // before loading the chosen library.
            this.HandleMemoryToDisplayCommand = new RelayCommand(async (obj) =>
            {
                this.ClearFileLibChecked();


                if (DetailUIModel is FileMenuDetailsUIModel)
                {
                    DetailUIModel = new MemoryDetailsUIModel();
                }

                CheckAllMemoryItems = false;
                this.MemoryItemsPage.Index = 1;



                await this.MemoryCommonAction(obj as ExtendMenuInfoVModel);

            });
            // The parameter chooses a paging step or a sort column. Any sort change restarts at
            // page 1, and every case, including an unknown string, ends with a reload.
            this.QueryFileLibsCommand = new RelayCommand(async (obj) =>
            {
                switch (obj.ToString())
                {

                    case "First":
                        this.FileLibsPage.Index = 1;
                        break;
                    case "Last":
                        this.FileLibsPage.Index = this.FileLibsPage.TotalPages;
                        break;
                    case "Previous":
                        // Previous and Next move the page index by one.
                        this.FileLibsPage.Index--;
                        break;
                    case "Next":
                        this.FileLibsPage.Index++;
                        break;
                    case "isSrcLanguageAsc":
                        this.FileLibsPage.Index = 1;
                        // HandleBoolValue updates the sort field by reference. The matching
                        // property is then assigned from the field so the view is notified.
                        HandleBoolValue(ref this.isSrcLanguageAsc);

                        break;

                    case "isCreateTimeAsc":

                        this.FileLibsPage.Index = 1;
                        HandleBoolValue(ref this.isFileMenuCreateTimeAsc);
                        this.IsFileMenuCreateTimeAsc = isFileMenuCreateTimeAsc;

                        break;

                    case "isMemoryCountAsc":

                        this.FileLibsPage.Index = 1;
                        HandleBoolValue(ref this.isMemoryCountAsc);
                        this.IsMemoryCountAsc = isMemoryCountAsc;

                        break;

                    case "isFileNameAsc":

                        this.FileLibsPage.Index = 1;

                        HandleBoolValue(ref this.isFileNameAsc);
                        this.IsFileNameAsc = isFileNameAsc;

                        break;

                    case "isSecretLevelAsc":

                        this.FileLibsPage.Index = 1;

                        HandleBoolValue(ref this.isSecretLevelAsc);
                        this.IsSecretLevelAsc = isSecretLevelAsc;

                        break;

                }

                await this.GetFileMenus();
            });

            this.QueryMemoryItemsCommand = new RelayCommand((obj) =>
            {
                // Same paging scheme as for file libraries, applied to memory items, followed by
                // QueryMemoryItems.
                switch (obj.ToString())
                {

                    case "First":
                        this.MemoryItemsPage.Index = 1;
                        break;
                    case "Last":
                        this.MemoryItemsPage.Index = this.MemoryItemsPage.TotalPages;
                        break;
                    case "Previous":
                        this.MemoryItemsPage.Index--;
                        break;
                    case "Next":
                        this.MemoryItemsPage.Index++;
                        break;
                    case "Sort":
                        // Sort flips the direction: null becomes true, true becomes false and
                        // false becomes true.
                        this.MemoryItemsPage.Index = 1;
                        // Toggled here: HandleBoolValue would also clear the file list's sort.
                        this.IsMemoryItemCreateTimeAsc = this.IsMemoryItemCreateTimeAsc != true;
                        break;
                }

                this.QueryMemoryItems();

            });

            QueryFileItemsCommand = new RelayCommand(() =>
            {
                // Runs the same search as SearchLocalFileItemsCommand, passing the same parameter
                // the reset command uses.
                SearchLocalFileItemsCommand.Execute("SearchFileItems");

            }

            );


            ImportSigleFileToMemoryCommand = new RelayCommand(async () =>
            {
                string filter = "";
                // The dialog is opened with an empty filter. Item1 is true only when a file was
                // chosen; otherwise nothing happens.
                var tupleresult = LocalClientService.ShowOpenSampleDirectory(filter);

                if (tupleresult.Item1 == true)
                {
                    ImportFilePercent = 68;
                    // Import is disabled while the request runs and re-enabled after it ends,
                    // whether it succeeded or failed.
                    CanImportToMemory = false;

                    
                    string curentFilePath = tupleresult.Item2;

                    // Cleared by the error callback, so the page reset and menu reload run only
                    // after a successful import.
                    bool importSuccessed = true;


                    // Requires SelectedMemoryMenu to be set; the import targets that library.
                    var dto = new
                    {
                        MemoryLibraryId = System.Guid.NewGuid(),
                        memoryLibId = this.SelectedMemoryMenu.Id,
                        srcFullPath = curentFilePath
                    };



                    LogRequest("导入文件 " + nameof(ClientManager.ImportMemoryLibAsync), dto.ToString());

                    await this.ExecuteRequestAsync(ClientManager.ImportMemoryLibAsync(dto.memoryLibId, dto.srcFullPath), nameof(ClientManager.ImportMemoryLibAsync), () =>
                    {
                        importSuccessed = false;

                        LogResult(" 导入文件 " + nameof(ClientManager.ImportMemoryLibAsync), "Failed!");
                        RequestViewHelper.Info(LangHelper.Language.StringError_ImportFileFailed);

                    }, true, true);

                    if (importSuccessed)
                    {
                        LogResult("导入文件 " + nameof(ClientManager.ImportMemoryLibAsync));
                        this.MemoryItemsPage.Index = 1;
                        await GetMemoryMenus();
                    }
                    

                    CanImportToMemory = true;
                    
                }
            }
            );

            ShowSampleFileCommand = new RelayCommand(() =>
            {

                // Environment.CurrentDirectory is the process working directory, so the opened
                // folder depends on how the client was started.
                string curentFilePath = System.IO.Path.Combine(Environment.CurrentDirectory, "Files");

                LocalClientService.OpenDirectoy(curentFilePath);
            }
            );

            ShowNewMemoryCommand = new RelayCommand(() =>
            {
                // The callback refreshes the library panel once a library has been added.
                LocalHelper.LocalHelper.ShowAddMemory(() =>
                {
                    MessageBase.Notify("UpdateMemoryLibs", "");
                }, null);
            }
            );


            //文本框失去焦点
            LostLeftMemoryItemCommand = new RelayCommand(
                  (obj) =>
                  {
                      // Losing focus returns the left editor to display mode without saving. The
                      // edited text is kept only if a save command ran first.
                      var model = obj as MFModel;


                      model.IsLeftShowEdit = false;
                      model.IsLeftShowDisplay = true;
                  }
              );

            LostRightMemoryItemCommand = new RelayCommand(
                    (obj) =>
                    {
                        // Right-side counterpart: display mode is restored and nothing is saved.
                        var model = obj as MFModel;


                        model.IsRightShowEdit = false;
                        model.IsRightShowDisplay = true;
                    }
                );



            FileLibCheckedCommand = new RelayCommand(
                    (obj) =>
                    {


                        // Unchecks the first file type entry on every call, and First throws if
                        // the list is empty. An entry whose FileType is null is then forced on, so
                        // clicking that first entry, when its FileType is null, leaves it checked.
                        FileTypeModels.ToList().First().IsChecked = false;
                        var model = obj as FileTypeVModel;

                        if (model != null)
                        {
                            if (model.FileType == null)
                            {
                                model.IsChecked = true;
                            }
                        }

                        // Sets the page's IsIndexChanged flag after the file type change.
                        FileLibsPage.IsIndexChanged = true;

                    }
                );





            ChangeFileMenuCommand = new RelayCommand(
                  () =>
                  {

                  }
              );

            ChangeMemoryMenuCommand = new RelayCommand(
                  () =>
                  {

                  }
              );
        }
        #endregion
    }
}
