/*
 * Opens PDFs with Aspose.Pdf, renders chosen pages to JPEG at 150 DPI, and scales them to
 * thumbnails 300 pixels wide by default. On the byte path, Pdf2Jpg renders pages into
 * MemoryStreams, which are re-encoded into JPEG byte arrays. On the file path, Pdf2JpgFile renders
 * into temporary files, thumbnails are written to further temporary files, and the full-size
 * renders are deleted. Page numbers are 1-based, matching Aspose's Pages collection. Failures
 * mostly surface as PdfOperateException, but a wrong password on the file path yields null.
 */
using Aspose.Pdf;
using Aspose.Pdf.Devices;
using Core.Model;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Image = System.Drawing.Image;
using Rectangle = System.Drawing.Rectangle;
using ImageFormat = System.Drawing.Imaging.ImageFormat;

namespace Client.Modules.Components.LocalHelper
{
    public class PdfHelper
    {
        /// <summary>
        /// 用pdf密码测试 、pdf是否有加密、并且该密码是否正确
        /// </summary>
        public static bool CanOpenPdfWithPassword(string pdfPath, string password, bool isthorwexception = false)
        {
            // Any exception while opening, whether a wrong password or an unreadable file, counts
            // as failure: false by default, or PdfOperateException when isthorwexception is true.
            try
            {
                // The document is opened only to see whether it loads; the object is not kept.
                Document pdfDocument = new Document(pdfPath, password);
                return true;
            }
            catch (Exception)
            {
                if (isthorwexception)
                {
                    throw new PdfOperateException();
                }
                return false;
            }
        }

        /// <summary>
        /// 获取 pdf 第一页缩略图
        /// </summary>
        public static byte[] GetPdfFirstPageThumbnail(string pdfPath, string password = "")
        {
            // Requests page 1 only, since the Pages collection is 1-based.
            return GetPdfPageThumbnails(pdfPath, new List<int> { 1 }, password).FirstOrDefault();
        }

        /// <summary>
        /// 获取 pdf 全部页面缩略图
        /// </summary>
        public static List<byte[]> GetPdfAllPageThumbnail(string pdfPath, string password = "")
        {
            // The document is opened here only to count pages and is opened again by the rendering
            // step; a count of 3 yields the list 1, 2, 3.
            int pagecount = new Document(pdfPath, password).Pages.Count;
            var numlist = new List<int>();
            for (int i = 1; i <= pagecount; i++)
            {
                numlist.Add(i);
            }
            return GetPdfPageThumbnails(pdfPath, numlist, password);
        }


        /// <summary>
        /// 获取 pdf 第一页缩略图
        /// </summary>
        public static string GetPdfFirstPageThumbnailPath(string pdfPath, string password = "")
        {
            var imagelist = GetPdfPageThumbnailsPathList(pdfPath, new List<int> { 1 }, password);
            // The null-conditional is needed because the path list can be null after a password
            // error or when no pages were rendered.
            return imagelist?.FirstOrDefault();
        }

        /// <summary>
        /// 获取 pdf 全部页面缩略图
        /// </summary>
        public static List<string> GetPdfAllPageThumbnailPathList(string pdfPath, string password = "")
        {
            int pagecount = new Document(pdfPath, password).Pages.Count;
            var numlist = new List<int>();
            for (int i = 1; i <= pagecount; i++)
            {
                numlist.Add(i);
            }
            return GetPdfPageThumbnailsPathList(pdfPath, numlist, password);
        }


        /// <summary>
        /// 获取pdf的有效页数
        /// </summary>
        public static int GetPdfPagesCount(string pdfPath, string password = "")
        {
            return new Document(pdfPath, password).Pages.Count;
        }

        /// <summary>
        /// 指定pdf的页码获取缩略图的图片字节流
        /// </summary>
        public static List<byte[]> GetPdfPageThumbnails(string pdfPath, List<int> pageNumList, string password)
        {
            var imgstreamlist = Pdf2Jpg(pdfPath, pageNumList, password);

            return GetImageThumbnails(imgstreamlist);
        }

