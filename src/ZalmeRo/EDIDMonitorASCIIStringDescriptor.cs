/*
 * Decodes the 13 data bytes of a monitor descriptor as text and ties that text to its cells in the
 * hex view and its row in the property grid. CreateBlock lets the base read the header and data
 * bytes, then decodes the data once into mASCIIStringDescriptor. The two selection methods extend
 * the base ones, labeling and highlighting the data area that follows the 5-byte header.
 */
using System;

using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    /// EDID 1.3 Standard Data And Tag Codes
    /// </summary>;
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorASCIIStringDescriptor : EDIDMonitorDescriptor
    {        
    
        #region Constants
        public const string strDisplayNameMonitorName = "ASCII String Data";
        #endregion
        #region Private Attributes

        /// <summary>
        /// Empty until CreateBlock runs, and still empty if no nonzero byte comes before the first
        /// line feed in the data.
        /// </summary>
        private string mASCIIStringDescriptor;
        #endregion
        #region Public Functions

        public EDIDMonitorASCIIStringDescriptor()
        {
            mASCIIStringDescriptor = string.Empty;
        }
        /// <summary>
        /// Create Block
        /// </summary>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nOffset"></param>
        /// <param name="nBlockNumber"></param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // DescriptorData is filled by the base call, so decoding has to follow it.
            mASCIIStringDescriptor = EDIDMonitorDescriptor.DecodeDescriptorToASCIIString(DescriptorData);
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // Offset from the descriptor start; offsets 5 and up get the string label, while
            // offsets 0-4 keep the header labels set by the base call.
            int nSelectedCellNumber = selectedInfo.SelectedCellNumber - BeginOffset;

            if (nSelectedCellNumber >= DESCRIPTOR_HEADER_SIZE_5_BYTES)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameMonitorName;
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
                if (FindDisplayName(e, strDisplayNameMonitorName))
                {
                    // Highlights the 13 data bytes after the header, for example cells 59-71 for a
                    // descriptor starting at cell 54.
                    nSelectedCellNumber = BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES;
                    UpdateSelectedCells(nSelectedCellNumber, DESCRIPTOR_DATA_SIZE_13_BYTES);
                }
            }
            
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// The setter ignores input, so the grid cannot change the decoded text.
        /// </summary>
        [Browsable(true)]
        [XmlElement()]
        [TypeConverter(typeof(ArrayConverter))]
        [DisplayName(strDisplayNameMonitorName)]
        [Description("Descriptor Stored Data as an ASCII String.")]
        [Category(strMonitorDescriptorCategory)]
        [PropertyOrder(4)]
        public string ASCIIStringDescriptor
        {
            get { return mASCIIStringDescriptor; }
            set { }
        }
        #endregion
    }
}
