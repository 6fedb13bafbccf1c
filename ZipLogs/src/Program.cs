/*
 * Collects an application's log folders into one zip on the desktop. Main first turns off console
 * Quick Edit through QuickEdit. It then takes its log name from the first .exe in the working
 * directory whose name contains neither "Logs" nor "Restart". Each folder directly under local
 * application data whose path contains that name, ignoring case, is copied by CopyEntireDir into a
 * staging folder under Documents, and that folder is zipped to a dated desktop file. WriteLine
 * prints each status line in colour.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace ZipLogs
{
    public static class QuickEdit
    {
        public const Int32 STD_INPUT_HANDLE = -10;

        private const int QuickEditMode = 64;
        private const int ExtendedFlags = 128;

        [System.Runtime.InteropServices.DllImport("Kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetStdHandle(int nStdHandle);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetConsoleWindow();

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetConsoleMode(IntPtr hConsoleHandle, out int lpMode);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetConsoleMode(IntPtr hConsoleHandle, int ioMode);

        /// <summary>
        /// 禁用快速编辑模式
        /// </summary>
        public static void DisableQuickEdit()
        {
            IntPtr conHandle = GetStdHandle(STD_INPUT_HANDLE);

            int mode;
            // If the mode cannot be read, such as when the handle is not a console, the method
            // returns and changes nothing.
            if (!GetConsoleMode(conHandle, out mode))
            {
                return;
            }

            // Clearing the flag bit alone is not enough; ENABLE_EXTENDED_FLAGS must be set too
            // or the console keeps Quick Edit on.
            mode &= ~QuickEditMode;
            // Worked example: mode 231 loses bit 64 to become 167, and bit 128 is already set, so
            // 167 is written.
            mode |= ExtendedFlags;

            SetConsoleMode(conHandle, mode);
        }

        /// <summary>
        /// 启用快速编辑
        /// </summary>
        public static void EnableQuickEdit()
        {
            IntPtr conHandle = GetStdHandle(STD_INPUT_HANDLE);
            int mode;
            if (!GetConsoleMode(conHandle, out mode))
            {
                return;
            }

            // Both bits are added and every other flag is kept, so mode 7 becomes 7 | 192 = 199.
            mode |= QuickEditMode | ExtendedFlags;

            SetConsoleMode(conHandle, mode);
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            //禁用快速编辑模式
            QuickEdit.DisableQuickEdit();

            var dir = new DirectoryInfo(Environment.CurrentDirectory);

            // Contains is case-sensitive, so a name holding "logs" in lower case is not excluded.
            // FirstOrDefault yields null when nothing passes the filter.
            var exe = dir.GetFiles("*.exe", SearchOption.TopDirectoryOnly).Where(T => !T.Name.Contains("Logs") && !T.Name.Contains("Restart")).ToList().FirstOrDefault();
            var logName = string.Empty;
            if (exe != null)
            {
                logName = Path.GetFileNameWithoutExtension(exe.Name);
            }

            // With no usable executable, the process ends with code -1 before anything is printed
            // or created.
            if (logName == string.Empty)
            {
                Environment.Exit(-1);
            }

            WriteLine("Get Log Paths..." + logName);

            // Only immediate subfolders are searched, and the test is a substring match on the
            // whole upper-cased path, so a log name of Foo also matches a folder named FooBar.
            var paths = Directory.EnumerateDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)).ToList().Where(T => T.ToUpper().Contains(logName?.ToUpper() ?? "")).ToList();

            // The zip name is today's date as yyyyMMdd, an underscore and the log name, so every
            // run on one day targets the same path.
            var toDesktop = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), $"{DateTime.Today.ToLocalTime().ToString("yyyyMMdd")}_{logName}.zip");
            // The staging folder is Documents\<logName>, and it is also the root that gets zipped.
            var copytmp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), logName ?? "");

            if (!Directory.Exists(copytmp))
            {
                Directory.CreateDirectory(copytmp);
            }

            // With no matches, the program waits for a key and exits with -1, leaving the staging
            // folder it just created.
            if (paths.Count == 0)
            {
                WriteLine("logs not found！", forecolor: ConsoleColor.Red);
                WriteLine("press any key to exit！", forecolor: ConsoleColor.Red);
                Console.ReadKey();
                Environment.Exit(-1);
            }

            try
            {
                paths.ForEach(path =>
                {
                    // Each source is staged under its last path segment.
                    var tmp = Path.Combine(copytmp, Path.GetFileName(path));
                    //临时目录
                    if (!Directory.Exists(tmp))
                    {
                        Directory.CreateDirectory(tmp);
                    }

                    CopyEntireDir(path, tmp);
                    WriteLine("Copy Log Paths..." + Path.GetFileName(path));
                });

                //Waiting For COPY
                while (true)
                {
                    if (paths.All(path => Directory.Exists(Path.Combine(copytmp, Path.GetFileName(path)))))
                    {
                        break;
                    }
                }

                if (Directory.Exists(toDesktop))
                {
                    File.Delete(toDesktop);
                }

                // An older zip at that path is removed first, because CreateFromDirectory throws
                // when the destination file exists.
                if (File.Exists(toDesktop))
                {
                    File.Delete(toDesktop);
                    WriteLine("Delete Exists Logs On DeskTop...");
                }

                // Passing false puts the staged subfolders at the zip root, and entry names are
                // written as UTF-8 so non-ASCII names survive.
                ZipFile.CreateFromDirectory(copytmp, toDesktop, CompressionLevel.Optimal, false, Encoding.UTF8);
                WriteLine("Successed!->" + toDesktop, forecolor: ConsoleColor.DarkGreen);
                WriteLine("Enter any key to open the zip logs's location！", forecolor: ConsoleColor.Red);
                Console.ReadKey();
                // Explorer's /select switch opens the desktop with the new zip highlighted; the
                // path is quoted in case it has spaces.
                System.Diagnostics.Process.Start("Explorer", $"/select,\"{toDesktop}\"");
            }
            catch (Exception e)
            {
                // Any failure here, such as a locked log file or denied access, is reported with
                // the exception message.
                WriteLine("Failed! Please turn off the anti-virus software or upgrade the user authorization level and try again！" + e.Message, forecolor: ConsoleColor.Red);
                Console.ReadKey();
            }
        }

        public static void CopyEntireDir(string sourcePath, string destPath)
        {
            // Folders are created before files so every copy has its target directory. Each path
            // is mapped by replacing every occurrence of sourcePath with destPath.
            string[] directories = Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories);
            foreach (string dirPath in directories)
            {
                Directory.CreateDirectory(dirPath.Replace(sourcePath, destPath));
            }

            string[] files = Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories);
            foreach (string file in files)
            {
                // Staged files from earlier runs are overwritten. Staged files no longer present
                // in the source remain and end up in the zip.
                File.Copy(file, file.Replace(sourcePath, destPath), overwrite: true);
            }
        }

        /// <summary>
        /// The colours apply to this line only; afterwards the console is set to white on black,
        /// not to its previous colours.
        /// </summary>
        public static void WriteLine(string msg, ConsoleColor forecolor = ConsoleColor.White, ConsoleColor backcolor = ConsoleColor.Black)
        {
            Console.ForegroundColor = forecolor;
            Console.BackgroundColor = backcolor;
            Console.WriteLine(msg);
            Console.ForegroundColor = ConsoleColor.White;
            Console.BackgroundColor = ConsoleColor.Black;
        }
    }
}