        /// <summary>
        /// 指定pdf的页码获取缩略图的图片文件路径
        /// </summary>
        public static List<string> GetPdfPageThumbnailsPathList(string pdfPath, List<int> pageNumList, string password)
        {
            // Null here means Pdf2JpgFile logged a password error; GetImageThumbnailsFile passes
            // null or an empty list on as null.
            var pagePaths = Pdf2JpgFile(pdfPath, pageNumList, password);

            var thumbnailPaths = GetImageThumbnailsFile(pagePaths);
            // The full-size page images are only a step towards the thumbnails.
            pagePaths?.ForEach(File.Delete);

            // The thumbnail temp files are not deleted here; the caller owns them.
            return thumbnailPaths;
        }


        /// <summary>
        /// 指定pdf的页码转图片为流集合列表
        /// </summary>
        public static List<MemoryStream> Pdf2Jpg(string pdfPath, List<int> pageNumList, string password)
        {
            try
            {
                // Streams are returned open; GetImageThumbnails(List<MemoryStream>) closes each
                // one after reading it.
                var imgstreams = new List<MemoryStream>();
                //显示转换包实例，传入pdf文件路径
                Document doc = new Document(pdfPath, password);
                //循环文档页面，将每页存储为Jpg格式的图片
                for (int pageindex = 0; pageindex < pageNumList.Count; pageindex++)
                {
                    //实例化MemoryStream
                    MemoryStream imgstream = new MemoryStream();
                    // At 150 DPI with JPEG quality 100, an 8.5 by 11 inch page renders at about
                    // 1275 by 1650 pixels.
                    Resolution pageRes = new Resolution(150);
                    PageDevice jpegDevice = new JpegDevice(pageRes, 100);
                    //将转换得到的页面以Jpg格式保存到流
                    jpegDevice.Process(doc.Pages[pageNumList[pageindex]], imgstream);
                    imgstreams.Add(imgstream);
                }
                return imgstreams;
            }
            catch (Exception)
            {
                // Every failure, a wrong password included, becomes PdfOperateException, whereas
                // Pdf2JpgFile returns null for password errors.
                throw new PdfOperateException();
            }
        }

        /// <summary>
        /// 指定pdf的页码转图片为文件路径
        /// </summary>
        static List<string> Pdf2JpgFile(string pdfPath, List<int> pageNumList, string password)
        {
            try
            {
                var imgPaths = new List<string>();
                //显示转换包实例，传入pdf文件路径
                Document doc = new Document(pdfPath, password);
                //循环文档页面，将每页存储为Jpg格式的图片
                for (int pageindex = 0; pageindex < pageNumList.Count; pageindex++)
                {
                    try
                    {
                        // GetTempFileName creates an empty .tmp file that the JPEG render then
                        // writes into; the name has no .jpg extension.
                        string imgPath = System.IO.Path.GetTempFileName();
                        Resolution pageRes = new Resolution(150);
                        PageDevice jpegDevice = new JpegDevice(pageRes, 100);
                        //将转换得到的页面以Jpg格式保存到文件
                        jpegDevice.Process(doc.Pages[pageNumList[pageindex]], imgPath);
                        imgPaths.Add(imgPath);
                    }
                    catch (Aspose.Pdf.Exceptions.InvalidPasswordException ipe)
                    {
                        Lib.Log.Log.Error(ipe.Message, ipe);
                        // A password error on a page gives null, as it does when opening the
                        // document.
                        return null;
                    }

                }
                return imgPaths;
            }
            catch (Aspose.Pdf.Exceptions.InvalidPasswordException ipe)
            {
                Lib.Log.Log.Error(ipe.Message, ipe);
                return null;
            }
            catch (Exception ex)
            {
                Lib.Log.Log.Error(ex.Message, ex);
                // Other failures are logged and rethrown as PdfOperateException, so the caller
                // sees a list, null, or that exception.
                throw new PdfOperateException();
            }
        }

