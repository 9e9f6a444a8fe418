/*
 * Parses the 5-byte header of a monitor descriptor, keeps its 13 data bytes for subclasses, and
 * maps between hex-view cells and the header fields shown in the property grid. CreateBlock
 * decodes the 2-byte required flag, the reserved byte, the type tag and the block flag, and copies
 * the data area into mDescriptorData. It reads a secondary GTF byte only for range-limit
 * descriptors. Subclasses call CreateBlock first, then decode DescriptorData, and chain to
 * SetSelectedInfo and UpdateSelectedInfo here for the header cells before handling their own data
 * cells. The static helpers decode the tag, the GTF byte and the text, and need no instance.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorDescriptor : EDIDSegment
    {
        #region Constants
        public const string strDisplayNameRequiredFlag = "Required Flag";
        public const string strDisplayNameReservedFlag = "Reserved Flag";
        public const string strMonitorDescriptorCategory = "Monitor Descriptor";
        public const string strDisplayNameDescriptorDataTypeTag = "Descriptor Data Type Tag";
        public const string strDisplayNameBlockFlag = "Block Flag";

        /// <summary>
        /// Header size plus data size is 18, the value of BLOCK_SIZE_18_BYTES; the data area always
        /// starts 5 bytes past BeginOffset.
        /// </summary>
        public const int DESCRIPTOR_HEADER_SIZE_5_BYTES = 5;
        public const int DESCRIPTOR_DATA_SIZE_13_BYTES = 13;
        public const int BLOCK_SIZE_18_BYTES = 18;

        /// <summary>
        /// Byte offsets from BeginOffset used by both selection methods: the required flag spans
        /// bytes 0-1, the reserved byte is 2, the tag is 3 and the block flag is 4.
        /// </summary>
        public const int REQUIRED_FLAG_START_BYTE_0 = 0;
        public const int RESERVED_FLAG_START_BYTE_2 = 2;

        public const int DESCRIPTOR_DATA_TYPE_TAG_START_BYTE_3 = 3;
        public const int DESCRIPTOR_USED_INDICATOR_FLAG_START_BYTE_4 = 4;

        /// <summary>
        /// Offset of the secondary GTF byte within RawData, read only for range-limit descriptors.
        /// </summary>
        public const int SECONDARY_GTF_START_BYTE_10 = 10;

        public const int REQUIRED_FLAG_SIZE_2_BYTES = 2;
        public const int RESERVED_FLAG_SIZE_1_BYTE = 1;
        #endregion
        #region Private Attributes
        /// <summary>
        /// Not set anywhere in this class, CreateBlock included; it stays 0 unless assigned from
        /// outside.
        /// </summary>
        private int mDescriptorNumber;
        /// <summary>
        /// Bytes 0 and 1 combined with byte 0 as the high byte; a zero here together with a zero
        /// reserved byte is what IsMonitorDiscriptor tests.
        /// </summary>
        private int mRequiredFlag;
        private byte mReservedFlag;
        protected MonitorDataTypeTag mMonitorDataTypeTag;
        private byte mBlockFlag;
        private byte[] mDescriptorData;
        /// <summary>
        /// Starts as Reserved and keeps its value unless CreateBlock finds a range-limits tag.
        /// </summary>
        protected SecondaryGTF mSecondaryGTF = SecondaryGTF.Reserved;

        #endregion

        #region Public Functions
        public EDIDMonitorDescriptor()
        {
        }

        /// <summary>
        /// Create Block
        /// </summary>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nOffset"></param>
        /// <param name="nBlockNumber"></param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // The base call must come first, because it fills RawData, BeginOffset and
            // EDIDBuffer, which every line below reads.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // Byte 0 is the high byte: bytes 0x12 and 0x34 give 0x1234.
            mRequiredFlag = (RawData[0] << 8) | RawData[1];
            mReservedFlag = RawData[2];
            // Tags 0-15 and 17-249 collapse into two catch-all values here, so the stored tag does
            // not always equal the raw byte.
            mMonitorDataTypeTag = DecodeMonitorDataTypeTag(RawData[3]);
            mBlockFlag = RawData[4];  //Block Header
            // The data area is read from EDIDBuffer at its absolute offset rather than from
            // RawData; for a descriptor at 54 that is cells 59-71.
            int temp = BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES;
            mDescriptorData = ReadBuffer(EDIDBuffer, temp, DESCRIPTOR_DATA_SIZE_13_BYTES);
            // Only range-limit descriptors carry a secondary GTF byte; for any other tag
            // mSecondaryGTF keeps its earlier value.
            if (mMonitorDataTypeTag == MonitorDataTypeTag.MonitorRangeLimitsDescriptor)
            {
                mSecondaryGTF = DecodeSecondaryGTF(RawData[SECONDARY_GTF_START_BYTE_10]);
            }
        }


        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            int nSelectedCellNumber = selectedInfo.SelectedCellNumber;

            // Cell numbers are absolute, so each branch compares with BeginOffset plus a field
            // offset; cells from BeginOffset+5 on get no label here and are left to subclasses.
            if (nSelectedCellNumber == BeginOffset || nSelectedCellNumber == BeginOffset + 1)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameRequiredFlag;
            }
            else if (nSelectedCellNumber == BeginOffset + RESERVED_FLAG_START_BYTE_2)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameReservedFlag;
            }
            else if (nSelectedCellNumber == BeginOffset + DESCRIPTOR_DATA_TYPE_TAG_START_BYTE_3)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameDescriptorDataTypeTag;
            }
            else if (nSelectedCellNumber == BeginOffset + DESCRIPTOR_USED_INDICATOR_FLAG_START_BYTE_4)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameBlockFlag;
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            // Each header row highlights its own byte range; for a descriptor starting at 54, the
            // required flag covers cells 54-55 and the block flag cell 58.
            if (FindCategory(e, strMonitorDescriptorCategory))
            {
                if (FindDisplayName(e, strDisplayNameRequiredFlag))
                {
                    UpdateSelectedCells(BeginOffset + REQUIRED_FLAG_START_BYTE_0, REQUIRED_FLAG_SIZE_2_BYTES);
                }
                else if (FindDisplayName(e, strDisplayNameReservedFlag))
                {
                    UpdateSelectedCells(BeginOffset + RESERVED_FLAG_START_BYTE_2, RESERVED_FLAG_SIZE_1_BYTE);
                }
                else if (FindDisplayName(e, strDisplayNameDescriptorDataTypeTag))
                {
                    UpdateSelectedCells(BeginOffset + DESCRIPTOR_DATA_TYPE_TAG_START_BYTE_3, 1);
                }
                else if (FindDisplayName(e, strDisplayNameBlockFlag))
                {
                    UpdateSelectedCells(BeginOffset + DESCRIPTOR_USED_INDICATOR_FLAG_START_BYTE_4, 1);
                }
            }
        }
        
        #endregion

        #region Public Properites
        /// <summary>
        /// Hidden from the grid; the numbering is assigned by whoever builds the descriptor list.
        /// </summary>
        [Browsable(false)]
        public int DescriptorNumber
        {
            get { return mDescriptorNumber; }
            set { mDescriptorNumber = value; }
        }

        /// <summary>
        /// Decode descriptor data to ASCII string
        /// </summary>
        /// <param name="decriptorData">Descriptor data</param>
        /// <returns>Decoded ACCII string</returns>
        static public string DecodeDescriptorToASCIIString(byte[] decriptorData)
        {
            // The result stays empty for null or empty input, or when no nonzero byte comes before
            // the first line feed.
            string strMonitorName = string.Empty;
            List<byte> asciiBytes = new List<byte>();

            if (decriptorData != null && decriptorData.Length > 0)
            {
                // Only 0x00 and 0x0A are treated specially, so spaces and other bytes are kept;
                // bytes 0x41, 0x00, 0x42, 0x0A, 0x43 keep 0x41 and 0x42 and drop everything from
                // the line feed on.
                for (int nIdx = 0; nIdx < decriptorData.Length; nIdx++)
                {
                    // The scan stops at the first line feed (0x0A), which ends the text. Zero bytes
                    // are skipped rather than ending the string.
                    if (decriptorData[nIdx] == 0x0A)
                    {
                        break;
                    }
                    else if (decriptorData[nIdx] != 0x00)
                    {
                        asciiBytes.Add(decriptorData[nIdx]);
                    }
                }

                // Turning the kept bytes into text is left to EDIDConverter, which is only called
                // when at least one byte was kept.
                if (asciiBytes.Count > 0)
                {
                    strMonitorName = EDIDConverter.BytesToASCIIString(asciiBytes.ToArray());
                }
            }
            return strMonitorName;
        }
  
        static public MonitorDataTypeTag DecodeMonitorDataTypeTag(byte bDataTypeTag)
        {
            MonitorDataTypeTag dataTypeTag;
            //17 - 249 Currently Undefined
            if (bDataTypeTag >= 17 && bDataTypeTag <= 0xF9)
            {
                dataTypeTag = MonitorDataTypeTag.MonitorUndefinedDescriptor;
            }
            //0 - 15 Defined by Manufacturer
            else if (bDataTypeTag >= 0 && bDataTypeTag <= 15)
            {
                dataTypeTag = MonitorDataTypeTag.ManufacturerSpecifiedDescriptor;
            }
            else
            {
                dataTypeTag = (MonitorDataTypeTag)bDataTypeTag;
            }

            return dataTypeTag;
        }

        static public SecondaryGTF DecodeSecondaryGTF(byte bEncodedByte)
        {
            SecondaryGTF secondaryGTF;

            // Only the None and Supported values pass through; every other byte becomes Reserved,
            // so the result is always one of those three.
            switch ((SecondaryGTF)bEncodedByte)
            {
                case SecondaryGTF.None:
                    secondaryGTF = SecondaryGTF.None;
                    break;
                case SecondaryGTF.Supported:
                    secondaryGTF = SecondaryGTF.Supported;
                    break;
                default:
                    secondaryGTF = SecondaryGTF.Reserved;
                    break;
            }

            return secondaryGTF;
        }
        #endregion

        #region Protected properties
        [Browsable(false)]
        public bool IsMonitorDiscriptor
        {
            // True only when both flag fields are zero; BlockFlag and the tag play no part in this
            // test.
            get { return (mRequiredFlag == 0 && mReservedFlag == 0); }
        }
        [Browsable(false)]
        protected byte[] DescriptorData
        {
            // The data bytes copied in CreateBlock; null until CreateBlock has run.
            get { return mDescriptorData; }
        }
        #endregion
        
        #region Virtual Public Property
        static public string MonitorDataTypeTagString(MonitorDataTypeTag monitorDataTypeTag)
        {
            string strData = string.Empty;
            // Any tag value without a case here gives an empty string, which the grid shows as a
            // blank tag.
            switch (monitorDataTypeTag)
            {
                case MonitorDataTypeTag.MonitorSerialNumberDescriptor:
                    strData = "Monitor Serial Number";
                    break;
                case MonitorDataTypeTag.MonitorASCIIStringDescriptor:
                    strData = "ASCII String Data";
                    break;
                case MonitorDataTypeTag.MonitorRangeLimitsDescriptor:
                    strData = "Monitor Range Limits";
                    break;
                case MonitorDataTypeTag.MonitorNameDescriptor:
                    strData = "Monitor Name";
                    break;
                case MonitorDataTypeTag.MonitorColorPointDescriptor:
                    strData = "Color Point Data";
                    break;
                case MonitorDataTypeTag.MonitorStandardTimingsDescriptor:
                    strData = "Standard Timing Identifications";
                    break;
                case MonitorDataTypeTag.MonitorUndefinedDescriptor:
                    strData = "Currently Undefined";
                    break;
                case MonitorDataTypeTag.MonitorDummyDescriptor:
                    strData = "Descriptor Space Is Unused";
                    break;
                case MonitorDataTypeTag.ManufacturerSpecifiedDescriptor:
                    strData = "Defined by Manufacturer";
                    break;
                default:
                    strData = string.Empty;
                    break;
            }
            return strData;
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Hidden from the grid and settable from outside; MonitorDataTypeTagText below is derived
        /// from it.
        /// </summary>
        [Browsable(false)]
        public MonitorDataTypeTag MonitorDataTypeTag
        {
            get { return mMonitorDataTypeTag; }
            set { mMonitorDataTypeTag = value; }
        }

        /// <summary>
        /// The grid-facing header properties have empty setters, so the values shown always come
        /// from the last CreateBlock.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        [DisplayName(strDisplayNameRequiredFlag)]
        [Description("Flag is 0 when the block used as a descriptor")]
        [Category(strMonitorDescriptorCategory)]
        [PropertyOrder(0)]
        public int RequiredFlag
        {
            get { return mRequiredFlag; }
             set {}
        }

        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        [DisplayName(strDisplayNameReservedFlag)]
        [Description("Flag is 0 when the block used as a descriptor")]
        [Category(strMonitorDescriptorCategory)]
        [PropertyOrder(1)]
        public Byte ReservedFlag
        {
            get { return mReservedFlag; }
             set {}
        }

        [Browsable(true)]
        [TypeConverter(typeof(ArrayConverter))]
        [XmlElement()]
        [DisplayName(strDisplayNameDescriptorDataTypeTag)]
        [Category(strMonitorDescriptorCategory)]
        [PropertyOrder(2)]
        public string MonitorDataTypeTagText
        {
            get { return MonitorDataTypeTagString(mMonitorDataTypeTag); }
             set {}
        }

        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        [DisplayName(strDisplayNameBlockFlag)]
        [Description("Flag is 0 when the block used as a descriptor")]
        [Category(strMonitorDescriptorCategory)]
        [PropertyOrder(3)]
        public int BlockFlag
        {
            get { return mBlockFlag; }
            set {}
        }

        /// <summary>
        /// Hidden from the grid; holds the value decoded in CreateBlock unless it is set from
        /// outside.
        /// </summary>
        [Browsable(false)]
        public SecondaryGTF SecondaryGTFSupport
        {
            get { return mSecondaryGTF; }
            set { mSecondaryGTF = value; }
        }
        #endregion

    }
}
