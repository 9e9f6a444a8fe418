/*
 * Moves raw EDID bytes between a file and the EDID object given to the constructor; the
 * parameterless constructor leaves that object null, so reading or saving then fails. Reading
 * splits the file into 128-byte buffers and hands each one to AddEDIDBlocks. Saving writes each
 * block's RawData, either for the base block and its counted extensions or for every stored block.
 * Each operation first records the path as the EDID's FileName.
 */
using System.Windows.Forms;
using System.IO;
using Lanterex.WCPUtility;

namespace ZalmeRo
{
    /// <summary>
    /// EDIDFileManager class.
    /// </summary>
    public class EDIDFileManager
    {
        private EDID mEDID;

        /// <summary>
        /// EDIDFileManager constructor.
        /// </summary>
        public EDIDFileManager()
        {
            mEDID = null;
        }

        /// <summary>
        /// EDIDFileManager constructor #2.
        /// </summary>
        public EDIDFileManager(EDID eDID)
        {
            mEDID = eDID;
        }

        /// <summary>
        /// EDID
        /// </summary>
        public EDID EDID
        {
            get { return mEDID; }
        }

        /// <summary>
        /// ReadEDIDFile method.
        /// </summary>
        public long ReadEDIDFile(string strPath)
        {
            FileManager fileManager = new FileManager();

            long lBytesRead = 0;

            // FileName is set before the file is opened, so it changes even when Open throws.
            mEDID.FileName = strPath;

            fileManager.Open(strPath, FileMode.Open, FileAccess.Read, FileShare.None);

            try
            {
                fileManager.Seek(0, System.IO.SeekOrigin.Begin);
                while (fileManager.Position < fileManager.Length)
                {
                    // A fresh zero-filled buffer is used for each read; if each read returns as
                    // much as remains, a 300-byte file gives reads of 128, 128 and 44 bytes, the
                    // last buffer keeps 84 zero bytes at its end, and the method returns 300.
                    byte[] EDIDData = new byte[EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES];
                    int BytesRead = fileManager.Read(EDIDData, 0, EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES);

                    lBytesRead += BytesRead;

                    mEDID.AddEDIDBlocks(EDIDData);
                }
            }
            finally
            {
                // The file is closed even when reading or writing throws.
                fileManager.Close();
            }

            return lBytesRead;
        }

        /// <summary>
        /// SaveEDIDFileAs method.
        /// </summary>
        public long SaveEDIDFileAs(string strFilePath, FileFormatType fileFormat)
        {
            long lBytedsWritten = 0;
            // Bin and any unlisted format both save raw binary; only the DAT format goes to
            // SaveEDIDFileAsDat.
            switch (fileFormat)
            {
                case FileFormatType.Bin:
                    lBytedsWritten = SaveEDIDFileAsBin(strFilePath);
                    break;

                case FileFormatType.LanterexDAT:
                    lBytedsWritten = SaveEDIDFileAsDat(strFilePath);
                    break;

                default:
                    lBytedsWritten = SaveEDIDFileAsBin(strFilePath);
                    break;
            }
            return lBytedsWritten;
        }

        /// <summary>
        /// SaveEDIDFileAsBin method.
        /// </summary>
        public long SaveEDIDFileAsBin(string strFilePath)
        {
            FileManager fileManager = new FileManager();

            long lBytesWritten = 0;

            mEDID.FileName = strFilePath;

            fileManager.Open(strFilePath, FileMode.Create, FileAccess.Write, FileShare.None);

            try
            {
                fileManager.Seek(0, System.IO.SeekOrigin.Begin);

                // The index must stay below the stored block count and must not pass the extension
                // count, so with 4 stored blocks and CountExtensionBlocks 1 only blocks 0 and 1
                // are written.
                for (int i = 0 ; i < mEDID.CountBlocks && i <= mEDID.CountExtensionBlocks ; i++)
                {
                    EDIDBlock eDIDBlock = (EDIDBlock)mEDID.EDIDBlock(i);

                    // A block's size is counted only when its write reports success, so the total
                    // can be less than the bytes attempted.
                    if (fileManager.Write(eDIDBlock.RawData, 0, eDIDBlock.Size))
                    {
                        lBytesWritten += eDIDBlock.Size;
                    }
                }
            }
            finally
            {
                // The file is closed even when reading or writing throws.
                fileManager.Close();
            }

            return lBytesWritten;
        }

        /// <summary>
        /// SaveEDIDFileAsDat method.
        /// </summary>
        public long SaveEDIDFileAsDat(string strFilePath)
        {
            FileManager fileManager = new FileManager();

            long lBytesWritten = 0;

            mEDID.FileName = strFilePath;

            fileManager.Open(strFilePath, FileMode.Create, FileAccess.Write, FileShare.None);

            try
            {
                fileManager.Seek(0, System.IO.SeekOrigin.Begin);

                // Unlike the binary save, this writes every stored block whatever the extension
                // count says.
                foreach (EDIDBlock eDIDBlock in mEDID.EDIDBlocks)
                {
                    if (fileManager.Write(eDIDBlock.RawData, 0, eDIDBlock.Size))
                    {
                        lBytesWritten += eDIDBlock.Size;
                    }
                }
            }
            finally
            {
                // The file is closed even when reading or writing throws.
                fileManager.Close();
            }

            return lBytesWritten;
        }
    }
}
