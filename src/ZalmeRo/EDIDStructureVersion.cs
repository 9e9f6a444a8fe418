using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    /// EDID Structure Version and Revision Data Block
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDStructureVersion : EDIDSegment
    {
        /// <summary>
        /// The decimal 18 and VERSION_OFFSET_0x12 are the same offset, and the block spans 0x12 and
        /// 0x13.
        /// </summary>
        public const int BLOCK_OFFSET_0x12 = 18;
        public const int BLOCK_SIZE_2_BYTES = 2;
        public const int VERSION_OFFSET_0x12 = 0x12;
        public const int VERSION_SIZE_1_BYTE = 1;

        public const int VERSION_OFFSET_0x13 = 0x13;
        public const int EDIDRevisionBufferSize = 0x1;
        public const string strCategoryEDIDStructureVersion = "EDID Structure Version and Revision";
        public const string strDisplayNameVersionNumber = "Version Number";
        public const string strDisplayNameRevisionNumber = "Revision Number";

        int mVersionNumber;
        int mRevisionNumber;

        /// <summary>
        /// EDIDStructureVersion Constructor
        /// </summary>
        public EDIDStructureVersion()
        {
        }

        /// <summary>
        /// Create an EDID Base Block Structure version data block
        /// </summary>
        /// <param name="EDIDBufferSource">Array</param>
        /// <param name="nBeginOffset">Beginning offset</param>
        /// <param name="nBlockNumber">EDID Block Number</param>
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            // The size is fixed at two bytes here, so GetByte(0) is the version and GetByte(1) is
            // the revision.
            CreateBlock(EDIDBufferSource, nBeginOffset, BLOCK_SIZE_2_BYTES, nBlockNumber);
            mVersionNumber = GetByte(0);
            mRevisionNumber= GetByte(1); 
        }

        /// <summary>
        /// Provides context to a selected cell. 
        /// </summary>
        /// <param name="selectedInfo"></param>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // The cell number is compared against the absolute offset 0x13, so this only works if
            // the block begins at 0x12 in the buffer.
            if (selectedInfo.SelectedCellNumber < VERSION_OFFSET_0x13)
            {
                SelectedInfo.SelectedLabel = strDisplayNameVersionNumber;
            }//0x13
            else if (selectedInfo.SelectedCellNumber <= EndOffset)
            {
                SelectedInfo.SelectedLabel = strDisplayNameRevisionNumber;
            }
        }

        /// <summary>
        /// Updates the hexdecimal viewer for the selected cell.
        /// </summary>
        /// <param name="selectedInfo">SelectedInfo property displays the hexdecimal values in all cells.</param>
        /// <param name="e">EventArgs provides the SelectedGridItemChangedEventArgs for the DataGridView.</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            // This checks the SelectedInfo property of the segment, which the base call sets, not
            // the parameter passed in.
            if (SelectedInfo != null)
            {
                if (FindCategory(e, strCategoryEDIDStructureVersion))
                {
                    if (FindDisplayName(e, strDisplayNameVersionNumber))
                    {
                        UpdateSelectedCells(BeginOffset, VERSION_SIZE_1_BYTE);
                    }
                    else if (FindDisplayName(e, strDisplayNameRevisionNumber))
                    {
                        // The revision sits one byte after the version.
                        UpdateSelectedCells(BeginOffset + 1, EDIDRevisionBufferSize);
                    }
                }
            }
        }

        /// <summary>
        /// EDID sturcture version
        /// </summary>
        [PropertyOrder(0)]
        [Category(strCategoryEDIDStructureVersion)]
        [DisplayName(strDisplayNameVersionNumber)]
        [Description("Size:1 Byte , Offset: 12h")]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VersionNumber
        {
            get
            {
                return mVersionNumber;
            }
            set
            {
            }
        }

        /// <summary>
        /// EDID revision level
        /// </summary>
        [PropertyOrder(1)]
        [Category(strCategoryEDIDStructureVersion)]
        [DisplayName(strDisplayNameRevisionNumber)]
        [Description("Size: 1 Byte , Offset: 13h")]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int RevisionNumber
        {
            get
            {
                return mRevisionNumber;
            }
            set
            {
            }
        }
    }
}
