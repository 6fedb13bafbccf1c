/*
 * Drives the password, favourite-language and About view models against a StandInServer, checking
 * both the account in the shared settings and the local tables. The constructor starts the server,
 * sets the cached user, edition and language, points the shared ClientManager at the server, logs
 * in, and then sets the account's password, so every test starts from the same old password. The
 * view models' commands are async void, so the tests run them through Run. Run installs EndContext
 * and awaits until the command completes or throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.MapModels;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.Model;
using Server;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The password, favourite-language and About dialogs through their view models, against the
    /// server stand-in, with the local tables in a temporary folder.
    /// </summary>
    [Collection("ClientManager")]
    public class DialogsTests : IDisposable
    {
        private readonly ServerSettings _settings = ServerSettings.Load();
        private readonly StandInServer _server;
        private readonly Account _user;

        public DialogsTests()
        {
            _server = new StandInServer(_settings);
            // Taken from the same settings the server was built with; tests write to this account
            // and assert against it directly.
            _user = _settings.Accounts.Single(a => a.UserName == "test_user01");
            STSHelper.Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The cached password matches the one the constructor sets on the account after login.
            CacheService.Current.User = new UserInfoVModel { UserName = "Test_User01", Password = "oldpass1" };
            CacheService.Current.DomainType = "Normal";
            CacheService.Current.SepicalLang = "en-US";
            ClientManager.Configuration.ServerAddress = _server.Address;
            // Blocks until login finishes; an empty password is passed, and the account's password
            // is set only afterwards.
            ClientManager.LoginAsync("test_user01", "", LoginApp.client).Wait();
            _user.Password = "oldpass1";
        }

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(STSHelper.Root))
                Directory.Delete(STSHelper.Root, true);
        }

        // The server's wrong-password fault and the view model's own check of the confirmation.
        [Theory]
        [InlineData("wrongpass", "newpass2", "newpass2")]
        [InlineData("oldpass1", "newpass2", "newpass3")]
        public async Task PasswordStaysWhenTheOldOneIsWrongOrTheNewOnesDiffer(string oldPass, string newPass, string ensureNewPass)
        {
            var password = new PasswordViewModel { OldPass = oldPass, NewPass = newPass, EnsureNewPass = ensureNewPass };

            await Run(() => password.OKCommand.Execute(null));

            // A failed change must leave the account password, the IsModifying flag and the stored
            // IsModifyPassword value all as they were.
            Assert.Equal("oldpass1", _user.Password);
            Assert.False(password.IsModifying);
            Assert.Null(LocalClientService.GetDicStrsTableData("IsModifyPassword"));
        }

        [Fact]
        public async Task ResetChangesThePasswordFromTheCachedOneAndCloses()
        {
            var password = new PasswordViewModel { IsReset = true };
            // LoadedAction runs before the new passwords are set, and the test never sets OldPass,
            // so the old password must come from what the dialog loads.
            password.LoadedAction();
            password.NewPass = password.EnsureNewPass = "newpass2";

            // Run returns null when the command completes without throwing.
            Assert.Null(await Run(() => password.OKCommand.Execute(null)));

            Assert.True(password.IsClose);
            Assert.Equal("newpass2", _user.Password);
            // A successful change stores the string "true" under IsModifyPassword.
            Assert.Equal("true", LocalClientService.GetDicStrsTableData("IsModifyPassword"));
        }

        [Fact]
        public async Task ThirteenthFavouriteLanguageTakesThePlaceOfAnotherAndTheTwelveAreSaved()
        {
            var setLang = new SetLangViewModel();
            Assert.Null(await Run(setLang.LoadedAction));
            var uyghur = setLang.FlagLists.Single(f => f.LangCode == "ug");

            // Selecting the extra flag and running CheckedCommand must end with 12 selected, with
            // ug among them.
            uyghur.IsSelected = true;
            setLang.CheckedCommand.Execute(uyghur);
            Assert.Null(await Run(() => setLang.OKCommand.Execute(null)));

            var chosen = setLang.FlagLists.Where(f => f.IsSelected).Select(f => f.LangCode).ToList();
            Assert.Equal(12, chosen.Count);
            Assert.Contains("ug", chosen);
            Assert.True(setLang.IsClose);
            // The saved flags, read back through GetUserFlags, must match the selected ones in the
            // same order.
            Assert.Equal(chosen, (await new LocalClientService().GetUserFlags()).Select(f => f.LangCode));
        }

        [Fact]
        public async Task FavouriteLanguagesOfferedAreTheOnesASaveKeeps()
        {
            _user.Languages = new List<LanguageType> { LanguageType.zs, LanguageType.en, LanguageType.ja };
            // Reads the flags once before the dialog loads; the result is not used.
            await new LocalClientService().GetUserFlags();
            var setLang = new SetLangViewModel();
            Assert.Null(await Run(setLang.LoadedAction));

            setLang.FlagLists.ToList().ForEach(f => f.IsSelected = true);
            Assert.Null(await Run(() => setLang.OKCommand.Execute(null)));

            Assert.Equal(new[] { "zs", "en", "ja" }, setLang.FlagLists.Select(f => f.LangCode));
            Assert.Equal(new[] { "zs", "en", "ja" }, (await new LocalClientService().GetUserFlags()).Select(f => f.LangCode));
        }

        [Fact]
        public async Task FavouriteLanguagesOpenWhenTheEditionDropsTheSourceLanguage()
        {
            // The account lists en first, but the Ug edition drops it. The dialog must still load
            // with zs and ug, and zs as the target.
            CacheService.Current.DomainType = "Ug";
            _user.Languages = new List<LanguageType> { LanguageType.en, LanguageType.zs, LanguageType.ug };
            var setLang = new SetLangViewModel();

            Assert.Null(await Run(setLang.LoadedAction));

            Assert.Equal(new[] { "zs", "ug" }, setLang.FlagLists.Select(f => f.LangCode));
            Assert.Equal(new[] { "zs" }, setLang.FlagLists.Where(f => f.IsTargetLang).Select(f => f.LangCode));
        }

        [Fact]
        public async Task AboutShowsTheWordsLeftAndTheDueDate()
        {
            _user.RemainWords = 1234;
            _user.DateDue = new DateTimeOffset(2031, 5, 6, 12, 0, 0, TimeSpan.Zero);
            var about = new AboutTELBEZOViewModel();

            Assert.Null(await Run(about.LoadedAction));

            // Labels and values are separate properties, and the due date is formatted as
            // year-month-day.
            Assert.Equal(("Words left: ", "1234", "due: ", "2031-05-06"), (about.CurrentRemain, about.RemainWordsCount, about.Due, about.DueDate));
        }

        /// <summary>
        /// Runs an async void action (a command, LoadedAction) to its end, as the window would, and
        /// returns what it threw, or null. A message box needs WPF (PresentationFramework), which
        /// Mono lacks, so an action that shows one ends there.
        /// </summary>
        private static async Task<Exception> Run(Action action)
        {
            var context = new EndContext();
            var previous = SynchronizationContext.Current;
            // Installed only around the synchronous start; the async void method registers with
            // this context and posts its continuations and its exception to it.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                action();
            }
            finally
            {
                // Restored before the await, so this helper's own continuation is not posted into
                // EndContext.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Completes with the first exception posted to the context, or with null when
            // OperationCompleted fires at a normal end.
            return await context.Ended.Task;
        }

        /// <summary>
        /// Runs what an async void method posts back at once and notes how the method ended.
        /// </summary>
        private class EndContext : SynchronizationContext
        {
            /// <summary>
            /// TrySetResult keeps only the first outcome, so an OperationCompleted after an
            /// exception does not overwrite it.
            /// </summary>
            public readonly TaskCompletionSource<Exception> Ended = new TaskCompletionSource<Exception>();

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    // Runs the callback at once on the posting thread instead of queuing it.
                    d(state);
                }
                catch (Exception e)
                {
                    Ended.TrySetResult(e);
                }
            }

            public override void OperationCompleted()
            {
                // Called when the async void method ends; null means it ended without an
                // exception.
                Ended.TrySetResult(null);
            }
        }
    }
}
