/*
 * Info and Error both pass to Write, which builds one line with the local time to the millisecond
 * and the level in brackets, adds the exception's text on the following lines when one is given,
 * and appends it under a lock.
 */
using System;
using System.IO;
using System.Reflection;

namespace Lib.Log
{
    /// <summary>
    /// Appends lines to a daily file in "%LOCALAPPDATA%\{program name}\Logs", the folder that
    /// ZipLogs collects.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Held while the folder is created and the line appended, so lines from threads of this
        /// process do not mix.
        /// </summary>
        private static readonly object Sync = new object();

        /// <summary>
        /// Worked out once, when the class is first used; "Client" names the folder when there is
        /// no entry assembly.
        /// </summary>
        private static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Assembly.GetEntryAssembly()?.GetName().Name ?? "Client", "Logs");

        public static void Info(string message)
        {
            Write("INFO", message, null);
        }

        public static void Info(string message, Exception exception)
        {
            Write("INFO", message, exception);
        }

        public static void Error(string message, Exception exception)
        {
            Write("ERROR", message, exception);
        }

        private static void Write(string level, string message, Exception exception)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{(exception == null ? "" : Environment.NewLine + exception)}{Environment.NewLine}";
            lock (Sync)
            {
                // Creates the folder on each write and does nothing if it exists, so a deleted
                // folder is made again.
                Directory.CreateDirectory(Folder);
                System.IO.File.AppendAllText(Path.Combine(Folder, DateTime.Now.ToString("yyyyMMdd") + ".log"), line);
            }
        }
    }
}
