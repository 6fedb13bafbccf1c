// Stand-in for Aspose.Pdf.Devices' Resolution, PageDevice and JpegDevice: a page is rendered by
// PDFium (Docnet) at the device's resolution and written as a JPEG at the device's quality.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;

namespace Aspose.Pdf.Devices
{
    /// <summary>
    /// Dots per inch, the same across and down.
    /// </summary>
    public class Resolution
    {
        public Resolution(int value)
        {
            X = value;
        }

        public int X { get; }
    }

    /// <summary>
    /// Turns one page into an image.
    /// </summary>
    public abstract class PageDevice
    {
        public abstract void Process(Page page, Stream output);

        public void Process(Page page, string outputFileName)
        {
            using (var output = File.Create(outputFileName))
            {
                Process(page, output);
            }
        }
    }

    public class JpegDevice : PageDevice
    {
        private readonly Resolution resolution;
        private readonly int quality;

        /// <param name="quality">JPEG quality, 0 to 100.</param>
        public JpegDevice(Resolution resolution, int quality)
        {
            this.resolution = resolution;
            this.quality = quality;
        }

        /// <summary>
        /// Writes the page as a JPEG of the page's size at the resolution (72 points to the inch),
        /// on white; the JPEG carries the resolution, so it is read back at the page's size.
        /// </summary>
        public override void Process(Page page, Stream output)
        {
            var scale = new PageDimensions(resolution.X / 72.0);
            using (var reader = DocLib.Instance.GetDocReader(page.Document.FileName, page.Document.Password, scale))
            using (var pageReader = reader.GetPageReader(page.Number - 1))
            {
                int width = pageReader.GetPageWidth(), height = pageReader.GetPageHeight();
                byte[] bgra = pageReader.GetImage(new NaiveTransparencyRemover(255, 255, 255));
                using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                    Marshal.Copy(bgra, 0, data.Scan0, bgra.Length);
                    bitmap.UnlockBits(data);
                    var jpeg = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                    var parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                    var written = new MemoryStream();
                    bitmap.Save(written, jpeg, parameters);
                    // The JFIF header that opens the JPEG takes the resolution in dots per inch
                    // (libgdiplus writes 1:1 without unit, whatever the bitmap's resolution).
                    var bytes = written.ToArray();
                    bytes[13] = 1;
                    bytes[14] = bytes[16] = (byte)(resolution.X >> 8);
                    bytes[15] = bytes[17] = (byte)resolution.X;
                    output.Write(bytes, 0, bytes.Length);
                }
            }
        }
    }
}
