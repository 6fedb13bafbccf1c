/*
 * Loads and refreshes the view model's memory-library and history-file tables, and sends edits and
 * deletions of their sentence pairs to the service. The memory loaders build a filter from the
 * checked date range, the source and target language selectors and the paging state in
 * MemoryItemsPage. They then request one page through ClientManager.Proxy and rebuild
 * MainListsMemory with one-based row numbers and alternate-row flags. The file loader fetches
 * every item of a file, caches the file in CacheService and feeds the same rows to a virtualizing
 * collection. MemoryItemsPage is shared state that each memory load both reads and rewrites.
 */
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Modules.Components.ItemsProvider;
using Client.Modules.Components.Models;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Core.Model;
using Lib.Log;
using Microsoft.Win32;
using Prism.Interactivity.InteractionRequest;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using System.Windows;
using System.Windows.Forms;

using Client.Common;
using Client.Common.Base;


using Core.ClientService.DataContract;



namespace Client.Modules.Components.ViewModels
{
    public partial class MemoriesAndFilesViewModel : ViewModelBase, IInteractionRequestAware
    {
        #region 记忆库

        /// <summary>
        /// Loads the memory page for the library whose id is held in item.Tag, without a loading
        /// indicator, and always returns true once the request and table rebuild finish.
        /// </summary>
        private async Task<bool> MemoryCommonAction(ExtendMenuInfoVModel item)
        {
            DateTime? startTime = null;
            DateTime? endTime = null;
            if (SearchDates != null)
            {
                // At least one date option must be checked, because First throws
                // InvalidOperationException when none is.
                var selectItem = SearchDates.First(X => X.IsChecked);
                startTime = selectItem.BeginTime;
                endTime = selectItem.EndTime;
            }

            // A language selector that is null or has an empty tag is sent as null. Any other tag
            // must be a LanguageType name or Enum.Parse throws. pageIndex turns the one-based UI
            // page into the service's zero-based page, so UI pages 0 and 1 both request page 0.
            var getMDRequestData = new
            {
                memoryLibId = (ulong)item.Tag,
                searchText = MemoryItemsSearchText,
                srcLanguageType = SourceLangCBModel is null ? null : !string.IsNullOrEmpty(SourceLangCBModel.Tag.ToString()) ? (LanguageType?)Enum.Parse(typeof(LanguageType), SourceLangCBModel.Tag.ToString()) : null,
                tgtLanguageType = TargetLangCBModel is null ? null : !string.IsNullOrEmpty(TargetLangCBModel.Tag.ToString()) ? (LanguageType?)Enum.Parse(typeof(LanguageType), TargetLangCBModel.Tag.ToString()) : null,
                dateFrom = startTime,
                dateTo = endTime,
                pageIndex = MemoryItemsPage.Index == 0 ? 0 : MemoryItemsPage.Index - 1,
                pageSize = MemoryItemsPage.Size,
                isCreateTimeAsc = IsMemoryItemCreateTimeAsc
            };
            // The anonymous type's ToString lists every property, so the log records the full
            // filter.
            LogRequest("获取记忆库数据 GetMemoryItemsAsync", getMDRequestData.ToString());

            var getMDPageResult = await this.ExecuteRequestAsync(ClientManager.Proxy.GetMemoryItemsAsync(
                getMDRequestData.memoryLibId,
                getMDRequestData.searchText,
                getMDRequestData.srcLanguageType,
                getMDRequestData.tgtLanguageType,
                getMDRequestData.dateFrom,
                getMDRequestData.dateTo,
                getMDRequestData.pageIndex,
                getMDRequestData.pageSize,
                getMDRequestData.isCreateTimeAsc), "GetMemoryItemsAsync");
            LogResult("获取记忆库数据 GetMemoryItemsAsync" + string.Join(",", getMDPageResult.Result.Select(T => string.Format(" {0}", T.Id))));
            // The whole collection is replaced rather than cleared, so bindings see one property
            // change instead of per-item events.
            MainListsMemory = new ObservableCollection<MFModel>(getMDPageResult.Result.Select(T => new MFModel
            {
                Source = T.SrcContent,
                Target = T.TgtContent,
                SourceFlag = T.SrcLanguageType.ToString().ToImagePath(ImagePathType.ActiveFlag),
                TargetFlag = T.TgtLanguageType.ToString().ToImagePath(ImagePathType.ActiveFlag),
                Time = T.CreateTime.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Id = T.Id,
                LeftName = Enum.GetName(typeof(LanguageType), T.SrcLanguageType),
                RightName = Enum.GetName(typeof(LanguageType), T.TgtLanguageType)
            }));

            // Index is the one-based row number. IsOdd is set for zero-based odd positions, that
            // is the second, fourth and later rows. It is never reset to false here because every
            // item is newly built.
            MainListsMemory.ToList().ForEach(T =>
            {
                T.Index = MainListsMemory.IndexOf(T) + 1;
                if (MainListsMemory.IndexOf(T) % 2 != 0)
                {
                    T.IsOdd = true;
                }
            });

            MemoryItemsPage.TotalCount = getMDPageResult.TotalCount;

            // This is ceiling division: 45 items with Size 20 give 45 % 20 = 5, so 45 / 20 + 1 = 3
            // pages, while 40 items give exactly 2.
            MemoryItemsPage.TotalPages = MemoryItemsPage.TotalCount % MemoryItemsPage.Size == 0 ? MemoryItemsPage.TotalCount / MemoryItemsPage.Size : MemoryItemsPage.TotalCount / MemoryItemsPage.Size + 1;

            // The UI page index is one-based and the service index is zero-based. An empty result
            // resets the index to 0, and the pageIndex above maps both 0 and 1 to service page 0.
            MemoryItemsPage.Index = getMDPageResult.TotalCount == 0 ? 0 : getMDRequestData.pageIndex + 1;
            return true;
        }
        /// <summary>
        /// This does the same filtered page load as MemoryCommonAction for an explicit library id.
        /// It also drives IsMemoryItemsLoading through the request helper and recovers when the
        /// requested page no longer exists.
        /// </summary>
        private async Task GetMemoryItems(ulong memoryId)
        {
            DateTime? startTime = null;
            DateTime? endTime = null;
            if (SearchDates != null)
            {
                var selectItem = SearchDates.First(X => X.IsChecked);
                startTime = selectItem.BeginTime;
                endTime = selectItem.EndTime;
            }

            var getMDRequestData = new
            {
                memoryLibId = memoryId,
                searchText = MemoryItemsSearchText,
                srcLanguageType = SourceLangCBModel is null ? null : !string.IsNullOrEmpty(SourceLangCBModel.Tag.ToString()) ? (LanguageType?)Enum.Parse(typeof(LanguageType), SourceLangCBModel.Tag.ToString()) : null,
                tgtLanguageType = TargetLangCBModel is null ? null : !string.IsNullOrEmpty(TargetLangCBModel.Tag.ToString()) ? (LanguageType?)Enum.Parse(typeof(LanguageType), TargetLangCBModel.Tag.ToString()) : null,
                dateFrom = startTime,
                dateTo = endTime,
                pageIndex = MemoryItemsPage.Index == 0 ? 0 : MemoryItemsPage.Index - 1,
                pageSize = MemoryItemsPage.Size,
                isCreateTimeAsc = IsMemoryItemCreateTimeAsc
            };
            LogRequest("获取记忆库数据 GetMemoryItemsAsync", getMDRequestData.ToString());

            var getMDPageResult = await this.ExecuteRequestHandleAsync(ClientManager.Proxy.GetMemoryItemsAsync(
                getMDRequestData.memoryLibId,
                getMDRequestData.searchText,
                getMDRequestData.srcLanguageType,
                getMDRequestData.tgtLanguageType,
                getMDRequestData.dateFrom,
                getMDRequestData.dateTo,
                getMDRequestData.pageIndex,
                getMDRequestData.pageSize,
                getMDRequestData.isCreateTimeAsc), "GetMemoryItemsAsync", isLoading: val => IsMemoryItemsLoading = val);
            LogResult("获取记忆库数据 GetMemoryItemsAsync" + string.Join(",", getMDPageResult.Result.Select(T => string.Format(" {0}", T.Id))));

            // The paging totals are updated before the table, so the out-of-range check below can
            // use the new TotalPages.
            MemoryItemsPage.TotalCount = getMDPageResult.TotalCount;


            MemoryItemsPage.TotalPages = MemoryItemsPage.TotalCount % MemoryItemsPage.Size == 0 ? MemoryItemsPage.TotalCount / MemoryItemsPage.Size : MemoryItemsPage.TotalCount / MemoryItemsPage.Size + 1;

            MemoryItemsPage.Index = getMDPageResult.TotalCount == 0 ? 0 : getMDRequestData.pageIndex + 1;

            // This case arises when the current page lies past the end, for example after
            // deletions or a narrower filter. With Index 4, Size 20 and 45 items, pageIndex is 3,
            // TotalPages is 3, and 4 > 3, so Index becomes 3 and the recursive call requests
            // service page 2. Recursion stops because a nonzero TotalCount guarantees the last
            // page is in range, unless the data changes again between calls.
            if (getMDPageResult.Result.Any() is false && getMDPageResult.TotalCount != 0 && getMDRequestData.pageIndex + 1 > MemoryItemsPage.TotalPages)
            {
                MemoryItemsPage.Index = MemoryItemsPage.TotalPages;
                await GetMemoryItems(memoryId);
                return;
            }

            // The table is only rebuilt after the range check, so an empty out-of-range page never
            // replaces the visible rows.
            MainListsMemory = new ObservableCollection<MFModel>(getMDPageResult.Result.Select(T => new MFModel
            {
                Source = T.SrcContent,
                Target = T.TgtContent,
                SourceFlag = T.SrcLanguageType.ToString().ToImagePath(ImagePathType.ActiveFlag),
                TargetFlag = T.TgtLanguageType.ToString().ToImagePath(ImagePathType.ActiveFlag),
                Time = T.CreateTime.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Id = T.Id,
                LeftName = Enum.GetName(typeof(LanguageType), T.SrcLanguageType),
                RightName = Enum.GetName(typeof(LanguageType), T.TgtLanguageType)
            }));

            MainListsMemory.ToList().ForEach(T =>
            {
                T.Index = MainListsMemory.IndexOf(T) + 1;
                if (MainListsMemory.IndexOf(T) % 2 != 0)
                {
                    T.IsOdd = true;
                }
            });

        }

