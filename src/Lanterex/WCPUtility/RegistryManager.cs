/*
 * Static helpers that read from the registry below a key the caller supplies. Each helper opens
 * the named subkey with the single-argument OpenSubKey, which opens it read-only. It then checks
 * that the subkey exists, lists its subkey names, or reads one value. The opened subkey is closed
 * in a finally block, while the caller's key stays open. Bad arguments give false or null without
 * any registry access. Exceptions are written to the console and turned into the same false or
 * null result.
 */
using System;
using System.Windows.Forms;

using System.Xml.Serialization;
using System.Xml.Schema;

using System.Management;
using System.Security.Principal;

using Microsoft.Win32;

namespace Lanterex.WCPUtility
{
    public class RegistryManager
    {
        public RegistryManager() { }

        /// <summary>
        /// Returns true only when both arguments are usable and the subkey can be opened. A missing
        /// subkey, a null parent, an empty name and any exception all give false.
        /// </summary>
        public static bool RegistryKeyNameExist(RegistryKey classRegistryKey, string strSubKeyToOpenRegistry)
        {
            bool bResult = false;
            RegistryKey registryKey = null;
            try
            {
                if (classRegistryKey != null && !string.IsNullOrEmpty(strSubKeyToOpenRegistry))
                {
                    registryKey = classRegistryKey.OpenSubKey(strSubKeyToOpenRegistry);
                    if (registryKey == null)
                    {
                        bResult = false;
                    }
                    else
                    {
                        bResult = true;
                    }

                }
            }
            catch (Exception e)
            {
                bResult = false;
                System.Console.WriteLine("Exception: {0}", e.Message);
            }
            finally
            {
                if (registryKey != null)
                { 
                    registryKey.Close();
                }
            }

            return bResult;
        }

        /// <summary>
        /// Returns the direct child key names of the subkey. It returns null, not an empty array,
        /// when the subkey is missing, an argument is null or empty, or an exception occurs. A
        /// subkey with no children gives an empty array.
        /// </summary>
        public static string[] GetRegistryKeyNames(RegistryKey registryKey, string strSubKeyToOpenRegistry)
        {
            string[] strSubKeyNames = null;
            RegistryKey regSubKey = null;
            try
            {
                if (registryKey != null && !string.IsNullOrEmpty(strSubKeyToOpenRegistry))
                {
                    regSubKey = registryKey.OpenSubKey(strSubKeyToOpenRegistry);
                    if (regSubKey != null)
                    {
                        strSubKeyNames = regSubKey.GetSubKeyNames();
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception: {0}", e.Message);
            }
            finally
            {
                if (regSubKey != null)
                {
                    regSubKey.Close();
                }
            }

            return strSubKeyNames;
        }

        /// <summary>
        /// Returns the raw object from RegistryKey.GetValue, such as a string or an int. The result
        /// is null when the subkey or the value name does not exist, so callers must check for null
        /// before casting.
        /// </summary>
        public static object GetRegistryValue(RegistryKey registryKey, string strSubKeyToOpenRegistry, string strKeyToGetValue)
        {
            object registryValue = null;
            RegistryKey regSubKey = null;
            try
            {
                if (registryKey != null && !string.IsNullOrEmpty(strSubKeyToOpenRegistry)
                    && !string.IsNullOrEmpty(strKeyToGetValue))
                {
                    // Only the opened subkey is closed by the finally block, never the caller's
                    // key.
                    regSubKey = registryKey.OpenSubKey(strSubKeyToOpenRegistry);
                    if (regSubKey == null)
                    {
                        registryValue = null;
                    }
                    else
                    {
                        registryValue = regSubKey.GetValue(strKeyToGetValue);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Exception: {0}", e.Message);
            }
            finally
            {
                if (regSubKey != null)
                {
                    regSubKey.Close();
                }
            }

            return registryValue;
        }

    }
}
