/*
 * Runs the LoginV2 translation and first-run view models against a StandInServer, with the
 * client's local tables under a fresh temporary folder. The constructor points ClientManager at
 * the server, logs in as user01 and loads the shared TranslateCircleViewModel; Dispose unloads it,
 * stops the server and deletes the folder. Batch tests set the batch up with StartBatch and then
 * hand only the first file to HandleTransAction. They follow the run through messages that Receive
 * catches, and answer some of those messages with cancel, skip or disconnect messages. First-run
 * tests wait for property changes through Changed. The ClientManager collection keeps these tests
 * from running in parallel with others that share the static client state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.LoginV2.ViewModels;
using Client.Modules.LoginV2.Views;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.Model;
using Server;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// Text and document translation of part 003 against the server stand-in, with the local
    /// tables in a temporary folder. The notices these jobs show are WPF dialogs, which cannot open
    /// under Mono: a run that ends in one ends here with the exception of the missing WPF.
    /// </summary>
    [Collection("ClientManager")]
    public class LoginV2Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own server, folder and
        /// view models.
        /// </summary>
        private readonly StandInServer _server = new StandInServer(ServerSettings.Load());
        /// <summary>
        /// A random folder name keeps the local tables and files of one test apart from every other
        /// test. The folder itself is only created by Source or by the code under test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Translated files go here; the cancel test relies on nothing creating this folder before
        /// a translation writes to it.
        /// </summary>
        private readonly string _out;
        /// <summary>
        /// Owner of every handler that Receive registers, kept apart from the view models under
        /// test; Dispose calls its UnLoadedAction after the circle's.
        /// </summary>
        private readonly ViewModelBase _receivers = new ViewModelBase();
        private readonly TranslateCircleViewModel _circle = new TranslateCircleViewModel();

        public LoginV2Tests()
        {
            _out = Path.Combine(_dir, "out");
            // STSHelper.Root is static, so this redirects the local tables, such as LocalEvents
            // and the dictionary data, into this test's folder.
            STSHelper.Root = Path.Combine(_dir, "local");
            CacheService.Current.User = new UserInfoVModel { UserName = "user01" };
            // The address must be set before LoginAsync, which connects to it.
            ClientManager.Configuration.ServerAddress = _server.Address;
            // A constructor cannot await, so the login is waited on here and is complete before
            // any test starts.
            ClientManager.LoginAsync("user01", "user01pass", LoginApp.client).Wait();
            // The circle is loaded as its view would load it before any message is sent to it.
            _circle.LoadedAction();
        }

        public void Dispose()
        {
            _circle.UnLoadedAction();
            _receivers.UnLoadedAction();
            _server.Dispose();
            // Tests that write no file leave no folder, hence the check; the delete is recursive
            // because local tables and outputs sit in subfolders.
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task TextTranslationGivesTheServersTranslationInTheUsersLanguages()
        {
            var text = new TextTranslateViewViewModel();

            // The user's language flags come back in the order zs, then en.
            Assert.Equal(new[] { "zs", "en" }, (await text.GetUserFlagsWithAll()).Select(f => f.LangCode));
            // Each line of the input is translated on its own: the expected text is each line
            // prefixed by "[en] ", joined by the same newline.
            Assert.Equal("[en] 你好\n[en] 世界", await text.GetTranslateText("你好\n世界", "zs", "en", EBilingualType.None));
            // The flag is already clear once the awaited call returns.
            Assert.False(text.IsTranslating);
        }

        [Fact]
        public async Task BatchTranslatesEachFileOnceThoughOneIsInAnotherLanguage()
        {
            // The middle file is in another language than the batch's source, yet it must still be
            // translated exactly once.
            var files = new[] { Source("a.txt", "你好"), Source("b.txt", "Hello"), Source("c.txt", "世界") };
            var updates = new List<object>();
            // Each UpdateBatchFiles argument is kept; the run is expected to send one (index,
            // status) tuple per file.
            Receive("UpdateBatchFiles", updates.Add);
            // RunContinuationsAsynchronously stops SetResult, called from inside a message
            // handler, from running the rest of the test on that handler's thread.
            var completed = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            // A TaskCompletionSource can take only one result; the path the test expects is the
            // one for c, the last file.
            Receive("UpdateTranslateFileName", completed.SetResult);

            StartBatch(files);
            // Only the first file is handed over; the view model moves on through BatchFiles by
            // BatchIndex itself.
            await _circle.HandleTransAction(files[0], _out, LanguageType.zs, LanguageType.en, true);

            // WhenAny returns whichever task ends first, so the assertion fails if the 20-second
            // delay wins.
            Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(20000)));
            Assert.Equal(Path.Combine(_out, "c_en.txt"), await completed.Task);
            // The boxed tuples are compared element by element with Equals, so both index and
            // status must match in order.
            Assert.Equal(new object[] { (0, "Successed"), (1, "Successed"), (2, "Successed") }, updates);
            // Each output name is the source name with "_en" before the extension; sorting makes
            // the comparison independent of directory order.
            Assert.Equal(new[] { "a_en.txt", "b_en.txt", "c_en.txt" }, Directory.GetFiles(_out).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public async Task CancelledBatchStopsAndRecordsTheCancel()
        {
            var files = new[] { Source("a.txt", "你好"), Source("b.txt", "世界") };
            var batchMessages = new List<object>();
            Receive("UpdateBatchFiles", batchMessages.Add);
            Receive("HandleBatchTranslate", batchMessages.Add);
            // The batch list's cancel button, pressed once the first file is under way.
            Receive("UpdateTranslatePercent", arg => MessageBase.Notify("CancelTranslate", ""));

            StartBatch(files);
            // Record.ExceptionAsync swallows whatever the run throws, such as the missing-WPF
            // exception when a notice would open.
            await Record.ExceptionAsync(() => _circle.HandleTransAction(files[0], _out, LanguageType.zs, LanguageType.en, true));

            // Neither UpdateBatchFiles nor HandleBatchTranslate arrives: the cancel ends the whole
            // batch instead of moving to the next file.
            Assert.Empty(batchMessages);
            // The first file never gets as far as writing output.
            Assert.False(Directory.Exists(_out));
            Assert.Null(_circle.BatchFiles);
            Assert.False(CacheService.Current.IsTranslating);
            // The predicate accepts any record; the local tables are new for each test, so the
            // record found was written during this run.
            Assert.Equal("Canceled", STSHelper.FindRecord<string, LocalEventModel>("LocalEvents", (k, v) => true).Status);
        }

        [Fact]
        public async Task SkippedBatchFileIsCanceledAndTheBatchGoesOn()
        {
            var files = new[] { Source("a.txt", "你好"), Source("b.txt", "世界"), Source("c.txt", "你好") };
            var updates = new List<object>();
            Receive("UpdateBatchFiles", updates.Add);
            // The batch list's skip button, pressed once the second file is under way.
            var skipped = false;
            // Progress arrives many times per file; the flag makes sure the skip is sent only
            // once, during the file at index 1.
            Receive("UpdateTranslatePercent", arg =>
            {
                if (_circle.BatchIndex == 1 && !skipped)
                {
                    skipped = true;
                    // Unlike the cancel test's empty-string Notify, this sends true; the outcomes
                    // show it skips one file and the batch continues.
                    MessageBase.NotifyObject("CancelTranslate", true);
                }
            });
            // The summary is a WPF dialog: what it would count is read, then the list is emptied so
            // that the batch ends without it.
            string[] notTranslated = null;
            Receive("BatchTranslateEnd", arg =>
            {
                // ToArray copies the list before Clear empties it.
                notTranslated = _circle.FailedBatchFiles.ToArray();
                _circle.FailedBatchFiles.Clear();
            });
            var completed = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            Receive("UpdateTranslateFileName", completed.SetResult);

            StartBatch(files);
            await _circle.HandleTransAction(files[0], _out, LanguageType.zs, LanguageType.en, true);

            Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(20000)));
            // Only the skipped file, b, is counted as not translated.
            Assert.Equal(new[] { files[1] }, notTranslated);
            // The skipped file is recorded as Canceled, and the third file still succeeds.
            Assert.Equal(new object[] { (0, "Successed"), (1, "Canceled"), (2, "Successed") }, updates);
            // The skipped file produces no output.
            Assert.Equal(new[] { "a_en.txt", "c_en.txt" }, Directory.GetFiles(_out).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public async Task RunAfterALostConnectionTranslatesTheFile()
        {
            var file = Source("a.txt", "你好");
            var lost = false;
            // The disconnect is sent once, on the first progress message of the first run.
            Receive("UpdateTranslatePercent", arg =>
            {
                if (!lost)
                {
                    lost = true;
                    MessageBase.NotifyObject("NetDisConnected", null);
                }
            });
            // The interrupted first run may throw; the test only needs it to end.
            await Record.ExceptionAsync(() => _circle.HandleTransAction(file, _out, LanguageType.zs, LanguageType.en));
            string translated = null;
            // The handler is registered after the first run, so only paths from later runs are
            // captured; plain assignment lets it fire more than once.
            Receive("UpdateTranslateFileName", arg => translated = (string)arg);

            await _circle.HandleTransAction(file, _out, LanguageType.zs, LanguageType.en);

            Assert.Equal(Path.Combine(_out, "a_en.txt"), translated);
            // StartsWith leaves room for anything the completion appends after the translated
            // text.
            Assert.StartsWith("[en] 你好", File.ReadAllText(translated));
            Assert.False(CacheService.Current.IsTranslating);

            // A translated file of a type the completion does not know completes as well.
            await _circle.HandleTransAction(Source("b.csv", "世界"), _out, LanguageType.zs, LanguageType.en);

            Assert.Equal(Path.Combine(_out, "b_en.csv"), translated);
            Assert.False(CacheService.Current.IsTranslating);
        }

        [Fact]
        public async Task FirstRunKeepsTheSecurityLevelAndAddsTheFirstMemory()
        {
            var firstSet = new NewFirstSetViewModel(FirstSetType.FirstMISecret);
            // The levels may come before the wait is set up.
            var loaded = Changed(firstSet, nameof(firstSet.Secrets));
            if (firstSet.Secrets == null)
                await loaded;
            firstSet.Secrets.Single(x => x.Tag == nameof(SecretLevel.Secret)).IsChecked = true;
            firstSet.NextCommand.Execute(null);
            // The second domain is picked, so the test does not depend on the first one being
            // special.
            var domain = firstSet.DomainModels[1];
            firstSet.SelectedMemoryChangedCommand.Execute(domain);

            // The wait is set up before EnsureCommand so an IsClose change raised during Execute
            // is not missed.
            var closed = Changed(firstSet, nameof(firstSet.IsClose));
            firstSet.EnsureCommand.Execute(null);
            await closed;

            Assert.True(firstSet.IsClose);
            // The chosen level is stored in the local dictionary table under MISecretLevel.
            Assert.Equal(nameof(SecretLevel.Secret), LocalClientService.GetDicStrsTableData("MISecretLevel"));
            // Exactly one memory library exists afterwards, named after the picked domain.
            Assert.Equal(new[] { domain.Name }, (await ClientManager.Proxy.GetMemoryLibsAsync()).Select(l => l.Name));
        }

        [Fact]
        public async Task NextOnTheProPageMakesThePickedEditionTheUsersCurrentOne()
        {
            // Logging in again switches the static client to test_user01 for this test.
            await ClientManager.LoginAsync("test_user01", "", LoginApp.client);
            // CacheService is shared by every test, so these two values are saved here and
            // restored in finally.
            var before = (CacheService.Current.IsProVersion, CacheService.Current.LoginVersionType);
            CacheService.Current.IsProVersion = true;
            try
            {
                var firstSet = new NewFirstSetViewModel(FirstSetType.FirstPro);
                var loaded = Changed(firstSet, nameof(firstSet.SelectProVersion));
                if (firstSet.SelectProVersion == null)
                    await loaded;
                firstSet.SelectProVersion = firstSet.ProVersions.Single(x => x.Code == nameof(DomainType.GarsaTixWord));

                // A ShowNext change is taken as the sign that NextCommand's work has finished.
                var next = Changed(firstSet, nameof(firstSet.ShowNext));
                firstSet.NextCommand.Execute(null);
                await next;

                Assert.Equal(nameof(DomainType.GarsaTixWord), CacheService.Current.LoginVersionType);
                Assert.Equal(nameof(DomainType.GarsaTixWord), LocalClientService.GetDicStrsTableData("CurrentProVersion"));
                // A fresh login reports the edition as current, so it was stored on the server as
                // well as locally.
                Assert.Equal(nameof(DomainType.GarsaTixWord), (await ClientManager.LoginAsync("test_user01", "", LoginApp.client)).CurrentDomainType);
            }
            finally
            {
                (CacheService.Current.IsProVersion, CacheService.Current.LoginVersionType) = before;
            }
        }

        /// <summary>
        /// What the caller of a batch sets before it translates the first file.
        /// </summary>
        private void StartBatch(string[] files)
        {
            _circle.BatchFiles = files;
            _circle.BatchIndex = 0;
            _circle.FailedBatchFiles = new List<string>();
            CacheService.Current.IsBatchTranslate = true;
        }

        /// <summary>
        /// Completes when the named property raises PropertyChanged, and fails the test after 20
        /// seconds. The handler is never removed, and a repeated change is ignored by TrySetResult.
        /// </summary>
        private static async Task Changed(INotifyPropertyChanged model, string property)
        {
            var changed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            model.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == property)
                    changed.TrySetResult(true);
            };
            Assert.Same(changed.Task, await Task.WhenAny(changed.Task, Task.Delay(20000)));
        }

        private void Receive(string key, Action<object> action)
        {
            // Registers the handler under _receivers, so Dispose's unload applies to every handler
            // the tests add.
            MessageReceiver.MessageReceive(_receivers, key, action);
        }

        private string Source(string name, string text)
        {
            // CreateDirectory does nothing if the folder already exists, so Source can be called
            // once per file.
            Directory.CreateDirectory(_dir);
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }
    }
}
