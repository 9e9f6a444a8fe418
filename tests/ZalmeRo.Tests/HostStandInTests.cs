/*
 * Checks the Lanterex.WCPUtility helpers that reach the host system against what this machine
 * reports. WMI query results are compared with values from Environment. The system information
 * viewer is looked up through PATH and two registry locations. PrintManager is run against a PDF
 * printer whose output folder is polled. The tests change process-wide state (PATH,
 * HKEY_LOCAL_MACHINE keys, the next dialog answer set through Dialogs) and call external commands
 * such as lpstat and pdftotext, so each test sets up that state itself before calling the code
 * under test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using Lanterex.WCPUtility;
using Microsoft.Win32;
using Xunit;

namespace ZalmeRo.Tests
{
    public class HostStandInTests
    {
        /// <summary>Where the PDF printer puts its files (the Out line that .ci/run writes into cups-pdf.conf).</summary>
        static readonly string PdfFolder = Path.Combine("/var/spool/cups-pdf", Environment.UserName);

        /// <summary>
        /// Runs a program without a shell and returns everything it wrote to standard output.
        /// Output is read to the end before WaitForExit, so a child that fills the pipe cannot
        /// block while the test waits for it to exit.
        /// </summary>
        static string Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void QueryWMIAnswersFromThisMachine()
        {
            // The test expects one processor entry for each processor counted by
            // Environment.ProcessorCount, and exactly one operating system entry, named after this
            // machine.
            ManagementObjectCollection processors = WMIQueryManager.QueryWMI(WMIQueryString.Processor);
            Assert.Equal(Environment.ProcessorCount, processors.Count);

            ManagementObjectCollection system = WMIQueryManager.QueryWMI(WMIQueryString.OperatingSystem);
            foreach (ManagementObject os in system)
                Assert.Equal(Environment.MachineName, os["CSName"]);
            Assert.Equal(1, system.Count);

            // No monitor entries are expected here, and a malformed query with nothing after FROM
            // yields null rather than throwing.
            Assert.Equal(0, WMIQueryManager.QueryWMI(WMIQueryString.DesktopMonitor).Count);
            Assert.Null(WMIQueryManager.QueryWMI("SELECT Name FROM"));
        }

        [Fact]
        public void SystemInfoViewerIsFoundInEachPlace()
        {
            string dir = EdidSample.Dir("msinfo");
            string path = Environment.GetEnvironmentVariable("PATH");
            // Both registry locations are cleared and PATH is narrowed to system folders, so the
            // first call finds no viewer anywhere and returns false.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Shared Tools", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Shared Tools Location", false);
            SystemMSInfoManager info = new SystemMSInfoManager();
            try
            {
                Environment.SetEnvironmentVariable("PATH", "/usr/bin:/bin");
                Assert.False(info.ShowSystemInfoDlg());

                // Each pass adds one more way to find a script named MSInfo32.exe that writes its
                // arguments to place.txt, and earlier settings stay in place. A pass only succeeds
                // if its own lookup is tried ahead of the ones set before it, because only then
                // does its own file appear.
                foreach (string place in new[] { "search", "location", "path" })
                {
                    string folder = Path.Combine(dir, place);
                    Directory.CreateDirectory(folder);
                    string viewer = LanterexTests.Script(folder, "MSInfo32.exe", Path.Combine(dir, place + ".txt"));
                    if (place == "search") Environment.SetEnvironmentVariable("PATH", folder + ":/usr/bin:/bin");
                    if (place == "location") Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Shared Tools Location", "MSInfo", folder);
                    if (place == "path") Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Shared Tools\MSInfo", "Path", viewer);

                    Assert.True(info.ShowSystemInfoDlg());
                    Assert.True(LanterexTests.WaitFor(Path.Combine(dir, place + ".txt")));
                }
            }
            finally
            {
                // Only PATH is restored; the Shared Tools registry values written above remain
                // after the test.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void PrintsTheTextOnThePdfPrinterAndNothingOnCancel()
        {
            // Counts PDFs already in the folder, so files left by earlier runs are not taken for
            // this test's output.
            int before = Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf").Length : 0;
            PrintManager printer = new PrintManager("EDID report of TESTMON");

            // Each answer is set just before the PrintDocument call whose dialog it should answer:
            // the first print is cancelled, the second accepted.
            Dialogs.Answer(dialog => Dialogs.Click(dialog, (Button)dialog.CancelButton));
            printer.PrintDocument();
            Dialogs.Answer(dialog => Dialogs.Click(dialog, (Button)dialog.AcceptButton));
            printer.PrintDocument();

            // Jobs print in order: one new PDF once the queue is empty means the cancelled one printed
            // nothing.
            string[] pdfs = new string[0];
            // Polls every 100 ms for at most 300 rounds (about 30 seconds), until more PDFs exist
            // than before and lpstat -o lists no queued jobs.
            for (int i = 0; i < 300 && (pdfs.Length <= before || Run("lpstat", "-o") != ""); i++)
            {
                Thread.Sleep(100);
                pdfs = Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf") : pdfs;
            }
            Assert.Equal(before + 1, pdfs.Length);
            // Sorting by last write time puts the newest PDF last; that file is the one this test
            // printed. The trailing "-" makes pdftotext write the text to standard output.
            Array.Sort(pdfs, (x, y) => File.GetLastWriteTimeUtc(x).CompareTo(File.GetLastWriteTimeUtc(y)));
            string text = Run("pdftotext", pdfs[pdfs.Length - 1] + " -");
            Assert.Contains("EDID report of TESTMON", text);
        }
    }
}
