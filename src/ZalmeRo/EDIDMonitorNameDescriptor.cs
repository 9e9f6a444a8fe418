/*
 * Decodes the payload of an 18-byte monitor descriptor into a name string when the block is
 * created, and links that name to its bytes for selection. The name bytes are those past the
 * five-byte descriptor header. Selecting one of them labels it "Monitor Name", and selecting the
 * name row highlights all of them.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorNameDescriptor: EDIDMonitorDescriptor
    {
        public const string strDisplayNameMonitorName = "Monitor Name";
        private string mMonitorName;

        public EDIDMonitorNameDescriptor()
        {
            mMonitorName = string.Empty;
        }

        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // The base call fills DescriptorData, which the ASCII decoding below reads, so it must
            // run first.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            mMonitorName = EDIDMonitorDescriptor.DecodeDescriptorToASCIIString(DescriptorData);
        }

        #region Selection Method
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // The offset is relative to the descriptor: with a BeginOffset of 72, cell 77 gives 5,
            // which marks it as part of the name.
            int nCellNumberOffset = selectedInfo.SelectedCellNumber - this.BeginOffset;
            if (nCellNumberOffset >= DESCRIPTOR_HEADER_SIZE_5_BYTES)
            {
                this.SelectedInfo.SelectedLabel = EDIDMonitorNameDescriptor.strDisplayNameMonitorName;
            }
        }
        
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            int nOffset = 0;
            if (FindCategory(e, EDIDMonitorDescriptor.strMonitorDescriptorCategory) && FindDisplayName(e, EDIDMonitorNameDescriptor.strDisplayNameMonitorName))                
            {
                nOffset = this.BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES;
                // Highlights 18 - 5 = 13 cells, the whole payload after the header.
                UpdateSelectedCells(nOffset, (EDIDMonitorDescriptor.BLOCK_SIZE_18_BYTES - DESCRIPTOR_HEADER_SIZE_5_BYTES));
            }
        }
        #endregion

        [Browsable(true)]
        [Category("Monitor Descriptor")]
        [TypeConverter(typeof(ArrayConverter))]
        [DisplayName(strDisplayNameMonitorName)]
        [XmlElement]
        [PropertyOrder(4)]
        [Description("Descriptor Stored Monitor Name As ASCII String")]
        public string MonitorName
        {
            get
            {
                return this.mMonitorName;
            }
            set
            {
            }
        }
    }
}
