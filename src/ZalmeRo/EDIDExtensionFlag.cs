/*
 * Reads the last two bytes of a 128-byte EDID block: the extension flag at offset 126 (0x7E) and
 * the checksum at offset 127. Create sets up a two-byte segment and caches both bytes.
 * SetSelectedInfo labels a clicked cell by comparing it with the absolute checksum offset.
 * UpdateSelectedInfo highlights cells relative to BeginOffset. The property setters are empty, so
 * grid edits are dropped.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDExtensionFlag : EDIDSegment
    {
        #region Field
        /// <summary>
        /// Position of the extension flag within the 128-byte block; the checksum follows at 127.
        /// </summary>
        public const int OFFSET_0x7E = 126;
        public const int BLOCK_SIZE_2_BYTES = 2;
        public const int ChecksumOffset = 127;
        private byte mExtensionFlag;
        private byte mEDIDChecksum;
        #endregion

        public const string strCategoryExtensionFlagAndChecksum = "Extension Flag and Checksum";
        public const string strDisplayNameExtensionFlag = "Extension Flag";
        public const string strDisplayNameChecksum = "Checksum";

        public EDIDExtensionFlag()
        {
        }

        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            this.CreateBlock(EDIDBufferSource, nBeginOffset, BLOCK_SIZE_2_BYTES, nBlockNumber);

            // GetEDIDByte is given the fixed offsets 126 and 127 rather than shifts from
            // nBeginOffset, so the values read do not depend on the begin offset passed in.
            this.mExtensionFlag = this.GetEDIDByte(OFFSET_0x7E);
            this.mEDIDChecksum = this.GetEDIDByte(ChecksumOffset);
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // Compares the absolute cell number with 127, not a shift from BeginOffset. Example:
            // cell 126 gets the flag label, and cell 127 gets the checksum label when it is within
            // EndOffset. Any number below 127 gets the flag label.
            if (selectedInfo.SelectedCellNumber < EDIDExtensionFlag.ChecksumOffset)
            {
                this.SelectedInfo.SelectedLabel = EDIDExtensionFlag.strDisplayNameExtensionFlag;
            }
            else if (selectedInfo.SelectedCellNumber <= this.EndOffset)
            {
                this.SelectedInfo.SelectedLabel = EDIDExtensionFlag.strDisplayNameChecksum;
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // Only properties under this segment's category are mapped.
            if (this.FindCategory(e, EDIDExtensionFlag.strCategoryExtensionFlagAndChecksum))
            {
                // extension flag
                if (this.FindDisplayName(e, EDIDExtensionFlag.strDisplayNameExtensionFlag))
                {
                    // The flag is the segment's first cell and the checksum the cell after it.
                    this.UpdateSelectedCells(this.BeginOffset, 1);

                }
                // checksum
                else if (this.FindDisplayName(e, EDIDExtensionFlag.strDisplayNameChecksum))
                {
                    this.UpdateSelectedCells(this.BeginOffset + 1, 1);
                }
            }
        }

        [Browsable(true)]
        [PropertyOrder(0)]
        [Category(EDIDExtensionFlag.strCategoryExtensionFlagAndChecksum)]
        [DisplayName(EDIDExtensionFlag.strDisplayNameExtensionFlag)]
        [Description("Indicate the number of extension EDID block(s).")]
        [XmlElement]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public byte ExtensionFlag
        {
            get { return this.mExtensionFlag; }
            set { }
        }

        /// <summary>
        /// Shows the stored byte as read; the checksum is not recomputed or checked here.
        /// </summary>
        [Browsable(true)]
        [PropertyOrder(1)]
        [Category(EDIDExtensionFlag.strCategoryExtensionFlagAndChecksum)]
        [DisplayName(EDIDExtensionFlag.strDisplayNameChecksum)]
        [Description("This byte is programmed such that a one-byte checksum of the entire 128-byte EDID equals 0x00h")]
        [XmlElement]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public byte ChecksumValue
        {
            get { return this.mEDIDChecksum; }
            set { }
        }
    }
}
