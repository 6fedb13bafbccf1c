/*
 * These tests run ZipLogs.exe as a Mono child process against a temporary layout. The layout has a
 * client folder holding an empty App.exe as the working directory, and a fake HOME with a Desktop
 * and an unrelated folder under .local/share. RunZipLogs finds the built program by rewriting the
 * test's own output path and puts the Explorer stubs first on PATH. It then answers the prompts
 * and returns the exit code and everything the program printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// Runs ZipLogs under Mono as the README starts it, from a folder holding App.exe, with HOME
    /// pointed at a temporary folder.
    /// </summary>
    public class ZipLogsTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "ziplogs-" + Guid.NewGuid().ToString("N"));
        private string Home => Path.Combine(_root, "home");
        /// <summary>
        /// Under Mono on Unix, LocalApplicationData is ~/.local/share when XDG_DATA_HOME is unset,
        /// which is why the run removes that variable.
        /// </summary>
        private string LocalAppData => Path.Combine(Home, ".local", "share");

        public ZipLogsTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "client"));
            File.WriteAllText(Path.Combine(_root, "client", "App.exe"), "");
            Directory.CreateDirectory(Path.Combine(Home, "Desktop"));
            // The second test reports that no logs were found even with this folder present, so it
            // does not count as a log folder.
            Directory.CreateDirectory(Path.Combine(LocalAppData, "Other"));
        }

        public void Dispose() => Directory.Delete(_root, true);

        private (int exitCode, string output) RunZipLogs()
        {
            // The test's output folder with the part's folder in place of the tests' one.
            var binDir = AppDomain.CurrentDomain.BaseDirectory;
            // For example, …/tests/Client.Tests/bin/Debug/ becomes …/ZipLogs/bin/Debug/.
            var exe = binDir.Replace(Path.Combine("tests", "Client.Tests"), "ZipLogs");
            // The stubs folder sits beside tests, at the prefix cut off before tests/Client.Tests.
            var stubs = Path.Combine(binDir.Substring(0, binDir.IndexOf(Path.Combine("tests", "Client.Tests"))), "stubs", "Explorer");
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(exe, "ZipLogs.exe")}\"")
            {
                WorkingDirectory = Path.Combine(_root, "client"),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["HOME"] = Home;
            start.EnvironmentVariables.Remove("XDG_DATA_HOME");
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            // Commands in the stubs folder are found before any of the same name elsewhere on
            // PATH.
            start.EnvironmentVariables["PATH"] = stubs + Path.PathSeparator + start.EnvironmentVariables["PATH"];
            using (var process = Process.Start(start))
            {
                // One key for each "press any key" prompt.
                process.StandardInput.Write("  ");
                // Closing input makes any further read for a key hit end of input instead of
                // waiting.
                process.StandardInput.Close();
                // Output is read asynchronously before waiting, so a full pipe cannot stall the
                // child and block WaitForExit.
                var output = process.StandardOutput.ReadToEndAsync();
                Assert.True(process.WaitForExit(60000) && output.Wait(60000), "ZipLogs did not end");
                return (process.ExitCode, output.Result);
            }
        }

        [Fact]
        public void ZipsEveryLogFolderOntoTheDesktop()
        {
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(LocalAppData, "AppLogs", "2024")).FullName, "a.log"), "a");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(LocalAppData, "my.app")).FullName, "b.log"), "b");
            var zip = Path.Combine(Home, "Desktop", $"{DateTime.Today:yyyyMMdd}_App.zip");
            // A same-day file with this name already exists; ZipFile opening it afterwards shows
            // the program replaced it with a real archive.
            File.WriteAllText(zip, "the same day's earlier zip");

            var (exitCode, output) = RunZipLogs();

            Assert.Equal(0, exitCode);
            Assert.Contains("Successed!->" + zip, output);
            using (var archive = ZipFile.OpenRead(zip))
            {
                // Directory entries have an empty Name and are skipped, and an ordinal sort makes
                // the comparison independent of archive order.
                var entries = archive.Entries.Where(e => e.Name != "").Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal);
                Assert.Equal(new[] { "AppLogs/2024/a.log", "my.app/b.log" }, entries);
            }
        }

        [Fact]
        public void WithoutLogFoldersEndsWithMinusOne()
        {
            var (exitCode, output) = RunZipLogs();

            Assert.Contains("logs not found", output);
            // -1 as a Unix exit status.
            Assert.Equal(255, exitCode);
            // With no log folders, nothing at all is written to the Desktop.
            Assert.Empty(Directory.GetFiles(Path.Combine(Home, "Desktop")));
        }
    }
}