        #endregion

        #region 历史文件
        /// <summary>
        /// This loads every item of the selected history file in one request, with no paging or
        /// filter, and always returns true once the views are rebuilt.
        /// </summary>
        private async Task<bool> FileCommonAction(FileInfoVModel item)
        {
            LogRequest("获取历史文件数据 GetFileItemsAsync", item.ID.ToString());

            var list = await this.ExecuteRequestAsync(ClientManager.Proxy.GetFileItemsAsync(item.ID), "GetFileItemsAsync");

            LogResult("获取历史文件数据 GetFileItemsAsync", "Count :" + list.Count.ToString());

            MainListsFile = new ObservableCollection<MFModel>(list.Select(T => new MFModel()
            {
                Info = T.EngineType.ToString(),
                Source = T.SrcContent,
                Target = T.TgtContent,
                Id = T.Id
            }));
            // Each iteration writes only to its own element, so the parallel loop does not have
            // two threads touching the same row. Target2 starts as a copy of Target.
            Parallel.For(0, MainListsFile.Count, T =>
            {
                MainListsFile[T].Index = T + 1;
                if (T % 2 != 0)
                {
                    MainListsFile[T].IsOdd = true;
                }

                MainListsFile[T].Target2 = MainListsFile[T].Target;
            });

            // The cached file is set before the two name notifications, so the view re-reads those
            // names after the current file has changed.
            CacheService.Current.FileLib = item;

            RaisePropertyChanged(nameof(FileItemSourceName));

            RaisePropertyChanged(nameof(FileItemTargetName));

            // The snapshot is taken after Index, IsOdd and Target2 are filled in, so it holds the
            // rows as they stood just after loading.
            MainListsFileClone = MainListsFile.ToList().Clone();

            // The virtualizing collection gets its own list copy of the rows, passed to
            // FileItemsProvider, with 200 as its second constructor argument.
            FileItems = new AsyncVirtualizingCollection<MFModel>(new FileItemsProvider(MainListsFile.ToList()), 200);

            return true;
        }
        #endregion

