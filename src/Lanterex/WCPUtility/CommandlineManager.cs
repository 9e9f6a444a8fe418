/*
 * Returns the first command-line argument after the executable path that names an existing file,
 * or an empty string when none does.
 */
using System;
using System.Security.Principal;
using System.IO;

namespace Lanterex.WCPUtility
{
    public class CommandlineManager
    {
        public static string GetFilenameFromCommandline()
        {
            string returnString = string.Empty;
            string[] rgsArgs = Environment.GetCommandLineArgs();
            if (rgsArgs.Length >= 2)
            {
                for (int i = 1; i < rgsArgs.Length; i++)
                {
                    // Arguments that are empty or not existing files are skipped; after the first
                    // match, later arguments are ignored.
                    if (!string.IsNullOrEmpty(rgsArgs[i]) && File.Exists(rgsArgs[i]))
                    {
                        returnString = rgsArgs[i];
                        break;
                    }
                }
            }
            return returnString;
        }
    }
}
