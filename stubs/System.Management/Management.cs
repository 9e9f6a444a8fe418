// STAND-IN, not part of the program: a small System.Management for Mono, whose own one throws
// NotImplementedException in the ManagementObjectSearcher constructor. It holds only what
// Lanterex.WCPUtility.WMIQueryManager.QueryWMI calls. Get() answers "SELECT * FROM <class>":
// Win32_OperatingSystem, Win32_ComputerSystem and Win32_Processor (one instance for each processor)
// with what the .NET Environment tells of this machine; the other classes that WMIQueryString
// names with no instances; anything else with a ManagementException.
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Has no members in this stub. The real ConnectionOptions carries settings such as Username,
    /// Password and Impersonation.
    /// </summary>
    public class ConnectionOptions
    {
    }

    public class ManagementScope
    {
        /// <summary>
        /// The path and options are dropped here, unlike in the real ManagementScope, which keeps
        /// them for connecting to that namespace.
        /// </summary>
        public ManagementScope(string path, ConnectionOptions options)
        {
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; private set; }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> mProperties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            mProperties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!mProperties.TryGetValue(propertyName, out value))
                {
                    throw new ManagementException("Not found");
                }
                return value;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> mObjects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            mObjects = objects;
        }

        public int Count
        {
            get { return mObjects.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return mObjects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        static readonly string[] EmptyClasses = { "Win32_VideoController", "Win32_DisplayConfiguration", "Win32_USBController", "Win32_DesktopMonitor", "Win32_SystemDriver" };

        readonly ObjectQuery mQuery;

        /// <summary>
        /// The scope is not kept, so Get answers from this process's Environment instead of
        /// querying the namespace the scope names, as the real searcher does.
        /// </summary>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            mQuery = query;
        }

        public ManagementObjectCollection Get()
        {
            Match match = Regex.Match(mQuery.QueryString ?? string.Empty, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new ManagementException("Invalid query");
            }
            string className = match.Groups[1].Value;
            List<ManagementObject> objects = new List<ManagementObject>();
            if (string.Equals(className, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                objects.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Caption", Environment.OSVersion.VersionString },
                    { "Version", Environment.OSVersion.Version.ToString() },
                    { "CSName", Environment.MachineName },
                    { "OSArchitecture", Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit" },
                    { "SystemDirectory", Environment.SystemDirectory },
                }));
            }
            else if (string.Equals(className, "Win32_ComputerSystem", StringComparison.OrdinalIgnoreCase))
            {
                objects.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Name", Environment.MachineName },
                    { "Domain", Environment.UserDomainName },
                    { "UserName", Environment.UserName },
                    { "NumberOfLogicalProcessors", (uint)Environment.ProcessorCount },
                }));
            }
            else if (string.Equals(className, "Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                for (int i = 0; i < Environment.ProcessorCount; i++)
                {
                    objects.Add(new ManagementObject(new Dictionary<string, object>
                    {
                        { "DeviceID", "CPU" + i },
                        { "AddressWidth", (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32) },
                        { "SystemName", Environment.MachineName },
                    }));
                }
            }
            else if (Array.FindIndex(EmptyClasses, name => string.Equals(name, className, StringComparison.OrdinalIgnoreCase)) < 0)
            {
                throw new ManagementException("Invalid class");
            }
            return new ManagementObjectCollection(objects);
        }
    }
}
