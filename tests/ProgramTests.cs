/*
 * Runs the built QueueInstaller as a separate dotnet process and checks its exit code and standard
 * output for install, uninstall and bad arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Welvinex.DMS.VirtualPrinterClient.QueueInstaller.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// xUnit builds a fresh instance for each test, so every test gets its own empty directory
        /// and starts with nothing installed.
        /// </summary>
        private readonly string tempDir = Directory.CreateTempSubdirectory().FullName;

        private (int, string) Run(params string[] args)
        {
            var program = Path.Combine(AppContext.BaseDirectory, "QueueInstaller.dll");
            var start = new ProcessStartInfo("dotnet", args.Prepend(program)) { RedirectStandardOutput = true };
            // Points the child at this test's directory, which is where the install test later
            // expects VirtualPrinters.txt.
            start.Environment["TMPDIR"] = tempDir;
            using (var process = Process.Start(start))
            {
                // Output is read to the end before waiting, since waiting first could block if the
                // child fills the redirected pipe.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        [Fact]
        public void InstallAddsEachPrinterOnce()
        {
            Assert.Equal((0, "Installing DMS Archive...\nInstalling DMS Inbox...\n"), Run("install"));
            // The second run only passes if the first run's state persisted in the temp directory.
            Assert.Equal((0, "Skipping DMS Archive because it is already installed.\n" +
                "Skipping DMS Inbox because it is already installed.\n"), Run("install"));
            Assert.Contains("\tWelvinex.DMS.VirtualPrinterClient2.PrintHandler\t",
                File.ReadAllText(Path.Combine(tempDir, "VirtualPrinters.txt")));
        }

        [Fact]
        public void UninstallRemovesInstalledPrinters()
        {
            Run("install");
            Assert.Equal((0, "Removing DMS Archive...\nRemoving DMS Inbox...\n"), Run("uninstall"));
            Assert.Equal((0, "Skipping DMS Archive because it is not installed.\n" +
                "Skipping DMS Inbox because it is not installed.\n"), Run("uninstall"));
        }

        [Fact]
        public void BadArgumentsPrintUsage()
        {
            foreach (var args in new[] { new string[0], new[] { "repair" }, new[] { "5" } })
            {
                // An empty argument list, an unknown verb and a number all get the same usage line
                // and exit code 255.
                Assert.Equal((255, "Usage: QueueInstaller.exe install|uninstall\n"), Run(args));
            }
        }
    }
}
