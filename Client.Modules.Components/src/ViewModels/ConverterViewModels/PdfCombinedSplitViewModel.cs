using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// List view for merging or splitting PDFs.
    /// </summary>
    public  class PdfCombinedSplitViewModel : BaseListOpreationViewModel<ConvertModel>
    {

        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfCombinedSplitView;

        public CombinedAndSplitEnum CombinedAndSplitEnum { get; set; }

        public PdfCombinedSplitViewModel() 
        {

        }

        /// <summary>
        /// Merging puts the pages of the files, in list order, into one file named after the first;
        /// splitting cuts each file into files of ItemsCount pages (at least one), in a folder named
        /// after it.
        /// </summary>
        public override Task Convert(List<ConvertModel> fileInfoList)
        {
            if (CombinedAndSplitEnum == CombinedAndSplitEnum.Split)
            {
                return ConvertEach(fileInfoList, "pdf", async row =>
                {
                    var folder = Directory.CreateDirectory(Target(row, "", "")).FullName;
                    var size = Math.Max(1, ItemsCount);
                    using (var document = PdfReader.Open(row.FilePath, PdfDocumentOpenMode.Import))
                    {
                        for (var first = 0; first < document.PageCount; first += size)
                        {
                            using (var part = new PdfDocument())
                            {
                                for (var index = first; index < Math.Min(first + size, document.PageCount); index++)
                                {
                                    part.AddPage(document.Pages[index]);
                                }
                                part.Save(Path.Combine(folder, $"{Path.GetFileNameWithoutExtension(row.FilePath)}_{first / size + 1}.pdf"));
                            }
                        }
                    }
                    return folder;
                });
            }
            string target = null;
            return ConvertEach(fileInfoList, "pdf", async row =>
            {
                // Each file is added to the merged file saved after the one before it.
                using (var source = PdfReader.Open(row.FilePath, PdfDocumentOpenMode.Import))
                using (var merged = target == null ? new PdfDocument() : PdfReader.Open(target, PdfDocumentOpenMode.Modify))
                {
                    foreach (PdfPage page in source.Pages)
                    {
                        merged.AddPage(page);
                    }
                    var path = target ?? Target(row, "_merge");
                    merged.Save(path);
                    return target = path;
                }
            });
        }
    }
}
