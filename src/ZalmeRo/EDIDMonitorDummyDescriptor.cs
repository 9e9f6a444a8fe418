/*
 * Shows a monitor descriptor whose data area is marked unused. The base parses the header and the
 * 13 data bytes, and this class labels and highlights that data area with a fixed text instead of
 * decoding it. The constructor stores the text in the inherited Description, and the grid property
 * reads it back.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    /// EDID 1.3 Standard Data And Tag Codes
    /// </summary>;
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorDummyDescriptor : EDIDMonitorDescriptor
    {        
    
        #region Constants
        public const string strDisplayNameDescriptorData = "Descriptor Data";
        #endregion
        #region Public Functions

        public EDIDMonitorDummyDescriptor()
        {
            // Set once here; the grid property below only reads it and its setter ignores input.
            base.Description = "Descriptor Space Is Unused.";
        }
        /// <summary>
        /// Create Block
        /// </summary>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nOffset"></param>
        /// <param name="nBlockNumber"></param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Adds no parsing of its own; the data bytes stay available through DescriptorData in
            // the base.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // Offsets 0-4 are the header, already labeled by the base call; every cell from offset
            // 5 on gets the data label.
            int nSelectedCellNumber = selectedInfo.SelectedCellNumber - BeginOffset;

            if (nSelectedCellNumber >= DESCRIPTOR_HEADER_SIZE_5_BYTES)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameDescriptorData;
            }
        }

        /// <summary>
        /// Update Selected Information
        /// </summary>
        /// <param name="parameters">Update parameters</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            int nSelectedCellNumber = 0;
            if (FindCategory(e, strMonitorDescriptorCategory))
            {
                if (FindDisplayName(e, strDisplayNameDescriptorData))
                {
                    // Highlights the 13 data cells after the header, for example 59-71 for a
                    // descriptor starting at cell 54.
                    nSelectedCellNumber = BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES;
                    UpdateSelectedCells(nSelectedCellNumber, DESCRIPTOR_DATA_SIZE_13_BYTES);
                }
            }
            
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Hides the inherited Description so that it appears as the data row in the grid, after
        /// the header rows at orders 0-3.
        /// </summary>
        [Browsable(true)]
        [XmlElement()]
        [DisplayName(strDisplayNameDescriptorData)]
        [Description("Descriptor Space Is Unused.")]
        [Category(strMonitorDescriptorCategory)]
        [PropertyOrder(4)]
        public string Description
        {
            get { return base.Description; }
            set { }
        }
        #endregion

    }
}