        #region 功能函数

        /// <summary>
        /// This sends the changed file pairs in one update call and logs their ids before and after
        /// the request.
        /// </summary>
        public async Task SaveFileItemAction(List<UpdateFileItem> saveList)
        {
            LogRequest("更新文件句对 UpdateFileItemsAsync", string.Join(",", saveList.Select(T => T.Id)));

            await this.ExecuteRequestAsync(ClientManager.Proxy.UpdateFileItemsAsync(saveList), "UpdateFileItemsAsync");

            LogResult("更新文件句对 UpdateFileItemsAsync", string.Join(",", saveList.Select(T => T.Id)));
        }


        /// <summary>
        /// This deletes the given memory pairs in one call. It does not reload the table.
        /// </summary>
        private async Task DeleteMemoryItemsAction(List<ulong> ids)
        {

            LogRequest("删除记忆库句对 DeleteMemoryItemsAsync", string.Join(",", ids));
            await this.ExecuteRequestAsync(ClientManager.Proxy.DeleteMemoryItemsAsync(ids), "DeleteMemoryItemsAsync");
            LogResult("删除记忆库句对 DeleteMemoryItemsAsync", string.Join(",", ids));
        }

        #endregion

        #region 系统生命周期
        /// <summary>
        /// This override adds nothing and only runs the base unload behaviour.
        /// </summary>
        public override void UnLoadedAction()
        {
            base.UnLoadedAction();
        }
        #endregion

    }
}
