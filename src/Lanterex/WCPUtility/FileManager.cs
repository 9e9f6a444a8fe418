/*
 * Wraps one FileStream behind methods that report failures as return values instead of exceptions,
 * and adds static helpers for building paths, checking files and showing the Windows Forms open
 * and save dialogs. The instance methods share the single mFileStream field. Open sets it, Read,
 * Write, Seek, Position and Length use it, and Close disposes it and sets it back to null. Calls
 * must follow that order: while no stream is open, every other instance member returns its neutral
 * value (0, false or 0 length) and does nothing else. Each failure is reduced to a FileError code,
 * a zero count, false, or -1.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Lanterex.WCPUtility
{
    public class FileManager
    {
        /// <summary>
        /// The one open stream. It is null before Open, after any failed Open, and after Close. The
        /// other instance members check for null before they use it.
        /// </summary>
        FileStream mFileStream;

        public FileManager()
        {
        }

        /// <summary>
        /// Joins the name and extension with a dot and then combines that with the folder. For
        /// example, ("out", "edid", "bin") gives "out\edid.bin" on Windows. An empty extension
        /// leaves a trailing dot, as in "edid.".
        /// </summary>
        public static string GenerateDefaultFile(string strPath, string strName, string strExtension)
        {
            string strFile = string.Format("{0}.{1}", strName, strExtension);
            string strDefaultPath = Path.Combine(strPath, strFile);
            return strDefaultPath;
        }

        /// <summary>
        /// Returns FileError.NoError once the stream is open. Each expected constructor exception
        /// maps to its own FileError value, so the caller decides from the returned code alone.
        /// </summary>
        public FileError Open(string path, FileMode mode, FileAccess access, FileShare share)
        {
            FileError error = FileError.NoError;
            try
            {
                mFileStream = new FileStream(path, mode, access, share);
            }
            catch (ArgumentNullException)
            {
                // ArgumentNullException and ArgumentOutOfRangeException derive from
                // ArgumentException, and the not-found and too-long exceptions derive from
                // IOException. C# requires these derived catches to stay above their base-type
                // catches.
                error = FileError.EmptyPathName;
                // Every failure branch clears the field, so a failed Open leaves the object in the
                // same state as before any Open.
                mFileStream = null;
            }
            catch (ArgumentOutOfRangeException)
            {
                error = FileError.InvalidMode;
                mFileStream = null;
            }
            catch (ArgumentException)
            {
                error = FileError.InvalidPath;
                mFileStream = null;
            }
            catch (NotSupportedException)
            {
                error = FileError.NotSupported;
                mFileStream = null;
            }
            catch (FileNotFoundException)
            {
                error = FileError.FileNotFound;
                mFileStream = null;
            }
            catch (DirectoryNotFoundException)
            {
                error = FileError.DirectoryNotFound;
                mFileStream = null;
            }
            catch (PathTooLongException)
            {
                error = FileError.PathTooLong;
                mFileStream = null;
            }
            catch (IOException)
            {
                error = FileError.IOError;
                mFileStream = null;
            }
            catch (System.Security.SecurityException)
            {
                error = FileError.PermissionRequire;
                mFileStream = null;
            }
            catch (UnauthorizedAccessException)
            {
                error = FileError.UnauthorizedAccess;
                mFileStream = null;
            }
            catch (Exception)
            {
                mFileStream = null;
            }

            return error;
        }

        /// <summary>
        /// Returns the number of bytes read into array starting at nOffset. A return of 0 covers
        /// end of file, no open stream, a stream that cannot be read, and every exception, so 0
        /// alone does not tell end of file from failure.
        /// </summary>
        public int Read(byte[] array, int nOffset, int nSize)
        {
            int nBytesActuallyRead = 0;
            try
            {
                // The position check skips the read at end of file. For example, a 10-byte file
                // positioned at 10 returns 0 without calling FileStream.Read.
                if (mFileStream != null && mFileStream.Position < mFileStream.Length
                    && mFileStream.CanRead)
                {
                    nBytesActuallyRead = mFileStream.Read(array, nOffset, nSize);
                }
            }
            catch (ArgumentNullException )
            {
                nBytesActuallyRead = 0;                
            }
            catch (NotSupportedException )
            {
                nBytesActuallyRead = 0;
            }
            catch (EndOfStreamException)
            {
                nBytesActuallyRead = 0;
            }
            catch (ArgumentOutOfRangeException )
            {
                nBytesActuallyRead = 0;
            }
            catch (IOException)
            {
                nBytesActuallyRead = 0;
            }
            catch (ArgumentException)
            {
                nBytesActuallyRead = 0;
            }
            catch (ObjectDisposedException)
            {
                nBytesActuallyRead = 0;
            }
            catch (Exception)
            {
                nBytesActuallyRead = 0;
            }

            return nBytesActuallyRead;
        }

        /// <summary>
        /// Returns true once the bytes are written, and false when no stream is open or on any
        /// error. Each write is flushed, so that a full disk is reported here.
        /// </summary>
        public bool Write(byte[] array, int offset, int count)
        {
            bool bWritten = false;
            try
            {
                // A stream opened with FileAccess.Read has CanWrite false, so Write returns false
                // without throwing.
                if (mFileStream != null && mFileStream.CanWrite)
                {
                    mFileStream.Write(array, offset, count);
                    mFileStream.Flush();
                    bWritten = true;
                }
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (NotSupportedException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (IOException)
            {
            }
            catch (Exception)
            {
            }
            return bWritten;
        }


        /// <summary>
        /// Gives the current stream position. With no stream, or when reading the position throws,
        /// it gives 0, the same value as the start of the file.
        /// </summary>
        public long Position
        {
            get
            {
                long nPosition = 0;
                try
                {
                    if (mFileStream != null)
                    {
                        nPosition = mFileStream.Position;
                    }
                }
                catch (NotSupportedException)
                {
                    nPosition = 0;
                }
                catch (EndOfStreamException)
                {
                    nPosition = 0;
                }
                catch (IOException)
                {
                    nPosition = 0;
                }
                catch (Exception)
                {
                    nPosition = 0;
                }

                return nPosition;
            }
        }

        /// <summary>
        /// With no stream this gives 0, but when reading the length throws it gives -1. A caller
        /// can therefore tell "no stream" from "length failed".
        /// </summary>
        public long Length
        {
            get
            {
                long nLength = 0;

                try
                {
                    if (mFileStream != null)
                    {
                        nLength = mFileStream.Length;
                    }
                }
                catch (NotSupportedException)
                {
                    nLength = -1;
                }
                catch (IOException)
                {
                    nLength = -1;
                }
                catch (Exception)
                {
                    nLength = -1;
                }

                return nLength;
            }
        }

        /// <summary>
        /// Close runs first and Dispose runs in the finally block, so the field is cleared even if
        /// Close throws. Calling Close again, or before any Open, does nothing because the field is
        /// then null.
        /// </summary>
        public void Close()
        {
            try
            {
                if (mFileStream != null)
                {
                    mFileStream.Close();
                }
            }
            catch (ArgumentNullException)
            {
            }
            catch (IOException)
            {
                // The data that could not be flushed was already reported by Write.
            }
            finally
            {
                if (mFileStream != null)
                {
                    mFileStream.Dispose();
                    mFileStream = null;
                }
            }
        }

        /// <summary>
        /// Returns the new position from FileStream.Seek. A missing stream and the three caught
        /// exceptions all return 0. An IOException, such as one from seeking before the start of
        /// the file, is not caught here and reaches the caller.
        /// </summary>
        public long Seek(long offset, SeekOrigin origin)
        {
            long nSeekPosition = 0;

            try
            {
                if (mFileStream != null)
                {
                    nSeekPosition = mFileStream.Seek(offset, origin);
                }
            }
            catch (NotSupportedException)
            {
                nSeekPosition = 0;
            }
            catch (ArgumentException)
            {
                nSeekPosition = 0;
            }
            catch (ObjectDisposedException)
            {
                nSeekPosition = 0;
            }
            return nSeekPosition;
        }

        /// <summary>
        /// Null or empty input returns false before any FileInfo is built. A path FileInfo rejects
        /// also returns false, through the catch. FileInfo.Exists is false for a directory, so only
        /// files count.
        /// </summary>
        public static bool Exists(string strPath)
        {
            FileInfo fileInfo = null;

            try
            {
                if (string.IsNullOrEmpty(strPath))
                {
                    return false;
                }

                fileInfo = new FileInfo(strPath);

                return (fileInfo != null && fileInfo.Exists);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Shows a modal open dialog and returns the chosen full path, or string.Empty when the
        /// user cancels. Unlike SaveFileDialog, it has no try/catch, so any exception from the
        /// dialog reaches the caller.
        /// </summary>
        public static string OpenFileDialog(string strTitle, string strFilter)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();

            openFileDlg.Title = strTitle;
            if (!string.IsNullOrEmpty(strFilter))
            {
                openFileDlg.Filter = strFilter;
            }
            else
            {
                openFileDlg.Filter = "Files (*.*)|*.* |All Files(*.*)|*.*";
            }

            openFileDlg.FilterIndex = 0;
            // RestoreDirectory makes the dialog put the process's current directory back after
            // browsing, so relative paths used elsewhere keep their meaning.
            openFileDlg.RestoreDirectory = true;

            string strPath = string.Empty;
            if (DialogResult.OK == openFileDlg.ShowDialog())
            {
                strPath = openFileDlg.FileName;
            }
            else
            {
                strPath = string.Empty;
            }

            return strPath;
        }
        /// <summary>
        /// Pre-fills the dialog with strFileName and returns the chosen full path. Any exception
        /// gives string.Empty, the same value as a cancel.
        /// </summary>
        public static string SaveFileDialog(string strFileName, string strFilter)
        {
            string strPath = string.Empty;

            try
            {
                SaveFileDialog saveFileDlg = new SaveFileDialog();

                saveFileDlg.FileName = strFileName;

                if (!string.IsNullOrEmpty(strFilter))
                {
                    saveFileDlg.Filter = strFilter;
                }
                else
                {
                    saveFileDlg.Filter = "Files (*.*)|*.* |All Files(*.*)|*.*";
                }
                saveFileDlg.FilterIndex = 0;
                saveFileDlg.AddExtension = true;
                saveFileDlg.ValidateNames = true;
                // OverwritePrompt makes the dialog ask before an existing file is chosen.
                // AddExtension appends the filter's extension when the user types a name without
                // one.
                saveFileDlg.OverwritePrompt = true;
                saveFileDlg.RestoreDirectory = true;
                DialogResult dlgResult = saveFileDlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    strPath = saveFileDlg.FileName;
                }
            }
            catch (Exception)
            {
            }

            return strPath;
        }
    }
}
