using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.Components.LocalHelper;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using NetRpc.Contract;
using Server;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The sign-in of the login window (LoginHelper), against the server stand-in, with the local
    /// tables in a temporary folder.
    /// </summary>
    [Collection("ClientManager")]
    public class ShellTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own server, which
        /// Dispose stops.
        /// </summary>
        private readonly StandInServer _server = new StandInServer(ServerSettings.Load());

        public ShellTests()
        {
            // A new GUID folder gives each test empty local tables, so rows from one test cannot
            // reach another.
            STSHelper.Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            ClientManager.Configuration.ServerAddress = _server.Address;
            CacheService.Current.User = new UserInfoVModel { UserName = "before" };
            CacheService.Current.DomainType = "Normal";
            CacheService.Current.IsProVersion = false;
            // Null here lets the refused sign-in test prove that no flags were built.
            CacheService.Current.Flags = null;
        }

        public void Dispose()
        {
            // CacheService.Current outlives the test, so values a successful sign-in set are put
            // back for later tests.
            CacheService.Current.IsProVersion = false;
            CacheService.Current.DoubleLangEnum = default;
            _server.Dispose();
            // A refused sign-in may write nothing, so the folder may not exist.
            if (Directory.Exists(STSHelper.Root))
                Directory.Delete(STSHelper.Root, true);
        }

        [Fact]
        public async Task SignInCachesTheUserTheEditionAndTheLanguagesAndKeepsTheName()
        {
            // The stored DoubleLang row is seeded before sign-in so the last assertion can show
            // that sign-in reads it into the cache.
            STSHelper.SetRow("UserConfigurations", "test_user01", new UserConfiguration { DoubleLang = DoubleLangEnum.CrossSentenceAndSourceFirst });
            await LoginHelper.LoginAsync("test_user01", "");
            await LoginHelper.LoginAsync("USER01", "user01pass");
            // This repeats the first user in other case; the expected list of login users still
            // has two names, so the repeat is not added again.
            var result = await LoginHelper.LoginAsync("Test_User01", "");

            Assert.Equal("test_user01", CacheService.Current.User.UserName);
            Assert.Equal("Pro", CacheService.Current.DomainType);
            Assert.True(CacheService.Current.IsProVersion);
            Assert.Equal(result.CurrentDomainType, CacheService.Current.LoginVersionType);
            Assert.Equal(result.CurrentDomainType, LocalClientService.GetDicStrsTableData("CurrentProVersion"));
            Assert.Equal(CurrentViewProcess.Sucess, CacheService.Current.ViewProcess);
            Assert.Contains(CacheService.Current.Flags, f => f.IsSourceLang);
            Assert.Equal(new[] { "test_user01", "user01" }, LoginHelper.GetLoginUsers().Select(u => u.Info));
            // The translate path is derived from the local root, so it lands inside this test's
            // temporary folder.
            Assert.Equal(Path.Combine(STSHelper.Root, "Files"), LocalClientService.GetDicStrsTableData("TranslatePath"));
            Assert.True(Directory.Exists(LocalClientService.GetDicStrsTableData("ExportPath")));
            Assert.Equal(DoubleLangEnum.CrossSentenceAndSourceFirst, CacheService.Current.DoubleLangEnum);
        }

        [Fact]
        public async Task RefusedSignInChangesNothing()
        {
            // A wrong password surfaces as a FaultException carrying PasswordIsWrongException, and
            // every value seeded by the constructor must stay in place.
            await Assert.ThrowsAsync<FaultException<PasswordIsWrongException>>(() => LoginHelper.LoginAsync("user01", "wrong"));

            Assert.Equal("before", CacheService.Current.User.UserName);
            Assert.Equal("Normal", CacheService.Current.DomainType);
            Assert.Null(CacheService.Current.Flags);
            Assert.Empty(LoginHelper.GetLoginUsers());
        }

        [Fact]
        public async Task OfflineEditionKeepsOnlyTheLanguagesOfItsSetting()
        {
            var cache = CacheService.Current;
            // The three offline settings are saved so the finally block can restore them for other
            // tests sharing the cache.
            var (isOffVersion, offType, codes) = (cache.IsOffVersion, cache.OffType, cache.OffVersionLangCodes);
            // As App's start leaves the settings OffType="Customer" and OffVersionLangCodes="ko,zs"
            // (App itself is WPF and does not run here).
            cache.IsOffVersion = true;
            cache.OffType = OffType.Customer;
            cache.OffVersionLangCodes = "ko,zs".Split(',');
            try
            {
                await LoginHelper.LoginAsync("test_user01", "");

                // The expected order is zs then ko, not the setting's ko,zs, so the order of Flags
                // does not follow the setting.
                Assert.Equal(new[] { "zs", "ko" }, cache.Flags.Select(f => f.LangCode));
            }
            finally
            {
                (cache.IsOffVersion, cache.OffType, cache.OffVersionLangCodes) = (isOffVersion, offType, codes);
            }
        }
    }
}
