/*
 * Exercises the static helpers of Lanterex.WCPUtility. These cover file I/O that reports FileError
 * codes, open and save dialogs, finding a file among the command-line arguments, version-resource
 * reads, registry reads, file association, and launching programs. Script and WaitFor are shared
 * with HostStandInTests. Script writes an executable shell script that records its arguments in a
 * file, and WaitFor polls for that file, because programs started without waiting finish at their
 * own pace. Dialogs supplies answers to the modal dialogs the code under test opens, and
 * EdidSample.Dir gives each test a fresh temporary folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Lanterex.WCPUtility;
using Microsoft.Win32;
using Xunit;

namespace ZalmeRo.Tests
{
    public class LanterexTests
    {
        /// <summary>An executable shell script that writes its arguments to a file.</summary>
        internal static string Script(string dir, string name, string output)
        {
            // The output path is embedded in single quotes inside the script, so it must not
            // itself contain a single quote. chmod is awaited so the script is executable before
            // its path is returned.
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "#!/bin/sh\necho \"$@\" > '" + output + "'\n");
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        internal static bool WaitFor(string path)
        {
            // Checks up to 100 times, 100 ms apart, for about 10 seconds in all. The final
            // File.Exists decides the result, so a file that arrives during the last sleep still
            // counts.
            for (int i = 0; i < 100 && !File.Exists(path); i++) Thread.Sleep(100);
            return File.Exists(path);
        }

        [Fact]
        public void FileManagerReadsWritesAndReportsErrors()
        {
            string dir = EdidSample.Dir("filemanager");
            // GenerateDefaultFile joins folder, name and extension into dir/edid.bin without
            // creating the file, as the next assertion shows.
            string path = FileManager.GenerateDefaultFile(dir, "edid", "bin");
            Assert.Equal(Path.Combine(dir, "edid.bin"), path);
            Assert.False(FileManager.Exists(path));

            FileManager file = new FileManager();
            Assert.Equal(FileError.NoError, file.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None));
            Assert.True(file.Write(new byte[] { 1, 2, 3, 4, 5 }, 0, 5));
            Assert.Equal(5, file.Length);
            // Five bytes are written, then a seek to 2 leaves 3 bytes. A read asking for 8 returns
            // 3 and leaves Position at 5, and a further read at the end returns 0.
            Assert.Equal(2, file.Seek(2, SeekOrigin.Begin));
            byte[] read = new byte[8];
            Assert.Equal(3, file.Read(read, 0, 8));
            Assert.Equal(5, file.Position);
            Assert.Equal(0, file.Read(read, 0, 8));
            file.Close();
            Assert.True(FileManager.Exists(path));
            Assert.False(FileManager.Exists(""));

            // After a failed Open the manager acts as if closed: Length and Read give 0 and Write
            // returns false.
            Assert.Equal(FileError.FileNotFound, file.Open(Path.Combine(dir, "missing.bin"), FileMode.Open, FileAccess.Read, FileShare.None));
            Assert.Equal(0, file.Length);
            Assert.Equal(0, file.Read(read, 0, 8));
            Assert.False(file.Write(read, 0, 8));
            // /dev/full opens without error, but every write to it fails with a full-disk error,
            // which Write reports as false.
            Assert.Equal(FileError.NoError, file.Open("/dev/full", FileMode.Open, FileAccess.Write, FileShare.None));
            Assert.False(file.Write(read, 0, 8));
            file.Close();
            // Each bad input maps to its own code. Null gives EmptyPathName and "" gives
            // InvalidPath. A missing parent folder gives DirectoryNotFound, a 300-character name
            // PathTooLong, the undefined FileMode value 99 InvalidMode, and opening a directory
            // UnauthorizedAccess.
            Assert.Equal(FileError.EmptyPathName, file.Open(null, FileMode.Open, FileAccess.Read, FileShare.None));
            Assert.Equal(FileError.InvalidPath, file.Open("", FileMode.Open, FileAccess.Read, FileShare.None));
            Assert.Equal(FileError.DirectoryNotFound, file.Open(Path.Combine(dir, "no", "edid.bin"), FileMode.Open, FileAccess.Read, FileShare.None));
            Assert.Equal(FileError.PathTooLong, file.Open(Path.Combine(dir, new string('a', 300)), FileMode.Create, FileAccess.Write, FileShare.None));
            Assert.Equal(FileError.InvalidMode, file.Open(path, (FileMode)99, FileAccess.Read, FileShare.None));
            Assert.Equal(FileError.UnauthorizedAccess, file.Open(dir, FileMode.Open, FileAccess.Read, FileShare.None));
        }

        [Fact]
        public void FileDialogsReturnTheChosenPathOrEmpty()
        {
            string dir = EdidSample.Dir("dialogs");
            string path = EdidSample.Write(dir, "monitor.bin", EdidSample.BaseBlock(true, 0));

            // AnswerFile sets the path the next file dialog returns. With null, both
            // OpenFileDialog and SaveFileDialog return an empty string, never null.
            Dialogs.AnswerFile(path);
            Assert.Equal(path, FileManager.OpenFileDialog("Open", null));
            Dialogs.AnswerFile(null);
            Assert.Equal("", FileManager.OpenFileDialog("Open", null));
            Dialogs.AnswerFile(Path.Combine(dir, "saved.bin"));
            Assert.Equal(Path.Combine(dir, "saved.bin"), FileManager.SaveFileDialog("monitor.bin", null));
            Dialogs.AnswerFile(null);
            Assert.Equal("", FileManager.SaveFileDialog("monitor.bin", null));
        }

        [Fact]
        public void CommandLineGivesTheFirstArgumentThatIsAFile()
        {
            // Reuses the test process's own arguments. In the fresh, empty current folder none of
            // them names a file, so the first lookup returns "". Creating files named like the
            // last and the third-from-last arguments makes both exist, and the earlier one is
            // expected. The test needs at least three arguments.
            string[] args = Environment.GetCommandLineArgs();
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = EdidSample.Dir("commandline");
            try
            {
                Assert.Equal("", CommandlineManager.GetFilenameFromCommandline());
                File.WriteAllText(args[args.Length - 1], "");
                File.WriteAllText(args[args.Length - 3], "");
                Assert.Equal(args[args.Length - 3], CommandlineManager.GetFilenameFromCommandline());
            }
            finally
            {
                // The current directory is process-wide, so it is restored even when an assertion
                // fails.
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void FileInfoReadsTheVersionResource()
        {
            // Reads the test assembly's own version resource. A path that does not exist gives an
            // empty version number rather than an exception.
            string assembly = typeof(LanterexTests).Assembly.Location;

            Assert.Equal("Tests of ZalmeRo", FileInfoManager.Comments(assembly));
            Assert.Equal("ZalmeRo Tests", FileInfoManager.ProductName(assembly));
            Assert.Equal("2.5", FileInfoManager.VersionNumber(assembly));
            Assert.Equal("Copyright (c) ZalmeRo tests", FileInfoManager.Copyright(assembly));
            Assert.Equal("", FileInfoManager.VersionNumber(assembly + ".missing"));
        }

        [Fact]
        public void RegistryManagerReadsKeysAndValues()
        {
            // Leftover keys are deleted first, so only the Monitor key, its EDID value and the
            // Control subkey exist.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\ZalmeRoTests", false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ZalmeRoTests\Monitor"))
            {
                key.SetValue("EDID", new byte[] { 0, 0xFF });
                key.CreateSubKey("Control").Close();
            }

            Assert.True(RegistryManager.RegistryKeyNameExist(Registry.CurrentUser, @"Software\ZalmeRoTests\Monitor\Control"));
            Assert.False(RegistryManager.RegistryKeyNameExist(Registry.CurrentUser, @"Software\ZalmeRoTests\Missing"));
            // Subkey names come back lower-cased: the key was created as Control and is listed as
            // control. A missing key gives null, not an empty array.
            Assert.Equal(new[] { "control" }, RegistryManager.GetRegistryKeyNames(Registry.CurrentUser, @"Software\ZalmeRoTests\Monitor"));
            Assert.Null(RegistryManager.GetRegistryKeyNames(Registry.CurrentUser, @"Software\ZalmeRoTests\Missing"));
            Assert.Equal(new byte[] { 0, 0xFF }, RegistryManager.GetRegistryValue(Registry.CurrentUser, @"Software\ZalmeRoTests\Monitor", "EDID"));
            Assert.Null(RegistryManager.GetRegistryValue(Registry.CurrentUser, @"Software\ZalmeRoTests\Monitor", "Missing"));
            // A null root key gives null instead of throwing.
            Assert.Null(RegistryManager.GetRegistryValue(null, @"Software\ZalmeRoTests\Monitor", "EDID"));
        }

        [Fact]
        public void FileAssociationRegistersANewExtensionOnly()
        {
            // Both the extension key and the class key are removed, so the first registration
            // starts from nothing.
            Registry.ClassesRoot.DeleteSubKeyTree(".zedid", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Classes\ZalmeRo.EDID", false);

            // The extension is passed without its dot and registered as .zedid. The class gets the
            // executable as its icon (index 0) and an Open command that passes the quoted file
            // path.
            FileAssociationManager.RegisterFileAssociation("ZalmeRo.EDID", "zedid");
            Assert.Equal("ZalmeRo.EDID", Registry.ClassesRoot.OpenSubKey(".zedid").GetValue(""));
            Assert.Equal(Application.ExecutablePath + ",0", Registry.LocalMachine.OpenSubKey(@"Software\Classes\ZalmeRo.EDID\DefaultIcon").GetValue(""));
            Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", Registry.LocalMachine.OpenSubKey(@"Software\Classes\ZalmeRo.EDID\Shell\Open\Command").GetValue(""));

            // A second registration for an extension that already exists, this time given with its
            // dot, changes nothing and creates no key for the new class.
            FileAssociationManager.RegisterFileAssociation("Other.Class", ".zedid");
            Assert.Equal("ZalmeRo.EDID", Registry.ClassesRoot.OpenSubKey(".zedid").GetValue(""));
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\Classes\Other.Class"));
        }

        [Fact]
        public void ProcessManagerStartsProgramsAndUpdateChecker()
        {
            string dir = EdidSample.Dir("process");
            string output = Path.Combine(dir, "args.txt");
            // The script echoes its arguments followed by a newline. A missing script and a
            // missing help file both make the call return false.
            Assert.True(ProcessManager.Execute(Script(dir, "program.sh", output), "one two", "", true));
            Assert.Equal("one two\n", File.ReadAllText(output));
            Assert.False(ProcessManager.Execute(Path.Combine(dir, "missing.sh"), "", "", true));
            Assert.False(ProcessManager.LaunchHelpContents(Path.Combine(dir, "help.chm")));

            string checker = Script(dir, "checker.sh", Path.Combine(dir, "checked.txt"));
            // CheckForUpdate does not wait for the checker, so the test polls for the checker's
            // output file.
            ProcessManager.CheckForUpdate(checker);
            Assert.True(WaitFor(Path.Combine(dir, "checked.txt")));

            string caption = null;
            // When the checker cannot be started, a message box appears. The handler records its
            // caption and clicks OK so that CheckForUpdate can return.
            Dialogs.Answer(box =>
            {
                caption = box.Text;
                Dialogs.Click(box, (Button)Dialogs.Find(box, c => c is Button && c.Text == "OK"));
            });
            ProcessManager.CheckForUpdate(Path.Combine(dir, "missing.sh"));
            Assert.Equal("Unable to Load the Check Update Program", caption);
        }

        [Fact]
        public void OpenURLReportsItsFailureOnTheConsole()
        {
            // Console output is redirected into a StringWriter and restored in finally, so later
            // tests print to the real console.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                ProcessManager.OpenURL("http://localhost/");
                ProcessManager.GoToLanterexWebsite();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Counts occurrences of "Exception: " by splitting on it: 3 pieces mean 2 markers, one
            // from each of the two calls.
            Assert.Equal(2, output.ToString().Split(new[] { "Exception: " }, StringSplitOptions.None).Length - 1);
        }
    }
}
