using System;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Win32;

using Lanterex.WCPUtility;

namespace Lanterex.WCPUtility
{
    /// <summary>
    /// ProcessManager class.
    /// </summary>
    public class ProcessManager
    {
        /// <summary>
        /// Execute method that executes the given command.
        /// </summary>
        public static bool Execute(string strPathApp, string strArguments, string strVerb, bool bWait)
        {
            // Any failure while creating, starting or waiting for the process is reported as
            // false, not thrown.
            bool bSuccessful = false;

            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = strPathApp;
                    process.StartInfo.Arguments = strArguments;
                    // An empty verb uses the default action for the file, so a document path such
                    // as a help file opens in its associated program.
                    process.StartInfo.Verb = strVerb;
                    process.Start();


                    // Without bWait, true only means the process started, not that it succeeded.
                    if (bWait == true)
                        process.WaitForExit();  // wait until the process exits

                    bSuccessful = true;
                }
            }
            catch (Exception)
            {
                bSuccessful = false;
            }

            return bSuccessful;
        }


        /// <summary>
        /// LaunchHelpContents method used to load help contents file.
        /// </summary>
        public static bool LaunchHelpContents(string strHelpFilePath)
        {
            bool bLaunched = false;

            // Returns false without trying to start anything when the help file is absent.
            if (Lanterex.WCPUtility.FileManager.Exists(strHelpFilePath) == true)
                bLaunched = Execute(strHelpFilePath, string.Empty, string.Empty, false);
            else
                bLaunched = false;

            return bLaunched;
        }

        /// <summary>
        /// CheckForUpdate method used to launch the update checker program.
        /// </summary>
        public static void CheckForUpdate(string strUpdateCheckerPath)
        {
            // Start failures are ignored here; only a missing file produces a message box.
            if (Lanterex.WCPUtility.FileManager.Exists(strUpdateCheckerPath))
                Execute(strUpdateCheckerPath, string.Empty, string.Empty, false);
            else
            {
                MessageBox.Show(
                    string.Format(
                        "EDID Manager cannot find the Check Update Program: {0}.", strUpdateCheckerPath),
                    "Unable to Load the Check Update Program",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// GoToLanterexWebsite method used to go to the company website.
        /// </summary>
        public static void GoToLanterexWebsite()
        {
            OpenURL("http://www.vendor.example");
        }


        /// <summary>
        /// OpenURL method to open web site.
        /// </summary>
        public static void OpenURL(string strURLAddress)
        {
            try
            {
                // Passing a URL lets the shell open it with the default browser. Failures are
                // written to the console only, with no message box.
                Process.Start(strURLAddress);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {0}", ex.Message);
            }
        }
    }

    /// <summary>
    /// FileAssociationManager class used to associate an application with a specified file extension.
    /// </summary>
    public class FileAssociationManager
    {
        /// <summary>
        /// RegisterFileAssociation method.
        /// </summary>
        public static void RegisterFileAssociation(string strRegShellClassKey, string strExtension)
        {
            // Create the keys we will be manipulating here
            Microsoft.Win32.RegistryKey extensionRegKey = null;
            Microsoft.Win32.RegistryKey appRegKey = null;

            // Validate the extension and add a . if not supplied
            if (strExtension[0] != '.')
                strExtension = string.Format(".{0}", strExtension);

            // See if this file extension is already registered
            extensionRegKey = Registry.ClassesRoot.OpenSubKey(strExtension);
            // Perform the registration if the file extension isn't registered.
            if (extensionRegKey == null)
            {
                // open extension key
                try
                {
                    extensionRegKey = Registry.ClassesRoot.CreateSubKey(strExtension);
                    // The default value of the extension key names the class key that is created
                    // below.
                    extensionRegKey.SetValue("", strRegShellClassKey);
                }
                catch
                { }
                finally
                {
                    if( extensionRegKey != null )
                    {
                        extensionRegKey.Close();
                    }
                }


                // class sub key
                try
                {
                    string strRegShellClassPath = "Software\\Classes\\" + strRegShellClassKey;

                    // The class key is written under HKLM, which usually needs administrator
                    // rights. Errors are swallowed, so the registration may silently stay partial.
                    appRegKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(strRegShellClassPath);

                    Microsoft.Win32.RegistryKey iconsKeyForApplication = appRegKey.CreateSubKey("DefaultIcon");
                    string value = Application.ExecutablePath + ",0";
                    iconsKeyForApplication.SetValue("", value);
                    iconsKeyForApplication.Close();

                    //Create the shell key subkey, the shell\open\command subkey and set it's properties
                    Microsoft.Win32.RegistryKey openCommandKeyForApplication = appRegKey.CreateSubKey(@"Shell\Open\Command");
                    // The program's path and %1 are quoted so that paths containing spaces are
                    // each taken whole.
                    string temp = "\"" + Application.ExecutablePath + "\" \"%1\"";
                    openCommandKeyForApplication.SetValue("", temp);
                    openCommandKeyForApplication.Close();
                }
                catch
                { }
                finally
                {
                    if( appRegKey != null )
                    {
                        appRegKey.Close();
                    }
                }
            }
            else
            {
                extensionRegKey.Close();
            }
        }
    }
}
