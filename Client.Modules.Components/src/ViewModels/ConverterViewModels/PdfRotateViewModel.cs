/*
 * For each listed PDF, turns every page a further 90 degrees using PdfSharp and saves the result
 * to the path Target gives for the "_rotate" suffix. That path is handed back to ConvertEach as
 * the row's result.
 */
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// PDF旋转
    /// </summary>
    public class PdfRotateViewModel : BaseListOpreationViewModel<PdfModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfRotateView;

        /// <summary>
        /// Turns every page of each file a quarter turn clockwise.
        /// </summary>
        public override Task Convert(List<PdfModel> fileInfoList)
        {
            return ConvertEach(fileInfoList, "pdf", async row =>
            {
                var target = Target(row, "_rotate");
                using (var document = PdfReader.Open(row.FilePath, PdfDocumentOpenMode.Modify))
                {
                    foreach (PdfPage page in document.Pages)
                    {
                        // The turn adds to any rotation already set, and the modulo keeps the
                        // value below 360: 0 becomes 90, and 270 becomes 0.
                        page.Rotate = (page.Rotate + 90) % 360;
                    }
                    document.Save(target);
                }
                return target;
            });
        }
    }
}
