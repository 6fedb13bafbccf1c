/*
 * Tests how LocalClientService builds the user's language flags from the account's language list,
 * the locally saved flags and the saved user configuration, and how the edition filters them. The
 * constructor starts a StandInServer, sets a fresh STSHelper root and the cached user and edition,
 * points the shared ClientManager at the server, and logs in. Tests then set the account's
 * languages through Languages before they call GetUserFlags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.Model;
using Server;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The user's language flags and local settings through LocalClientService, against the
    /// server stand-in, with the local tables in a temporary folder.
    /// </summary>
    [Collection("ClientManager")]
    public class LocalClientServiceTests : IDisposable
    {
        private readonly ServerSettings _settings = ServerSettings.Load();
        private readonly StandInServer _server;
        private readonly Account _user;

        public LocalClientServiceTests()
        {
            _server = new StandInServer(_settings);
            _user = _settings.Accounts.Single(a => a.UserName == "test_user01");
            STSHelper.Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            CacheService.Current.User = new UserInfoVModel { UserName = "Test_User01" };
            CacheService.Current.DomainType = "Normal";
            ClientManager.Configuration.ServerAddress = _server.Address;
            ClientManager.LoginAsync("test_user01", "", LoginApp.client).Wait();
        }

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(STSHelper.Root))
                Directory.Delete(STSHelper.Root, true);
        }

        [Fact]
        public async Task FirstRunTakesSourceAndTargetFromTheServersFirstLanguages()
        {
            Languages(LanguageType.ja, LanguageType.en, LanguageType.ko);

            var flags = await new LocalClientService().GetUserFlags();

            Assert.Equal(new[] { "ja", "en", "ko" }, flags.Select(f => f.LangCode));
            // With no saved flags, the first language becomes the source and the second the
            // target, and the same list is also put into CacheService.Current.Flags.
            Assert.Equal("ja", flags.Single(f => f.IsSourceLang).LangCode);
            Assert.Equal("en", flags.Single(f => f.IsTargetLang).LangCode);
            Assert.Equal(new[] { "ja", "en", "ko" }, CacheService.Current.Flags.Select(f => f.LangCode));
        }

        [Fact]
        public async Task SavedFlagsComeBackWithTheSavedSourceAndTarget()
        {
            Languages(LanguageType.zs, LanguageType.en, LanguageType.ja, LanguageType.ko);
            var service = new LocalClientService();
            var flags = await service.GetUserFlags();
            // Saves every flag except en, then writes a configuration row naming ko and ja. The
            // next read returns the three saved flags in server order and takes source and target
            // from that row.
            await service.SaveUserFlags(flags.Where(f => f.LangCode != "en").ToList());
            STSHelper.SetRow("UserConfigurations", "test_user01", new UserConfiguration { SoureLangCode = "ko", TargetLangCode = "ja" });

            flags = await service.GetUserFlags();

            Assert.Equal(new[] { "zs", "ja", "ko" }, flags.Select(f => f.LangCode));
            Assert.Equal("ko", flags.Single(f => f.IsSourceLang).LangCode);
            Assert.Equal("ja", flags.Single(f => f.IsTargetLang).LangCode);
        }

        [Fact]
        public async Task ChangedServerListRebuildsTheFlagsAndTheUsersList()
        {
            Languages(LanguageType.zs, LanguageType.en, LanguageType.ja);
            var service = new LocalClientService();
            await service.SaveUserFlags((await service.GetUserFlags()).Skip(1).ToList());
            // The saved list lacks zs, and the server's list now changes to de, en and ko, so the
            // next read must rebuild from the new list with the default source and target.
            Languages(LanguageType.de, LanguageType.en, LanguageType.ko);

            var rebuilt = await service.GetUserFlags();
            // Together with the FlagInfos record checked below, a matching second read shows that
            // the rebuilt list was stored.
            var again = await service.GetUserFlags();

            Assert.Equal(new[] { "de", "en", "ko" }, rebuilt.Select(f => f.LangCode));
            Assert.Equal("de", rebuilt.Single(f => f.IsSourceLang).LangCode);
            Assert.Equal("en", rebuilt.Single(f => f.IsTargetLang).LangCode);
            Assert.Equal(new[] { "de", "en", "ko" }, again.Select(f => f.LangCode));
            var saved = STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (k, v) => k == "test_user01");
            Assert.Equal(new[] { "de", "en", "ko" }, saved.Select(f => f.LangCode));
        }

        // Each case takes its own arm of HandleSepicalFlags' edition switch: Bo, Ug and the default.
        [Theory]
        [InlineData("Bo", "zs,bo")]
        [InlineData("Ug", "zs,ug")]
        [InlineData("Normal", "zs,en,bo,ug")]
        public async Task DomainKeepsItsLanguages(string domainType, string expected)
        {
            // ii and undefined appear in no expected result, so every edition drops them; Bo and
            // Ug each keep only zs and their own language.
            Languages(LanguageType.zs, LanguageType.en, LanguageType.bo, LanguageType.ug, LanguageType.ii, LanguageType.undefined);
            CacheService.Current.DomainType = domainType;

            var flags = await new LocalClientService().GetUserFlags();

            Assert.Equal(expected, string.Join(",", flags.Select(f => f.LangCode)));
        }

        private void Languages(params LanguageType[] languages)
        {
            // Sets the list on the account object that these tests share with the server settings.
            _user.Languages = languages.ToList();
        }
    }
}
