/*
 * Models a display's EDID data as a list of 128-byte blocks and exposes their decoded fields to a
 * property-grid editor. EDID takes raw bytes from a file manager, a stream or a buffer, cuts them
 * into 128-byte chunks and turns each chunk into a block object: a blank VESA block for all-zero
 * data, the base VESA block at the first position, and otherwise a CEA extension block or an
 * unsupported-extension block chosen by the chunk's first byte. Selection runs both ways. A
 * selected cell number is pushed down through SetSelectedInfo to set a field label, and a selected
 * grid row is mapped back to a cell range through UpdateSelectedInfo and UpdateSelectedCells.
 * UserCollectionPropertyDescriptor shows each item of a collection as its own grid row, with a
 * name and description chosen by the item's type. The segment classes decode particular fields,
 * and the enums at the end map flag bits and tag codes to display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;

namespace ZalmeRo
{
    #region EDID

    /////////////////////////////////////////
    // EDID Class                          //
    /////////////////////////////////////////
    public class EDID
    {
        #region Constants

        /// <summary>
        /// Begin offset used whenever a block is built from its own standalone buffer, so every
        /// block's bytes start at index 0 of that array.
        /// </summary>
        public const int OFFSET_0x00 = 0x00;
        /// <summary>
        /// Used both as the chunk size in ReadEDIDStream and as the size of every block created
        /// here. The read array is allocated at full size, so a short final chunk keeps zeros in
        /// its unread tail.
        /// </summary>
        public const int VESA_STANDARD_BLOCK_SIZE_128_BYTES = 128;
        /// <summary>
        /// Last valid index in a 128-byte block, one less than the block size.
        /// </summary>
        public const int VESA_STANDARD_BLOCK_END_OFFSET_127 = 127;

        #endregion

        #region Local Variables

        /// <summary>
        /// Empty until NewEDIDFile or the FileName setter assigns it. Save and
        /// DefaultReportFileName both derive their paths from it.
        /// </summary>
        private string mEDIDFileName = "";
        /// <summary>
        /// Holds the block objects. Each one's list index is its block number, and index 0 is the
        /// base block. Items are stored untyped and cast to EDIDBlock or EDIDVesaBlock when read.
        /// </summary>
        private ArrayList mEDIDBlockList;
        /// <summary>
        /// Created with a reference back to this EDID. ReadEDIDFile and SaveEDIDFileAs only forward
        /// to it.
        /// </summary>
        private EDIDFileManager mEDIDFileManager;
        /// <summary>
        /// Replaced on every SetSelectedInfo call, usually by the selected segment's own
        /// SelectedInfo rather than by the argument.
        /// </summary>
        private SelectedInfo mSelectedInfo;

        private EDIDSource mEDIDSource;

       
        /// <summary>
        /// Set only by SetSelectedBlock and null until the first selection. It always refers to the
        /// one block whose IsSelected flag is true.
        /// </summary>
        private EDIDBlock mSelectedEDIDBlock;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public EDID(EDIDSource fromEDIDSource)
        {
            this.mEDIDFileName = string.Empty;
            this.mEDIDBlockList = new ArrayList();
            // The manager receives this instance so it can work on the block list during reads and
            // saves.
            this.mEDIDFileManager = new EDIDFileManager(this);
            this.mSelectedInfo = new SelectedInfo();
            this.mEDIDSource = fromEDIDSource;
        }

        #endregion

        #region Properties

        public EDIDSource EDIDSource
        {
            get { return this.mEDIDSource; }
            set { this.mEDIDSource = value; }
        }


        #endregion

        #region Static Functions

        /// <summary>
        /// Check whether every byte of the Data Block is zero
        /// </summary>
        /// <returns></returns>
        public static bool IsBlankDataBlock(byte[] DataBlockBuffer)
        {
            // Starts true, so an empty array counts as blank.
            bool bResult = true;

            for (int i = 0; i < DataBlockBuffer.Length; i++)
            {
                if (DataBlockBuffer[i] != 0x00)
                {
                    bResult = false;
                    break;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Two null arrays are equal. One null array, or arrays of different lengths, are unequal.
        /// Otherwise the bytes are compared pairwise, and the first mismatch returns false; {1,2,3}
        /// and {1,2,4} fail at index 2.
        /// </summary>
        public static bool CompareMem(byte[] DataBlockBuffer1, byte[] DataBlockBuffer2)
        {
            if ((DataBlockBuffer1 == null) && (DataBlockBuffer2 == null)) return true;
            if ((DataBlockBuffer1 != null) && (DataBlockBuffer2 != null))
            {
                if (DataBlockBuffer1.Length == DataBlockBuffer2.Length)
                {
                    for (int i = 0; i < DataBlockBuffer1.Length; i++)
                    {
                        if (DataBlockBuffer1[i] != DataBlockBuffer2[i])
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compare Object EDID1 and EDID2
        /// </summary>
        /// <param name="EDID1"></param>
        /// <param name="EDID2"></param>
        /// <returns></returns>
        public static bool CompareEDID(EDID EDID1, EDID EDID2)
        {
            // When exactly one argument is null, the two differ.
            if ((EDID1 == null) && (EDID2 == null)) return true;
            if ((EDID1 == null) || (EDID2 == null)) return false;
            // The counts are checked first so the loop below can index both lists with the same
            // block number.
            if (EDID1.CountBlocks != EDID2.CountBlocks)
            {
                return false;
            }
            for (int block = 0; block < EDID1.CountBlocks; block++)
            {
                // EDIDBlock returns null only out of range, which the loop bound rules out here.
                EDIDBlock EDIDBlock1 = (EDIDBlock)EDID1.EDIDBlock(block);
                EDIDBlock EDIDBlock2 = (EDIDBlock)EDID2.EDIDBlock(block);
                // The stored checksums are compared before the buffers, so blocks whose checksums
                // differ are rejected without a byte scan.
                if (EDIDBlock1.Checksum != EDIDBlock2.Checksum)
                {
                    return false;
                }

                byte[] buffer1 = EDIDBlock1.EDIDBuffer;
                byte[] buffer2 = EDIDBlock2.EDIDBuffer;

                if (CompareMem(buffer1, buffer2) == false)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Public Functions


        /// <summary>
        /// Count the Numbers of Extension Blocks
        /// </summary>
        /// <returns></returns>
        public int CountExtensionBlocks
        {
            get
            {
                int nResult = 0;
                if (this.CountBlocks > 0)
                {
                    // The extension count is read from the base block's extension flag, not from
                    // the list length. The two can differ when the file held more or fewer blocks
                    // than the flag states.
                    // A blank base block has no extension-flag segment and no extensions.
                    EDIDVesaBlock EDIDVesaBlock = this.mEDIDBlockList[0] as EDIDVesaBlock;
                    if (EDIDVesaBlock != null && EDIDVesaBlock.EDIDExtensionFlag != null)
                    {
                        // With a base flag of 1, this returns 1 whether the list holds two blocks
                        // or three.
                        nResult = EDIDVesaBlock.EDIDExtensionFlag.ExtensionFlag;
                    }
                }
                return nResult;
            }
        }

        /// <summary>
        /// Create a New EDID File
        /// </summary>
        /// <param name="strFileName"></param>
        public void NewEDIDFile(string strFileName)
        {
            // The name is stored before the blocks are created, so a following Save writes to this
            // path.
            this.mEDIDFileName = strFileName;
            // CreateBlankEDID appends rather than replacing, so calling this on a loaded EDID adds
            // two blank blocks after the existing ones.
            this.CreateBlankEDID(2);
        }

        /// <summary>
        /// Open the EDID file
        /// </summary>
        /// <param name="strPath"></param>
        public Int64 ReadEDIDFile(string strPath)
        {
            // Stays 0 if no file manager exists; otherwise it is whatever the manager's read
            // reports.
            Int64 Result = 0;
            if (this.mEDIDFileManager != null)
            {
                Result =  this.mEDIDFileManager.ReadEDIDFile(strPath);
            }
            return Result;
        }

        public void AddEDIDBlocks(byte[] EDIDRawBuffer)
        {
            // A null buffer is ignored, and no blocks are added.
            if (EDIDRawBuffer != null)
            {
                using (MemoryStream EDIDMemoryStream = new MemoryStream(EDIDRawBuffer))
                {
                    if ((EDIDMemoryStream != null) && (EDIDMemoryStream.CanRead == true))
                    {
                        // ReadEDIDStream closes this stream in its finally block, so the using
                        // block's Dispose is a second close of an already closed MemoryStream. New
                        // blocks are numbered on from the current list count.
                        this.ReadEDIDStream(EDIDMemoryStream);
                    }
                }
            }
        }

        /// <summary>
        /// Read the EDID Blocks from a Stream
        /// </summary>
        /// <param name="binaryStream"></param>
        /// <returns></returns>
        public Int64 ReadEDIDStream(Stream binaryStream)
        {
            // Ends as the stream position after the last chunk, which equals the bytes consumed.
            // It stays 0 for a null or unreadable stream, or when any exception occurs.
            Int64 Result = 0;

            try
            {
                if ((binaryStream != null) && (binaryStream.CanRead == true))
                {
                    // Rewinding makes the whole stream be read regardless of its current position.
                    // This needs a seekable stream; otherwise the call throws and the catch below
                    // applies.
                    binaryStream.Seek(0, SeekOrigin.Begin);

                    // Each pass turns up to 128 bytes into one block. A 256-byte stream gives two
                    // blocks. A 200-byte stream also gives two, the second holding 72 data bytes
                    // followed by 56 zeros.
                    while ((binaryStream.Position < binaryStream.Length) && (binaryStream.CanRead == true))
                    {
                        byte[] DataBlock = new byte[EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES];
                        binaryStream.Read(DataBlock, 0, EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES);
                        // AddEDIDBlock decides the block type from the list position and the
                        // chunk's content.
                        this.AddEDIDBlock(DataBlock, EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES);
                    }
                    Result = binaryStream.Position;
                }
            }
            catch (Exception)
            {
                // Nulling the reference keeps the finally block from closing the stream after a
                // failure. Blocks added before the exception remain in the list, and Result stays
                // 0.
                binaryStream = null;
            }
            finally
            {
                if (binaryStream != null)
                {
                    // The stream is closed even though the caller supplied it, so the caller
                    // cannot reuse it after this method returns.
                    binaryStream.Close();
                    binaryStream = null;
                }
            }

            return Result;
        }

        /// <summary>
        /// Save as a specific File Format
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="fileDataFormat"></param>
        /// <returns></returns>
        public Int64 SaveEDIDFileAs(string strFilePath, FileFormatType fileDataFormat)
        {
            // Returns 0 without writing anything if no file manager exists.
            Int64 Result = 0;
            if (this.mEDIDFileManager != null)
            {
                Result = this.mEDIDFileManager.SaveEDIDFileAs(strFilePath, fileDataFormat);
            }
            return Result;
        }

        public Int64 Save(FileFormatType fileDataFormat)
        {
            // Uses the current FileName, which is empty unless NewEDIDFile or the setter assigned
            // it.
            return this.SaveEDIDFileAs(this.FileName, fileDataFormat);
        }

        public string FileName
        {
            get { return mEDIDFileName; }
            set { this.mEDIDFileName = value; }
        }

        /// <summary>
        /// For "dir/monitor.bin" with Text, this gives "dir/monitor.txt", and with PDF it gives
        /// "dir/monitor.pdf". For any other format the report name stays empty, so the result is
        /// just the directory. An empty EDID file name returns an empty string.
        /// </summary>
        public string DefaultReportFileName(FileFormatType fileFormat)
        {
            string strReportFileName = string.Empty;
            string strFile = string.Empty;
            if (string.IsNullOrEmpty(mEDIDFileName) == false)
            {
                if (fileFormat == FileFormatType.Text)
                {
                    strReportFileName = string.Format("{0}{1}", Path.GetFileNameWithoutExtension(mEDIDFileName), ".txt");
                }
                else if (fileFormat == FileFormatType.PDF)
                {
                    strReportFileName = string.Format("{0}{1}", Path.GetFileNameWithoutExtension(mEDIDFileName), ".pdf");
                }
                strFile = Path.Combine(Path.GetDirectoryName(mEDIDFileName), strReportFileName);
            }
            return strFile;
        }

        public int CountBlocks
        {
            get 
            {
                // The list is assigned in the constructor, so this null branch only matters if the
                // field is cleared elsewhere.
                if (this.mEDIDBlockList != null)
                {
                    return mEDIDBlockList.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// For a null argument, no block is selected and the stored selection becomes the current
        /// segment's SelectedInfo, or null if no segment is selected.
        /// </summary>
        public void SetSelectedInfo(SelectedInfo selectedInfo)                                                   
        {
            if (selectedInfo != null)
            {
                // BlockNumber is used directly as a list index. A value outside the block list
                // throws inside SetSelectedBlock.
                this.SetSelectedBlock(selectedInfo.BlockNumber);
                if (mSelectedEDIDBlock != null)
                {   
                    // The block receives the same SelectedInfo so it can pick a segment and set
                    // the label from the cell number.
                    this.mSelectedEDIDBlock.SetSelectedInfo(selectedInfo);
                }
            }
            // The stored selection is taken from the selected segment afterwards, not from the
            // argument, unless no segment is selected.
            this.mSelectedInfo = SelectedEDIDSegment != null ? SelectedEDIDSegment.SelectedInfo : selectedInfo;
        }

        /// <summary>
        /// All flags are cleared before indexing, so an out-of-range number throws
        /// ArgumentOutOfRangeException with no block flagged and the previous mSelectedEDIDBlock
        /// left in place.
        /// </summary>
        public void SetSelectedBlock(int nSelectedBlockNumber)
        {
            for (int i = 0; i < mEDIDBlockList.Count; i++)
            {
                ((EDIDBlock)mEDIDBlockList[i]).IsSelected = false;
            }
            ((EDIDBlock)mEDIDBlockList[nSelectedBlockNumber]).IsSelected = true;
            // After this, exactly one block has IsSelected true, and it matches this field.
            this.mSelectedEDIDBlock = (EDIDBlock)mEDIDBlockList[nSelectedBlockNumber];
        }

        public EDIDBlock SelectedEDIDBlock
        {
            get { return mSelectedEDIDBlock; } 
        }

        /// <summary>
        /// Null when no block has been selected yet, or when the selected block has no selected
        /// segment.
        /// </summary>
        public EDIDSegment SelectedEDIDSegment
        {
            get 
            {
                EDIDSegment EDIDSeg = null;
                if (this.SelectedEDIDBlock != null)
                {
                    EDIDSeg = this.SelectedEDIDBlock.SelectedEDIDSegment;
                }
                return EDIDSeg;
            }
        }

        public SelectedInfo SelectedInfo  
        {
            get { return this.mSelectedInfo; }
        }

        /// <summary>
        /// True only when the given offset lies inside the currently selected segment. It is false
        /// when there is no selected block or segment.
        /// </summary>
        public bool IsSelectedGroup(int nSelOffset)
        {
            bool Result = false;
            if (this.SelectedEDIDBlock != null)
            {
                EDIDSegment segment = this.SelectedEDIDSegment;
                if (segment != null)
                {
                    Result = segment.Contains(nSelOffset);
                }
            }
            return Result;
        }

        /// <summary>
        /// Same as AppendBlankEDID; it does not clear the list first.
        /// </summary>
        public void CreateBlankEDID(int nNumberOfBlocks)
        {
            this.AppendBlankEDID(nNumberOfBlocks);
        }

        public void AppendBlankEDID(int nNumberOfBlocks)
        {
            // Get the Previous Size of the EDID List to AppendNew block start.
            // i.e. if there are one block in list, then list.size = 1; Thus, append new block will starts at index "1" or "block number 1".
            //      if there are two blocks in list (extension 1), then list.size = 2; Thus, append new block will starts at index "2" or "block number 2".

            int nAppendOffset = this.mEDIDBlockList.Count;
            // With one block already present and two requested, i runs from 1 to 2, and the new
            // blocks get block numbers 1 and 2.
            int nNumOfBlocks = nAppendOffset + nNumberOfBlocks;
            for (int i = nAppendOffset; i < nNumOfBlocks; i++)
            {
                byte[] rawData = new byte[EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES];
                // Every appended blank is an EDIDVesaBlock, even at extension positions.
                EDIDVesaBlock blankBlock = new EDIDVesaBlock();
                blankBlock.CreateBlankBlock(rawData, EDID.OFFSET_0x00, EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES, i);
                mEDIDBlockList.Add(blankBlock);
            }
        }

        /// <summary>
        /// Returns the live list, so a caller's changes directly affect CountBlocks, selection
        /// indexes and comparisons.
        /// </summary>
        public ArrayList EDIDBlocks
        {
            get { return this.mEDIDBlockList; }
        }

        /// <summary>
        /// Unlike SetSelectedBlock, an out-of-range number here returns null instead of throwing.
        /// </summary>
        public object EDIDBlock(int nBlockNumber)
        {
            if ((this.mEDIDBlockList != null) && (nBlockNumber >= 0) && (nBlockNumber < this.mEDIDBlockList.Count))
            {
                return this.mEDIDBlockList[nBlockNumber];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// nBlockSize reaches only the extension path; the base and blank paths always use 128
        /// bytes.
        /// </summary>
        public void AddEDIDBlock(byte[] EDIDRawDataBlock, int nBlockSize)
        {
            if (mEDIDBlockList != null)
            {
                // Test for blank Data.
                if (IsBlankDataBlock(EDIDRawDataBlock))
                {
                    // An all-zero chunk becomes a blank VESA block at any position, before any tag
                    // is read, so a zeroed extension never reaches AddExtensionEDIDBlock.
                    this.AppendBlankEDID(1);
                    return;
                }

                // The current count becomes the new block's number. It is compared with
                // EDIDBlockType.Vesa to decide whether this chunk is the base block; every other
                // position is treated as an extension.
                int nBlockNumber = this.mEDIDBlockList.Count;

                // Check if the First EDID Raw Data Block in Buffer.
                if (nBlockNumber == EDIDBlockType.Vesa)
                {
                    // Create a VESA STANDARD 0x00 EDID Block
                    EDIDVesaBlock BaseVesaBlock = new EDIDVesaBlock(EDIDRawDataBlock, EDID.OFFSET_0x00, EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES, nBlockNumber);
                    mEDIDBlockList.Add(BaseVesaBlock);
                }
                else if (0 <= EDIDRawDataBlock.Length)
                {
                    // An extension's first byte is its tag. Any tag other than CEAExtensionBlock
                    // ends in the default branch below.
                    ExtTag extTag = (ExtTag)EDIDRawDataBlock[0];
                    this.AddExtensionEDIDBlock(EDIDRawDataBlock, nBlockSize, nBlockNumber, extTag);
                }
            }
        }

        /// <summary>
        /// Each branch adds exactly one block, so the list grows by one per call, and nBlockNumber
        /// should equal the current count to keep numbers and indexes aligned.
        /// </summary>
        public void AddExtensionEDIDBlock(byte[] EDIDRawDataBlock, int nBlockSize, int nBlockNumber, ExtTag extTag)
        {
            switch (extTag)
            {
                case ExtTag.CEAExtensionBlock:
                    {
                        //  Create a CEA Extension Block
                        CEA861EBlock cea861EBlock = new CEA861EBlock(EDIDRawDataBlock, EDID.OFFSET_0x00,
                            EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES, nBlockNumber);
                        // Built from offset 0 of the standalone 128-byte buffer, with the caller's
                        // block number.
                        mEDIDBlockList.Add(cea861EBlock);
                    }
                    break;

                default:
                    {
                        //  Create an UnsupportedExtensionBlock.
                        EDIDUnsupportedExtensionBlock nonCEAExtensionBlock = new EDIDUnsupportedExtensionBlock();
                        // Tag and Description are set before CreateBlock; the description names
                        // the extension through ExtensionTagText.
                        nonCEAExtensionBlock.Tag = "Non-CEA Extension Block";
                        nonCEAExtensionBlock.Description = string.Format("{0} translation is not supported at this time.", EDIDExtensionBlock.ExtensionTagText(extTag));
                        // This overload takes the size before the offset.
                        nonCEAExtensionBlock.CreateBlock(EDIDRawDataBlock,
                            EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES, EDID.OFFSET_0x00, nBlockNumber);
                        // Unsupported extensions are still kept in the list, so block positions
                        // and CountBlocks match the input.
                        mEDIDBlockList.Add(nonCEAExtensionBlock);
                    }
                    break;
            }
        }
       
        #endregion
    }
    #endregion


    #region EDIDChromaticity
    /////////////////////////////////////////
    // EDIDChromaticity Class              //
    /////////////////////////////////////////
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDChromaticity : EDIDSegment
    {

        #region Local Variables

        /// <summary>
        /// Not filled from the buffer here; it is set through ChromaticityValue. ToString shows it,
        /// so it becomes the grid cell text for this item.
        /// </summary>
        private double mChromaticityValue;
        /// <summary>
        /// Used by UserCollectionPropertyDescriptor as the row label for this item.
        /// </summary>
        private string mChromaticityName;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public EDIDChromaticity()
        {
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Only forwards to the segment base; name and value must be assigned separately.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
        }


        /// <summary>
        /// Uses the default formatting of a double, for example 0.64 shows as "0.64".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", mChromaticityValue);
        }

        #endregion


        /// <summary>
        /// Hidden from the grid; the name appears as the row label through the collection
        /// descriptor instead.
        /// </summary>
        [Browsable(false)]
        public string ChromaticityName
        {
            get { return this.mChromaticityName; }
            set { this.mChromaticityName = value; }
        }
        [Browsable(false)]
        public double ChromaticityValue
        {
            get { return mChromaticityValue; }
            set { mChromaticityValue = value; }
        }
    }
    #endregion

    #region UserCollectionPropertyDescriptor
    /////////////////////////////////////////////////
    // UserCollectionPropertyDescriptor Class      //
    /////////////////////////////////////////////////
    public class UserCollectionPropertyDescriptor : PropertyDescriptor
    {
        #region Local Variables

        /// <summary>
        /// The item is looked up again on every getter call, so a row always reflects the
        /// collection's current item at this index. The index must stay within the collection.
        /// </summary>
        UserCollection collection = null;
        int index = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// The property name is "#" followed by the index, for example "#3" for the fourth item.
        /// </summary>
        public UserCollectionPropertyDescriptor(UserCollection coll, int idx)
            : base("#" + idx.ToString(), null)
        {
            this.collection = coll;
            this.index = idx;
        }

        #endregion

        #region Properties

        public override AttributeCollection Attributes
        {
            get
            {
                // An empty attribute set, so the grid takes no category or description from
                // attributes for these rows.
                return new AttributeCollection(null);
            }
        }

        /// <summary>
        /// Reports that reset is possible, but ResetValue below does nothing.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return true;
        }
        
        public override Type ComponentType
        {
            get { return this.collection.GetType(); }
        }
        
        /// <summary>
        /// The label depends on the item type. A color point at index 0 shows "Color Point 1",
        /// while a header byte at index 0 shows "Byte 0", because header bytes use the zero-based
        /// index. Standard timings use their own DescriptorNumber, and a null item gives an empty
        /// label.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                string strReturn = string.Empty;
                object item = this.collection[index];
                if (item != null)
                {
                    if (item is EDIDStandardTimingID)
                    {
                        EDIDStandardTimingID stdTimingID = (EDIDStandardTimingID)this.collection[this.index];
                        strReturn = string.Format("{0} {1}", "Standard Timing Identification", stdTimingID.DescriptorNumber);
                    }
                    else if (item is EDIDColorPoint)
                    {
                        // One-based, unlike the header-byte case below.
                        strReturn = string.Format("{0} {1}", "Color Point", (this.index + 1));
                    }
                    else if (item is EDIDHeaderByte)
                    {
                        strReturn = string.Format("{0} {1}", "Byte", (this.index));
                    }
                    else if (item is EDIDEstablishedTimingID)
                    {
                        EDIDEstablishedTimingID estTimingID = (EDIDEstablishedTimingID)this.collection[this.index];
                        strReturn = string.Format("{0}", estTimingID.DisplayTimingID);  
                    }
                    else if (item is EDIDChromaticity)
                    {
                        EDIDChromaticity chromaticity = (EDIDChromaticity)this.collection[this.index];
                        strReturn = string.Format("{0}", chromaticity.ChromaticityName);  
                    }
                    else if ((item is CEAShortVideoDescriptor))
                    {
                        strReturn = string.Format("{0} {1}", "Video Descriptor", this.index + 1);
                    }
                    else if (   (item is CEAShortAudioDescriptor) ||
                                (item is CEAShortAudioDescriptor14) ||
                                (item is CEAShortAudioDescriptor15) ||
                                (item is CEAShortAudioDescriptor28) ||
                                (item is CEAShortAudioDescriptor913) ||  
                                (item is CEAShortAudioDescriptorLPCM))
                    {
                        strReturn = string.Format("{0} {1}", "Audio Descriptor", this.index + 1);
                    }
                    else
                    {
                        // Unmatched types fall back to the item's ToString plus a one-based index.
                        strReturn = string.Format("{0} {1}", item.ToString(), this.index + 1);
                    }
               }
                return strReturn;
            }
        }

        /// <summary>
        /// Header bytes show their hex text and chromaticity items a fixed size note. Established
        /// timings show "Supported" or "Not Used" from IsUsed, and everything else shows its
        /// ToString.
        /// </summary>
        public override string Description
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                object item = this.collection[index] ;
                if (item != null)
                {
                    if (item is EDIDHeaderByte)
                    {
                        sb.Append(string.Format("Hex Value: {0}", item.ToString()));
                    }
                    else if (item is EDIDChromaticity)
                    {
                        sb.Append(string.Format("{0}", "Size: 10 Bits"));
                    }
                    else if (item is EDIDEstablishedTimingID)
                    {
                        EDIDEstablishedTimingID estTiming = (EDIDEstablishedTimingID)item;
                        // The cast of a non-null item cannot give null, so the else branch below
                        // is not reached.
                        if (estTiming != null)
                        {
                            if (estTiming.IsUsed() == true)
                            {
                                sb.Append(string.Format("{0}", "Supported"));
                            }
                            else
                            {
                                sb.Append(string.Format("{0}", "Not Used"));
                            }
                        }
                        else
                        {
                            sb.Append(item.ToString());
                        }
                    }
                    else
                    {
                        sb.Append(item.ToString());
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the item itself, whatever component is passed.
        /// </summary>
        public override object GetValue(object component)
        {
            return this.collection[index];
        }

        /// <summary>
        /// Reported as editable, but SetValue discards any value, so grid edits do not reach the
        /// collection.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override string Name
        {
            get { return "#" + index.ToString(); }
        }

        public override Type PropertyType
        {
            // The item's runtime type, which lets the grid choose a converter or editor per row.
            get { return this.collection[index].GetType(); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
        }
        #endregion
    }
    #endregion

    #region CEAVendorSpecificDataBlock
    /////////////////////////////////////////
    //      CEAVendorSpecificDataBlock     //
    /////////////////////////////////////////
    [TypeConverter(typeof(PropertySorter))]
    public class            CEAVendorSpecificDataBlock : CEADataBlockHeader
    {
        #region Constants

        public const string   strCategoryVendorSpecificDataBlock = "Vendor Specific Data Block (VSDB)";
        public const string strDisplayName24BitIEEERegID = "IEEE Registration Identifier";
        public const string strDisplayNameCECPhysicalAddress = "CEC Physical Address";
        public const string strDisplayNameTMDSClock = "Maximum TMDS Clock";

        /// <summary>
        /// Offset of the registration identifier within the data block.
        /// </summary>
        public const int    IEEE_RID_LOCAL_OFFSET = 2;
        public const int    IEEE_RID_SIZE_3_BYTES  = 0x03;
        public const int    PhysicalAddressBufferSize               = 2;

        #endregion

        #region Local Members

        /// <summary>
        /// Filled by CreateBlock; all four fields keep their previous values until it runs.
        /// </summary>
        private string  mIEEERegID24Bit;
        private string  mCECPhysicalAddress;
        private string mMaximumTMDSClockString;
        private int mMaxTMDSClock;

        #endregion

        #region Constructors

        [TypeConverter(typeof(PropertySorter))]
        public CEAVendorSpecificDataBlock()
        {
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// Layout relative to nBeginOffset: byte 0 is the header, bytes 1 to 3 are the registration
        /// identifier, bytes 4 to 5 are the physical address and byte 7 is the clock.
        /// UpdateSelectedInfo and SetSelectedInfo use these same positions.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // Get the 24-Bit IEEE Registration Identifier
            byte[] IEEERegIDBuffer = ReadBuffer(EDIDBufferSource, nBeginOffset + 1, IEEE_RID_SIZE_3_BYTES);
            mIEEERegID24Bit = Decode24BitIEEERegID(IEEERegIDBuffer);
            
            // Get the CEC Physical Address
            byte[] PhysicalAddressBuffer = ReadBuffer(EDIDBufferSource, nBeginOffset + 4, PhysicalAddressBufferSize);
            mCECPhysicalAddress = DecodePhysicalAddress(PhysicalAddressBuffer);

            // Reset so a block without a clock byte makes MaxTMDSClock report "Not Specified".
            // mMaximumTMDSClockString is not reset, so it stays null on a fresh object when Size
            // is 7 or less.
            mMaxTMDSClock = 0;
            // Get the Max_TMDS_Clock, if exists. Byte 6 holds the feature flags and byte 7 the
            // clock in steps of 5 MHz.
            if (Size > 7)
            {
                mMaxTMDSClock = GetByte(7);
                // The MaxTMDSClock property applies the same nonzero test.
                if (this.GetByte(7) > 0)
                {
                    // A byte value of 60 (0x3C) gives "300MHz", since 60 × 5 = 300.
                    mMaximumTMDSClockString = string.Format("{0}MHz", mMaxTMDSClock * 5);
                }
                else
                {
                    mMaximumTMDSClockString = string.Empty;
                }
            }
        }

        /// <summary>
        /// The stored bytes are reversed before formatting, so {0x11, 0x22, 0x33} becomes "0x"
        /// followed by the hex text of 0x33, 0x22, 0x11. A buffer shorter than 3 bytes gives an
        /// empty string; a longer one has all its bytes reversed, not just the first three.
        /// </summary>
        public static string Decode24BitIEEERegID(byte[] IEEERegIDBuffer)
        {
            string strDecodedIEEERegID = string.Empty;
            if ((IEEERegIDBuffer != null) && (IEEERegIDBuffer.Length >= IEEE_RID_SIZE_3_BYTES))
            {
                strDecodedIEEERegID += "0x";

                byte[] reversedIEEERegID = EDIDConverter.ReverseBytes(IEEERegIDBuffer);
                strDecodedIEEERegID += EDIDConverter.ToHexString(reversedIEEERegID, 0, reversedIEEERegID.Length);
            }
            return strDecodedIEEERegID;
        }

        /// <summary>
        /// A buffer shorter than 2 bytes gives an empty string.
        /// </summary>
        public static string DecodePhysicalAddress(byte[] PhysicalAddressBuffer)
        {
            string strDecodedPhyscialAddress = string.Empty;
            if ((PhysicalAddressBuffer != null) && (PhysicalAddressBuffer.Length >= PhysicalAddressBufferSize))
            {
                // Unlike the registration ID, the address is stored most significant byte first,
                // so the bytes are converted in their stored order.
                strDecodedPhyscialAddress += "0x";

                // Convert a Byte buffer to HexString with space and no prefix "0x".
                strDecodedPhyscialAddress += EDIDConverter.ToHexString(PhysicalAddressBuffer,
                    0, PhysicalAddressBuffer.Length);
            }
            return strDecodedPhyscialAddress;
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // This is the cell index relative to the block start. 1 to 3 maps to the registration
            // ID, 4 to 5 to the physical address and 7 to the clock, while 0 keeps the label set
            // by the base class.
            int nLabelIndex = selectedInfo.SelectedCellNumber - this.BeginOffset;

            // Index 6, the feature-flag byte, and indexes above 7 match no branch and keep the
            // base label.
            if ((nLabelIndex >= 1) && (nLabelIndex <= 3))
            {
                this.SelectedInfo.SelectedLabel = CEAVendorSpecificDataBlock.strDisplayName24BitIEEERegID;
            }
            else if ((nLabelIndex > 3) && (nLabelIndex <   6))
            {
                this.SelectedInfo.SelectedLabel = CEAVendorSpecificDataBlock.strDisplayNameCECPhysicalAddress;
            }
            else if (nLabelIndex == 7)
            {
                this.SelectedInfo.SelectedLabel = CEAVendorSpecificDataBlock.strDisplayNameTMDSClock;
            }
            else
            {
                // Do Nothing.
            }
        }

        /// <summary>
        /// Maps a selected grid row back to the cells it came from, once the base class has handled
        /// its own rows.
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            if (this.FindCategory(e, CEAVendorSpecificDataBlock.strCategoryVendorSpecificDataBlock) == true)
            {
                if (this.FindDisplayName(e, strDisplayNameBlockTypeTag) == true)
                {
                    // Tag and payload length share the header byte, so both rows select the same
                    // single cell.
                    this.UpdateSelectedCells(this.BeginOffset, 1);
                }
                else if (this.FindDisplayName(e, strDisplayNamePayloadLength) == true)
                {
                    this.UpdateSelectedCells(this.BeginOffset, 1);
                }
                else if (this.FindDisplayName(e, CEAVendorSpecificDataBlock.strDisplayName24BitIEEERegID) == true)
                {
                    this.UpdateSelectedCells(this.BeginOffset + 1, CEAVendorSpecificDataBlock.IEEE_RID_SIZE_3_BYTES);
                }
                else if (this.FindDisplayName(e, CEAVendorSpecificDataBlock.strDisplayNameCECPhysicalAddress) == true)
                {
                    // Update Selected Cells.
                    this.UpdateSelectedCells(this.BeginOffset + 3 + 1, CEAVendorSpecificDataBlock.PhysicalAddressBufferSize);
                }
                else if (this.FindDisplayName(e, CEAVendorSpecificDataBlock.strDisplayNameTMDSClock) == true)
                {
                    this.UpdateSelectedCells(this.BeginOffset + 7, 1);
                }
                else
                {
                    // Do Nothing.
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hidden; the grid shows the text form through CEADataBlockTagCodeText instead.
        /// </summary>
        [Browsable(false)]
        public CEADataBlockTagCode CEADataBlockTagCode
        {
            get { return base.CEADataBlockTagCode; }
        }

        [DisplayName("Block Type Tag")]
        [TypeConverter(typeof(ArrayConverter))]
        [Category(strCategoryVendorSpecificDataBlock), Browsable(true)]
        [Description("Block Type Tag"), PropertyOrder(0)]
        [XmlElement]
        public string CEADataBlockTagCodeText { get { return base.CEADataBlockTagCodeText; } set { ;} }

        [DisplayName("Payload Length")]
        [Category(strCategoryVendorSpecificDataBlock), Browsable(true)]
        [Description("Length of the Following Data Block Payload (in Byes)"), PropertyOrder(1)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public byte PayloadLength
        {
            get { return base.PayloadLength; }
            set { ;}
        }

        /// <summary>
        /// Hidden from the grid, so its display name never appears there; the visible clock row
        /// comes from MaxTMDSClock. It is still written as an XML element.
        /// </summary>
        [DisplayName("IEEE Registration Identifier")]
        [TypeConverter(typeof(ArrayConverter))]
        [Category(strCategoryVendorSpecificDataBlock), Browsable(false)]
        [Description("IEEE Registration Identifier"), PropertyOrder(2)]
        [XmlElement]
        public string MaximumTMDSClockString
        {
            get { return this.mMaximumTMDSClockString; }
            set { ;}
        }

        [DisplayName("IEEE Registration Identifier")]
        [TypeConverter(typeof(ArrayConverter))]
        [Category(strCategoryVendorSpecificDataBlock), Browsable(true)]
        [Description("IEEE Registration Identifier"), PropertyOrder(3)]
        [XmlElement]
        public string IEEERegID24Bit { get { return mIEEERegID24Bit; } set { ;} }

        [DisplayName("CEC Physical Address")]
        [TypeConverter(typeof(ArrayConverter))]
        [Category(strCategoryVendorSpecificDataBlock), Browsable(true)]
        [Description("CEC Physical Address"), PropertyOrder(4)]
        [XmlElement]
        public string CECPhysicalAddress { get { return mCECPhysicalAddress; } set { ;} }

        [DisplayName("Maximum TMDS Clock")]
        [TypeConverter(typeof(ArrayConverter))]
        [Category(strCategoryVendorSpecificDataBlock), Browsable(true)]
        [Description("Maximum TMDS Clock"), PropertyOrder(5)]
        [XmlElement]
        public string MaxTMDSClock 
        {
            // Recomputed from the raw byte on each read. Zero gives "Not Specified", whereas
            // MaximumTMDSClockString holds an empty string in that case.
            get 
            {
                string strMaxTmdsClock = string.Empty;
                if (this.mMaxTMDSClock > 0)
                {
                    strMaxTmdsClock = string.Format("{0}MHz", this.mMaxTMDSClock * 5);
                }
                else
                {
                    strMaxTmdsClock = "Not Specified";
                }
                return strMaxTmdsClock; 
            } 
            set { ;} }
        #endregion
    }
    #endregion

    #region EDIDMonitorStandardTimingsDescriptor
    /////////////////////////////////////////////////
    // EDIDMonitorStandardTimingsDescriptor Class  //
    /////////////////////////////////////////////////
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorStandardTimingsDescriptor : EDIDMonitorDescriptor
    {
        #region Constants

        /// <summary>
        /// The timing IDs occupy these 12 bytes, starting right after the 5-byte descriptor header.
        /// </summary>
        public const int EXT_STANDARD_TIMING_SIZE_12_BYTES  = 12;
        /// <summary>
        /// Passed to Create as the first timing number. UpdateSelectedInfo subtracts it to turn a
        /// displayed number back into a list index.
        /// </summary>
        public const int CONTINUE_TIMING_NUMBER_9           = 0x09;


        #endregion

        #region Members
        private EDIDStandardTimings mEDIDStandardTimings;
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public EDIDMonitorStandardTimingsDescriptor()
        {
        }
        #endregion

        #region Public Functions
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // A fresh collection on each call, replacing any earlier one.
            this.mEDIDStandardTimings  = new EDIDStandardTimings();
            
            // Uses BeginOffset, which base.CreateBlock has just set, rather than the nBeginOffset
            // argument.
            int nSTIDBeginOffset = BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES;
            // Create Standard Display Id.            
            mEDIDStandardTimings.Create(EDIDBufferSource, nSTIDBeginOffset, EXT_STANDARD_TIMING_SIZE_12_BYTES, 
                EDIDBlockNumber, CONTINUE_TIMING_NUMBER_9);
        }
        
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            int nTimingNum = 0;

            // The parent row selects all 12 timing bytes at once.
            if (this.FindDisplayName(e, "Standard Timing Identifications") == true)
            {
                // Select 12-Hex Cells.
                this.UpdateSelectedCells(BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES, EDIDMonitorStandardTimingsDescriptor.EXT_STANDARD_TIMING_SIZE_12_BYTES);
            }
            else
            {
                //First try and check if this is an actual display entry such as "Timing ID 09" or greater.
                string strDisplayName = this.GetDisplayName(e);
                // The last two characters are parsed as the timing number. "Timing ID 11" gives
                // 11, and (11 − 9) × SIZE_2_BYTES is added to the data start. A name shorter than
                // two characters makes Substring throw.
                if ((string.IsNullOrEmpty(strDisplayName) == false) &&
                    (Int32.TryParse(strDisplayName.Substring(strDisplayName.Length - 2, 2), out nTimingNum) == true))
                {
                    // Select 2-Hex Cells.
                    this.UpdateSelectedCells(BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES + (nTimingNum - EDIDMonitorStandardTimingsDescriptor.CONTINUE_TIMING_NUMBER_9) * EDIDStandardTimingID.SIZE_2_BYTES, EDIDStandardTimingID.SIZE_2_BYTES);
                }
                else
                {
                    //Secondly, Check if this item is from sub DisplayTimings.
                    string strParentDisplayName = this.GetParentDisplayName(e);
                    if (string.IsNullOrEmpty(strParentDisplayName) == false)
                    {
                        // A child row of a timing takes its number from the parent's last two
                        // digits; that timing then maps its own field to cells.
                        if (Int32.TryParse(strParentDisplayName.Substring(strParentDisplayName.Length - 2, 2), out nTimingNum) == true)
                        {
                            // For a parent ending in "09", this is list index 0.
                            EDIDStandardTimingID STDTimingID = (EDIDStandardTimingID)this.STDTimingIdentificationList[nTimingNum - EDIDMonitorStandardTimingsDescriptor.CONTINUE_TIMING_NUMBER_9];
                            if (STDTimingID != null)
                            {
                                STDTimingID.UpdateSelectedInfo(selectedInfo, e);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hidden; the grid shows the list through STDTimingIdentificationList.
        /// </summary>
        [Browsable(false)]
        public EDIDStandardTimings StandardTimingIdentifications
        {
            get { return this.mEDIDStandardTimings; }
        }

        [Category("Monitor Descriptor"), Browsable(true)]
        [DisplayName("Standard Timing Identifications")]
        [Description("Standard Timing Identification")]
        [PropertyOrder(3)]
        [Editor(typeof(ActionsEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(UserCollectionConverter))]	// For <write> serialization
        [XmlElement]
        public UserCollection STDTimingIdentificationList
        {
            get
            {
                // Returns the inner collection, so it is only usable after CreateBlock.
                return this.mEDIDStandardTimings.STDTimingIdentificationList;
            }
            set
            {
                // For <read> deserialization
            }
        }
        #endregion
    }

    #endregion

    #region EDIDMonitorManufacturerSpecifiedDescriptor
    /////////////////////////////////////////////////
    // EDIDMonitorManufacturerSpecifiedDescriptor  //
    //              Class                          //
    /////////////////////////////////////////////////
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorManufacturerSpecifiedDescriptor : EDIDMonitorDescriptor
    {
        #region Constants
        public const string strDisplayNameDescriptorData = "Descriptor Data";
        #endregion

        #region Members
        private string mDescriptorData = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public EDIDMonitorManufacturerSpecifiedDescriptor()
        {
            // This text is what the Description property shows in the "Descriptor Data" row.
            base.Description = "Manufacturer Specifies Data."; 
        }
        #endregion

        
        #region Public Functions
        /// <summary>
        /// Only forwards to the descriptor base; the data bytes are not decoded into text.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            int nDataIndex = selectedInfo.SelectedCellNumber - this.BeginOffset;
            // Every cell from the end of the 5-byte header onward is labelled "Descriptor Data".
            if (nDataIndex >= DESCRIPTOR_HEADER_SIZE_5_BYTES)
            {
                this.SelectedInfo.SelectedLabel = EDIDMonitorManufacturerSpecifiedDescriptor.strDisplayNameDescriptorData;
            }
        }


        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            int nDataBeginOffset = 0;

            if (this.FindCategory(e, EDIDMonitorDescriptor.strMonitorDescriptorCategory) == true)
            {
                if (this.FindDisplayName(e, EDIDMonitorManufacturerSpecifiedDescriptor.strDisplayNameDescriptorData) == true)
                {
                    nDataBeginOffset = this.BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES;

                    //Select 13 bytes
                    this.UpdateSelectedCells(nDataBeginOffset, EDIDMonitorDescriptor.DESCRIPTOR_DATA_SIZE_13_BYTES);
                }
            }
        }
        #endregion

        #region Properties
        [Category("Monitor Descriptor"), Browsable(true)]
        [DisplayName(EDIDMonitorManufacturerSpecifiedDescriptor.strDisplayNameDescriptorData)]
        [Description("Manufacturer Specifies Data.")]
        [XmlElement]
        [PropertyOrder(4)]
        public string Description
        {
            // Shows the base description set in the constructor; the setter discards edits.
            get { return base.Description; }
            set { ;}
        }

        #endregion
    }
    #endregion

    #region EDIDHeaderByte
    /////////////////////////////////////////
    // EDIDHeaderByte Class                //
    /////////////////////////////////////////
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDHeaderByte : EDIDSegment
    {
        #region Local Variables

        /// <summary>
        /// Zero-based position of this byte, used in its "Byte n" row label.
        /// </summary>
        private int mByteNumber;
        private byte mByteValue;

       
        #endregion

        #region Constructors

        public EDIDHeaderByte()
        {
            // Do Nothing
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// The base setup runs first, and then the value is read through GetEDIDByte at
        /// nByteNumber.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber, int nByteNumber)
        {
            this.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            mByteValue = this.GetEDIDByte(nByteNumber);
            mByteNumber = nByteNumber;
        }

        public override string ToString()
        {
            // Shown as two-digit hex through DataFormat.Hex_X2, which is also the grid cell text
            // and the row description.
            return EDIDConverter.ToFormatString(mByteValue, DataFormat.Hex_X2);
        }


        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            string strDisplayName = this.GetDisplayName(e);
   
            if (string.IsNullOrEmpty(strDisplayName) == false )
            {
                int nByteNumber = 0;
                // Only checks that the label ends in a digit, as in "Byte 7". The parsed number is
                // not used, and the single cell at this item's BeginOffset is selected.
                if (int.TryParse(strDisplayName[strDisplayName.Length - 1].ToString(), out nByteNumber) == true)
                {
                    // Updated the Selected CellArr.
                    this.UpdateSelectedCells(this.BeginOffset, 1);
                }
            }
        }

        #endregion

        /// <summary>
        /// Hidden; the value reaches the grid through ToString and the collection descriptor.
        /// </summary>
        [Browsable(false)]
        public byte ByteValue   { get { return mByteValue; } set { mByteValue = value; } }
        [Browsable(false)]
        public int ByteNumber   { get { return mByteNumber; } set { mByteNumber = value; } }

    }
    #endregion

    #region Enums

    /// <summary>
    /// Yes is the bit mask 0x10, and No is the value when that bit is clear.
    /// </summary>
    public           enum                              Adobe_RGB
    {
        [Description("Yes")]
        Yes                             = 0x10,
        [Description("No")]
        No                              = 0x00
    }
    /// <summary>
    /// Yes is the bit mask 0x08.
    /// </summary>
    public           enum                              Adobe_YCC601
    {
        [Description("Yes")]
        Yes                             = 0x08,
        [Description("No")]
        No                              = 0x00
    }


    /// <summary>
    /// Yes is the bit mask 0x40.
    /// </summary>
    public enum BasicAudio
    {
        [Description("Yes")]
        Yes                             = 0x40,
        [Description("No")]
        No                              = 0x00
    }

    /// <summary>
    /// Yes is the bit mask 0x10.
    /// </summary>
    public enum BlankToBlackSetUp
    {
        [Description("No")]
        No                              = 0x00,
        [Description("Yes")]
        Yes                             = 0x10
    }

    /// <summary>
    /// Values between 0x07 and 0x0F, between 0x14 and 0x1F, and above 0x20 have no member, so
    /// casting such a code gives an unnamed value with no Description text.
    /// </summary>
    public enum CEADataBlockExtendedTagCode
    {
        [Description("Video Capability Data Block (VCDB)")]
        VideoCapability                 = 0x00,
        [Description("Vendor-Specific Video Data Block")]
        VendorSpecificVideo             = 0x01,
        [Description("Reserved for VESA Video Display Device Information Data Block")]
        ReservedVESAVideoDisplayDevice  = 0x02,
        [Description("Reserved for VESA Video Data Block")]
        ReservedVESAVideo               = 0x03,
        [Description("Reserved for HDMI Video Data Block")]
        ReservedHDMIVideo               = 0x04,
        [Description("Colorimetry Data Block")]
        Colorimetry                     = 0x05,
        [Description("Reserved for Video-related Blocks")]
        ReservedVideoRelated            = 0x06,
        [Description("CEA Miscellaneous Audio Fields")]
        MiscellaneousAudioFields        = 0x10,
        [Description("Vendor-Specific Audio Data Block")]
        VendorSpecificAudio             = 0x11,
        [Description("Reserved for HDMI Audio Data Block")]
        ReservedHDMIAudio               = 0x12,
        [Description("Reserved for Audio-related Blocks")]
        ReservedAudioRelated            = 0x13,
        [Description("Reserved for General")]
        ReservedGeneral                 = 0x20
    }

    #endregion
}
