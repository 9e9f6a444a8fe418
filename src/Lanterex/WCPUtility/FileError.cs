namespace Lanterex.WCPUtility
{
    /// <summary>
    /// Result codes of the file operations
    /// </summary>
    public enum FileError
    {
        /// <summary>
        /// NoError is zero so a default-initialised result reads as success; keep it first and add
        /// new codes after the existing ones.
        /// </summary>
        NoError = 0,
        IOError,
        EmptyPathName,
        DirectoryNotFound,
        InvalidMode,
        InvalidPath,
        PathTooLong,
        NotSupported,
        FileNotFound,
        PermissionRequire,
        UnauthorizedAccess,
    }
}
