/*
 * Reads version-resource fields from a file on disk. Each of the four static methods makes its own
 * FileVersionInfo.GetVersionInfo call and returns one field as a string. A FileNotFoundException
 * becomes an empty string, while any other exception from the lookup reaches the caller. Nothing
 * is cached, so reading several fields repeats the lookup once per call.
 */
using System.Diagnostics;
using System.IO;

namespace Lanterex.WCPUtility
{
	public class FileInfoManager
	{
        public static string Comments(string strFileName)
        {
            string strComments = string.Empty;

            try
            {
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(strFileName);
                strComments = fileVersion.Comments;
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file and a field that is empty both come back as an empty string, so
                // callers cannot tell them apart.
                strComments = string.Empty;
            }

            return strComments;
        }
        public static string ProductName(string strFileName)
        {
            string strProductName = string.Empty;

            try
            {
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(strFileName);
                strProductName = fileVersion.ProductName;
            }
            catch (System.IO.FileNotFoundException)
            {
                strProductName = string.Empty;
            }
            return strProductName;
        }
        public static string VersionNumber(string strFileName)
        {
            string strVersionNumber = string.Empty;

            try
            {
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(strFileName);
                strVersionNumber = string.Format("{0}.{1}", fileVersion.FileMajorPart, fileVersion.FileMinorPart);
            }
            catch (System.IO.FileNotFoundException)
            {
                strVersionNumber = string.Empty;
            }

            return strVersionNumber;
        }
        public static string Copyright(string strFileName)
        {
            string strCopyright = string.Empty;

            try
            {
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(strFileName);
                strCopyright = fileVersion.LegalCopyright;
            }
            catch (System.IO.FileNotFoundException)
            {
                strCopyright = string.Empty;
            }

            return strCopyright;
        }
    }
}