        /// <summary>
        /// 获取缩略图内存
        /// </summary>
        public static List<byte[]> GetImageThumbnails(string[] imageList, int width = 300)
        {
            // Reads each image file, scales it to the given width and collects JPEG bytes; the
            // source files are left in place.
            var imgbytelist = new List<byte[]>();
            //大小
            int xw = 0, yw = 0;
            foreach (var file in imageList)
            {
                // Image.FromFile keeps the file locked until img is disposed in the finally block.
                Image img = Image.FromFile(file);
                int kuan = width;
                // Height keeps the aspect ratio with integer division: a 1275 by 1650 render at
                // width 300 gives 1650 * 300 / 1275 = 388 pixels.
                int gao = img.Height * width / img.Width;
                Image bmp = new Bitmap(kuan, gao);
                Graphics g = Graphics.FromImage(bmp);
                g.InterpolationMode = InterpolationMode.High;
                g.SmoothingMode = SmoothingMode.HighQuality;
                // The source rectangle is the whole image from its top-left corner, since xw and
                // yw stay 0.
                g.DrawImage(img, new Rectangle(0, 0, kuan, gao), new Rectangle(xw, yw, img.Width, img.Height), GraphicsUnit.Pixel);
                try
                {
                    using (var stream = new System.IO.MemoryStream())
                    {
                        bmp.Save(stream, ImageFormat.Jpeg);
                        imgbytelist.Add(stream.ToArray());
                    }
                }
                catch (Exception)
                {
                    // Rethrows unchanged; the finally block still disposes the image, bitmap and
                    // graphics.
                    throw;
                }
                finally
                {
                    img.Dispose();
                    bmp.Dispose();
                    g.Dispose();
                }
            }
            return imgbytelist;
        }

        /// <summary>
        /// 获取缩略图文件路径
        /// </summary>
        public static List<string> GetImageThumbnailsFile(List<string> imageFileList, int width = 300)
        {
            // A null or empty input yields null rather than an empty list, which callers must
            // check.
            if (imageFileList == null || !imageFileList.Any()) { return null; }
            var imgthumnailpathlist = new List<string>();
            int xw = 0, yw = 0;
            foreach (var file in imageFileList) //遍历处理成果图片
            {
                Image img = Image.FromFile(file);
                int kuan = width;
                int gao = img.Height * width / img.Width;
                Image bmp = new Bitmap(kuan, gao);
                Graphics g = Graphics.FromImage(bmp);
                g.InterpolationMode = InterpolationMode.High;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(img, new Rectangle(0, 0, kuan, gao), new Rectangle(xw, yw, img.Width, img.Height), GraphicsUnit.Pixel);
                try
                {
                    // Each thumbnail goes to its own new temp file, whose path is returned for the
                    // caller to use and delete.
                    string strThumPath = Path.GetTempFileName();
                    bmp.Save(strThumPath, ImageFormat.Jpeg);
                    imgthumnailpathlist.Add(strThumPath);
                }
                finally
                {
                    img.Dispose();
                    bmp.Dispose();
                    g.Dispose();
                }
            }
            return imgthumnailpathlist;
        }


        /// <summary>
        /// 获取缩略图集合流
        /// </summary>
        public static List<byte[]> GetImageThumbnails(List<MemoryStream> imageStreamList, int width = 300)
        {
            var imgbytelist = new List<byte[]>();
            //大小
            int xw = 0, yw = 0;
            foreach (var imageStream in imageStreamList)
            {
                // Reads a stream as produced by Pdf2Jpg and scales it the same way as the
                // file-based overloads.
                Image img = Image.FromStream(imageStream);
                int kuan = width;
                int gao = img.Height * width / img.Width;
                Image bmp = new Bitmap(kuan, gao);
                Graphics g = Graphics.FromImage(bmp);
                g.InterpolationMode = InterpolationMode.High;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(img, new Rectangle(0, 0, kuan, gao), new Rectangle(xw, yw, img.Width, img.Height), GraphicsUnit.Pixel);
                try
                {
                    using (var stream = new System.IO.MemoryStream())
                    {
                        bmp.Save(stream, ImageFormat.Jpeg);
                        imgbytelist.Add(stream.ToArray());
                    }
                    // Each input stream is closed once its thumbnail bytes are taken, so the list
                    // passed in cannot be read again afterwards.
                    imageStream.Close();
                    imageStream.Dispose();
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    img.Dispose();
                    bmp.Dispose();
                    g.Dispose();
                }
            }
            return imgbytelist;
        }
    }
}
