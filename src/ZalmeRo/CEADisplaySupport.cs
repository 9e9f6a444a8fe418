using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// Display Supports Data Block
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CEADisplaySupport : EDIDSegment
    {
        /// <summary>
        /// Offset of this block within its data collection.
        /// </summary>
        public const int DDTInfoBeginOffset = 3;
        public const string strCategoryDisplaySupports = "Display Supports";
        public const string strDisplayNameDTVUnderscan = "DTV Underscan";
        /// <summary>
        /// The whole block is the single flag byte read at index 0, so the highlight covers one
        /// byte.
        /// </summary>
        public const int BLOCK_SIZE = 1;
        Underscan mUnderscan;
        BasicAudio mBasicAudio;
        YCbCr444 mYCbCr444;
        YCbCr422 mYCbCr422;
        byte mTotalNativeFormats;

        /// <summary>
        /// CEADisplaySupport constructor
        /// </summary>
        public CEADisplaySupport()
        {
        }

        /// <summary>
        /// Creates the display supports data block.
        /// </summary>
        /// <param name="EDIDBufferSource">Array</param>
        /// <param name="nBeginOffset">Starting offset</param>
        /// <param name="nBlockSize">Block size</param>
        /// <param name="nBlockNumber">Data block number</param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // The masks keep each flag's bit in place rather than shifting it down, so the
            // Underscan, BasicAudio, YCbCr444 and YCbCr422 enums must use 0x80, 0x40, 0x20 and
            // 0x10 as their set values for the "Yes" comparisons to match.
            mUnderscan = (Underscan)(GetByte(0) & 0x80);
            mBasicAudio = (BasicAudio)(GetByte(0) & 0x40);
            mYCbCr444 = (YCbCr444)(GetByte(0) & 0x20);
            mYCbCr422 = (YCbCr422)(GetByte(0) & 0x10);
            // The low four bits give a count from 0 to 15; for example a byte of 0xE3 sets
            // underscan, basic audio and 4:4:4, leaves 4:2:2 clear, and gives 3 native formats.
            mTotalNativeFormats = (byte)(GetByte(0) & 0x0F);
        }

        /// <summary>
        /// returns the strings that correspond to the features the display supports
        /// </summary>
        /// <returns>List of strings</returns>
        public List<string> DisplaySupported()
        {
            // The list stays empty when no flag is set; the order of the entries follows the order
            // of the checks below, not any sort.
            List<string> OutStringList = new List<string>();
            if (mUnderscan == Underscan.Yes)
            {
                string strOutString = strDisplayNameDTVUnderscan;
                OutStringList.Add(strOutString);
            }
            if (mBasicAudio == BasicAudio.Yes)
            {
                string strOutString = "Basic Audio";
                OutStringList.Add(strOutString);
            }
            if (mYCbCr444 == YCbCr444.Yes)
            {
                string strOutString = "YCbCr 4:4:4";
                OutStringList.Add(strOutString);
            }
            if (mYCbCr422 == YCbCr422.Yes)
            {
                string strOutString = "YCbCr 4:2:2";
                OutStringList.Add(strOutString);
            }
            return OutStringList;
        }


        /// <summary>
        /// Provides context to a selected cell.
        /// </summary>
        /// <param name="selectedInfo"></param>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // Every cell in this block gets the same label, because all the flags share one byte.
            SelectedInfo.SelectedLabel = strDisplayNameDTVUnderscan;
        }

        /// <summary>
        /// Updates the hexdecimal viewer for the selected cell.
        /// </summary>
        /// <param name="selectedInfo">SelectedInfo property displays the hexdecimal values in all cells.</param>
        /// <param name="e">EventArgs provides the SelectedGridItemChangedEventArgs for the DataGridView.</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            if (FindCategory(e, strCategoryDisplaySupports))
            {
                // Any property in the category highlights that same single byte, whichever flag
                // was picked.
                UpdateSelectedCells(BeginOffset, BLOCK_SIZE);
            }
        }

        /// <summary>
        /// Display supports underscan flag
        /// </summary>
        [PropertyOrder(0)]
        [Category(strCategoryDisplaySupports)]
        [DisplayName(strDisplayNameDTVUnderscan)]
        [Description(strDisplayNameDTVUnderscan)]
        [XmlElement]
        [Browsable(true)]
        [TypeConverter(typeof(PropertySorter))]
        public Underscan Underscan
        {
            get
            {
                return mUnderscan;
            }
            set
            {
            }
        }

        /// <summary>
        /// Display supports basic audio flag
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        [Category(strCategoryDisplaySupports)]
        [PropertyOrder(1)]
        [DisplayName("Supports Audio")]
        [Description("Supports Audio")]
        [XmlElement]
        [Browsable(true)]
        public BasicAudio BasicAudio
        {
            get
            {
                return mBasicAudio;
            }
            set
            {
            }
        }

        /// <summary>
        /// Display supports YCbCr 4:4:4 flag
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        [Category(strCategoryDisplaySupports)]
        [PropertyOrder(2)]
        [DisplayName("Supports YCbCr 4:4:4")]
        [Description("Supports YCbCr 4:4:4")]
        [XmlElement]
        [Browsable(true)]
        public YCbCr444 YCbCr444
        {
            get
            {
                return mYCbCr444;
            }
            set
            {
            }
        }

        /// <summary>
        /// Display supports YCbCr 4:2:2 flag
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        [Category(strCategoryDisplaySupports)]
        [PropertyOrder(3)]
        [DisplayName("Supports YCbCr 4:2:2")]
        [Description("Supports YCbCr 4:2:2")]
        [XmlElement]
        [Browsable(true)]
        public YCbCr422 YCbCr422
        {
            get
            {
                return mYCbCr422;
            }
            set
            {
            }
        }

        /// <summary>
        /// Total number of native formats parameter
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        [Category(strCategoryDisplaySupports)]
        [PropertyOrder(4)]
        [DisplayName("Total Number of Native Formats")]
        [Description("Total Number of Native Formats")]
        [XmlElement]
        [Browsable(true)]
        public byte TotalNativeFormats
        {
            get
            {
                return mTotalNativeFormats;
            }
            set
            {
            }
        }
    }
}
