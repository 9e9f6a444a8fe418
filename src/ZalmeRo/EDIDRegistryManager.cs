/*
 * Builds EDIDRegistry entries from the Windows display device keys under HKEY_LOCAL_MACHINE. The
 * unsorted scan enumerates each device-type subkey of the DISPLAY key, then each instance subkey
 * under it. It keeps an entry only when that entry's CreateEDID call returns true. The sorted list
 * takes this result and moves entries whose IsActiveService is false behind the others.
 */
using System;
using System.Collections.Generic;
using Lanterex.WCPUtility;
using Microsoft.Win32;

namespace ZalmeRo
{
    public class EDIDRegistryManager
    {
        public const string DISPLAY_REG_SUBKEY = @"SYSTEM\CurrentControlSet\Enum\DISPLAY";

        public EDIDRegistryManager()      
        {

        }

        public List<EDIDRegistry> GetUnsortedEDIDRegistryList()
        {
            List<EDIDRegistry> edidRegistryList = null;
            string[] deviceTypeNames = RegistryManager.GetRegistryKeyNames(Registry.LocalMachine, EDIDRegistryManager.DISPLAY_REG_SUBKEY);
            // When there are no device-type keys the result is null, not an empty list, so callers
            // must check for both.
            if (deviceTypeNames != null && deviceTypeNames.Length > 0)
            {
                edidRegistryList = new List<EDIDRegistry>();
                foreach (string deviceName in deviceTypeNames)
                {

                    string deviceKey = string.Format("{0}\\{1}",EDIDRegistryManager.DISPLAY_REG_SUBKEY,deviceName);
                    string[] deviceInstanceNames = RegistryManager.GetRegistryKeyNames(Registry.LocalMachine, deviceKey);
                    // A type key that cannot be read gives no names, and the scan goes on.
                    if (deviceInstanceNames == null)
                    {
                        continue;
                    }

                    foreach (string deviceInstanceName in deviceInstanceNames)
                    {
                        if (!string.IsNullOrEmpty(deviceInstanceName))
                        {
                            // Each entry is built from its type and instance key names; empty
                            // instance names are skipped.
                            EDIDRegistry registry = new EDIDRegistry(deviceName, deviceInstanceName);
                            if (registry != null && registry.CreateEDID())
                            {
                                edidRegistryList.Add(registry);
                            }
                        }
                    }
                }
            }
            return edidRegistryList;
        }

        /// <summary>
        /// Does a stable split: active entries first, then inactive ones, each group in scan order.
        /// Example: a scan order of A (inactive), B (active), C (active) yields B, C, A.
        /// </summary>
        public List<EDIDRegistry> GetSortedEDIDRegistryList()
        {
            List<EDIDRegistry> edidSortedList = null;
            List<EDIDRegistry> edidList = GetUnsortedEDIDRegistryList();
            if (edidList != null && edidList.Count > 0)
            {
                edidSortedList = new List<EDIDRegistry>();
                List<EDIDRegistry> edidInactiveServiceList = new List<EDIDRegistry>();
                foreach (EDIDRegistry registry in edidList)
                {
                    if (registry != null)
                    {
                        if (registry.IsActiveService)
                        {
                            edidSortedList.Add(registry);
                        }
                        else
                        {
                            edidInactiveServiceList.Add(registry);
                        }
                    }
                }

                edidSortedList.AddRange(edidInactiveServiceList);
                edidList.Clear();
            }
            // Null when the scan returned null or no entries.
            return edidSortedList;
        }
    }
}
