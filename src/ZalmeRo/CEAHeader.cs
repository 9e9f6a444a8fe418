/*
 * Reads the three-byte header at the start of a CEA extension block: extension tag, revision
 * number and the offset where detailed timing descriptors begin. It shows them as read-only
 * property-grid values. Create must run first, because it sets up the segment over the buffer and
 * caches the three bytes that the properties return. SetSelectedInfo maps a clicked cell to a
 * field label. UpdateSelectedInfo maps a selected grid property back to the cells to highlight.
 * Both use the same shifts 0, 1 and 2 counted from BeginOffset. Every property setter is empty, so
 * edits made in the grid are dropped.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class CEAHeader : EDIDSegment
    {
        #region Fields

        public const int BLOCK_OFFSET_0x00 = 0;
        /// <summary>
        /// Length of the segment handed to CreateBlock: one byte each for tag, revision and DTD
        /// offset.
        /// </summary>
        public const int BLOCK_SIZE_3_BYTES = 3;

        public const string strCategoryCEAHeader = "CEA Extension Header";
        public const string strExtensionTagCat = "Extension EDID Data Type Tag";
        public const string strRevisionCat = "EDID Extension Block Revision Number";

        public const string strDisplayNameExtensionTag = "Extension Tag";
        public const string strDisplayNameRevisionNumber = "Revision Number";
        public const string strDisplayNameDTDOffsetBegin = "Detailed Timing Descriptor(s) Begin Offset";

        /// <summary>
        /// Shifts are counted from the segment's BeginOffset, not from the start of the EDID
        /// buffer; each one names a single byte.
        /// </summary>
        public const int ExtensionTagOffsetShift = 0;
        public const int RevisionNumberOffsetShift = 1;
        public const int DTDBeginOffsetShift = 2;

        /// <summary>
        /// Holds the raw tag byte cast to the enum; a byte with no named member is kept as is and
        /// shows as empty text in ExtensionTagText.
        /// </summary>
        private ExtTag mExtTag;
        private byte mCEARevision;
        private byte mDTDsStartingOffset;
        #endregion

        [TypeConverter(typeof(PropertySorter))]
        public CEAHeader()
        {
        }

        #region public methods
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            this.CreateBlock(EDIDBufferSource, nBeginOffset, BLOCK_SIZE_3_BYTES, nBlockNumber);

            // GetByte takes shifts local to the segment, so these three reads depend on
            // CreateBlock having set the segment first.
            this.mExtTag = (ExtTag)this.GetByte(ExtensionTagOffsetShift);
            this.mCEARevision = this.GetByte(RevisionNumberOffsetShift);
            this.mDTDsStartingOffset = this.GetByte(DTDBeginOffsetShift);
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            // The label is written after the base call, so on a match it is the label left in
            // place.
            base.SetSelectedInfo(selectedInfo);

            // The cell's place from BeginOffset is compared with the shifts 0, 1 and 2, as in
            // UpdateSelectedInfo.
            int nShift = selectedInfo.SelectedCellNumber - this.BeginOffset;
            // A cell outside shifts 0 to 2 leaves the label as the base set it. Example:
            // BeginOffset 128 and cell 130 give shift 2, the DTD offset label.
            if (nShift == ExtensionTagOffsetShift)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameExtensionTag;
            }
            else if (nShift == RevisionNumberOffsetShift)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameRevisionNumber;
            }
            else if (nShift == DTDBeginOffsetShift)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameDTDOffsetBegin;
            }
        }

        /// <summary>
        /// Highlights the cells of the grid item that has been selected.
        /// </summary>
        /// <param name="selectedInfo">The item to highlight.</param>
        /// <param name="e">Grid item selection event</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            int nOffset = 0;
            // Only properties under this header's category are handled here; anything else gets
            // only the base handling.
            if (this.FindCategory(e, CEAHeader.strCategoryCEAHeader))
            {
                // FIND ExtTag
                if (this.FindDisplayName(e, CEAHeader.strDisplayNameExtensionTag))
                {
                    // ExtensionTagOffsetShift + 1 equals 1, so this highlights one cell at
                    // BeginOffset itself.
                    this.UpdateSelectedCells(this.BeginOffset, CEAHeader.ExtensionTagOffsetShift + 1);
                }
                // FIND Revision
                else if (this.FindDisplayName(e, CEAHeader.strDisplayNameRevisionNumber))
                {
                    // With BeginOffset 128 this highlights cell 129 only.
                    nOffset = this.BeginOffset + CEAHeader.RevisionNumberOffsetShift;
                    this.UpdateSelectedCells(nOffset, 1);
                }
                // DTD Offset
                else if (this.FindDisplayName(e, CEAHeader.strDisplayNameDTDOffsetBegin))
                {
                    nOffset = this.BeginOffset + CEAHeader.DTDBeginOffsetShift;
                    this.UpdateSelectedCells(nOffset, 1);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Hidden from the grid; the grid shows the text form through ExtensionTagText instead.
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(UserEnumConverter))]
        public ExtTag ExtTag
        {
            get { return this.mExtTag; }
            set { }
        }

        [Browsable(true)]
        [PropertyOrder(0)]
        [Category(CEAHeader.strCategoryCEAHeader)]
        [DisplayName(CEAHeader.strDisplayNameExtensionTag)]
        [XmlElement]
        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
        public string ExtensionTagText
        {
            get
            {
                string sResult = string.Empty;
                // Maps each known tag to its display text; any other value falls to default and
                // yields an empty string.
                switch (this.mExtTag)
                {
                    case ExtTag.TimingExtension:
                        sResult = "Timing Extension";
                        break;
                    case ExtTag.LCDTimingExtension:
                        sResult = "LCD Timings";
                        break;
                    case ExtTag.CEAExtensionBlock:
                        sResult = "Additional Timing Data Block (CEA-EDID)";
                        break;
                    case ExtTag.DIExtension:
                        sResult = "Display Information Extension (DI-EXT)";
                        break;
                    case ExtTag.CIExtension:
                        sResult = "Color Information";
                        break;
                    case ExtTag.DVIExtension:
                        sResult = "DVI Feature Data";
                        break;
                    case ExtTag.LSEXT:
                        sResult = "Localized String Extension (LS-EXT)";
                        break;
                    case ExtTag.MIExtension:
                        sResult = "Microdisplay Interface Extension(MI-EXT)";
                        break;
                    case ExtTag.BlockMap:
                        sResult = "Block Map";
                        break;
                    case ExtTag.UserDefine:
                        sResult = "Extension Defined by Monitor Manufacturer";
                        break;
                    default:
                        sResult = string.Empty;
                        break;
                }
                return sResult;
            }
            set { }
        }

        [Browsable(true)]
        [PropertyOrder(1)]
        [Category(CEAHeader.strCategoryCEAHeader)]
        [DisplayName(CEAHeader.strDisplayNameRevisionNumber)]
        [XmlElement]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public byte ExtensionRevision
        {
            get { return this.mCEARevision; }
            set { }
        }

        /// <summary>
        /// Returned as the raw byte, a position within this block, not converted to an offset in
        /// the whole buffer.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(2)]
        [Category(CEAHeader.strCategoryCEAHeader)]
        [DisplayName(CEAHeader.strDisplayNameDTDOffsetBegin)]
        [Description("The offset \"d\" within this block where the 18-byte Detailed Timing Descriptor(s) begin.")]
        [XmlElement]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public byte DTDsStartingOffset
        {
            get { return this.mDTDsStartingOffset; }
            set { }
        }
        #endregion
    }
}
