/*
 * Drives the converter tool view models end to end. Each test writes source files into a temporary
 * folder with the builder helpers, turns them into selected rows through LocalHelper.BuildData,
 * points the page's OutputPath at an out subfolder and awaits Convert. It then opens the results
 * with PdfSharp or the Open XML SDK to check pages, rotation, encryption, text, breaks, pictures
 * and links. Server-side tools reach a StandInServer whose address the constructor writes into the
 * shared ClientManager configuration, which is why the class joins the ClientManager collection.
 * Dispose stops the server and deletes the whole temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using Client.Modules.Components.ViewModels;
using Client.Modules.Components.ViewModels.ConverterViewModels;
using Core.ClientService.Client;
using Core.Model;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Server;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Client.Tests
{
    /// <summary>
    /// The converter's tool pages convert their picked rows into the output folder, each row
    /// with its status and result; the server tools go to the server stand-in on a loopback port.
    /// Files live in a temporary folder.
    /// </summary>
    [Collection("ClientManager")]
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// Built from the loaded ServerSettings for each test instance; Dispose disposes it before
        /// the folder is removed.
        /// </summary>
        private readonly StandInServer _server = new StandInServer(ServerSettings.Load());
        /// <summary>
        /// Created during field initialisation so the builder helpers can write into it at once;
        /// _out is only a path, and nothing here creates that folder.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly string _out;

        public ConverterTests()
        {
            ClientManager.Configuration.ServerAddress = _server.Address;
            _out = Path.Combine(_dir, "out");
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void EveryMenuToolHasItsPage()
        {
            var converter = new ConverterViewModel();
            converter.InitMenus();

            // One menu per enum name, in the order Enum.GetNames returns them.
            Assert.Equal(Enum.GetNames(typeof(ViewEnum)), converter.LeftMenus.Select(m => m.ViewEnum.ToString()));
            Assert.True(converter.LeftMenus[0].IsSelected);
            // Each menu's page, fetched by its ViewEnum, must report that same ViewEnum, which
            // catches a menu wired to the wrong page.
            Assert.All(converter.LeftMenus, m => Assert.Equal(m.ViewEnum, ((CModelBase)converter.GetCurrentViewModel(m.ViewEnum)).ViewEnum));
        }

        [Fact]
        public async Task RotateTurnsEveryPageWhileAFailedFileLetsTheNextConvert()
        {
            var page = Page(new PdfRotateViewModel());
            // The broken file is plain text under a .pdf name, placed first to show that its
            // failure doesn't stop the second row from converting.
            var rows = Rows<PdfModel>(Text("broken.pdf"), Pdf("three.pdf", 3));

            await page.Convert(rows);

            Assert.Equal(ConvertStatus.Failed, rows[0].Status);
            Assert.Equal((ConvertStatus.Successed, 100, "pdf"), (rows[1].Status, rows[1].Percent, rows[1].TgtType));
            // The output name is the source name plus _rotate, placed in the output folder.
            Assert.Equal(Path.Combine(_out, "three_rotate.pdf"), rows[1].TgtPath);
            // Every one of the three pages must carry a rotation of 90.
            Assert.All(Open(rows[1].TgtPath).Pages.Cast<PdfPage>(), p => Assert.Equal(90, p.Rotate));
        }

        [Fact]
        public async Task ExtractKeepsTheFirstPagesAndDeletesTheRest()
        {
            var page = Page(new PdfExtractViewModel());
            // Here ItemsCount is the number of leading pages kept, so 2 of the 3 pages remain.
            page.ItemsCount = 2;
            var rows = Rows<PdfModel>(Pdf("three.pdf", 3));

            await page.Convert(rows);

            Assert.Equal(2, Open(rows[0].TgtPath).PageCount);
        }

        [Fact]
        public async Task EncryptedFileOpensOnlyWithItsPasswordAndDecryptsBack()
        {
            var page = Page(new PdfCryptoViewModel());
            var rows = Rows<PdfModel>(Pdf("plain.pdf", 2));
            rows[0].OpenPwd = "open";
            rows[0].EditPwd = "edit";

            await page.Convert(rows);
            var encrypted = rows[0].TgtPath;
            // Opening without a password must throw PdfReaderException, while the open password
            // imports both pages.
            Assert.Throws<PdfReaderException>(() => Open(encrypted));
            Assert.Equal(2, PdfReader.Open(encrypted, "open", PdfDocumentOpenMode.Import).PageCount);

            // The same page is switched to Decrypt and fed its own output; only the edit password
            // is set on the new row, and the result opens with no password.
            page.EncryptAndDecryptEnum = EncryptAndDecryptEnum.Decrypt;
            var back = Rows<PdfModel>(encrypted);
            back[0].EditPwd = "edit";
            await page.Convert(back);
            Assert.Equal(2, Open(back[0].TgtPath).PageCount);
        }

        [Fact]
        public async Task PdfMergeJoinsThePagesOfAllFilesInOrder()
        {
            var page = Page(new PdfCombinedSplitViewModel());
            var rows = Rows<ConvertModel>(Pdf("a.pdf", 2), Pdf("b.pdf", 3));

            await page.Convert(rows);

            // Merge writes one file named after the first row plus _merge, and every row points at
            // it; 2 + 3 pages give 5.
            Assert.All(rows, r => Assert.Equal(Path.Combine(_out, "a_merge.pdf"), r.TgtPath));
            Assert.Equal(5, Open(rows[0].TgtPath).PageCount);
        }

        [Fact]
        public async Task PdfSplitCutsFilesOfTheGivenPageCount()
        {
            // TgtPath is a folder of pieces, and five pages at two per piece give 2, 2 and a last
            // piece of 1, checked in file-name order.
            var page = Page(new PdfCombinedSplitViewModel { CombinedAndSplitEnum = CombinedAndSplitEnum.Split });
            page.ItemsCount = 2;
            var rows = Rows<ConvertModel>(Pdf("five.pdf", 5));

            await page.Convert(rows);

            Assert.Equal(new[] { 2, 2, 1 }, Directory.GetFiles(rows[0].TgtPath).OrderBy(f => f).Select(f => Open(f).PageCount));
        }

        [Fact]
        public async Task WordMergeStartsEachFileOnANewPageAndSplitCutsAtPageBreaks()
        {
            var merge = Page(new WordCombinedSplitViewModel());
            // a.docx holds a1, a paragraph that is only a page break, a2, and a3 opened by a
            // break. The merge must also start b1 on a new page, so splitting at breaks yields the
            // four pieces a1, a2, a3 and b1, none keeping a break.
            var rows = Rows<PdfModel>(Docx("a.docx", "a1", null, "a2", "\fa3"), Docx("b.docx", "b1"));

            await merge.Convert(rows);
            var split = Page(new WordCombinedSplitViewModel { CombinedAndSplitEnum = CombinedAndSplitEnum.Split });
            var parts = Rows<PdfModel>(rows[0].TgtPath);
            await split.Convert(parts);

            // Split writes a folder of files, and their name order is taken as the order of the
            // pieces.
            var files = Directory.GetFiles(parts[0].TgtPath).OrderBy(f => f).ToList();
            Assert.Equal(new[] { "a1", "a2", "a3", "b1" }, files.Select(DocxText));
            Assert.All(files, f => Assert.Empty(DocxBreaks(f)));
        }

        [Fact]
        public async Task WordMergeBringsTheLaterFilesPicturesAndLinksOver()
        {
            var merge = Page(new WordCombinedSplitViewModel());
            // Both documents carry a picture but only the second has a hyperlink, so the merged
            // file's single hyperlink must resolve through a relationship brought over from the
            // second file.
            var rows = Rows<PdfModel>(WithPicture(Docx("a.docx", "a1")), WithPicture(Docx("b.docx", "b1"), "http://localhost/"));

            await merge.Convert(rows);

            using (var merged = WordprocessingDocument.Open(rows[0].TgtPath, false))
            {
                // The merged package must pass Open XML validation with no errors.
                Assert.Empty(new OpenXmlValidator().Validate(merged));
                var main = merged.MainDocumentPart;
                Assert.Equal("http://localhost/", main.GetReferenceRelationship(main.Document.Body.Descendants<W.Hyperlink>().Single().Id).Uri.ToString());
            }
            // The merged picture bytes must equal the first file's followed by the second's, so no
            // picture is dropped or linked to the wrong part.
            Assert.Equal(Pictures(rows[0].FilePath).Concat(Pictures(rows[1].FilePath)), Pictures(rows[0].TgtPath));
        }

        [Fact]
        public async Task OfficeDocumentBecomesAPdfAndThePdfAWordDocumentOnTheServer()
        {
            var office = Page(new OfficeToPdfViewModel());
            // old.doc is text under a .doc name and must fail; the docx becomes a PDF, which is
            // then sent back through the PDF page with the Auto target type.
            var rows = Rows<ConvertModel>(Text("old.doc"), Docx("report.docx", "Hello", "World"));

            await office.Convert(rows);
            Assert.Equal(ConvertStatus.Failed, rows[0].Status);
            var pdf = Page(new PdfConvertViewModel());
            var converted = Rows<PdfModel>(rows[1].TgtPath);
            await pdf.ConvertTo(converted, TgtFileTypeForPdfOrImage.Auto);

            Assert.Equal((ConvertStatus.Successed, 100, "docx"), (converted[0].Status, converted[0].Percent, converted[0].TgtType));
            Assert.Equal("HelloWorld", DocxText(converted[0].TgtPath));
        }

        [Fact]
        public async Task EditableToNotMakesAPdfOfPagePicturesOfTheSourcePageSize()
        {
            var page = Page(new EditableToNotViewModel());
            var rows = Rows<ConvertModel>(Pdf("two.pdf", 2));

            await page.Convert(rows);

            using (var source = Open(rows[0].FilePath))
            using (var result = Open(rows[0].TgtPath))
            {
                // Two pages, and the first page's resources hold exactly one XObject, the picture
                // of that page.
                Assert.Equal(new[] { 2, 1 }, new[] { result.PageCount, result.Pages[0].Resources.Elements.GetDictionary("/XObject").Elements.Count });
                // Compared to 0 decimal places, so small rounding in the page size does not fail
                // the test.
                Assert.Equal(source.Pages[0].Width.Point, result.Pages[0].Width.Point, 0);
                Assert.Equal(source.Pages[0].Height.Point, result.Pages[0].Height.Point, 0);
            }
        }

        [Fact]
        public async Task CompareMarksMissingPagesRedAndFailsAFileWithoutPartner()
        {
            var page = Page(new CompareViewModel());
            // Rows pair in order, so one.pdf is compared with two.pdf, and odd.pdf has no partner
            // and fails.
            var rows = Rows<ConvertModel>(Pdf("one.pdf", 1), Pdf("two.pdf", 2), Pdf("odd.pdf", 1));

            await page.Convert(rows);

            Assert.Equal(new List<ConvertStatus> { ConvertStatus.Successed, ConvertStatus.Successed, ConvertStatus.Failed }, rows.Select(r => r.Status).ToList());
            Assert.Equal(rows[0].TgtPath, rows[1].TgtPath);
            // The shared result folder holds one JPEG per page, named from 1. Page 1 exists in
            // both files, but page 2 exists only in two.pdf, so only that picture is red at
            // (10,10).
            using (Bitmap same = new Bitmap(Path.Combine(rows[0].TgtPath, "1.jpg")), missing = new Bitmap(Path.Combine(rows[0].TgtPath, "2.jpg")))
            {
                Assert.False(IsRed(same.GetPixel(10, 10)));
                Assert.True(IsRed(missing.GetPixel(10, 10)));
            }
        }

        [Fact]
        public void ClearAndRemoveKeepProcessingRows()
        {
            var page = Page(new PdfRotateViewModel());
            var rows = Rows<PdfModel>(Pdf("a.pdf", 1), Pdf("b.pdf", 1));
            // Marking the first row as processing must disable both clearing the list and removing
            // that row.
            rows[0].Status = ConvertStatus.Processing;
            page.FileInfos = new ObservableCollection<PdfModel>(rows);

            Assert.False(page.ClearListCommand.CanExecute(null));
            Assert.False(page.RemoveItemCommand.CanExecute(rows[0]));
            // Even when it runs despite CanExecute being false, the remove command must leave the
            // list unchanged.
            page.RemoveItemCommand.Execute(rows[0]);
            Assert.Equal(rows, page.FileInfos);
        }

        /// <summary>
        /// Sets the shared output path and returns the same page, so a test can create and set up a
        /// page in one expression.
        /// </summary>
        private T Page<T>(T page) where T : CModelBase
        {
            page.OutputPath = _out;
            return page;
        }

        /// <summary>
        /// The rows the page builds for picked files, picked.
        /// </summary>
        private static List<T> Rows<T>(params string[] paths) where T : ConvertModel
        {
            // Cast<T> throws InvalidCastException if BuildData returns rows of another type than
            // the test asks for.
            var rows = new Client.Modules.Components.LocalHelper.LocalHelper().BuildData(paths.ToList()).Cast<T>().ToList();
            rows.ForEach(r => r.IsSelected = true);
            return rows;
        }

        private static PdfDocument Open(string path)
        {
            // Import mode opens without a password, so a password-protected file throws here,
            // which the crypto test relies on.
            return PdfReader.Open(path, PdfDocumentOpenMode.Import);
        }

        private static bool IsRed(Color color)
        {
            // Loose bounds, so a pixel near pure red still counts after image compression.
            return color.R > 200 && color.G < 80 && color.B < 80;
        }

        private string Text(string name)
        {
            var path = Path.Combine(_dir, name);
            // Writes the file name as its contents, which gives a file whose extension does not
            // match what it holds.
            File.WriteAllText(path, name);
            return path;
        }

        private string Pdf(string name, int pages)
        {
            var path = Path.Combine(_dir, name);
            using (var document = new PdfDocument())
            {
                for (int i = 0; i < pages; i++)
                {
                    // Each page gets a black square 100 points lower than the one before, so for 3
                    // pages the squares start at y 50, 150 and 250.
                    using (var graphics = XGraphics.FromPdfPage(document.AddPage()))
                        graphics.DrawRectangle(XBrushes.Black, 50, 50 + 100 * i, 100, 100);
                }
                document.Save(path);
            }
            return path;
        }

        /// <summary>
        /// A Word document of the paragraphs; null stands for a page break, and a leading \f for a page break opening the paragraph.
        /// </summary>
        private string Docx(string name, params string[] paragraphs)
        {
            var path = Path.Combine(_dir, name);
            using (var document = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                // For "\fa3" the run gets a page break and then the text a3 after TrimStart. For
                // null, p ?? "\f" gives a break and no text. Any other string gives only its text.
                document.AddMainDocumentPart().Document = new W.Document(new W.Body(paragraphs.Select(p => new W.Paragraph(new W.Run(
                    (p ?? "\f").StartsWith("\f") ? new W.Break { Type = W.BreakValues.Page } : null, p == null ? null : new W.Text(p.TrimStart('\f')))))));
            }
            return path;
        }

        /// <summary>
        /// Adds a paragraph showing a small PNG to the Word document, and one linking to the address if given.
        /// </summary>
        private static string WithPicture(string path, string link = null)
        {
            using (var document = WordprocessingDocument.Open(path, true))
            using (var bitmap = new Bitmap(4, 4))
            using (var png = new MemoryStream())
            {
                var main = document.MainDocumentPart;
                // The image part's relationship id becomes the blip's Embed, which Pictures later
                // follows back to the bytes.
                var image = main.AddImagePart(ImagePartType.Png);
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                // Rewound after Save; without this, FeedData would read from the end of the stream
                // and store an empty part.
                png.Position = 0;
                image.FeedData(png);
                // 38100 EMU per side equals 4 pixels at 9525 EMU each, matching the 4×4 bitmap.
                main.Document.Body.AppendChild(new W.Paragraph(new W.Run(new W.Drawing(new DW.Inline(
                    new DW.Extent { Cx = 38100, Cy = 38100 }, new DW.DocProperties { Id = 1U, Name = "picture" },
                    new A.Graphic(new A.GraphicData(new PIC.Picture(
                        new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = 0U, Name = "picture.png" }, new PIC.NonVisualPictureDrawingProperties()),
                        new PIC.BlipFill(new A.Blip { Embed = main.GetIdOfPart(image) }, new A.Stretch(new A.FillRectangle())),
                        new PIC.ShapeProperties())) { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))))));
                if (link != null)
                    main.Document.Body.AppendChild(new W.Paragraph(new W.Hyperlink(new W.Run(new W.Text(link))) { Id = main.AddHyperlinkRelationship(new Uri(link), true).Id }));
            }
            return path;
        }

        /// <summary>
        /// The bytes of each picture the Word document shows.
        /// </summary>
        private static List<byte[]> Pictures(string path)
        {
            // Follows each Blip's Embed id to its part in body order, so the list keeps the order
            // in which the pictures appear.
            using (var document = WordprocessingDocument.Open(path, false))
                return document.MainDocumentPart.Document.Body.Descendants<A.Blip>().Select(blip =>
                {
                    using (var bytes = new MemoryStream())
                    {
                        document.MainDocumentPart.GetPartById(blip.Embed).GetStream().CopyTo(bytes);
                        return bytes.ToArray();
                    }
                }).ToList();
        }

        private static string DocxText(string path)
        {
            // Joins all text with no separator, so the paragraphs Hello and World read as
            // HelloWorld.
            using (var document = WordprocessingDocument.Open(path, false))
                return string.Concat(document.MainDocumentPart.Document.Body.Descendants<W.Text>().Select(t => t.Text));
        }

        private static List<W.Break> DocxBreaks(string path)
        {
            // Returns every break element in the body, whatever its type.
            using (var document = WordprocessingDocument.Open(path, false))
                return document.MainDocumentPart.Document.Body.Descendants<W.Break>().ToList();
        }
    }
}
