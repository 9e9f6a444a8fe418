namespace Lanterex.WCPUtility
{
    /// <summary>
    /// Query strings used to query WMI information. 
    /// </summary>
    /// <remarks>
    /// Using Microsoft's WMI Code Creator might be useful in using these query strings.
    /// The tool can be downloaded here: https://www.microsoft.com/en-us/download/details.aspx?id=8572
    /// </remarks>
    public static class WMIQueryString
    {
        /// <summary>
        /// Each string selects every instance and every property of one WMI class, so results can
        /// be large; narrow the SELECT list if only a few properties are read.
        /// </summary>
        public const string Processor = "SELECT * FROM Win32_Processor";

        public const string OperatingSystem = "SELECT * FROM Win32_OperatingSystem";

        public const string ComputerSystem = "SELECT * FROM Win32_ComputerSystem";

        public const string VideoController = "SELECT * FROM Win32_VideoController";

        public const string DisplayConfiguration = "SELECT * FROM Win32_DisplayConfiguration";

        public const string USBController = "SELECT * FROM Win32_USBController";

        public const string DesktopMonitor = "SELECT * FROM Win32_DesktopMonitor";

        /// <summary>
        /// Win32_SystemDriver lists all installed drivers, which is typically the slowest of these
        /// queries to enumerate.
        /// </summary>
        public const string SystemDriver = "SELECT * FROM Win32_SystemDriver";
    }
}
