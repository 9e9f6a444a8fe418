/*
 * Launches the system information tool by trying up to three places in turn. The first is a full
 * path read from one HKLM registry value. The second is a folder read from another HKLM value,
 * joined with MSInfo32.exe. The last is the bare executable name, left to the search path. A later
 * attempt runs only when no earlier one reported a started process, and the return value says
 * whether any attempt did.
 */
using Microsoft.Win32;
using System.IO;

namespace Lanterex.WCPUtility
{
    public class SystemMSInfoManager
    {
        public bool ShowSystemInfoDlg()
        {
            string sArgs = string.Empty;
            string sVerb = string.Empty;
            // Passed as the wait flag to every Execute call below.
            bool bWaitToCompl = false;
            bool bProcessStarted = false;

            // 32-bit OS
            string sSharedTools = (string)RegistryManager.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Shared Tools\MSInfo", "Path");
            // A registry value that is missing, empty or names no existing file skips this attempt
            // and falls through to the next.
            if (!string.IsNullOrEmpty(sSharedTools) && FileManager.Exists(sSharedTools))
            {
                bProcessStarted = ProcessManager.Execute(sSharedTools, sArgs, sVerb, bWaitToCompl);
            }

            // 64-bit OS
            if (!bProcessStarted)
            {
                sSharedTools = (string)RegistryManager.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Shared Tools Location", "MSInfo");
                if (!string.IsNullOrEmpty(sSharedTools))
                {
                    // The second registry value holds a folder, so the executable name is appended
                    // before the existence check.
                    sSharedTools = Path.Combine(sSharedTools, "MSInfo32.exe");
                    if (FileManager.Exists(sSharedTools))
                    {
                        bProcessStarted = ProcessManager.Execute(sSharedTools, sArgs, sVerb, bWaitToCompl);
                    }
                }
            }

            // last resort, depend on search paths
            if (!bProcessStarted)
            {
                bProcessStarted = ProcessManager.Execute("MSInfo32.exe", sArgs, sVerb, bWaitToCompl);
            }

            return bProcessStarted;
        }
    }
}
