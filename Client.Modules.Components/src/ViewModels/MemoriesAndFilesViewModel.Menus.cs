/*
 * Loads the memory-library menu tree and a paged list of file libraries from the server proxy, and
 * turns both into view-model collections for the view. GetMemoryMenus first records which
 * top-level entries are expanded and which entries are checked. It then rebuilds MemoryMenus as
 * libraries with their language directions beneath them, and restores that state by matching keys.
 * GetFileMenus turns the filter, sort and paging properties into a FileLibParam, projects the
 * returned files into FileInfoVModel rows and updates FileLibsPage. Each row's target-language
 * items are wired to ItemTagetFileLib_PropertyChanged, which writes the checked languages back
 * into that row.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Interactivity;
using Prism.Interactivity.InteractionRequest;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System;
using Core.ClientService.Model;
using System.Collections.ObjectModel;
using Client.MapModels;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Client.Common;
using Client.Modules.Components.Models;
using Client.Service.LocalService;
using System.Windows.Forms;
using Client.Service.WcfService;
using Core.Model;
using SecretLevel = Core.Model.SecretLevel;
using FileType = Core.Model.FileType;
using LanguageType = Core.Model.LanguageType;

namespace Client.Modules.Components.ViewModels
{
    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {
        #region Handle

        /// <summary>
        /// Rebuilds MemoryMenus from GetMemoryLibsAsync. When the server returns no libraries, both
        /// memory lists are cleared and the method stops there. Otherwise the old tree's expanded
        /// and checked state is reapplied to the new tree, but only while the memory details view
        /// is shown.
        /// </summary>
        private async Task GetMemoryMenus(bool isFromProVersionSelect = false)
        {
            LogRequest($"获取记忆库目录列表 GetMemoryLibsAsync", null);
            var result = await this.ExecuteRequestAsync(ClientManager.Proxy.GetMemoryLibsAsync(), "GetMemoryLibsAsync");
            // A null or empty result leaves no memory menu to show, so the local lists are emptied
            // instead of being kept stale.
            if (result == null || !result.Any())
            {
                MemoryMenus?.Clear();
                if (MainListsMemory != null)
                {
                    MainListsMemory.Clear();
                }
                Lib.Log.Log.Info("GetMemoryLibsAsync->no items!");
                // When the call came from switching the pro version and a previous choice exists,
                // the user is offered to add a memory. The first callback asks listeners to reload
                // libraries, and the second returns the domain selection to PreviousProSelect.
                if (isFromProVersionSelect && PreviousProSelect != null)
                {
                    LocalHelper.LocalHelper.ShowAddMemory(() =>
                    {
                        MessageBase.Notify("UpdateMemoryLibs", "");
                    }, () =>
                    {
                        IsChangedProVersionFromAddMemory = true;
                        // Single throws unless exactly one DomainModels2 entry has the previous
                        // ID, and the next line likewise needs exactly one checked entry.
                        var pre = DomainModels2.Single(x => x.ID == PreviousProSelect.ID);
                        DomainModels2.Single(x => x.IsChecked).IsChecked = false;
                        DomainCBModel2.IsChecked = true;

                        // The previous model becomes the current one again, and its ActionCommand
                        // runs with itself as argument so the selection change is processed as if
                        // the user had picked it.
                        DomainCBModel2 = pre;
                        DomainCBModel2.ActionCommand.Execute(DomainCBModel2);
                    });
                }
                return;
            }
            LogResult($"获取记忆库目录列表 GetMemoryLibsAsync", string.Join(",", result.Select<MemoryLib, string>(T => { return T.Id + "+" + T.Name; })));
            List<MemoryLevelLibModel> expandMenus = null;
            List<MemoryLevelLibModel> selectedMenus = null;
            // The existing entries are read before Clear, because the rebuilt tree holds new
            // objects and state can only be moved across by key.
            if (this.MemoryMenus != null)
            {
                var embededTop = (this.MemoryMenus.Where(X => X.Level == MemoryMenuLevel.Top)).Where(X => X.IsExpanded).ToList();
                if (embededTop.Any())
                {
                    expandMenus = embededTop.Select(x => new MemoryLevelLibModel { ItemSource = x.ItemSource, ItemTarget = x.ItemTarget, Id = x.Id, Level = x.Level }).ToList();
                }
                expandMenus = (this.MemoryMenus.Where(X => X.Level == MemoryMenuLevel.Top)).Where(X => X.IsExpanded).ToList();
                // Flattens top-level entries together with their direct children; the tree has
                // only these two levels.
                var all = this.MemoryMenus.Where(X => X.Level == MemoryMenuLevel.Top).Concat(this.MemoryMenus.Where(x => x.Items != null).SelectMany(x => x.Items)).ToList();
                var tSelectedMenus = all.Where(X => X.IsChecked).ToList();
                if (tSelectedMenus.Any())
                {
                    // Only the key fields are copied, since the originals are discarded when
                    // MemoryMenus is cleared.
                    selectedMenus = tSelectedMenus.Select(x => new MemoryLevelLibModel { ItemSource = x.ItemSource, ItemTarget = x.ItemTarget, Id = x.Id, Level = x.Level }).ToList();
                }
                this.MemoryMenus.Clear();
            }

            // Builds one top entry per library. ItemCount is the sum of its direction counts, so
            // directions with 10 and 5 entries give 15, and a library with no directions gets 0
            // and null Items. Each direction becomes a second-level entry that shares the library
            // Id and is told apart only by ItemSource and ItemTarget. Its display name comes from
            // the localization keys "StringFlags_" plus the upper-cased enum name of the source
            // and target languages.
            MemoryMenus = new ObservableCollection<Models.MemoryLevelLibModel>(result.Select(lib => new Models.MemoryLevelLibModel()
            {
                Level = MemoryMenuLevel.Top,
                Id = lib.Id,
                Name = lib.Name,
                Header = lib.Name,
                ItemCount = (lib.Directions != null && lib.Directions.Any()) ? lib.Directions.Sum(X => X.Count) : 0,
                Items = (lib.Directions != null && lib.Directions.Any()) ? new ObservableCollection<MemoryLevelLibModel>(lib.Directions.Select(T => new MemoryLevelLibModel()
                {
                    Level = MemoryMenuLevel.Second,
                    Id = lib.Id,
                    Name = ("StringFlags_" + System.Enum.GetName(typeof(LanguageType), T.SrcLanguageType).ToUpper()).ToAllMatchLangString() + "=> " + ("StringFlags_" + System.Enum.GetName(typeof(LanguageType), T.TgtLanguageType).ToUpper()).ToAllMatchLangString(),
                    Header = lib.Name,
                    ItemSource = System.Enum.GetName(typeof(LanguageType), T.SrcLanguageType),
                    ItemTarget = System.Enum.GetName(typeof(LanguageType), T.TgtLanguageType),
                    ItemCount = T.Count
                })) : null
            }));

            // State is restored only for the memory details view and only while neither IsExpand2
            // nor IsExpand3 is set.
            if (DetailUIModel is MemoryDetailsUIModel)
            {
                if(!IsExpand2 && !IsExpand3)
                { 
                   // With no earlier selection the first library is expanded and checked; First
                   // cannot fail here because the empty result already returned.
                   if (SelectedMemoryMenu == null)
                    {
                        MemoryMenus.First().IsExpanded = true;
                        MemoryMenus.First().IsChecked = true;
                    }

                    else
                    {
                        var all = this.MemoryMenus.Where(X => X.Level == MemoryMenuLevel.Top).Concat(this.MemoryMenus.Where(x => x.Items != null).SelectMany(x => x.Items)).ToList();

                        if (expandMenus?.Any() == true)
                        {
                            // An old and a new entry match when Id, ItemSource and ItemTarget are
                            // equal. Level is not compared, because a top entry and its directions
                            // differ already in ItemSource and ItemTarget.
                            var datas = all.Where(X => expandMenus.Any(Y => Y.Id == X.Id && X.ItemSource == Y.ItemSource && X.ItemTarget == Y.ItemTarget)).ToList();
                            if (datas.Any())
                            {
                                datas.ForEach(X => X.IsExpanded = true);
                            }
                        }

                        if (selectedMenus?.Any() == true)
                        {
                            var datas = all.Where(X => selectedMenus.Any(Y => Y.Id == X.Id && X.ItemSource == Y.ItemSource && X.ItemTarget == Y.ItemTarget)).ToList();
                            if (datas.Any())
                            {
                                datas.ForEach(X => X.IsChecked = true);
                            }
                            else
                            {
                                // When none of the earlier checked entries exists any more, the
                                // top entry of the first previously checked library is checked
                                // instead. IsDelMemoryItems is cleared before IsChecked is set.
                                var top = MemoryMenus.Where(X => X.Id == selectedMenus.First().Id && X.Level == MemoryMenuLevel.Top).FirstOrDefault();
                                if (top != null)
                                {
                                    IsDelMemoryItems = false;
                                    top.IsChecked = true;
                                }
                            }
                        }
                        else
                        {
                            // Nothing was checked in the old tree, so the match uses
                            // SelectedMemoryMenu, this time comparing Level as well.
                            var data = all.Where(x => x.Id == SelectedMemoryMenu.Id && x.Level == SelectedMemoryMenu.Level
                                  && x.ItemSource == SelectedMemoryMenu.ItemSource && x.ItemTarget == SelectedMemoryMenu.ItemTarget).FirstOrDefault();
                            if (data != null)
                            {
                                data.IsChecked = true;
                            }
                        }

                        // When neither snapshot held anything, the first library is used as the
                        // default, as it is when no selection exists.
                        if ((expandMenus == null || !expandMenus.Any()) && (selectedMenus == null || !selectedMenus.Any()))
                        {
                            MemoryMenus.First().IsExpanded = true;
                            MemoryMenus.First().IsChecked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses a client level name and maps it to the server level. Any other value, including
        /// No, becomes NotSet.
        /// </summary>
        private SecretLevel GetSecretLevelForServer(string secrectlocal)
        {
            var en = secrectlocal.ToEnum<Client.Controls.Base.SecretLevel>();
            switch (en)
            {
                case Controls.Base.SecretLevel.Secret:
                    return SecretLevel.Secret;
                case Controls.Base.SecretLevel.Confidential:
                    return SecretLevel.Confidential;
                case Controls.Base.SecretLevel.Cofidancial:
                    return SecretLevel.Cofidancial;
                case Controls.Base.SecretLevel.Sensitive:
                    return SecretLevel.Sensitive;
                default:
                    return SecretLevel.NotSet;
            }
        }

        /// <summary>
        /// Maps a server level to the client one. NotSet and any unlisted value become No.
        /// </summary>
        private Client.Controls.Base.SecretLevel GetSecretLevelForClient(SecretLevel secrectserver)
        {
            switch (secrectserver)
            {
                case SecretLevel.NotSet:
                    return Client.Controls.Base.SecretLevel.No;
                case SecretLevel.Secret:
                    return Client.Controls.Base.SecretLevel.Secret;
                case SecretLevel.Confidential:
                    return Client.Controls.Base.SecretLevel.Confidential;
                case SecretLevel.Cofidancial:
                    return Client.Controls.Base.SecretLevel.Cofidancial;
                case SecretLevel.Sensitive:
                    return Client.Controls.Base.SecretLevel.Sensitive;
                default:
                    return Client.Controls.Base.SecretLevel.No;
            }
        }

        private async Task GetFileMenus()
        {
            // Secret-level and file-type filters are sent only in the IsWHOffVersion build;
            // otherwise both stay null in the filter.
            List<SecretLevel> secretLevels = null;
            if (this.IsWHOffVersion)
            {
                // Each checked filter's LdName is parsed and mapped to the server enum, and a name
                // with no mapping is sent as NotSet.
                secretLevels = this.SecretsFilters.Where(x => x.IsChecked).Select(T => GetSecretLevelForServer(T.LdName)).ToList();
            }

            List<FileType> fileTypes = null;
            if (IsWHOffVersion)
            {
                fileTypes = FileTypeModels.Where(X => X.IsChecked).Select(Y => Y.FileType.ToEnum<FileType>()).ToList();
            }

            // The anonymous object serves both the request log, through ToString, and the
            // parameter below. The UI page index is 1-based and the server's is 0-based, so page 3
            // is sent as 2, while index 0 with no pages yet is sent as 0.
            var request = new { IsFileNameAsc, IsFileMenuCreateTimeAsc, searchText = FileLibSearchText, fileType = FileLibFileType, pageIndex = FileLibsPage.Index == 0 ? 0 : (FileLibsPage.Index - 1), pageSize = FileLibsPage.Size, IsSrcLanguageAsc, IsSecretLevelAsc };

            LogRequest($"获取文件目录列表 GetFileLibsAsync{request.ToString()}", null);

            var param = new FileLibParam
            {
                FilterParam = new FileLibFilterParam
                {
                    Name = request.searchText,
                    FileTypes = fileTypes,
                    SecretLevels = secretLevels
                },
                OrderParam = new FileLibOrderParam
                {
                    IsCreateTimeAsc = request.IsFileMenuCreateTimeAsc,
                    IsFileNameAsc = request.IsFileNameAsc,
                    IsMemoryCountAsc = IsMemoryCountAsc,
                    IsSrcLanguageAsc = request.IsSrcLanguageAsc,
                    IsSecretLevelAsc = request.IsSecretLevelAsc
                },
                PageIndex = request.pageIndex,
                PageSize = request.pageSize
            };

            var filemenus = await this.ExecuteRequestHandleAsync(ClientManager.Proxy.GetFileLibsAsync(param), "GetFileLibsAsync", null, false, true, (isSuccess) =>
            {
            });

            LogResult($"获取文件目录列表 GetFileLibsAsync" +
                string.Join(",", filemenus.Result.Select<Core.ClientService.Model.File, string>(T => { return T.Id + "+" + T.Name; })), null);

            // Each row gets its own new file-type and target-language option collections, so items
            // are never shared between rows. A missing MemoryLibId becomes -1, and a secret level
            // of 0 shows the localized None text. CanClickBase is true only for files created by
            // the current user.
            FileMenuLists = new ObservableCollection<FileInfoVModel>(filemenus.Result.Select(T => new FileInfoVModel
            {
                ID = T.Id,
                Name = T.Name,
                CreateTime = T.CreateTime.ToString("yyyy/MM/dd HH:mm:ss"),
                FileType = T.FileType,
                MemoryCount = T.MemeryCount.ToString(),
                CheckFileTypes = new ObservableCollection<IListItem>(System.Enum.GetValues(typeof(FileType)).OfType<FileType>().ToList().Select(x => new T_CommonEnumType(x))),
                SrcLanguageType = ((LanguageType)(int)T.SrcLanguage).GetDescription(),
                TgtLanguageTypes = new ObservableCollection<IListItem>(System.Enum.GetValues(typeof(LanguageType)).OfType<LanguageType>().Select(x => new T_CommonEnumType(x))),
                SrcLanguageTypeValue = T.SrcLanguage,
                TgtLanguageTypesValue = T.TgtLanguages,
                MemoryLibId = T.MemoryLibId ?? -1,
                MatchExpcient = T.MatchExpcient,
                MatchFactor = $"{T.MatchFactor}%",
                MatchFactorDouble= T.MatchFactor,
                SecretLevel = T.SecretLevel,
                SecretLevelText = T.SecretLevel == 0 ? "StringGlobalItem_None".ToAllMatchLangString() : GetSecretLevelForClient(T.SecretLevel).ToAllMatchLangString(),
                CanClickBase = T.CreateUser == ClientManager.Configuration.UserId
            }));

            FileLibsPage.TotalCount = filemenus.TotalCount;
            // Rounds up: 45 files with a page size of 20 give 45 / 20 = 2 plus one partial page,
            // so 3 pages. The displayed index goes back to 1-based, or to 0 when there are no
            // files.
            FileLibsPage.TotalPages = FileLibsPage.TotalCount % FileLibsPage.Size == 0 ? FileLibsPage.TotalCount / FileLibsPage.Size : (FileLibsPage.TotalCount / FileLibsPage.Size) + 1;
            FileLibsPage.Index = filemenus.TotalCount == 0 ? 0 : (request.pageIndex + 1);
            // The rows were just created, so the handler is attached to fresh target-language
            // items; ItemTagetFileLib_PropertyChanged relies on this to find the owning row.
            FileMenuLists.ToList().ForEach(T =>
            {
                T.TgtLanguageTypes.ForEach(X =>
                {
                    X.PropertyChanged += ItemTagetFileLib_PropertyChanged;
                });
            });


            ResetCancalExport();
        }
        #endregion

        #region Event

        /// <summary>
        /// Unchecks the first checked file row and clears the cached FileLib together with it, so
        /// the cache does not keep pointing to a library that is no longer selected.
        /// </summary>
        private void ClearFileLibChecked()
        {
            if (this.FileMenuLists != null)
            {
                if (this.FileMenuLists.Any(T => T.IsChecked))
                {
                    this.FileMenuLists.First(T => T.IsChecked).IsChecked = false;
                    Client.Service.StaticService.CacheService.Current.FileLib = null;
                }
            }
        }

        private void ClearMemoryLibChecked()
        {
        }

        /// <summary>
        /// A target language of a history file was checked or unchecked: the file's target
        /// languages follow the checked ones.
        /// </summary>
        private void ItemTagetFileLib_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The owning row is the one whose TgtLanguageTypes holds the sender instance. This
            // works because every row has its own item objects.
            var file = FileMenuLists?.FirstOrDefault(T => T.TgtLanguageTypes.Contains(sender as IListItem));
            if (e.PropertyName == nameof(IListItem.IsChecked) && file != null)
            {
                // Rebuilds the value list from all checked items in collection order, so checking
                // two languages of a row leaves exactly those two values.
                file.TgtLanguageTypesValue = file.TgtLanguageTypes.Where(X => X.IsChecked).Select(X => (LanguageType)X.Value).ToList();
            }
        }

        #endregion
    }
}
