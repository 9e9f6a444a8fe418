/// <summary>
///
/// Sub-class of class EDIDMonitorDescriptor
///
/// Monitor Serial Number
///
/// Monitor Serial Number (Datum Tag FFh)
///   Byte 5-17:
///      13-byte Monitor Serial Number As ASCII String (ASCII Character Set)
///
/// </summary>

using System;
using ZalmeRo;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    ///
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorSerialNumberDescriptor : EDIDMonitorDescriptor
    {
        /// <summary>
        /// strDisplayNameMonitorSerialNumber describes the Monitor Serial Number Name
        /// </summary>
        public const string
            strDisplayNameMonitorSerialNumber = "Monitor Serial Number";

        /// <summary>
        ///
        /// </summary>
        private string
            mMonitorSerialNumber;

        /// <summary>
        /// Constructor
        /// </summary>
        public EDIDMonitorSerialNumberDescriptor()
        {
            // Starts empty so the property grid and XML serialization see a string, not null,
            // before CreateBlock runs.
            mMonitorSerialNumber = "";
        }

        /// <summary>
        /// CreateBlock
        /// 1) Calls base class version of CreateBlock
        /// </summary>
        ///
        ///	<param name= "EDIDBuffer">
        /// Original EDID Like Block In Memory
        ///	</param>
        ///
        ///	<param name= "nBeginOffset">
        /// Offset into the EDIDBuffer
        ///	</param>
        ///	<param name= "nBlockSize">
        /// Size of the Block in Bytes
        ///	</param>
        ///	<param name= "nBlockNumber">
        /// Sequence of the Block
        ///	</param>
        ///
        new public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset,
            int nBlockSize, int nBlockNumber)
        {
            // Calls base class version of CreateBlock
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize,
                nBlockNumber);

            // Decodes the Monitor Serial Number from the Descriptor Data
            mMonitorSerialNumber = DecodeDescriptorToASCIIString(DescriptorData);
        }

        /// <summary>
        /// SetSelectedInfo
        /// If the user is working with the VisibleData() Cell HEX Form, then
        /// this method sets the label to the respective member name. In this case,
        /// the member name for any selected Cell is strDisplayNVisibleData()
        /// </summary>
        ///
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            // The base call runs first so this class only overrides the label when the cell lies
            // in its own serial number bytes.
            base.SetSelectedInfo(selectedInfo);

            // First, determines the Data Byte
            int nByteNumber = (selectedInfo.SelectedCellNumber - BeginOffset);

            // Byte 5-17: 13-byte Monitor Serial Number As ASCII String (ASCII Character Set)
            if (nByteNumber >= DESCRIPTOR_HEADER_SIZE_5_BYTES)
            {
                // Any cell from byte 5 onward within this descriptor maps to the serial number,
                // since bytes 5 to 17 are its 13 ASCII characters; no upper bound is checked here.
                SelectedInfo.SelectedLabel = strDisplayNameMonitorSerialNumber;
            }
        }

        /// <summary>
        /// UpdateSelectedInfo
        /// acts upon the e.Label selected
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo,
            SelectedGridItemChangedEventArgs e)
        {
            // Calls the base class version of this method
            base.UpdateSelectedInfo(selectedInfo, e);

            // This variable holds the starting Cell
            int nFirstCellNumber = 0;

            // Test for Monitor Descriptor Block Category
            if (FindCategory(e, strMonitorDescriptorCategory))
            {
                // Test for Display Name Session
                if (FindDisplayName(e, strDisplayNameMonitorSerialNumber))
                {
                    // Select the Monitor Serial Number Cells
                    nFirstCellNumber = BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES;

                    // Highlights the 13 serial number bytes, from descriptor byte 5 through byte
                    // 17.
                    UpdateSelectedCells(nFirstCellNumber, DESCRIPTOR_DATA_SIZE_13_BYTES);
                }
            }
        }

        /// <summary>
        /// MonitorSerialNumber Property
        /// </summary>
        [
        Category("Monitor Descriptor"),
        Browsable(true),
        PropertyOrder(4),
        DisplayName("Monitor Serial Number"),
        Description("Descriptor Stored Monitor Serial Number As a ASCII String"),
        XmlElement()
        ]
        public string MonitorSerialNumber
        {
            get
            {
                // Value decoded from DescriptorData in CreateBlock; it stays empty until then.
                return mMonitorSerialNumber;
            }
            // The setter ignores input so the property grid cannot alter a value read from the
            // display data.
            set
            {
                // Should never set this property that describes an EDID...
            }
        }
    } // end of EDIDMonitorSerialNumberDescriptor class definition
} // end of namespace ZalmeRo
