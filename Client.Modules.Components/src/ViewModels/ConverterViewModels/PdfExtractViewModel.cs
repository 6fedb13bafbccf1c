/*
 * For each listed PDF, writes a copy that keeps only its leading pages. It opens the file for
 * editing with PdfSharp, deletes pages from the end and saves the result to the path Target gives
 * for the "_extract" suffix, which becomes the row's result in ConvertEach.
 */
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// PDF抽取
    /// </summary>
    public class PdfExtractViewModel : BaseListOpreationViewModel<PdfModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfExtractView;

        /// <summary>
        /// Extracts the first ItemsCount pages (at least one) of each file: the pages after them
        /// are deleted.
        /// </summary>
        public override Task Convert(List<PdfModel> fileInfoList)
        {
            return ConvertEach(fileInfoList, "pdf", async row =>
            {
                var target = Target(row, "_extract");
                using (var document = PdfReader.Open(row.FilePath, PdfDocumentOpenMode.Modify))
                {
                    // Example: a 10-page file with ItemsCount 3 loses pages 10 down to 4. With
                    // ItemsCount 0 or below only page 1 stays, and a file already at or under the
                    // limit is saved unchanged.
                    while (document.PageCount > Math.Max(1, ItemsCount))
                    {
                        document.Pages.RemoveAt(document.PageCount - 1);
                    }
                    document.Save(target);
                }
                return target;
            });
        }
    }
}
