/*
 * Decodes a vendor-specific video data block on top of the CEA data block header. The three bytes
 * at local offset 2 hold a 24-bit IEEE registration ID, which
 * CEAVendorSpecificDataBlock.Decode24BitIEEERegID turns into text. The single byte right after
 * them, at local offset 5, is kept as the payload value. CreateBlock must run before the
 * properties are read. SetSelectedInfo maps a cell to a label and UpdateSelectedInfo maps a grid
 * property back to cells, both using the ID range at local offsets 2 to 4 and the extended tag at
 * local offset 1. The properties re-expose base header values under this block's category; all
 * setters are empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class CEAVendorSpecificVideoBlock : CEADataBlockHeader
    {
        public const string strCategoryVendorSpecificVideoDataBlock = "Vendor Specific Video Data Block (VSVDB)";
        public const string strDisplayNameIEEERegID = "IEEE Registration Identifier";
        public const string strDisplayNameVendorSpecificVideoPayload = "Vendor Specific Video Payload";

        public const int IEEE_REGID_SIZE_3_BYTES = 3;

        /// <summary>
        /// Local offset of the ID; offsets 0 and 1 belong to the header handled by the base class.
        /// </summary>
        public const int IEEE_RID_LOCAL_OFFSET_0x02 = 2;
        private string mIEEERegID24Bit;
        private byte mVendorSpecificPayload;

        [TypeConverter(typeof(PropertySorter))]
        public CEAVendorSpecificVideoBlock()
        {
        }

        #region public method
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // ReadBuffer is given the whole EDID buffer, so the offset is absolute. Example:
            // nBeginOffset 0x90 reads bytes 0x92 to 0x94.
            byte[] data = this.ReadBuffer(EDIDBufferSource, nBeginOffset + CEAVendorSpecificVideoBlock.IEEE_RID_LOCAL_OFFSET_0x02, CEAVendorSpecificVideoBlock.IEEE_REGID_SIZE_3_BYTES);
            this.mIEEERegID24Bit = CEAVendorSpecificDataBlock.Decode24BitIEEERegID(data);

            // Local index 2 + 3 = 5, the byte after the ID. Only this one byte is stored.
            this.mVendorSpecificPayload = this.GetByte(CEAVendorSpecificVideoBlock.IEEE_RID_LOCAL_OFFSET_0x02 + CEAVendorSpecificVideoBlock.IEEE_REGID_SIZE_3_BYTES);
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // Position of the clicked cell within the block. Example: BeginOffset 0x90 and cell
            // 0x93 give 3, inside the ID range.
            int nOffset = selectedInfo.SelectedCellNumber - this.BeginOffset;
            // The range is 2 to 4 inclusive. Cells 0, 5 and beyond fall through and keep the
            // labels the base set.
            if (nOffset >= CEAVendorSpecificVideoBlock.IEEE_RID_LOCAL_OFFSET_0x02 &&
                nOffset < CEAVendorSpecificVideoBlock.IEEE_RID_LOCAL_OFFSET_0x02 + CEAVendorSpecificVideoBlock.IEEE_REGID_SIZE_3_BYTES)
            {
                this.SelectedInfo.SelectedLabel = CEAVendorSpecificVideoBlock.strDisplayNameIEEERegID;
            }
            else if (nOffset == CEAVendorSpecificAudioBlock.EXT_TAG_LOCAL_OFFSET_0x01)
            {
                this.SelectedInfo.SelectedLabel = CEADataBlockHeader.strDisplayNameExtendedTypeTag;
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // Only properties under this block's own category are mapped here.
            if (this.FindCategory(e, CEAVendorSpecificVideoBlock.strCategoryVendorSpecificVideoDataBlock))
            {
                // find IEEE Registration Identifier
                if (this.FindDisplayName(e, CEAVendorSpecificVideoBlock.strDisplayNameIEEERegID))
                {
                    this.UpdateSelectedCells(
                        this.BeginOffset + CEAVendorSpecificVideoBlock.IEEE_RID_LOCAL_OFFSET_0x02, 
                        CEAVendorSpecificVideoBlock.IEEE_REGID_SIZE_3_BYTES);
                }
                // Extended Tag Code
                else if (this.FindDisplayName(e, CEADataBlockHeader.strDisplayNameExtendedTypeTag))
                {
                    // Highlights just the extended tag byte at BeginOffset + 1.
                    this.UpdateSelectedCells(this.BeginOffset + CEAVendorSpecificAudioBlock.EXT_TAG_LOCAL_OFFSET_0x01, 1);
                }
                // Vendor-Specific Payload
                else if (this.FindDisplayName(e, CEAVendorSpecificVideoBlock.strDisplayNameVendorSpecificVideoPayload))
                {
                    // Highlights the one payload cell at BeginOffset + 5, the same byte
                    // CreateBlock stored.
                    this.UpdateSelectedCells(this.BeginOffset + CEAVendorSpecificVideoBlock.IEEE_RID_LOCAL_OFFSET_0x02 + CEAVendorSpecificVideoBlock.IEEE_REGID_SIZE_3_BYTES, 1);
                }
            }            
        }
        #endregion


        #region Properties

        /// <summary>
        /// Redeclared so the base tag text shows under this block's category, first in property
        /// order.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(0)]
        [Category(CEAVendorSpecificVideoBlock.strCategoryVendorSpecificVideoDataBlock)]
        [DisplayName(CEADataBlockHeader.strDisplayNameBlockTypeTag)]
        [Description("Block Type Tag")]
        [XmlElement]
        [TypeConverter(typeof(ArrayConverter))]
        public string CEADataBlockTagCodeText
        {
            get { return base.CEADataBlockTagCodeText; }
            set { }
        }

        [Browsable(true)]
        [PropertyOrder(1)]
        [Category(CEAVendorSpecificVideoBlock.strCategoryVendorSpecificVideoDataBlock)]
        [DisplayName(CEADataBlockHeader.strDisplayNamePayloadLength)]
        [Description("Length of the Following Data Block Payload (in Bytes)")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement]
        public byte PayloadLength
        {
            get { return base.PayloadLength; }
            set { }
        }

        [Browsable(true)]
        [PropertyOrder(2)]
        [Category(CEAVendorSpecificVideoBlock.strCategoryVendorSpecificVideoDataBlock)]
        [DisplayName(CEADataBlockHeader.strDisplayNameExtendedTypeTag)]
        [Description(CEADataBlockHeader.strDisplayNameExtendedTypeTag)]
        [XmlElement]
        [TypeConverter(typeof(ArrayConverter))]
        public string ExtendedTagCodeText
        {
            get { return base.ExtendedTagCodeText; }
            set { }
        }

        [Browsable(true)]
        [PropertyOrder(3)]
        [Category(CEAVendorSpecificVideoBlock.strCategoryVendorSpecificVideoDataBlock)]
        [DisplayName(CEAVendorSpecificVideoBlock.strDisplayNameIEEERegID)]
        [Description(CEAVendorSpecificVideoBlock.strDisplayNameIEEERegID)]
        [TypeConverter(typeof(ArrayConverter))]
        [XmlElement]
        public string IEEERegID24Bit
        {
            get { return this.mIEEERegID24Bit; }
            set { }
        }

        [Browsable(true)]
        [PropertyOrder(4)]
        [Category(CEAVendorSpecificVideoBlock.strCategoryVendorSpecificVideoDataBlock)]
        [DisplayName(CEAVendorSpecificVideoBlock.strDisplayNameVendorSpecificVideoPayload)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement]
        public int VendorSpecificPayload
        {
            // The stored byte is widened to int for the grid.
            get { return this.mVendorSpecificPayload; }
            set { }
        }
        #endregion
    }
}
