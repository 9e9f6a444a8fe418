using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// Defines the CEADataBlockPayloadVendorSpecificAudio class.
    /// The Vendor-Specific Audio Data Block holds an IEEE Registration Identifier and a vendor-specific audio payload.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CEAVendorSpecificAudioBlock : CEADataBlockHeader
    {
        
        #region Constants

        /// <summary>
        /// Define the Vendor Specific Audio Category name.
        /// </summary>
        public const string strCategoryVendorSpecificAudioDataBlock = "Vendor Specific Audio Data Block (VSADB)";

        /// <summary>
        /// Define the display name of the IEEE Registration Identifier item.
        /// </summary>
        public const string strDisplayNameIEEERegID = "IEEE Registration Identifier";

        /// <summary>
        /// Define the display name of the Vendor-Specific Payload item.
        /// </summary>
        public const string strDisplayNameVendorSpecificAudioPayload = "Vendor Specific Audio Payload";

        /// <summary>
        /// Define the local offset of the Extended Tag (1 Byte)
        /// </summary>
        public const int EXT_TAG_LOCAL_OFFSET_0x01 = 1;

        /// <summary>
        /// Define the local offset of the IEEE Registration Identifier (3 Bytes).
        /// </summary>
        public const int IEEE_RID_LOCAL_OFFSET_0x02 = 2;

        /// <summary>
        /// Define the local offset of the audio payload (optional).
        /// </summary>
        public const int AUDIO_PAYLOAD_LOCAL_OFFSET_0x05 = 5;

        /// <summary>
        /// Define the size, in number of Bytes, the IEEE Registration Identifier "number" part.
        /// </summary>
        public const int IEEE_REGID_SIZE_3_BYTES = 3;

        #endregion Constants

        #region Local Variables

        /// <summary>
        /// Stores the IEEE Registration Identifier.
        /// </summary>
        private string mIEEERegID24Bit;

        /// <summary>
        /// Stores the Audio Payload.
        /// </summary>
        private byte mVendorSpecificPayload;

        #endregion Local Variables

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public CEAVendorSpecificAudioBlock()
            : base()
        {

        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The CreateBlock instance.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Call base CreateBlock.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // Read IEEE Registration Identifier.
            byte[] regIDBufferSource = ReadBuffer(EDIDBufferSource, nBeginOffset + IEEE_RID_LOCAL_OFFSET_0x02, IEEE_REGID_SIZE_3_BYTES);
            // The three bytes just after the Extended Tag are decoded together as one 24-bit
            // identifier by the shared vendor-specific decoder, so this block and the non-audio
            // vendor block show the identifier in the same form.
            mIEEERegID24Bit = CEAVendorSpecificDataBlock.Decode24BitIEEERegID(regIDBufferSource);
            // Read Audio Payload.
            mVendorSpecificPayload = GetByte(AUDIO_PAYLOAD_LOCAL_OFFSET_0x05);
        }

        /// <summary>
        /// Update the Selected Information.
        /// </summary>
        /// <param name="selectedInfo"></param>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            // The base call runs first so that any label it sets for the header bytes stays in
            // place unless one of the offsets below matches and replaces it.
            base.SetSelectedInfo(selectedInfo);
            // The selected cell number is absolute in the whole buffer; subtracting BeginOffset
            // makes it relative to this block. For example, a block starting at 0x84 with cell
            // 0x87 selected gives 3, which falls inside the identifier.
            int nOffset = selectedInfo.SelectedCellNumber - BeginOffset;

            // Offsets 2, 3 and 4 all belong to the identifier, so one range test covers them.
            // Offset 0 is matched by none of these branches and keeps whatever label the base set.
            if ((nOffset >= IEEE_RID_LOCAL_OFFSET_0x02) && (nOffset < AUDIO_PAYLOAD_LOCAL_OFFSET_0x05))
            {
                // IEEE Registration identifier (3 Bytes).
                this.SelectedInfo.SelectedLabel = strDisplayNameIEEERegID;
            }
            else
                if (nOffset == EXT_TAG_LOCAL_OFFSET_0x01)
                {
                    // Extended Tag Code (1 Byte).
                    this.SelectedInfo.SelectedLabel = strDisplayNameExtendedTypeTag;
                }
                else
                    if (nOffset == AUDIO_PAYLOAD_LOCAL_OFFSET_0x05)
                    {
                        // Audio Payload (1 Byte).
                        this.SelectedInfo.SelectedLabel = strDisplayNameVendorSpecificAudioPayload;
                    }
        }

        /// <summary>
        /// Update the Selected Information with SelectedGridItemChanged event args.
        /// </summary>
        /// <param name="selectedInfo"></param>
        /// <param name="e"></param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            // The base handles the shared header items first; the checks below only add the items
            // specific to this block.
            base.UpdateSelectedInfo(selectedInfo, e);

            // Matching on the category first stops a display name that is shared with other block
            // types from highlighting bytes in this block.
            if (FindCategory(e, strCategoryVendorSpecificAudioDataBlock))
            {
                // The highlight length must match the field size in the buffer: 3 bytes for the
                // identifier, 1 byte each for the tag and the payload.
                if (FindDisplayName(e, strDisplayNameIEEERegID))
                {
                    // IEEE Registration identifier (3 Bytes).
                    UpdateSelectedCells(BeginOffset + IEEE_RID_LOCAL_OFFSET_0x02, IEEE_REGID_SIZE_3_BYTES);
                }
                else
                    if (FindDisplayName(e, strDisplayNameExtendedTypeTag))
                    {
                        // Extended Tag Code (1 Byte).
                        UpdateSelectedCells(BeginOffset + EXT_TAG_LOCAL_OFFSET_0x01, 1);
                    }
                    else
                        if (FindDisplayName(e, strDisplayNameVendorSpecificAudioPayload))
                        {
                            // Audio Payload (1 Byte).
                            UpdateSelectedCells(BeginOffset + AUDIO_PAYLOAD_LOCAL_OFFSET_0x05, 1);
                        }
            }
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// The CEADataBlockTagCodeText property.
        /// </summary>
        [PropertyOrder(0)]
        [XmlElement]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategoryVendorSpecificAudioDataBlock),
        Description("Block Type Tag"),
        DisplayName("Block Type Tag")]
        new public string CEADataBlockTagCodeText
        {
            // This hides the base property only to move it into this block's category and
            // ordering. The empty setter leaves the grid entry read-only in effect, because any
            // edit is thrown away.
            get { return base.CEADataBlockTagCodeText; }
            set { }
        }

        /// <summary>
        /// Gets and sets the PayloadLength.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(true)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category(strCategoryVendorSpecificAudioDataBlock)]
        [Description("Length of the Following Data Block Payload (in Bytes)")]
        [DisplayName("Payload Length")]
        new public byte PayloadLength
        {
            // The empty setter throws away grid edits, so the shown length is always the value
            // read from the buffer.
            get { return base.PayloadLength; }
            set { }
        }

        /// <summary>
        /// The ExtendedTagCodeText property.
        /// </summary>
        [PropertyOrder(2)]
        [Browsable(true)]
        [XmlElement]
        [TypeConverter(typeof(ArrayConverter))]
        [Category(strCategoryVendorSpecificAudioDataBlock)]
        [Description("Extended Type Tag")]
        [DisplayName("Extended Type Tag")]
        new public string ExtendedTagCodeText
        {
            // This is re-declared only so it appears under this block's category at position 2.
            get { return base.ExtendedTagCodeText; }
            set { }
        }

        /// <summary>
        /// The IEEERegID24Bit properety.
        /// </summary>
        [PropertyOrder(3)]
        [Browsable(true)]
        [XmlElement]
        [Category(strCategoryVendorSpecificAudioDataBlock)]
        [Description(strDisplayNameIEEERegID)]
        [DisplayName(strDisplayNameIEEERegID)]
        [TypeConverter(typeof(ArrayConverter))]
        public string IEEERegID24Bit
        {
            // The value is stored as text already decoded during CreateBlock. It stays null until
            // CreateBlock runs.
            get { return mIEEERegID24Bit; }
            set { }
        }

        /// <summary>
        /// The VendorSpecificPayload property.
        /// </summary>
        [PropertyOrder(4)]
        [Browsable(true)]
        [XmlElement]
        [Category(strCategoryVendorSpecificAudioDataBlock)]
        [DisplayName(strDisplayNameVendorSpecificAudioPayload)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VendorSpecificPayload
        {
            // The single byte read at offset 5 is widened to int for display; only that first
            // payload byte is shown, whatever the payload length.
            get { return mVendorSpecificPayload; }
            set { }
        }

        #endregion Public Properties
    }
}
