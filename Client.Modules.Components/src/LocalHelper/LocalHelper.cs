/*
 * Turns file paths picked for conversion into PdfModel rows (name, full path, size text, page
 * count from iTextSharp's PdfReader, status), shows Windows Forms and WPF file and folder dialogs,
 * and expands chosen folders into file lists filtered by an extension set picked per ViewEnum or
 * by TranslateFileFormats. Window helpers open or bring forward the app's WPF windows on the UI
 * thread, set their owner, run the view model's LoadedAction once and send UpdateLockStatus on
 * load and close. The static OpenFileDialogEx.InitialDirectory carries the last chosen folder from
 * one dialog to the next, and CacheService.Current's select-files flag is cleared once such a
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using Client.Modules.Components.ViewModels;
using Client.Modules.Components.Views;
using Client.Service.StaticService;
using iTextSharp.text.pdf;
using Encoding = System.Text.Encoding;
using Point = System.Windows.Point;
using RequestViewHelper = Client.Controls.Base.RequestViewHelper;
using System.Windows;
using Client.Base.ModelBase;
using Client.Common;
using Client.Controls.Base;
using Client.Common.Base;
using Client.EntityModels.Enums;
using Client.Controls.Controls;
using Application = System.Windows.Application;

namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// Holds no instance state: the instance methods only build models or show dialogs, and
    /// everything else is static, so one instance can serve any number of callers.
    /// </summary>
    public class LocalHelper
    {
        /// <summary>
        /// Version type names; GetLoginVersionTypes returns all of them in the order they are
        /// declared here.
        /// </summary>
        public const string Medical = "Medical";
        public const string BiologicalMedicine = "BiologicalMedicine";
        public const string LegalContract = "LegalContract";
        public const string InternationalProject = "InternationalProject";
        public const string Patent = "Patent";
        public const string Financial = "Financial";
        public const string CollegeBase = "CollegeBase";
        public const string CollegeFlagship = "CollegeFlagship";
        public const string ForeignTradeEB = "ForeignTradeEB";
        public const string Offline = "Offline";
        public const string Foreign = "Foreign";
        public const string Ug = "Ug";
        public const string Bo = "Bo";
        public const string Custom = "Custom";
        public const string Normal = "Normal";
        public const string Pro = "Pro";
        public const string MilitaryIntelligence = "MilitaryIntelligence";

        /// <summary>
        /// Format string whose {0} takes an image name, giving a WPF pack URI into the
        /// Images/Common folder of the Client.Common assembly.
        /// </summary>
        public const string FileImagePath = "pack://application:,,,/Client.Common;component/Images/Common/{0}.png";
        public IEnumerable<PdfModel> BuildData(List<string> pathList)
        {
            // Select is deferred, so no file is read until the result is enumerated, and each new
            // enumeration reads every file again and builds new models.
            return pathList.Select(path =>
            {
                return BuildSingleData(path);
            });
        }


        /// <summary>
        /// 解析文件信息
        /// </summary>
        /// <param name="pathList"></param>
        /// <param name="passWord"></param>
        /// <returns></returns>
        public Task<IEnumerable<PdfModel>> BuildPdfPageDataAsync(List<string> pathList, string passWord = "")
        {
            // The task only builds the query; BuildSinglePdfPageData runs for each path when the
            // returned sequence is enumerated, on the thread that enumerates it, and it runs again
            // on each enumeration.
            return Task.Run(() =>
            {
                return pathList.Select(path =>
                {
                    return BuildSinglePdfPageData(path, passWord);
                });
            });
        }

        /// <summary>
        /// 获取第一页的缩略图
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="passWord"></param>
        /// <returns></returns>
        public PdfModel BuildSinglePdfPageData(string filePath, string passWord)
        {
            // FileInfo is created up front because both branches read its Name, FullName and
            // Length, and Length throws for a file that does not exist.
            var fileInfo = new FileInfo(filePath);
            // When ValidateConvertrFile returns false the file gets a first-page thumbnail from
            // PdfHelper and Pages is left at the model's default; otherwise no thumbnail is made
            // and the file counts as one page.
            if (!AsyncExtessions.ValidateConvertrFile(filePath))
            {
                // The password is passed straight to PdfHelper; the default empty password from
                // BuildPdfPageDataAsync reaches this call unchanged.
                string thumbnail = PdfHelper.GetPdfFirstPageThumbnailPath(filePath, passWord);
                return new PdfModel()
                {
                    PdfFirstPageThumbnail = thumbnail,
                    FileName = fileInfo.Name,
                    FilePath = fileInfo.FullName,
                    Size = GetDisplayFileSize(fileInfo.Length),
                    Status = ConvertStatus.Waiting,
                    TgtType = String.Empty,
                    TgtPath = String.Empty
                };
            }
            else
            {
                // Both branches start with Status Waiting and empty target type and path, so every
                // model begins in the same state before conversion.
                return new PdfModel()
                {
                    FileName = fileInfo.Name,
                    FilePath = fileInfo.FullName,
                    Size = GetDisplayFileSize(fileInfo.Length),
                    Pages = 1,
                    Status = ConvertStatus.Waiting,
                    TgtType = String.Empty,
                    TgtPath = String.Empty
                };
            }
        }

        /// <summary>
        /// 解析文件信息
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public async Task<List<PdfModel>> BuildPdfConverterModelsAsync(List<string> paths)
        {
            // Files are read one after another, not in parallel, so Index follows the order of
            // paths: for three paths the models get Index 1, 2 and 3.
            return await Task.Run(async () =>
            {
                var models = new List<PdfModel>();
                for (int i = 0; i < paths.Count; i++)
                {
                    // Each file is read on its own Task.Run inside this worker task; awaiting it
                    // before the next one keeps the list in input order.
                    var item = await BuildSingleDataAsync(paths[i]);
                    // Index is 1-based, for display, and is set here rather than in
                    // BuildSingleData, which knows nothing about the file's position.
                    item.Index = (i + 1);
                    models.Add(item);
                }
                return models;
            });
        }

        /// <summary>
        /// 获取单个文件信息
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public async Task<PdfModel> BuildSingleDataAsync(string path)
        {
            // Wraps BuildSingleData so that opening the PDF with PdfReader does not block the
            // calling thread.
            return await Task.Run(() =>
            {
                return BuildSingleData(path);
            });
        }

        /// <summary>
        /// 获取单个文件信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public PdfModel BuildSingleData(string filePath)
        {
            // Reads name, path and size for every file, and the page count only for files that
            // take the PdfReader branch.
            var fileInfo = new FileInfo(filePath);
            PdfReader reader = null;
            if (!AsyncExtessions.ValidateConvertrFile(filePath))
            {
                // -1 means the reader could not open the file. It becomes the page count and also
                // switches Status to UnUsed below.
                int pages = -1;
                try
                {
                    // Any exception while opening is logged and swallowed, so one unreadable file
                    // yields an UnUsed model instead of failing the whole batch.
                    reader = new PdfReader(filePath);
                }
                catch (Exception e)
                {
                    Lib.Log.Log.Error(e.Message, e);
                }
                if (reader != null)
                {
                    // The page count is read before Close, as the reader cannot give it after
                    // being closed; the reader is non-null only when the constructor succeeded.
                    pages = reader.NumberOfPages;
                    reader.Close();
                }
                return new PdfModel()
                {
                    FileName = fileInfo.Name,
                    FilePath = fileInfo.FullName,
                    Size = GetDisplayFileSize(fileInfo.Length),
                    Pages = pages,
                    Status = pages == -1 ? ConvertStatus.UnUsed : ConvertStatus.Waiting,
                    TgtType = String.Empty,
                    TgtPath = String.Empty
                };
            }
            else
            {
                // Same shape as the PdfReader branch but fixed at one page and Waiting, with no
                // attempt to open the file.
                return new PdfModel()
                {
                    FileName = fileInfo.Name,
                    FilePath = fileInfo.FullName,
                    Size = GetDisplayFileSize(fileInfo.Length),
                    Pages = 1,
                    Status = ConvertStatus.Waiting,
                    TgtType = String.Empty,
                    TgtPath = String.Empty
                };
            }
        }

        /// <summary>
        /// Picks the largest unit whose integer quotient is above zero: 1,572,864 bytes gives 1 for
        /// MB and shows "1.50MB", 2,048 bytes gives "2.00KB", 500 bytes gives "500B"; the F2 format
        /// follows the current culture's decimal separator.
        /// </summary>
        private string GetDisplayFileSize(Int64 fileLength)
        {
            if (fileLength / (1024 * 1024) > 0)
            {
                return ((double)fileLength / (1024 * 1024)).ToString("F2") + "MB";
            }
            else if (fileLength / 1024 > 0)
            {
                return ((double)fileLength / 1024).ToString("F2") + "KB";
            }
            else
            {
                return fileLength.ToString() + "B";
            }
        }

        #region 获取转换器需要操作的源文件
        /// <summary>
        /// Returns the dialog so callers can read its FileNames and SelectPath, or null on cancel;
        /// GetAllConverterFiles is the caller shown here.
        /// </summary>
        public static OpenFileDialogEx GetConverterDirSelectFiles(string filter)
        {
            // In an off version of type Transtory whose lock time is zero or more, the app is
            // unlocked and the select-files flag set while the dialog is up; both exit paths below
            // clear the flag and send UpdateLockStatus.
            if (CacheService.Current.IsOffVersion && (CacheService.Current.OffType == OffType.Transtory) && (LockHelper.LockInfo.LockTimeinMinutes >= 0))
            {
                CacheService.Current.IsSinmpleWindowsSelectFilesWindowShow = true;
                LockHelper.LockInfo.IsLockApp = false;
            }
            var dialog = new OpenFileDialogEx();
            dialog.Filer = filter;
            // InitialDirectory is static, so it starts at the Desktop only the first time and
            // afterwards opens wherever the last OK left it; GetDirSelectFiles and
            // OpenDirSelectFiles2 share the same value.
            OpenFileDialogEx.InitialDirectory = OpenFileDialogEx.InitialDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dialog.SelectText = String.Empty;
            dialog.DisplayLabelText = Controls.Base.LangHelper.Language.StringLabel_MemoryLibName;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Only an OK stores the chosen folder, so a cancelled dialog leaves the previous
                // starting folder in place.
                OpenFileDialogEx.InitialDirectory = dialog.SelectPath;
                CacheService.Current.IsSinmpleWindowsSelectFilesWindowShow = false;
                MessageBase.Notify("UpdateLockStatus", "");
                return dialog;
            }
            CacheService.Current.IsSinmpleWindowsSelectFilesWindowShow = false;
            MessageBase.Notify("UpdateLockStatus", "");
            return null;
        }

        /// <summary>
        /// 为转换器打开选择文件夹窗口
        /// </summary>
        /// <returns></returns>
        public static (bool? dialogResult, string selectPath) ShowSelectDirectory()
        {
            // The tuple's bool? is never null here: OK maps to true and any other result to false;
            // SelectedPath is passed back whatever the result.
            var dialog = new FolderBrowserDialog() { Description = "请选择文件夹" };
            var dialogResult = dialog.ShowDialog() == DialogResult.OK ? true : false;
            return (dialogResult, dialog.SelectedPath);
        }

        /// <summary>
        /// The callback runs only after OK, with full paths of all picked files; a cancel returns
        /// without calling it.
        /// </summary>
        public static void GetSelectFiles(ViewEnum _ViewEnum, Action<string[]> GetFilesAction)
        {
            // For a ViewEnum not listed in GetConverterFilter the filter is an empty string, so
            // the dialog gets no file type list.
            var filter = GetConverterFilter(_ViewEnum);
            var dialog = new OpenFileDialog();
            dialog.Title = "选择源文件";
            dialog.Filter = filter;
            dialog.FileName = String.Empty;
            dialog.Multiselect = true;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            GetFilesAction(dialog.FileNames);
        }

        public static void GetSelectFolders(Action<string[]> GetFilesAction)
        {
            // The dialog result is not checked; a cancel leaves SelectedPath empty, which ends the
            // method before the callback, and a chosen folder is passed as a one-element array.
            var dialog = new FolderBrowserDialog();
            dialog.Description = "选择一个文件夹";
            dialog.ShowNewFolderButton = false;
            dialog.ShowDialog();
            if (dialog.SelectedPath == String.Empty)
            {
                return;
            }
            GetFilesAction(new string[] { dialog.SelectedPath });
        }

        /// <summary>
        /// Turns a mix of file and folder paths, such as dropped items, into one list: existing
        /// files are kept as given and existing folders are searched in all subfolders for each
        /// extension of the view; paths that are neither are dropped.
        /// </summary>
        public static async Task<List<string>> GetAllConverterFilesFromPaths(ViewEnum _ViewEnum, string[] paths)
        {
            return await Task.Run(() =>
            {
                // Filters holds extensions with a leading dot, such as ".pdf", so "*" + filte
                // gives the search pattern "*.pdf".
                var Filters = GetConverterFilterStrings(_ViewEnum);
                #region 解析路径
                var sources = paths.ToList();
                var files = sources.Where(X => File.Exists(X)).ToArray();
                // ToList forces the recursive Directory.GetFiles search to run here, inside the
                // task, once per folder and per extension.
                var folders = sources.Where(X => Directory.Exists(X))
                                     .ToArray()
                                     .Select(X => new FolderFiles<string, List<string>>(X, Filters.SelectMany(filte => Directory.GetFiles(X, "*" + filte, SearchOption.AllDirectories)).ToList()))
                                     .ToList();

                var fileList = folders.SelectMany(X => X.Files);

                // Direct files come first, then folder contents in folder order.
                var selectedFiles = files.ToList().Concat(fileList);

                var section = selectedFiles.Select(str =>
                {
                    try
                    {
                        return new FileInfo(str);
                    }
                    catch
                    {
                        return null;
                    }
                }).ToList();
                // Distinct drops repeated paths, compared case-sensitively with the default string
                // comparer, so the same file given twice appears once.
                var prepare =section
                    .Select(t => t.FullName)
                    .Concat(section.Where(file => file.Attributes.HasFlag(FileAttributes.Directory)).SelectMany(
                        file => Filters.SelectMany(filte =>
                            Directory.GetFiles(file.FullName, "*" + filte, SearchOption.AllDirectories)))).Where(X => X != null)
                    .Distinct()
                    .ToList();

                #endregion
                return prepare;
            });
        }



        /// <summary>
        /// Returns null itself, not a task, when the dialog is cancelled, so a caller must check
        /// for null before awaiting.
        /// </summary>
        public static Task<List<string>> GetAllConverterFiles(ViewEnum _ViewEnum)
        {
            var filter = GetConverterFilter(_ViewEnum);

            //调用多选文件夹窗口
            var dialog = GetConverterDirSelectFiles(filter);
            if (dialog == null)
            {
                return null;
            }
            List<string> ret = null;
            return Task.Run(() =>
            {
                // Filters comes from the same switch as the dialog filter, so the dialog and the
                // later extension check accept the same types.
                var Filters = GetConverterFilterStrings(_ViewEnum);
                #region 解析路径
                // Names from the dialog are combined with its SelectPath to give full paths.
                var sources = dialog.FileNames.Select(X => Path.Combine(dialog.SelectPath, X)).ToList();
                var files = sources.Where(X => File.Exists(X)).ToArray();
                var paths = sources.Where(X => Directory.Exists(X))
                                   .ToArray()
                                   .Select(X => new FolderFiles<string, List<string>>(X, Filters.SelectMany(filte => Directory.GetFiles(X, "*" + filte, SearchOption.AllDirectories)).ToList()))
                                   .ToList();

                #endregion
                // A path that FileInfo rejects becomes null here and is then counted below.
                var section = sources.Select(str =>
                {
                    try
                    {
                        return new FileInfo(str);
                    }
                    catch
                    {
                        return null;
                    }
                }).ToList();
                // Any path that FileInfo could not take cancels the whole selection: the user is
                // told and the task result is null, not a partial list.
                if (section.Count != section.Where(x => x != null).Count())
                {
                    RequestViewHelper.Info(Client.Controls.Base.LangHelper.Language.StringCode_ContainsBadFiles);
                    return null;
                }

                // Picked files are kept only if their extension is in Filters, compared lowercase:
                // for PdfConvertView "Scan.PDF" matches ".pdf" but "notes.txt" is left out.
                ret = section.Where(file => Filters.ToList().Any(f => f.ToLower() == file.Extension.ToLower()))
                                 .Select(t => t.FullName)
                                 .Concat(section.Where(file => file.Attributes.HasFlag(FileAttributes.Directory)).SelectMany(file =>
                                 {
                                     try
                                     {
                                         // Folder contents are listed with "*.*" and then matched
                                         // by exact lowercase extension, so ".tif" and ".tiff" are
                                         // told apart here.
                                         var results = Directory.GetFiles(file.FullName, "*.*", SearchOption.AllDirectories)
                                                    .Where(X =>
                                                    {
                                                        return Filters.ToList().Contains(Path.GetExtension(X).ToLower());
                                                    })
                                                    .Select(X => X);
                                         return results;
                                     }
                                     catch (Exception e)
                                     {
                                         throw e;
                                     }
                                 }))
                                 .Where(X => X != null)
                                 .Distinct()
                                 .ToList();

                return ret;
            });


        }


        /// <summary>
        /// Gives the dialog filter text for each converter view; views not in the switch get an
        /// empty string.
        /// </summary>
        private static string GetConverterFilter(ViewEnum _ViewEnum)
        {
            var ret = string.Empty;
            switch (_ViewEnum)
            {
                case ViewEnum.PdfConvertView:
                case ViewEnum.CompareView:
                    {
                        ret = ConverterOpenFileDirectory;
                        break;
                    }
                case ViewEnum.OfficeToPdfView:
                    {
                        ret = ConverterOfficeFileDirectory;
                        break;
                    }
                case ViewEnum.PdfCombinedSplitView:
                case ViewEnum.EditableToNotView:
                case ViewEnum.PdfRotateView:
                case ViewEnum.PdfExtractView:
                case ViewEnum.PdfCryptoView:
                    {
                        ret = ConverterPdfDirectory;
                        break;
                    }
                case ViewEnum.WordCombinedSplitView:
                    {
                        ret = ConverterWordFileDirectory;
                        break;
                    }
            }

            return ret;
        }

        /// <summary>
        /// Gives the extensions for each view with a leading dot; views not in the switch get null,
        /// which the callers above pass into SelectMany and Where.
        /// </summary>
        private static string[] GetConverterFilterStrings(ViewEnum _ViewEnum)
        {
            switch (_ViewEnum)
            {
                case ViewEnum.PdfConvertView:
                case ViewEnum.CompareView:
                    {
                        // Splitting on ';' leaves a trailing empty item and TrimStart drops each
                        // '*': "*.pdf;*.jpg;" becomes "*.pdf", "*.jpg", "" and then ".pdf",
                        // ".jpg", with the empty item removed.
                        return "*.pdf;*.jpg;*.jpeg;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff;".Split(';').Select(X => X.TrimStart('*')).Where(X => !string.IsNullOrEmpty(X)).ToArray();
                    }
                case ViewEnum.OfficeToPdfView:
                    {
                        return "*.docx;*.doc;*.pptx;*.ppt;*.xlsx;*.xls;*.jpg;".Split(';').Select(X => X.TrimStart('*')).Where(X => !string.IsNullOrEmpty(X)).ToArray();
                    }
                case ViewEnum.PdfCombinedSplitView:
                case ViewEnum.EditableToNotView:
                case ViewEnum.PdfRotateView:
                case ViewEnum.PdfExtractView:
                case ViewEnum.PdfCryptoView:
                    {
                        return new string[]
                        {
                            ".pdf"
                        };
                    }
                case ViewEnum.WordCombinedSplitView:
                    {
                        return new string[]
                        {
                            ".docx"
                        };
                    }
            }

            return null;
        }


        #endregion

        /// <summary>
        /// Dialog filters in the form label | patterns; their pattern lists match
        /// GetConverterFilterStrings case by case, so a change to one needs the same change to the
        /// other.
        /// </summary>
        private const string ConverterPdfDirectory = "pdf文档 | *.pdf;";
        private const string ConverterOpenFileDirectory = "PDF或图片 | *.pdf;*.jpg;*.jpeg;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff;";
        private const string ConverterOfficeFileDirectory = "Word或PPT或Excel或JPG | *.docx;*.doc;*.pptx;*.ppt;*.xlsx;*.xls;*.jpg;";
        private const string ConverterWordFileDirectory = "Word | *.docx;";




        /// <summary>
        /// Uses the WPF OpenFileDialog, whose ShowDialog returns bool?; on cancel FileName stays as
        /// it was set, which here means empty.
        /// </summary>
        public (bool? dialogResult, string selectPath) ShowPdfDirectory(OpenFileType openFileType = OpenFileType.PDF)
        {
            // Any OpenFileType other than PDF switches to the fixed filter on the right.
            var filter = openFileType == OpenFileType.PDF ? ConverterPdfDirectory : "pdf文档|*.pdf;";
            var dialog = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = filter
            };
            var dialogResult = dialog.ShowDialog();
            return (dialogResult, dialog.FileName);
        }

        public (bool? dialogResult, string selectPath) ShowOpenFileDirectory(OpenFileType openFileType = OpenFileType.PDF)
        {
            // With OpenFileType.PDF the dialog offers PDFs and pictures; any other type limits it
            // to docx.
            var filter = openFileType == OpenFileType.PDF ? ConverterOpenFileDirectory : "docx文档|*.docx;";
            var dialog = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = filter
            };
            var dialogResult = dialog.ShowDialog();
            return (dialogResult, dialog.FileName);
        }


        public (bool? dialogResult, string selectPath) ShowOfficeFileDirectory(OpenFileType openFileType = OpenFileType.PDF)
        {
            // With OpenFileType.PDF the dialog offers Office files and JPG; any other type limits
            // it to docx.
            var filter = openFileType == OpenFileType.PDF ? ConverterOfficeFileDirectory : "docx文档|*.docx;";
            var dialog = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = filter
            };
            var dialogResult = dialog.ShowDialog();
            return (dialogResult, dialog.FileName);
        }

        public (bool? dialogResult, string selectPath) ShowWordFileDirectory(OpenFileType openFileType = OpenFileType.PDF)
        {
            // Both branches offer only docx; they differ just in the label text.
            var filter = openFileType == OpenFileType.PDF ? ConverterWordFileDirectory : "docx文档|*.docx;";
            var dialog = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = filter
            };
            var dialogResult = dialog.ShowDialog();
            return (dialogResult, dialog.FileName);
        }


        public void OpenFilePath(string fileName, bool selectedFile = false)
        {
            if (selectedFile)
            {
                // explorer.exe with "/select," opens the containing folder with the file
                // highlighted; the path is quoted so spaces in it do not split the argument.
                System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + fileName + "\"");
            }
            else
            {
                // The path goes straight to Process.Start, which opens it without the folder view.
                System.Diagnostics.Process.Start(fileName);
            }
        }


        public static List<string> GetLoginVersionTypes()
        {
            // A new list on each call, so callers may change it freely; it holds the 17 version
            // constants in declaration order.
            return new List<string> {
                Medical,
                BiologicalMedicine,
                LegalContract,
                InternationalProject ,
                Patent ,
                Financial ,
                CollegeBase ,
                CollegeFlagship,
                 ForeignTradeEB ,
                Offline,
                Foreign,
                Ug,
                Bo,
                Custom,
                Normal,
                Pro,
                MilitaryIntelligence
            };
        }



        public static void ShowConverterView()
        {
            // All window work runs through the UI dispatcher, since WPF windows can only be
            // created and queried on that thread.
            Extessions.RunWithUIDispatcher(string.Empty, () =>
            {
                // Only one converter window is kept: an open one is brought forward instead of
                // creating a second.
                if (Application.Current.Windows.OfType<Window>().Any(X => X is ConverterView))
                {
                    var item = Application.Current.Windows.OfType<Window>().Single(X => X is ConverterView);
                    item.Activate();
                }
                else
                {

                    var window = new ConverterView()
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    };
                    // The view model is the one ConverterView sets for itself; if it is not a
                    // ConverterViewModel, LoadedAction is skipped.
                    var dataContext = window.DataContext as ConverterViewModel;
                    RoutedEventHandler loadedHandler = null;
                    // The handler removes itself so LoadedAction runs once even if Loaded is
                    // raised again.
                    loadedHandler = (sender, e) =>
                    {
                        MessageBase.Notify("UpdateLockStatus", "");
                        window.Loaded -= loadedHandler;
                        if (dataContext != null)
                        {
                            dataContext?.LoadedAction();
                        }
                    };
                    window.Loaded += loadedHandler;
                    EventHandler closedHandler = null;
                    // Clearing DataContext on close drops the view model from the closed window,
                    // and UpdateLockStatus is sent again after the window is gone.
                    closedHandler = (sender, e) =>
                    {
                        window.DataContext = null;
                        window.Closed -= closedHandler;
                        MessageBase.Notify("UpdateLockStatus", "");
                    };
                    window.Closed += closedHandler;

                    // The first window created can become Application.MainWindow, and WPF does not
                    // allow a window to own itself, so the owner is set only for a different
                    // window.
                    if (Application.Current.MainWindow != window)
                    {
                        window.Owner = Application.Current.MainWindow;
                    }
                    window.Show();
                }
            });
        }

        /// <summary>
        /// Opens the main window, the memories and history files, as the application's main
        /// window; an open one is loaded again (SetMemoriesAndFilesLoaded) with the page
        /// CacheService.Current.ShowMainType names and brought to the front.
        /// </summary>
        public static void ShowMemoriesAndFiles()
        {
            Extessions.RunWithUIDispatcher(string.Empty, () =>
            {
                var item = Application.Current.Windows.OfType<MemoriesAndFiles>().FirstOrDefault();
                if (item != null)
                {
                    MessageBase.Notify("SetMemoriesAndFilesLoaded", "");
                    if (item.WindowState == WindowState.Minimized)
                    {
                        item.WindowState = WindowState.Normal;
                    }
                    item.Activate();
                    return;
                }
                // A new view model is made for each new window; the running one keeps its own and
                // is only told to reload.
                var dataContext = new MemoriesAndFilesViewModel();
                var window = new MemoriesAndFiles()
                {
                    DataContext = dataContext,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                };
                RoutedEventHandler loadedHandler = null;
                loadedHandler = (sender, e) =>
                {
                    window.Loaded -= loadedHandler;
                    dataContext.LoadedAction();
                };
                window.Loaded += loadedHandler;
                // Dialogs are owned by the main window, so a closed one hands that role back to
                // the window that was main before it.
                var previous = Application.Current.MainWindow;
                window.Closed += (sender, e) =>
                {
                    if (Application.Current.MainWindow == window)
                    {
                        Application.Current.MainWindow = previous;
                    }
                };
                // MainWindow is switched before Show, so windows opened from here on take this one
                // as their owner.
                Application.Current.MainWindow = window;
                window.Show();
            });
        }

        /// <summary>
        /// 打开设置窗口
        /// </summary>
        /// <param name="_LocalSetType">设置窗口类型</param>
        public static void ShowLocalSet(LocalSetType _LocalSetType)
        {
            // Dispatcher.Invoke runs synchronously, so the window exists or has been brought
            // forward by the time this method returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Application.Current.Windows.OfType<Window>().Any(X => X is NewLocalSet))
                {
                    // An open settings window is reused and moved to the requested page instead of
                    // opening a second one.
                    var item = Application.Current.Windows.OfType<Window>().Single(X => X is NewLocalSet);
                    var vm = item.DataContext as SettingsViewModel;
                    if (vm != null)
                    {
                        vm.LocalSetType = _LocalSetType;
                    }
                    item.Activate();
                }
                else
                {
                    var dataContext = new SettingsViewModel();
                    dataContext.LocalSetType = _LocalSetType;
                    var window = new NewLocalSet()
                    {
                        DataContext = dataContext,
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    };
                    RoutedEventHandler loadedHandler = null;
                    loadedHandler = (sender, e) =>
                    {
                        MessageBase.Notify("UpdateLockStatus", "");
                        window.Loaded -= loadedHandler;
                        if (dataContext != null)
                        {
                            dataContext?.LoadedAction();
                        }
                    };
                    window.Loaded += loadedHandler;
                    EventHandler closedHandler = null;
                    closedHandler = (sender, e) =>
                    {
                        window.DataContext = null;
                        window.Closed -= closedHandler;
                        MessageBase.Notify("UpdateLockStatus", "");
                    };
                    window.Closed += closedHandler;
                    // The memories and files window is the preferred owner; MainWindow is used
                    // only when that window is not open.
                    var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(X => X is MemoriesAndFiles);
                    if (mainWindow != null)
                    {
                        window.Owner = mainWindow;
                    }
                    else
                    {
                        window.Owner = Application.Current.MainWindow;
                    }
                    window.Show();
                }
            });
        }

        /// <summary>
        /// 显示新建窗口
        /// </summary>
        /// <param name="OKAction"></param>
        /// <param name="CancelAction"></param>
        public static void ShowAddMemory(Action OKAction, Action CancelAction)
        {
            // ShowDialog inside Dispatcher.Invoke blocks until the window closes, so OKAction or
            // CancelAction has already run when this method returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var dataContext = new NewAddMemoryViewModel();
                var window = new NewAddMemory()
                {
                    DataContext = dataContext,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                };
                EventHandler closedHandler = null;
                closedHandler = (sender, e) =>
                {
                    MessageBase.Notify("UpdateLockStatus", "");
                    // IsClose set by the view model means the user confirmed; any other close,
                    // such as the window's close button, counts as cancel.
                    if (dataContext != null && dataContext.IsClose)
                    {
                        OKAction?.Invoke();
                    }
                    else
                    {
                        CancelAction?.Invoke();
                    }
                    // DataContext is cleared after the callbacks, which may still read the view
                    // model before it is dropped.
                    window.DataContext = null;
                    window.Closed -= closedHandler;
                };
                window.Closed += closedHandler;

                var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(X => X is MemoriesAndFiles);
                if (mainWindow != null)
                {
                    window.Owner = mainWindow;
                }
                else
                {
                    window.Owner = Application.Current.MainWindow;
                }
                // The Loaded handler is attached before ShowDialog, as that call does not return
                // until the window is closed.
                RoutedEventHandler loadedHandler = null;
                loadedHandler = (sender, e) =>
                {
                    window.Loaded -= loadedHandler;
                    MessageBase.Notify("UpdateLockStatus", "");
                    dataContext.LoadedAction();
                };
                window.Loaded += loadedHandler;
                window.ShowDialog();
            });
        }

        /// <summary>
        /// 转换器界面按钮转换后弹出转换选项窗口包括术语
        /// </summary>
        /// <param name="translateModel"></param>
        /// <param name="OKAction"></param>
        /// <param name="CancelAction"></param>
        /// <param name="TranslateImmediately"></param>
        public static void ShowSingleTranslateOptionsView(TranslateModel translateModel, Action<SetTranslateOptionsViewModel> OKAction, Action CancelAction, Action<SetTranslateOptionsViewModel> TranslateImmediately)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // An open options window gets the new TranslateModel and refreshes its status; the
                // callbacks passed in this call are not attached to it, so it keeps those it was
                // created with.
                if (Application.Current.Windows.OfType<Window>().Any(X => X is SetTranslateOptionsView))
                {
                    var item = Application.Current.Windows.OfType<Window>().Single(X => X is SetTranslateOptionsView);
                    item.Activate();
                    var vm = item.DataContext as SetTranslateOptionsViewModel;
                    if (vm != null)
                    {
                        vm.TranslateModel = translateModel;
                        vm.UpdateTranslateOptionsStatus();
                    }
                }

                else
                {
                    // The view model gets its model and its translate-now action and refreshes its
                    // status before the window binds to it.
                    var dataContext = new SetTranslateOptionsViewModel(true);
                    dataContext.TranslateModel = translateModel;
                    dataContext.ToTranslateAction = TranslateImmediately;
                    dataContext.UpdateTranslateOptionsStatus();
                    var window = new SetTranslateOptionsView()
                    {
                        DataContext = dataContext,
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Topmost = false
                    };
                    EventHandler closedHandler = null;
                    closedHandler = (sender, e) =>
                    {
                        MessageBase.Notify("UpdateLockStatus", "");
                        // UnLoadedAction runs first, then IsClose picks the callback, and OKAction
                        // receives the view model so it can read the chosen options.
                        dataContext.UnLoadedAction();
                        if (dataContext != null && dataContext.IsClose)
                        {
                            OKAction?.Invoke(dataContext);
                        }
                        else
                        {
                            CancelAction?.Invoke();
                        }
                        window.DataContext = null;
                        window.Closed -= closedHandler;
                    };
                    window.Closed += closedHandler;

                    var mainWindow = Application.Current.Windows.Cast<Window>().FirstOrDefault(X => X is MemoriesAndFiles);
                    if (mainWindow != null)
                    {
                        window.Owner = mainWindow;
                    }
                    else
                    {
                        window.Owner = Application.Current.MainWindow;
                    }
                    // The window is not modal, so this method returns while it is still open and
                    // the callbacks run later from Closed.
                    window.Show();

                    window.Loaded += Window_Loaded;
                }
            });
        }

        /// <summary>
        /// Shared static Loaded handler that only sends UpdateLockStatus once the options window
        /// has loaded.
        /// </summary>
        private static void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MessageBase.Notify("UpdateLockStatus", "");
        }

        /// <summary>
        /// Asks in the modal SelectPdfToType window which type a PDF or picture becomes; the choice
        /// comes back in the notification (Confirmed, CallBackItem).
        /// </summary>
        public static void ShowSelectPdfToType(Client.Common.ViewModel.ICallBackNotification notification)
        {
            // Unlike the methods above this one does not use the dispatcher, so it has to be
            // called on the UI thread; Application.Windows is only readable there.
            var dataContext = new SelectPdfToTypeViewModel() { Notification = notification };
            var window = new SelectPdfToType()
            {
                DataContext = dataContext,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = Application.Current.Windows.OfType<ConverterView>().FirstOrDefault() ?? Application.Current.MainWindow,
            };
            // Giving the view model window.Close lets it end the modal dialog once the
            // notification is filled in.
            dataContext.FinishInteraction = window.Close;
            window.ShowDialog();
        }

        public static bool canSplit(string name)
        {
            var extenstion = new List<string>() { ".doc", ".docx", ".pdf" };
            // Compares lowercase extensions: "Report.DOCX" gives true and a name with no extension
            // gives false.
            return extenstion.Any(T => T.ToLower() == Path.GetExtension(name).ToLower());
        }
        public static bool isWord(string name)
        {
            var extenstion = new List<string>() { ".doc", ".docx" };
            return extenstion.Any(T => T.ToLower() == Path.GetExtension(name).ToLower());
        }
        public static bool isImage(string name)
        {
            // Entries are written capitalised but both sides are lowercased, so ".PNG", ".png" and
            // ".Png" all match; .jp2 is in this list though not in the converter dialog filters.
            var extenstion = new List<string>() {
                    ".Jpg",".Jpeg",".Png",".Gif",".Bmp",".Tif",".Jfif",".Tiff",".Jp2"
                };
            return extenstion.Any(T => T.ToLower() == Path.GetExtension(name).ToLower());
        }

        public static bool isPdf(string name)
        {
            return Path.GetExtension(name).ToLower() == ".pdf";
        }
        /// <summary>
        /// Takes an extension with its dot, in any case: ".XLSX" gives Excel and ".pdf" gives Pdf;
        /// anything not listed gives default(TransFileType).
        /// </summary>
        public static EntityModels.Enums.TransFileType GetFileType(string fileType)
        {
            var doctype = default(EntityModels.Enums.TransFileType);
            switch (fileType.ToLower())
            {
                case ".doc":
                case ".docx":
                    doctype = EntityModels.Enums.TransFileType.Word;
                    break;
                case ".ppt":
                case ".pptx":
                    doctype = EntityModels.Enums.TransFileType.PowerPoint;
                    break;
                case ".xls":
                case ".xlsx":
                    doctype = EntityModels.Enums.TransFileType.Excel;
                    break;
                case ".txt":
                    doctype = EntityModels.Enums.TransFileType.Text;
                    break;
                case ".bmp":
                case ".jpeg":
                case ".jpg":
                case ".gif":
                case ".jfif":
                case ".jp2":
                case ".png":
                case ".tif":
                case ".tiff":
                    doctype = EntityModels.Enums.TransFileType.Image;
                    break;
                case ".pdf":
                    doctype = EntityModels.Enums.TransFileType.Pdf;
                    break;
                case ".odt":
                    doctype = EntityModels.Enums.TransFileType.OpenDocument;
                    break;
                default:
                    // Any other extension containing "htm" counts as Html, so ".htm", ".html" and
                    // ".HTML" all give Html.
                    if (fileType.ToLower().Contains("htm"))
                    {
                        doctype = EntityModels.Enums.TransFileType.Html;
                    }

                    break;
            }

            return doctype;
        }

        public static bool IsSplitSet(string name)
        {
            // True for .doc, .docx, .pdf and every extension in isImage's list.
            return canSplit(name) || isImage(name);
        }

        /// <summary>
        /// Page of the settings window; ShowLocalSet passes it to SettingsViewModel, and callers
        /// outside the class reach it as LocalHelper.LocalSetType.
        /// </summary>
        public enum LocalSetType
        {
            Basic, UI
        }


        /// <summary>
        /// 获取文件夹下的所有文件
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        private static Dictionary<string, List<string>> GetAllSepicalDirectoriesAndFiles(List<string> paths, int maxFileCount = 50)
        {
            // Groups paths by origin: loose files share one key made from a new GUID plus a fixed
            // suffix, so that key changes on every call, and each folder's files sit under the
            // folder's own path.
            Dictionary<string, List<string>> Filedics = new Dictionary<string, List<string>>();
            var files = paths.Where(x => File.Exists(x)).ToList();
            var directorys = paths.Where(x => Directory.Exists(x)).ToList();
            if (files.Any())
            {
                Filedics.Add(Guid.NewGuid().ToString() + "yk250", files);
            }

            // Folders are walked in input order, and the cap counts files already in the
            // dictionary, loose files included.
            for (int i = 0; i < directorys.Count; i++)
            {
                GetDirectoriesAndFiles(directorys[i], ref Filedics, maxFileCount);
            }
            return Filedics;



        }

        private static bool AddToList(FileInfo file, ref Dictionary<string, List<string>> dics, int maxFileCount = 50)
        {
            // The cap counts the files stored in the dictionary; the caller lowers maxFileCount by
            // the files it has already taken from the current folder.
            if (dics.Values.Sum(X => X.Count) >= maxFileCount)
            {
                return false;
            }
            if (file.Attributes.HasFlag(FileAttributes.Directory))
            {
                // Entries from DirectoryInfo.GetFiles are files, so this branch recurses only for
                // an entry that is a directory.
                GetDirectoriesAndFiles(file.FullName, ref dics, 100);
            }
            return true;
        }

        /// <summary>
        /// Fills dics with every file of dirpath, of any extension, then walks each subfolder,
        /// stopping once the dictionary holds maxFileCount files in all.
        /// </summary>
        public static void GetDirectoriesAndFiles(string dirpath, ref Dictionary<string, List<string>> dics, int maxFileCount = 100)
        {
            if (dics.Values.Sum(X => X.Count) >= maxFileCount)
            {
                return;
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(dirpath);
            if (!directoryInfo.Exists)
            {
                return;
            }
            var files = directoryInfo.GetFiles().ToList();
            List<string> filesNames = new List<string>();
            int i = 0;
            for (int m = 0; m < files.Count(); m++)
            {
                // The cap is lowered by m because files taken in this loop are stored only after
                // it: with 998 stored and cap 1000, m=0 and m=1 pass and m=2 stops, so two files
                // are added and the total is 1000.
                if (!AddToList(files[m], ref dics, maxFileCount - m))
                {
                    break;
                }
                i = m + 1;
            }
            filesNames = files.Take(i).Select(x => x.FullName).ToList();
            if (filesNames.Any())
            {
                // The indexer replaces any list already under this path instead of throwing, and
                // an empty folder adds no key.
                dics[dirpath] = filesNames;
            }
            var directorys = directoryInfo.GetDirectories().ToList();
            for (int n = 0; n < directorys.Count; n++)
            {
                // Subfolders are walked with the caller's cap.
                GetDirectoriesAndFiles(directorys[n].FullName, ref dics, maxFileCount);
            }
        }

        #region 获取转换器需要操作的源文件
        public static Dictionary<string, List<string>> OpenDirSelectFiles2()
        {
            //本地帮助类
            var dialog = new OpenFileDialogEx();
            // The seven localized labels fill {0} to {6} of TranslateFileFilter2 in order: all
            // supported, Word, Excel, PowerPoint, image, text and PDF.
            dialog.Filer = string.Format(TranslateFileFilter2, Client.Controls.Base.LangHelper.Language.StringView_AllSupportedFilesOrdirectories,
                Client.Controls.Base.LangHelper.Language.StringView_WordFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_ExcelFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_PPtFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_ImageFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_TextFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_PdfFilesOrDirectories);
            OpenFileDialogEx.InitialDirectory = OpenFileDialogEx.InitialDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            //调用多选文件夹窗口
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                OpenFileDialogEx.InitialDirectory = dialog.SelectPath;
                var Filters = TranslateFileFormats.Split(',');

                #region 解析路径
                var sources = dialog.FileNames.Select(X => Path.Combine(dialog.SelectPath, X)).ToList();
                var files = sources.Where(X => File.Exists(X)).ToArray();
                var paths = sources.Where(X => Directory.Exists(X))
                                   .ToArray()
                                   .Select(X => new FolderFiles<string, List<string>>(X, Filters.SelectMany(filte => Directory.GetFiles(X, "*" + filte, SearchOption.AllDirectories)).ToList()))
                                   .ToList();
                #endregion

                // Unlike GetAllConverterFiles, a path FileInfo cannot take throws here instead of
                // being reported.
                var section = sources.Select(str => new FileInfo(str)).ToList();
                var prepare = section.Where(file => Filters.ToList().Any(f => f.ToLower() == file.Extension.ToLower()))
                                     .Select(t => t.FullName)
                                     .Concat(section.Where(file => file.Attributes.HasFlag(FileAttributes.Directory)).SelectMany(file => Filters.SelectMany(filte => Directory.GetFiles(file.FullName, "*" + filte, SearchOption.AllDirectories))))
                                     .Distinct()
                                     .ToList();

                // The result is the grouping over the chosen paths with a cap of 1000, built by
                // GetDirectoriesAndFiles, which takes every file in a chosen folder without
                // checking its extension.
                var sections = GetAllSepicalDirectoriesAndFiles(sources, 1000);
                return sections;
            }
            return null;
        }

        /// <summary>
        /// 转换器多选文件窗口
        /// </summary>
        public static List<string> OpenDirSelectFiles()
        {
            //本地帮助类
            var dialog = new OpenFileDialogEx();
            dialog.Filer = TranslateFileFilter;
            //调用多选文件夹窗口
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Filters holds extensions with a leading dot, split from the comma list in
                // TranslateFileFormats.
                var Filters = TranslateFileFormats.Split(',');

                #region 解析路径
                var sources = dialog.FileNames.Select(X => Path.Combine(dialog.SelectPath, X)).ToList();
                var files = sources.Where(X => File.Exists(X)).ToArray();
                var paths = sources.Where(X => Directory.Exists(X))
                                   .ToArray()
                                   .Select(X => new FolderFiles<string, List<string>>(X, Filters.SelectMany(filte => Directory.GetFiles(X, "*" + filte, SearchOption.AllDirectories)).ToList()))
                                   .ToList();
                #endregion

                var section = sources.Select(str => new FileInfo(str)).ToList();
                // Picked files are kept if their extension is in Filters, compared lowercase, and
                // each picked folder adds every file found under it for each extension; Distinct
                // then drops repeated paths, compared case-sensitively.
                var prepare = section.Where(file => Filters.ToList().Any(f => f.ToLower() == file.Extension.ToLower()))
                                     .Select(t => t.FullName)
                                     .Concat(section.Where(file => file.Attributes.HasFlag(FileAttributes.Directory)).SelectMany(file => Filters.SelectMany(filte => Directory.GetFiles(file.FullName, "*" + filte, SearchOption.AllDirectories))))
                                     .Distinct()
                                     .ToList();

                return prepare;
            }
            return null;
        }

        /// <summary>
        /// 转换器多选文件窗口
        /// </summary>
        public static OpenFileDialogEx GetDirSelectFiles()
        {
            // Same lock-flag handling as GetConverterDirSelectFiles, but the dialog offers the
            // translate file types under localized labels.
            if (CacheService.Current.IsOffVersion && (CacheService.Current.OffType == OffType.Transtory) && (LockHelper.LockInfo.LockTimeinMinutes >= 0))
            {
                CacheService.Current.IsSinmpleWindowsSelectFilesWindowShow = true;
                LockHelper.LockInfo.IsLockApp = false;
            }
            var dialog = new OpenFileDialogEx();
            dialog.Filer = string.Format(TranslateFileFilter2, Client.Controls.Base.LangHelper.Language.StringView_AllSupportedFilesOrdirectories,
                Client.Controls.Base.LangHelper.Language.StringView_WordFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_ExcelFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_PPtFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_ImageFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_TextFilesOrDirectories, Client.Controls.Base.LangHelper.Language.StringView_PdfFilesOrDirectories);
            OpenFileDialogEx.InitialDirectory = OpenFileDialogEx.InitialDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dialog.SelectText = String.Empty;
            dialog.DisplayLabelText = Controls.Base.LangHelper.Language.StringLabel_MemoryLibName;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                OpenFileDialogEx.InitialDirectory = dialog.SelectPath;
                CacheService.Current.IsSinmpleWindowsSelectFilesWindowShow = false;
                MessageBase.Notify("UpdateLockStatus", "");
                return dialog;
            }
            CacheService.Current.IsSinmpleWindowsSelectFilesWindowShow = false;
            MessageBase.Notify("UpdateLockStatus", "");
            return null;
        }
        #endregion



        /// <summary>
        /// 通过代码获取主菜单显示文本
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetMenuHeaderWithTag(string code, bool runWithUIThread = false)
        {
            // The lookup key is "StringMenu_" plus code, so code "Home" reads the string
            // "StringMenu_Home".
            if (!runWithUIThread)
                return ("StringMenu_" + code).ToAllMatchLangString();

            // ret is read right after RunWithUIDispatcher, so the looked-up text is returned only
            // if that call finishes the action before it returns; otherwise the starting value
            // comes back.
            string ret = string.Empty;
            ret.RunWithUIDispatcher(() =>
            {
                ret = ("StringMenu_" + code).ToAllMatchLangString();
            });
            return ret;

        }

        /// <summary>
        /// 通过代码获取语言名称
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetFlagNameWithLangCode(string code, bool runWithUIThread = false)
        {
            // The code itself is the lookup key; the UI-thread path works like
            // GetMenuHeaderWithTag.
            if (!runWithUIThread)
                return code.ToLangString();

            string ret = string.Empty;
            ret.RunWithUIDispatcher(() =>
            {
                ret = code.ToLangString();
            });
            return ret;

        }


        public static string GetTranslateStatusWithName(string name, bool runWithUIThread = false)
        {
            // The key has no separator after the prefix: name "Done" reads
            // "StringView_TranslateStatusDone".
            if (!runWithUIThread)
                return ("StringView_TranslateStatus" + name).ToAllMatchLangString();

            string ret = string.Empty;
            ret.RunWithUIDispatcher(() =>
            {
                ret = ("StringView_TranslateStatus" + name).ToAllMatchLangString();
            });
            return ret;

        }

        /// <summary>
        /// These are the same 18 extensions that GetFileType lists by name, so each one maps to a
        /// named TransFileType; the field is public and not readonly, and OpenDirSelectFiles and
        /// OpenDirSelectFiles2 read it on every call.
        /// </summary>
        public static string TranslateFileFormats = ".doc,.docx,.xls,.xlsx,.ppt,.pptx,.bmp,.jpeg,.jpg,.gif,.jfif,.jp2,.png,.tif,.tiff,.txt,.odt,.pdf";
        /// <summary>
        /// Seven label and pattern pairs separated by '|'; the text group holds both .txt and .odt.
        /// </summary>
        private static string TranslateFileFilter = "All supported files or directories|*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.bmp;*.jpeg;*.jpg;*.gif;*.jfif;*.jp2;*.png;*.tif;*.tiff;*.txt;*.odt;*.pdf;|Word files or directories|*.doc;*.docx|Excel files or directories|*.xls;*.xlsx|Ppt files or directories|*.ppt;*.pptx|Image files or directories|*.bmp;*.jpeg;*.jpg;*.gif;*.jfif;*.jp2;*.png;*.tif;*.tiff|Text files or directories|*.txt;*.odt|Pdf or directories|*.pdf;";
        /// <summary>
        /// Same patterns as TranslateFileFilter, with each label replaced by a placeholder that the
        /// callers fill with localized text.
        /// </summary>
        private static string TranslateFileFilter2 = "{0}|*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.bmp;*.jpeg;*.jpg;*.gif;*.jfif;*.jp2;*.png;*.tif;*.tiff;*.txt;*.odt;*.pdf;|{1}|*.doc;*.docx|{2}|*.xls;*.xlsx|{3}|*.ppt;*.pptx|{4}|*.bmp;*.jpeg;*.jpg;*.gif;*.jfif;*.jp2;*.png;*.tif;*.tiff|{5}|*.txt;*.odt|{6}|*.pdf;";
        private static Dictionary<FileType, string> FileTypeExtessions = new Dictionary<FileType, string>();

        public enum FileTranslateMode
        {
            //基本
            Basic,
            //高级
            Advanced,
            // No source document needed
            NoNeedSource,

        }
    }
}
