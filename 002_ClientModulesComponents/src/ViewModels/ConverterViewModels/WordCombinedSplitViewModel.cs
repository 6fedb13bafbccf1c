using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// word合并检测
    /// </summary>
    public class WordCombinedSplitViewModel : BaseListOpreationViewModel<PdfModel>
    {
        /// <summary>
        /// This page also lists PdfModel items; only this key sets it apart from the PDF pages.
        /// </summary>
        public override ViewEnum? ViewEnum => Enums.ViewEnum.WordCombinedSplitView;

        public CombinedAndSplitEnum CombinedAndSplitEnum { get; set; }

        /// <summary>
        /// Merging adds the body of each file, in list order and from a new page, to a copy of the
        /// first; splitting cuts each file at its page breaks into files of ItemsCount pages (at
        /// least one), in a folder named after it.
        /// </summary>
        public override Task Convert(List<PdfModel> fileInfoList)
        {
            if (CombinedAndSplitEnum == CombinedAndSplitEnum.Split)
            {
                return ConvertEach(fileInfoList, "docx", async row => Split(row));
            }
            string target = null;
            return ConvertEach(fileInfoList, "docx", async row =>
            {
                using (var source = WordprocessingDocument.Open(row.FilePath, false))
                {
                    if (target == null)
                    {
                        var path = Target(row, "_merge");
                        source.Clone(path, true).Dispose();
                        return target = path;
                    }
                    using (var merged = WordprocessingDocument.Open(target, true))
                    {
                        var body = merged.MainDocumentPart.Document.Body;
                        var end = body.Elements<SectionProperties>().LastOrDefault();
                        foreach (var block in new OpenXmlElement[] { new Paragraph(new Run(new Break { Type = BreakValues.Page })) }.Concat(Blocks(source)))
                        {
                            var copy = block.CloneNode(true);
                            foreach (var picture in copy.Descendants<DocumentFormat.OpenXml.Drawing.Blip>())
                            {
                                picture.Embed = merged.MainDocumentPart.GetIdOfPart(merged.MainDocumentPart.AddPart(source.MainDocumentPart.GetPartById(picture.Embed)));
                            }
                            body.InsertBefore(copy, end);
                        }
                    }
                    return target;
                }
            });
        }

        private string Split(PdfModel row)
        {
            var folder = Directory.CreateDirectory(Target(row, "", "")).FullName;
            var size = Math.Max(1, ItemsCount);
            int parts;
            using (var source = WordprocessingDocument.Open(row.FilePath, false))
            {
                parts = Pages(Blocks(source)).LastOrDefault() / size + 1;
            }
            for (var part = 0; part < parts; part++)
            {
                using (var source = WordprocessingDocument.Open(row.FilePath, false))
                using (var document = source.Clone(Path.Combine(folder, $"{Path.GetFileNameWithoutExtension(row.FilePath)}_{part + 1}.docx"), true))
                {
                    var blocks = Blocks(document);
                    var pages = Pages(blocks);
                    for (var index = 0; index < blocks.Count; index++)
                    {
                        if (pages[index] / size != part)
                        {
                            blocks[index].Remove();
                        }
                    }
                }
            }
            return folder;
        }

        /// <summary>
        /// The body's paragraphs and tables, without its section properties.
        /// </summary>
        private static List<OpenXmlElement> Blocks(WordprocessingDocument document)
        {
            return document.MainDocumentPart.Document.Body.ChildElements.Where(element => !(element is SectionProperties)).ToList();
        }

        /// <summary>
        /// The page (from 0) of each block: a page break ends the page of the block holding it.
        /// </summary>
        private static List<int> Pages(List<OpenXmlElement> blocks)
        {
            var page = 0;
            return blocks.Select(block =>
            {
                var current = page;
                page += block.Descendants<Break>().Count(pageBreak => pageBreak.Type != null && pageBreak.Type.Value == BreakValues.Page);
                return current;
            }).ToList();
        }
    }
}
