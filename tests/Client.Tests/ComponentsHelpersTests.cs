/*
 * Checks the client's component helpers against real files written into a fresh temporary folder.
 * The File and Pdf helpers at the end build each test's inputs there, and the tests then call the
 * converter, folder-walk, PDF and fingerprint helpers and compare what they return. xUnit builds
 * one instance per test, so the field initializer gives every test its own folder, and Dispose
 * deletes that folder with everything in it. The Collection attribute keeps these tests from
 * running alongside other tests in the "ClientManager" collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Modules.Components.Enums;
using Client.Modules.Components.LocalHelper;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;
using Helper = Client.Modules.Components.LocalHelper.LocalHelper;

namespace Client.Tests
{
    /// <summary>
    /// The converter's file rows and pickers' folder walks, the PDF helpers, and the fingerprint
    /// reader's checks with no reader plugged in. Files live in a temporary folder.
    /// </summary>
    [Collection("ClientManager")]
    public class ComponentsHelpersTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives the Guid as 32 hex digits with no hyphens, so the folder name is
        /// unique. FullName is the prefix the first test strips from each result by its length plus
        /// one for the separator.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public async Task ConverterPathsKeepGivenFilesAndTheToolsFilesUnderFolders()
        {
            // The file is passed in directly rather than through a folder, and it is expected back
            // even though it is a .docx.
            var given = File(@"given.docx");
            File(@"tree/a.pdf");
            File(@"tree/notes.txt");
            File(@"tree/sub/deep/b.png");
            File(@".hidden/c.jpg");

            // Expected outcome: from tree, a.pdf and the deeply nested b.png are kept but
            // notes.txt is not. The dot-named folder is still searched, and the path that does not
            // exist adds nothing and does not fail the call.
            var found = await Helper.GetAllConverterFilesFromPaths(ViewEnum.PdfConvertView,
                new[] { given, Path.Combine(_dir, "tree"), Path.Combine(_dir, ".hidden"), Path.Combine(_dir, "missing") });

            // Ordinal order compares character codes, so ".hidden/c.jpg" ('.' is 0x2E) sorts ahead
            // of "given.docx" and "tree/...". Backslashes are turned into slashes so the expected
            // list is the same on any separator.
            Assert.Equal(new[] { ".hidden/c.jpg", "given.docx", "tree/a.pdf", "tree/sub/deep/b.png" },
                found.Select(f => f.Substring(_dir.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal));
        }

        [Fact]
        public void FolderWalkStopsAtTheCapInsideAFolderAndItsSubfolders()
        {
            // Six files are made, five in big and one in big/sub, against a cap of 3.
            for (int i = 0; i < 5; i++)
                File($"big/{i}.txt");
            File("big/sub/x.txt");
            var found = new Dictionary<string, List<string>>();

            Helper.GetDirectoriesAndFiles(Path.Combine(_dir, "big"), ref found, 3);

            // The counts of every list in the dictionary are added up, so the cap has to hold
            // across the folder and its subfolder together, not for each folder on its own.
            Assert.Equal(3, found.Values.Sum(files => files.Count));
        }

        [Fact]
        public async Task ConverterRowsCountPdfPagesAndMarkUnreadablePdfsUnusable()
        {
            // broken.pdf holds only its own name as text, so it has a .pdf extension but cannot be
            // parsed. photo.png is not a PDF at all.
            var paths = new List<string> { Pdf("three.pdf", 3), File("broken.pdf"), File("photo.png") };

            var rows = await new Helper().BuildPdfConverterModelsAsync(paths);

            // Rows are expected numbered from 1 in input order. The readable PDF reports its 3
            // pages. The unparsable PDF gets -1 pages and UnUsed, and the image counts as 1 page
            // and waits.
            Assert.Equal(new[] { (1, 3, ConvertStatus.Waiting), (2, -1, ConvertStatus.UnUsed), (3, 1, ConvertStatus.Waiting) },
                rows.Select(r => (r.Index, r.Pages, r.Status)));
        }

        [Fact]
        public void PasswordPdfOpensCountsAndRendersWithItsPasswordOnly()
        {
            // Setting a user password makes PdfSharp encrypt the saved file, so opening it needs
            // that password.
            var path = Pdf("locked.pdf", 2, "secret");

            Assert.True(PdfHelper.CanOpenPdfWithPassword(path, "secret"));
            Assert.False(PdfHelper.CanOpenPdfWithPassword(path, "wrong"));
            Assert.Equal(2, PdfHelper.GetPdfPagesCount(path, "secret"));
            // The .tmp files already in the temp folder are taken before rendering, so Except
            // leaves only the files this call created.
            var before = Directory.GetFiles(Path.GetTempPath(), "*.tmp");
            var thumbnailPath = PdfHelper.GetPdfFirstPageThumbnailPath(path, "secret");
            // The full-size page image is not left behind beside the thumbnail.
            Assert.Equal(new[] { thumbnailPath }, Directory.GetFiles(Path.GetTempPath(), "*.tmp").Except(before));
            using (var thumbnail = Image.FromFile(thumbnailPath))
                Assert.Equal(300, thumbnail.Width);
            // The thumbnail is written to the system temp folder, not to _dir, so Dispose would
            // not remove it.
            System.IO.File.Delete(thumbnailPath);
        }

        // Each case takes its own arm of GetResult's switch: -2000 and -2003.
        [Theory]
        [InlineData(FPAPI.EVENT_ALREADY_EXIST, "设备已经启动，不能启动多个实例")]
        [InlineData(FPAPI.DEVICE_CHECK_NOEXIST, "设备不存在")]
        public void DeviceErrorCodesAreNotReadAsSuccess(int code, string text)
        {
            Assert.Equal(text, FPAPI.GetResult(code));
        }

        [Fact]
        public void ReaderCheckFailsWithoutAReader()
        {
            var finger = FingerHelper.Figure;

            // The three checks run in order on the same object: the failed CheckDevice is expected
            // to leave InitError in FingerStatus, and IsConnectDevice then reports false with an
            // empty string.
            Assert.False(finger.CheckDevice());
            Assert.Equal(FingerStatus.InitError, finger.FingerStatus);
            Assert.Equal((false, ""), finger.IsConnectDevice());
        }

        /// <summary>
        /// Parent folders are created first, so nested names such as "tree/sub/deep/b.png" work.
        /// Each file's content is its own relative name, so no file is empty but none is a valid
        /// PDF or image.
        /// </summary>
        private string File(string name)
        {
            var path = Path.Combine(_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, name);
            return path;
        }

        /// <summary>
        /// Each page gets a black square drawn on it, so no page is blank. A null password leaves
        /// the file unencrypted. The document is disposed only after it has been saved.
        /// </summary>
        private string Pdf(string name, int pages, string password = null)
        {
            var path = Path.Combine(_dir, name);
            using (var document = new PdfDocument())
            {
                for (int i = 0; i < pages; i++)
                {
                    using (var graphics = XGraphics.FromPdfPage(document.AddPage()))
                        graphics.DrawRectangle(XBrushes.Black, 50, 50, 100, 100);
                }
                if (password != null)
                    document.SecuritySettings.UserPassword = password;
                document.Save(path);
            }
            return path;
        }
    }
}
