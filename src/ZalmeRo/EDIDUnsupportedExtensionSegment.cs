using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    /// Not Yet Supported EDID Section. 
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDUnsupportedExtensionSegment : EDIDSegment
    {
        public const string strCategoryEDIDExtensionBlock = "EDID Extension Block";
        public const string strDisplayNameDescription = "Description";

        /// <summary>
        /// Constructor for the not yet supported EDID Segment Class.
        /// </summary>
        public EDIDUnsupportedExtensionSegment()
        {
            // The same text is set again in Create, in case the base CreateBlock resets
            // Description.
            this.Description = "Unsupported EDID Block.";
        }

        /// <summary>
        /// Message for the Unsupported EDID data
        /// </summary>
        /// <param name="EDIDBufferSource">The buffer from the EDID file</param>
        /// <param name="nBeginOffset">Starting byte offset</param>
        /// <param name="nBlockSize">Block size in bytes</param>
        /// <param name="nEDIDBlockNumber">EDID Block Number</param>
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber)
        {
            CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nEDIDBlockNumber);
            this.Description = "Unsupported EDID Block.";
        }

        /// <summary>
        /// Provides context to a selected cell.
        /// </summary>
        /// <param name="selectedInfo">Selected item return message</param>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            this.SelectedInfo.SelectedLabel = strDisplayNameDescription;
        }

        /// <summary>
        /// Updates the hexdecimal viewer for the selected cell.
        /// </summary>
        /// <param name="selectedInfo">SelectedInfo property displays the hexdecimal values in all cells.</param>
        /// <param name="e">EventArgs provides the SelectedGridItemChangedEventArgs for the DataGridView.</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            if (FindCategory(e, strCategoryEDIDExtensionBlock))
            {
                if (FindDisplayName(e, strDisplayNameDescription))
                {
                    if (EDIDBuffer != null)
                    {
                        // The highlight length is the whole buffer length starting at BeginOffset,
                        // not this segment's own size.
                        UpdateSelectedCells(BeginOffset, EDIDBuffer.Length);
                    }
                }
            }
        }
        
        /// <summary>
        /// Unsupported Block description data
        /// </summary>
        [Category(strCategoryEDIDExtensionBlock)]
        [Browsable(true)]
        [PropertyOrder(0)]
		[DisplayName(strDisplayNameDescription)]
        [Description("Translation of the block is not supported at this time.")]
        [XmlElement]
        public new string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }
    }
}
