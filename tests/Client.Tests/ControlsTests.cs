/*
 * Checks the About text, logo text and font size that three version converters give for an edition
 * value under different build settings. Each test sets the shared CacheService.Current fields
 * through Build before converting, because the converters read the language, edition, foreign and
 * custom flags from there. Dispose puts back the captured language strings and the default build
 * and deletes the per-test STSHelper root, so tests in the ClientManager collection don't see each
 * other's settings.
 */
using System;
using System.Globalization;
using System.IO;
using Client.Common.Base;
using Client.Controls.Base;
using Client.Controls.Converters;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The edition text and size of the About screen and the logo for each kind of build, and the
    /// text lookups by key. The local tables live in a temporary folder.
    /// </summary>
    [Collection("ClientManager")]
    public class ControlsTests : IDisposable
    {
        /// <summary>
        /// Captured when the instance is built, so Dispose can restore the strings that the
        /// custom-build test replaces with its own label set.
        /// </summary>
        private readonly LangStrings _english = LangHelper.Language;

        public ControlsTests()
        {
            // Each test instance gets a new folder name, so stored values such as
            // CurrentProVersion don't carry over; Dispose deletes it only if it was created.
            STSHelper.Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Build("en-US", "Normal");
        }

        public void Dispose()
        {
            LangHelper.Language = _english;
            Build("en-US", "Normal");
            if (Directory.Exists(STSHelper.Root))
                Directory.Delete(STSHelper.Root, true);
        }

        [Fact]
        public void PlainBuildHyphensTheEditionName()
        {
            Assert.Equal(("TELBEZO-Standard", "TELBEZO-Standard", 16d), Edition("Normal"));
        }

        [Fact]
        public void ForeignBuildShowsTheInternationalNameOnTheAboutScreenOnly()
        {
            Build("th-TH", "Financial", foreign: true);

            Assert.Equal(("TELBEZO International", "TELBEZO Finance", 18d), Edition("Financial"));
        }

        [Fact]
        public void CustomBuildShowsItsOwnNameInPlaceOfTheBrand()
        {
            Build("zh-CN", "Normal", custom: true);
            // Replaces the two edition labels that the converters read; the other label properties
            // are left at their defaults for this test.
            LangHelper.Language = new LangStrings { StringLabel_NormalVersion = "云译通", StringLabel_FinancialVersion = "云译通金融版" };

            // For a custom build, the Normal edition shows only the custom name that Build set,
            // with no edition suffix.
            Assert.Equal("Acme", Edition("Normal").About);
            Assert.Equal(("Acme-金融版", "云译通-金融版", 18d), Edition("Financial"));
        }

        [Fact]
        public void ProBuildAddsTheStoredProEditionOrElseTheStandardOne()
        {
            Build("en-US", "Pro");
            var standard = Edition("Pro").About;
            // Stored after the first read, so the earlier About text shows what the converter
            // gives when no pro edition is stored, and the later one shows the stored edition.
            LocalClientService.SetDicStrsTableData("CurrentProVersion", "Financial");

            Assert.Equal(("TELBEZO-Pro(TELBEZO Finance)", "TELBEZO-Pro", 20d), Edition("Pro"));
            Assert.Equal("TELBEZO-Pro(TELBEZO Standard)", standard);
        }

        private static void Build(string language, string domainType, bool foreign = false, bool custom = false)
        {
            var cache = CacheService.Current;
            cache.SepicalLang = language;
            cache.DomainType = domainType;
            cache.IsForeignVersion = foreign;
            cache.IsCustom = custom;
            cache.CustomName = custom ? "Acme" : null;
        }

        private static (string About, string Logo, double Size) Edition(string value)
        {
            return ((string)new TELBEZOAboutVersionConverter().Convert(value, typeof(string), null, CultureInfo.InvariantCulture),
                (string)new LogoVersionConverter().Convert(value, typeof(string), null, CultureInfo.InvariantCulture),
                Convert.ToDouble(new VersionFontSizeConverter().Convert(value, typeof(double), null, CultureInfo.InvariantCulture)));
        }
    }
}
