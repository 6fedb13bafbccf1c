using Client.Common;
using Client.Modules.Components.Enums;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels {
    /// <summary>
    /// List view for comparing files.
    /// </summary>
    public  class CompareViewModel : BaseListOpreationViewModel<ConvertModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.CompareView;

        public CompareViewModel() : base()
        {
        }

        /// <summary>
        /// Compares the files in pairs, the 1st with the 2nd, the 3rd with the 4th..., so both files
        /// of a pair get the same result; a last file without a partner fails.
        /// </summary>
        public override Task Convert(List<ConvertModel> fileInfoList)
        {
            return ConvertEach(fileInfoList, "jpg", async row =>
            {
                var index = fileInfoList.IndexOf(row);
                return index % 2 == 0 ? Compare(row, fileInfoList[index + 1]) : Compare(fileInfoList[index - 1], row);
            });
        }

        /// <summary>
        /// Compares page by page on 300-pixel-wide pictures: each page gives a picture of the first
        /// file's page with the points that differ in red, in a folder named after the first file.
        /// </summary>
        private string Compare(ConvertModel first, ConvertModel second)
        {
            var folder = Directory.CreateDirectory(Target(first, "_compare", "")).FullName;
            List<Bitmap> firstPages = Pictures(first.FilePath), secondPages = Pictures(second.FilePath);
            for (var index = 0; index < Math.Max(firstPages.Count, secondPages.Count); index++)
            {
                Bitmap one = firstPages.ElementAtOrDefault(index), other = secondPages.ElementAtOrDefault(index);
                using (var difference = new Bitmap(300, Math.Max(one?.Height ?? 1, other?.Height ?? 1)))
                {
                    for (var x = 0; x < difference.Width; x++)
                    {
                        for (var y = 0; y < difference.Height; y++)
                        {
                            var color = Pixel(one, x, y);
                            difference.SetPixel(x, y, color.HasValue && color == Pixel(other, x, y) ? color.Value : Color.Red);
                        }
                    }
                    difference.Save(Path.Combine(folder, $"{index + 1}.jpg"), ImageFormat.Jpeg);
                }
            }
            firstPages.Concat(secondPages).ToList().ForEach(page => page.Dispose());
            return folder;
        }

        private static List<Bitmap> Pictures(string path)
        {
            var pictures = AsyncExtessions.ValidateConvertrFile(path) ? PdfHelper.GetImageThumbnails(new[] { path }) : PdfHelper.GetPdfAllPageThumbnail(path);
            return pictures.Select(bytes => new Bitmap(new MemoryStream(bytes))).ToList();
        }

        private static Color? Pixel(Bitmap picture, int x, int y)
        {
            return picture != null && x < picture.Width && y < picture.Height ? picture.GetPixel(x, y) : (Color?)null;
        }
    }
}
