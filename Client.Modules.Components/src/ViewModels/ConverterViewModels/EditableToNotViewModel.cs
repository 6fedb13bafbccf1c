/*
 * Makes each listed file non-editable by rebuilding it as a PDF of page pictures. The base list's
 * ConvertEach runs this lambda for each row off the UI thread, and PdfSharp assembles the pictures
 * from PdfHelper into a new document. ConvertEach then sets the row's status from whether the
 * lambda returns or throws.
 */
using Client.Modules.Components.Enums;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// List view for making documents non-editable.
    /// </summary>
    public class EditableToNotViewModel : BaseListOpreationViewModel<ConvertModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.EditableToNotView;

        public EditableToNotViewModel() : base()
        {
        }

        /// <summary>
        /// Each file becomes a PDF whose pages are pictures of its pages (150 dpi JPEGs), so its
        /// text can no longer be edited.
        /// </summary>
        public override Task Convert(List<ConvertModel> fileInfoList)
        {
            return ConvertEach(fileInfoList, "pdf", async row =>
            {
                // Target keeps the source's own extension, so a.pdf becomes a_image.pdf in the
                // output folder.
                var target = Target(row, "_image");
                using (var document = new PdfDocument())
                {
                    // Requests every page from 1 through the page count; a 3-page file gives 1, 2,
                    // 3.
                    foreach (var picture in PdfHelper.Pdf2Jpg(row.FilePath, Enumerable.Range(1, PdfHelper.GetPdfPagesCount(row.FilePath)).ToList(), ""))
                    {
                        // Rewinds each stream so XImage reads the picture from its start.
                        picture.Position = 0;
                        var image = XImage.FromStream(picture);
                        var page = document.AddPage();
                        // Sizing the page to the image's point size lets the picture drawn at 0,0
                        // fill the page exactly.
                        page.Width = XUnit.FromPoint(image.PointWidth);
                        page.Height = XUnit.FromPoint(image.PointHeight);
                        using (var graphics = XGraphics.FromPdfPage(page))
                        {
                            graphics.DrawImage(image, 0, 0);
                        }
                    }
                    document.Save(target);
                }
                // ConvertEach stores this returned path as the row's TgtPath.
                return target;
            });
        }
    }
}
