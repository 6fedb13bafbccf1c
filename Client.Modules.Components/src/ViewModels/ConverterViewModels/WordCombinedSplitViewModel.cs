/*
 * Merges a list of docx files into one, or splits each into parts of a set number of pages,
 * working on the top-level paragraphs and tables of the OpenXml body. Merging clones the first
 * file, then appends each later file's blocks after a page-break paragraph, rewriting relationship
 * ids to point at parts copied into the merged file and renumbering drawing ids. Splitting counts
 * pages only from explicit page breaks, not from layout. It clones the file once for each part and
 * removes the blocks that fall outside that part.
 */
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocProperties = DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties;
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
            // target is shared by every call of the lambda below. While it is null no merged file
            // exists, so the first row handled creates it and every later row appends to it; each
            // row's result is that same path.
            string target = null;
            return ConvertEach(fileInfoList, "docx", async row =>
            {
                using (var source = WordprocessingDocument.Open(row.FilePath, false))
                {
                    if (target == null)
                    {
                        var path = Target(row, "_merge");
                        // The clone keeps every part of the first file, so its styles and section
                        // settings become those of the merged file.
                        source.Clone(path, true).Dispose();
                        return target = path;
                    }
                    using (var merged = WordprocessingDocument.Open(target, true))
                    {
                        var body = merged.MainDocumentPart.Document.Body;
                        // New blocks go before the body-level section properties so that these
                        // stay the last child of the body.
                        var end = body.Elements<SectionProperties>().LastOrDefault();
                        // This is the highest drawing id already in the merged body, or 0 when
                        // there is none. With ids 1 and 5, copied drawings get 6, 7 and so on, so
                        // no two drawings share an id.
                        var drawingId = body.Descendants<DocProperties>().Select(drawing => (uint)drawing.Id).DefaultIfEmpty().Max();
                        foreach (var block in new OpenXmlElement[] { new Paragraph(new Run(new Break { Type = BreakValues.Page })) }.Concat(Blocks(source)))
                        {
                            var copy = block.CloneNode(true);
                            foreach (var element in copy.Descendants().Prepend(copy))
                            {
                                // Attributes in the relationships namespace hold ids that mean
                                // something only in the source part, so each is swapped for the
                                // matching id in the merged part.
                                foreach (var attribute in element.GetAttributes().Where(attribute => attribute.NamespaceUri == Relationships))
                                {
                                    element.SetAttribute(new OpenXmlAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceUri, Related(source.MainDocumentPart, merged.MainDocumentPart, attribute.Value)));
                                }
                            }
                            foreach (var drawing in copy.Descendants<DocProperties>())
                            {
                                drawing.Id = ++drawingId;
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
                // The number of parts is the last block's page divided by size, plus one. Blocks
                // reaching page 6 with size 3 give 6/3+1 = 3 parts (pages 0–2, 3–5 and 6), and an
                // empty body gives one part.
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
                        // A block belongs to part page/size: with size 3, a block starting on page
                        // 4 stays only in part 1.
                        if (pages[index] / size != part)
                        {
                            blocks[index].Remove();
                        }
                    }
                    var kept = Blocks(document);
                    // Removing the page breaks before the first kept block's text and after the
                    // last one's stops a part from opening or ending on a blank page. Distinct
                    // covers a single kept block, whose two sets can overlap, and ToList finishes
                    // the query before any removal changes the tree.
                    foreach (var pageBreak in kept.Take(1).SelectMany(block => Edge(block, false)).Concat(kept.Skip(kept.Count - 1).SelectMany(block => Edge(block, true))).Distinct().ToList())
                    {
                        pageBreak.Remove();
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
        /// The page (from 0) on which each block's text begins: page breaks before its first text
        /// open its page, later ones end it.
        /// </summary>
        private static List<int> Pages(List<OpenXmlElement> blocks)
        {
            var page = 0;
            return blocks.Select(block =>
            {
                // Example: a block with text and then a page break is on page 0 and moves the
                // count to 1, so the next block, starting with text, is on page 1. A block with no
                // text counts all its breaks as leading ones, so it lands after them.
                var current = page + Edge(block, false).Count();
                page += block.Descendants().Count(IsPageBreak);
                return current;
            }).ToList();
        }

        /// <summary>
        /// The page breaks (pageBreakBefore included) before the block's first text, or after its last.
        /// </summary>
        private static IEnumerable<OpenXmlElement> Edge(OpenXmlElement block, bool last)
        {
            // PageBreakBefore sits in the paragraph properties ahead of the runs, so in document
            // order it comes before the first text and counts as a leading break.
            var content = block.Descendants().Where(element => element is Text || IsPageBreak(element));
            return (last ? content.Reverse() : content).TakeWhile(element => !(element is Text));
        }

        private static bool IsPageBreak(OpenXmlElement element)
        {
            // A Break counts only when its type is set to page, so a break with no type or any
            // other type does not. PageBreakBefore counts when its value is missing or true.
            return element is Break pageBreak ? pageBreak.Type != null && pageBreak.Type.Value == BreakValues.Page
                : element is PageBreakBefore before && (before.Val == null || before.Val.Value);
        }

        private const string Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        /// <summary>
        /// The id, in the merged file, of the part or external target that the id names in the source.
        /// </summary>
        private static string Related(OpenXmlPart source, OpenXmlPart merged, string id)
        {
            // A part such as an image is copied into the merged main part with AddPart, and its
            // new id is returned.
            if (source.TryGetPartById(id, out var part))
            {
                return merged.GetIdOfPart(merged.AddPart(part));
            }
            var reference = source.GetReferenceRelationship(id);
            // Otherwise the id names a reference. Hyperlinks are added again as hyperlink
            // relationships that keep their external flag, and anything else becomes an external
            // relationship with the same type and address.
            return reference is HyperlinkRelationship ? merged.AddHyperlinkRelationship(reference.Uri, reference.IsExternal).Id
                : merged.AddExternalRelationship(reference.RelationshipType, reference.Uri).Id;
        }
    }
}
