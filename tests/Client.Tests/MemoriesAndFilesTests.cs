/*
 * Drives MemoriesAndFilesViewModel, NewAddMemoryViewModel and NewSentencePairViewModel through
 * their commands and messages against a StandInServer, with local tables under a temporary folder.
 * Each test seeds data through ClientManager with MemoryWithPairs or HistoryFiles, builds the
 * window's view model with Loaded, and then polls with Until, because the commands start async
 * work and return at once. The constructor installs TestContext as the current synchronization
 * context, so work the view model posts back runs one callback at a time on a pool thread. Dispose
 * unloads the view model, restores shared state, stops the server, deletes the folder, and finally
 * rethrows the first error the context kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.MapModels;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using MemoryItem = Core.ClientService.Model.MemoryItem;
using Core.Model;
using Server;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The memories and files window's jobs through MemoriesAndFilesViewModel and
    /// NewAddMemoryViewModel against the server stand-in, as its view runs them: commands and
    /// messages, whose async work the test waits for. The local tables go to a temporary folder.
    /// </summary>
    [Collection("ClientManager")]
    public class MemoriesAndFilesTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer(ServerSettings.Load());
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects the first error raised by work posted back to the view model; Dispose throws it
        /// after cleanup.
        /// </summary>
        private readonly TestContext _context = new TestContext();
        /// <summary>
        /// Set by Loaded so Dispose can unload whichever view model the test built; null when a
        /// test builds none.
        /// </summary>
        private MemoriesAndFilesViewModel _vm;

        public MemoriesAndFilesTests()
        {
            STSHelper.Root = Path.Combine(_dir, "local");
            CacheService.Current.User = new UserInfoVModel { UserName = "user01" };
            // CacheService is shared across tests, so the domain type and version are reset here;
            // other tests change both.
            CacheService.Current.DomainType = "Normal";
            CacheService.Current.DVersionID = 0;
            ClientManager.Configuration.ServerAddress = _server.Address;
            ClientManager.LoginAsync("user01", "user01pass", LoginApp.client).Wait();
            // Installed only after the login has finished, so the login's own continuations do not
            // run through TestContext.
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        public void Dispose()
        {
            _vm?.UnLoadedAction();
            // A bilingual layout chosen in one test would otherwise carry into the next through
            // the static cache.
            CacheService.Current.DoubleLangEnum = default;
            SynchronizationContext.SetSynchronizationContext(null);
            _server.Dispose();
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
            // Thrown last, so the server is stopped and the folder deleted even when posted work
            // failed.
            if (_context.Error != null)
                throw _context.Error;
        }

        [Fact]
        public async Task LibraryPairsComeBackPagedAndFilteredByTextAndLanguage()
        {
            // Two imports go into one library: 12 pairs from the first text and 2 from the second,
            // each import detecting its own languages.
            await MemoryWithPairs(string.Join("\n", Enumerable.Range(1, 12).Select(i => $"pair {i}\tpaire {i}")), "你好\thello\n世界\tworld");
            var vm = await Loaded();
            // The zs entry under the first library narrows the list to that import's two pairs.
            var zhPairs = vm.MemoryMenus[0].Items.Single(x => x.ItemSource == "zs");

            vm.MemoryMenuChnagedCommand.Execute(zhPairs);
            await Until(() => vm.MainListsMemory?.Count == 2);
            // Sorting fixes the order so the comparison does not depend on the order the server
            // returns.
            Assert.Equal(new[] { "你好", "世界" }, vm.MainListsMemory.Select(x => x.Source).OrderByDescending(x => x));

            vm.SourceLangCBModel = vm.LangLists.Single(x => (string)x.Tag == "en");
            vm.TargetLangCBModel = vm.LangLists2.Single(x => (string)x.Tag == "");
            // Pages hold 10 pairs: 12 matching pairs give 2 pages, with 10 on the first and 2 on
            // the next.
            vm.QueryMemoryItemsCommand.Execute("First");
            await Until(() => vm.MainListsMemory.Count == 10);
            Assert.Equal((12, 2, 1), (vm.MemoryItemsPage.TotalCount, vm.MemoryItemsPage.TotalPages, vm.MemoryItemsPage.Index));

            vm.QueryMemoryItemsCommand.Execute("Next");
            await Until(() => vm.MainListsMemory.Count == 2);
            Assert.Equal(2, vm.MemoryItemsPage.Index);

            // "pair 1" matches pair 1, 10, 11 and 12, so the filtered first page holds 4 rows.
            vm.MemoryItemsSearchText = "pair 1";
            vm.QueryMemoryItemsCommand.Execute("First");
            await Until(() => vm.MainListsMemory.Count == 4);
            Assert.All(vm.MainListsMemory, x => Assert.StartsWith("pair 1", x.Source));
        }

        [Fact]
        public async Task EditedPairIsSavedAndShown()
        {
            var libId = await MemoryWithPairs("first\tpremier\nsecond\tdeuxieme");
            var vm = await Loaded();
            vm.MemoryMenuChnagedCommand.Execute(vm.MemoryMenus[0]);
            await Until(() => vm.MainListsMemory?.Count == 2);
            var row = vm.MainListsMemory.Single(x => x.Source == "second");

            // The command takes a list of source text, new target text and the row being edited.
            vm.SaveRightMemoryItemCommand.Execute(new List<object> { "second", "deuxième", row });
            // The row's IsRightModify turning true marks the end of the save.
            await Until(() => row.IsRightModify);

            Assert.Equal("deuxième", row.Target);
            // The edit must reach the server's copy of the library, not only the row.
            Assert.Contains("deuxième", (await Pairs(libId)).Select(x => x.TgtContent));
        }

        [Fact]
        public async Task DeletingRemovesExactlyTheCheckedPairs()
        {
            var libId = await MemoryWithPairs("a\tA\nb\tB\nc\tC\nd\tD");
            var vm = await Loaded();
            vm.MemoryMenuChnagedCommand.Execute(vm.MemoryMenus[0]);
            await Until(() => vm.MainListsMemory?.Count == 4);
            // Only b and d are checked; the assertions then prove that a and c survive both on the
            // server and in the list.
            vm.MainListsMemory.Where(x => x.Source == "b" || x.Source == "d").ToList().ForEach(x => x.IsChecked = true);

            vm.DeleteMemoryItemsCommand.Execute(null);
            await Until(() => vm.MainListsMemory.Count == 2);

            Assert.Equal(new[] { "a", "c" }, (await Pairs(libId)).Select(x => x.SrcContent).OrderBy(x => x));
            Assert.Equal(new[] { "a", "c" }, vm.MainListsMemory.Select(x => x.Source).OrderBy(x => x));
        }

        [Fact]
        public async Task AddedSentencePairGoesIntoTheLibraryInUse()
        {
            var libId = await MemoryWithPairs("a\tA");
            // The popup adds its pair to the library named in the cache.
            CacheService.Current.MemoryLibId = libId;
            var notification = new CallBackNotification();
            var closed = false;
            // FinishInteraction is called when the popup closes, which is what the test waits for.
            var popup = new NewSentencePairViewModel { Notification = notification, FinishInteraction = () => closed = true };
            popup.LoadedAction();
            popup.Source = "你好";
            popup.Target = "hello";

            popup.OKCommand.Execute(null);
            await Until(() => closed);

            Assert.True(notification.Confirmed);
            // The pair is stored with source zs and target en alongside its texts.
            Assert.Contains(("你好", "hello", LanguageType.zs, LanguageType.en), (await Pairs(libId)).Select(x => (x.SrcContent, x.TgtContent, x.SrcLanguageType, x.TgtLanguageType)));
        }

        [Fact]
        public async Task NewLibraryAppearsInTheTree()
        {
            var vm = await Loaded();
            var dialog = new NewAddMemoryViewModel();
            await dialog.InitData();
            // The domain is found by its description text, as shown in the dialog.
            dialog.DomainCBModel = dialog.DomainModels.Single(x => x.Name == DomainType.Patent.GetDescription());

            dialog.OKCommand.Execute(null);
            await Until(() => dialog.IsClose);
            // The test sends UpdateMemoryLibs itself before expecting the open window's tree to
            // show the new library.
            MessageBase.Notify("UpdateMemoryLibs", "");
            await Until(() => vm.MemoryMenus?.Count == 1);

            Assert.Equal(DomainType.Patent.GetDescription(), vm.MemoryMenus[0].Name);
            dialog.UnLoadedAction();
        }

        [Fact]
        public async Task FailedAddLeavesTheDialogOpen()
        {
            var dialog = new NewAddMemoryViewModel();
            await dialog.InitData();
            dialog.DomainCBModel = dialog.DomainModels[0];
            // With the server stopped, the create call cannot succeed.
            _server.Dispose();

            // Called directly rather than through OKCommand so that the attempt has finished when
            // the await returns.
            await dialog.CreateMemoryLib(dialog.DomainCBModel);

            Assert.False(dialog.AddOK);
            dialog.UnLoadedAction();
        }

        [Fact]
        public async Task ExportedFileLandsInTheExportFolderAndMarksItsRow()
        {
            // Each history file is a text translated into en, so every output line carries the
            // "[en] " prefix.
            await HistoryFiles("first line\nsecond line");
            var vm = await Loaded();
            var row = vm.FileMenuLists.Single();
            row.IsSelected = true;

            vm.ExportMutilFilesCommand.Execute(null);
            await Until(() => row.IsSuccessedExport);

            // The export goes into the ExportPath folder set by HistoryFiles, named after the
            // source with "_en" added.
            Assert.Equal(Path.Combine(_dir, "export", "doc0_en.txt"), row.FileNameComplete);
            Assert.Equal("[en] first line\n[en] second line", File.ReadAllText(row.FileNameComplete));
            Assert.Equal("Txt", row.FileTypeComplete);
            Assert.False(row.IsFailedExport || row.IsCanceledExport);
        }

        [Fact]
        public async Task CancelledBatchExportMarksOnlyTheUnfinishedRows()
        {
            await HistoryFiles("one", "two", "three");
            var vm = await Loaded();
            var rows = vm.FileMenuLists.ToList();
            rows.ForEach(x => x.IsSelected = true);
            // Cancel is pressed as soon as the second row reports progress: row 0 is done by then
            // and row 2 has not started.
            rows[1].PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(FileInfoVModel.ExportPercent) && rows[1].ExportPercent > 0)
                    vm.CancelExportCommand.Execute(null);
            };

            vm.ExportMutilFilesCommand.Execute(null);
            await Until(() => rows[1].IsCanceledExport && !rows[1].IsExporting);

            Assert.True(rows[0].IsSuccessedExport && !rows[0].IsCanceledExport);
            Assert.True(rows[2].IsCanceledExport && !rows[2].IsSuccessedExport);
            // Only the first row's file reaches the export folder; the cancelled second row leaves
            // none behind.
            Assert.Equal(new[] { Path.GetFileName(rows[0].FileNameComplete) }, Directory.GetFiles(Path.Combine(_dir, "export")).Select(Path.GetFileName));
        }

        [Fact]
        public async Task SavedFilePairIsLearntIntoTheDomainVersionInUse()
        {
            await HistoryFiles("hello");
            // The version in use is set to the Financial domain's id, so the saved pair must be
            // learnt into a library of that domain.
            CacheService.Current.DVersionID = (int)(await ClientManager.Proxy.GetDomainsAsync()).Single(d => d.Content == DomainType.Financial.GetDescription()).Id;
            var vm = await Loaded();
            vm.HandleFileToDisplayCommand.Execute(vm.FileMenuLists[0]);
            await Until(() => vm.MainListsFile?.Count == 1);

            // The command takes a list of new target text and the row being saved.
            vm.SaveFileItemCommand.Execute(new List<object> { "bonjour", vm.MainListsFile[0] });
            // A library appearing in the tree shows that the save created one for the domain in
            // use.
            await Until(() => vm.MemoryMenus?.Count == 1);

            Assert.Equal(DomainType.Financial.GetDescription(), vm.MemoryMenus[0].Name);
            Assert.Equal("bonjour", (await ClientManager.Proxy.GetFileItemsAsync(vm.FileMenuLists[0].ID)).Single().TgtContent);
            Assert.Equal(new[] { ("hello", "bonjour") }, (await Pairs(vm.MemoryMenus[0].Id)).Select(x => (x.SrcContent, x.TgtContent)));

            // The list is kept by reference so the wait below sees when it is replaced by a
            // reload.
            var shown = vm.MainListsFile;
            vm.ResetSearchFileItemsConditionCommand.Execute(null);
            await Until(() => vm.MainListsFile != shown);
            Assert.Equal("bonjour", vm.MainListsFile.Single().Target);
        }

        [Fact]
        public async Task FindNextGoesToEachPairHoldingTheTextInTurn()
        {
            // "cat" appears in rows 0 and 2 only.
            await HistoryFiles("a cat\ndog\nthe cat\nbird");
            var vm = await Loaded();
            vm.HandleFileToDisplayCommand.Execute(vm.FileMenuLists[0]);
            await Until(() => vm.MainListsFile?.Count == 4);
            var lines = new List<object>();
            // ToFileLine carries the index, as text, of the row to go to.
            MessageReceiver.MessageReceive(vm, "ToFileLine", lines.Add);
            CacheService.Current.FindText = "cat";

            // Three NextFindVirtual messages step through the matches 0, then 2, then wrap back to
            // 0; the lines are read without waiting.
            for (var i = 0; i < 3; i++)
                MessageBase.Notify("NextFindVirtual", "");

            Assert.Equal(new object[] { "0", "2", "0" }, lines);
        }

        [Fact]
        public async Task ReplaceAllSavesTheNewTextInExactlyThePairsHoldingIt()
        {
            await HistoryFiles("a cat\ndog\nthe cat");
            var vm = await Loaded();
            vm.HandleFileToDisplayCommand.Execute(vm.FileMenuLists[0]);
            await Until(() => vm.MainListsFile?.Count == 3);
            CacheService.Current.FindText = "cat";
            CacheService.Current.ReplaceText = "chat";

            // "All" replaces the find text in every pair: "[en] a cat" becomes "[en] a chat",
            // while "[en] dog" is left as it was.
            MessageBase.Notify("ReplaceVirtual", "All");
            // The wait is on the tree: a library appears after the replaced pairs are saved.
            await Until(() => vm.MemoryMenus?.Count == 1);

            var expected = new[] { "[en] a chat", "[en] dog", "[en] the chat" };
            Assert.Equal(expected, vm.MainListsFile.Select(x => x.Target));
            Assert.Equal(expected, (await ClientManager.Proxy.GetFileItemsAsync(vm.FileMenuLists[0].ID)).Select(x => x.TgtContent));
        }

        [Fact]
        public async Task ChosenBilingualLayoutIsTheOneCheckedInTheMenu()
        {
            var vm = await Loaded();
            var chosen = vm.DoubleLangItems[2];

            vm.UpdateDoubleLangCommand.Execute(chosen);

            // Choosing a layout leaves exactly one item checked, the chosen one.
            Assert.Equal(new[] { chosen }, vm.DoubleLangItems.Where(x => x.IsChecked));
            Assert.Same(chosen, vm.DoubleLangItem);
        }

        [Fact]
        public async Task EditionClickedWhenTheStoredOneMatchesNoneIsSwitchedToAndChecked()
        {
            // The Pro domain type makes the window load the edition list DomainModels2.
            CacheService.Current.DomainType = "Pro";
            // Patent is stored on the server as the user's current edition before the window
            // loads.
            await ClientManager.SetUserCurrentDomainTypeAsync((int)DomainType.Patent);
            // With no files, this only creates an empty library for the tree.
            await MemoryWithPairs();
            var vm = await Loaded();
            // DomainModels2 is filled after DomainModels, so Loaded alone does not wait for it.
            await Until(() => vm.DomainModels2 != null);
            var patent = vm.DomainModels2.Single(x => x.ID == (int)DomainType.Patent);

            patent.ActionCommand.Execute(patent);
            await Until(() => patent.IsChecked && vm.MemoryMenus?.Count == 1);

            Assert.Equal(new[] { patent }, vm.DomainModels2.Where(x => x.IsChecked));
            // Switching to the clicked edition also stores it locally under CurrentProVersion.
            Assert.Equal(nameof(DomainType.Patent), LocalClientService.GetDicStrsTableData("CurrentProVersion"));
        }

        /// <summary>
        /// A view model loaded as its window loads it, once its last step (the domains) is done.
        /// </summary>
        private async Task<MemoriesAndFilesViewModel> Loaded()
        {
            _vm = new MemoriesAndFilesViewModel();
            _vm.LoadedAction();
            // DomainModels is the last thing loading fills, so once it is set the view model is
            // ready.
            await Until(() => _vm.DomainModels != null);
            return _vm;
        }

        /// <summary>
        /// A new memory library holding the pairs of the files ("source TAB target" lines, the
        /// languages detected per file); returns its id.
        /// </summary>
        private async Task<ulong> MemoryWithPairs(params string[] files)
        {
            // The library is made in the server's first domain; Single below requires it to be the
            // only library.
            await ClientManager.Proxy.AddMemoryLibAsync((await ClientManager.Proxy.GetDomainsAsync())[0].Id);
            var libId = (await ClientManager.Proxy.GetMemoryLibsAsync()).Single().Id;
            var path = Path.Combine(_dir, "pairs.txt");
            Directory.CreateDirectory(_dir);
            foreach (var pairs in files)
            {
                // The same file is rewritten for each text, and each write is imported on its own,
                // so languages are detected per text.
                File.WriteAllText(path, pairs);
                await ClientManager.ImportMemoryLibAsync(libId, path);
            }
            return libId;
        }

        private static async Task<List<MemoryItem>> Pairs(ulong libId)
        {
            // Fetches up to 100 pairs of the library from the first page, with every filter left
            // null.
            return (await ClientManager.Proxy.GetMemoryItemsAsync(libId, null, null, null, null, null, 0, 100, null)).Result;
        }

        /// <summary>
        /// Translated history files (into en) of the texts, and the export folder set.
        /// </summary>
        private async Task HistoryFiles(params string[] texts)
        {
            Directory.CreateDirectory(_dir);
            for (var i = 0; i < texts.Length; i++)
            {
                var path = Path.Combine(_dir, $"doc{i}.txt");
                File.WriteAllText(path, texts[i]);
                // Source and target language are both en, so each line comes back as "[en] "
                // followed by the line.
                await ClientManager.MergeTranslateFileAsync(new TranslateParam { SrcFullPath = path, TgtDir = Path.Combine(_dir, "out"), SrcLanguageType = LanguageType.en, TgtLanguageType = LanguageType.en },
                    null, null, null, CancellationToken.None);
            }
            // Export commands read this folder from the local dictionary table.
            LocalClientService.SetDicStrsTableData("ExportPath", Path.Combine(_dir, "export"));
        }

        private async Task Until(Func<bool> done)
        {
            // Polls up to 200 times at 50 ms, about 10 seconds, then asserts once more so a
            // timeout fails the test.
            for (var i = 0; i < 200 && !done(); i++)
                await Task.Delay(50);
            Assert.True(done());
        }

        /// <summary>
        /// The UI thread's context for the view model: runs what is posted to it one at a time, on
        /// a worker. Opening the export folder after a batch (no shell here) fails and is dropped;
        /// any other error is kept and fails the test when it ends.
        /// </summary>
        private sealed class TestContext : SynchronizationContext
        {
            /// <summary>
            /// Held around every callback so that posted work never runs concurrently.
            /// </summary>
            private readonly object _sync = new object();

            /// <summary>
            /// The first failure only; later ones are dropped.
            /// </summary>
            public Exception Error;

            public override void Post(SendOrPostCallback d, object state)
            {
                // Queued to the pool so Post returns to its caller at once.
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    lock (_sync)
                    {
                        // Set inside the callback so awaits in posted work resume through this
                        // context again.
                        SetSynchronizationContext(this);
                        try
                        {
                            d(state);
                        }
                        catch (System.ComponentModel.Win32Exception)
                        {
                        }
                        catch (Exception e)
                        {
                            // Only the first error is kept, since later errors may follow from it.
                            Error = Error ?? e;
                        }
                    }
                });
            }
        }
    }
}
