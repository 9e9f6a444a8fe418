using System;
using System.Management;

namespace Lanterex.WCPUtility
{
    public class WMIQueryManager
    {
        public WMIQueryManager()
        {
        }

        /// <summary>
        /// Uses the System.Managment library to run a WMI query against the computer's object model to find the requested data for the opperating system
        /// </summary>
        /// <param name="QueryString">The QL string used for the WMI query</param>
        /// <returns>The Managment Object for the requested data</returns>
        public static ManagementObjectCollection QueryWMI(string QueryString)
        {
            // The query always runs against the local machine's root\cimv2 namespace.
            string ComputerName = "localhost";
            ManagementObjectSearcher Searcher;
            ManagementObjectCollection Queryinstance = null;

            // WMI and Query definitions
            ObjectQuery Query;
            ConnectionOptions Connection = new ConnectionOptions();
            string Scope = "\\\\" + ComputerName + "\\root\\cimv2";
            ManagementScope MSpath = new ManagementScope(Scope, Connection);

            Query = new ObjectQuery(QueryString);
            Searcher = new ManagementObjectSearcher(MSpath, Query);
            // Failures are swallowed and reported as null, so callers must check for null before
            // enumerating.
            try
            {
                // The query may only be executed when the collection is enumerated, so some errors
                // can surface at that point instead of here.
                Queryinstance = Searcher.Get();
            }
            catch (Exception)
            {
                Queryinstance = null;
            }
            return Queryinstance;
        }
    }
}
