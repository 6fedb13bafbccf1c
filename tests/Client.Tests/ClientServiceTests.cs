using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.ClientService.Client;
using Core.Model;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using NetRpc.Contract;
using Server;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Client.Tests
{
    /// <summary>
    /// Document translation through ClientManager against the server stand-in on a loopback port.
    /// </summary>
    [Collection("ClientManager")]
    public class ClientServiceTests : IDisposable
    {
        private readonly StandInServer _server = new StandInServer(ServerSettings.Load());
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ClientServiceTests()
        {
            ClientManager.Configuration.ServerAddress = _server.Address;
            ClientManager.LoginAsync("user01", "user01pass", LoginApp.client).Wait();
        }

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task DocumentTranslationReportsItsStepsAndSavesTheResult()
        {
            var steps = new List<string>();
            double percent = 0;
            var path = await ClientManager.MergeTranslateFileAsync(Param("你好世界\n\n第二行", LanguageType.zs), s =>
            {
                steps.Add(s.GetLeaf().Name);
                percent = s.Percent;
                return Task.CompletedTask;
            }, null, null, CancellationToken.None);

            Assert.Equal(new[] { "ToLocal", "Split", "TS_TranslateStep", "ToLocal", "ToClient", "Finish", "MergeFile", "ToClient", "Finish" }, steps);
            Assert.Equal(100, percent);
            Assert.Equal(Path.Combine(_dir, "out", "doc_en.txt"), path);
            Assert.Equal("[en] 你好世界\n\n[en] 第二行", File.ReadAllText(path));
        }

        [Fact]
        public async Task WordDocumentIsTranslatedIntoAWordDocumentOfTheTranslations()
        {
            var param = Param("", LanguageType.zs);
            param.SrcFullPath = Path.ChangeExtension(param.SrcFullPath, ".docx");
            using (var document = WordprocessingDocument.Create(param.SrcFullPath, WordprocessingDocumentType.Document))
                document.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("你好"))), new W.Paragraph(new W.Run(new W.Text("世")), new W.Run(new W.Text("界")))));

            var path = await ClientManager.MergeTranslateFileAsync(param, null, null, null, CancellationToken.None);

            using (var document = WordprocessingDocument.Open(path, false))
            {
                Assert.Empty(new OpenXmlValidator().Validate(document));
                Assert.Equal(new[] { "[en] 你好", "[en] 世界" }, document.MainDocumentPart.Document.Body.Elements<W.Paragraph>().Select(p => p.InnerText));
            }
        }

        [Fact]
        public async Task SourceInAnotherLanguageFaultsWithTheDetectedOne()
        {
            var fault = await Assert.ThrowsAsync<FaultException<SourceLanguageIsWrongException>>(() =>
                ClientManager.MergeTranslateFileAsync(Param("Hello world", LanguageType.zs), null, null, null, CancellationToken.None));

            Assert.Equal(LanguageType.en, fault.Detail.DetectedLanguageType);
        }

        [Fact]
        public async Task CancelledTokenStopsTheTranslation()
        {
            var source = new CancellationTokenSource();
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => ClientManager.MergeTranslateFileAsync(Param("你好", LanguageType.zs), s =>
            {
                source.Cancel();
                return Task.CompletedTask;
            }, null, null, source.Token));

            Assert.False(Directory.Exists(Path.Combine(_dir, "out")));
        }

        private TranslateParam Param(string text, LanguageType srcLanguage)
        {
            Directory.CreateDirectory(_dir);
            var path = Path.Combine(_dir, "doc.txt");
            File.WriteAllText(path, text);
            return new TranslateParam
            {
                IsDetectSrcLanguage = true,
                SrcFullPath = path,
                TgtDir = Path.Combine(_dir, "out"),
                SrcLanguageType = srcLanguage,
                TgtLanguageType = LanguageType.en,
                BilingualType = EBilingualType.None
            };
        }
    }
}
