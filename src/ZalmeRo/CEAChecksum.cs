using System;
using ZalmeRo;
using System.Xml.Serialization;
using System.ComponentModel;

/// <summary>
///
/// CEAChecksum class represents a sub class of the EDIDSegment object and
/// defines the CEA-861-D Checksum.
///
/// </summary>
namespace ZalmeRo
{
    /// <summary>
    /// CEA-861 extension block checksum
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CEAChecksum : EDIDSegment
    {
        /// <summary>
        /// BLOCK_SIZE_1_BYTE
        /// </summary>
        ///
        public const int
            BLOCK_SIZE_1_BYTE = 1;

        /// <summary>
        /// Offset 127 is the last byte of a 128-byte block, where the checksum is stored.
        /// </summary>
        public const int
            Offset = 127;

        // CEA-861-F Checksum
        public const string
            strCategoryChecksum = "Checksum";

        public const string
            strDisplayNameChecksum = "Checksum";


        private
            byte
                mChecksumByte;

        /// <summary>
        /// CEAChecksum
        /// </summary>
        [TypeConverter(typeof(PropertySorter))]
        public CEAChecksum()
        {
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nBeginOffset"></param>
        /// <param name="nBlockNumber"></param>
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            // Calls base class version of the create definition
            CreateBlock(EDIDBufferSource, nBeginOffset, BLOCK_SIZE_1_BYTE,
                nBlockNumber);

            // Extracts the Checksum Byte from the EDID
            mChecksumByte = GetByte(0);
        }

        /// <summary>
        /// SetSelectedInfo
        ///
        /// If the user is working with the VisibleData() Cell HEX Form, then
        /// this method sets the label to the respective member name. In this case,
        /// the member name for any selected Cell is strDisplayNVisibleData()
        /// </summary>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            // Calls the base class version of this method
            base.SetSelectedInfo(selectedInfo);

            // Compares against BeginOffset, the absolute cell of the checksum byte, not a relative
            // index.
            if (selectedInfo.SelectedCellNumber == BeginOffset)
            {
                SelectedInfo.SelectedLabel =
                    strDisplayNameChecksum;
            }
        }

        /// <summary>
        /// UpdateSelectedInfo
        /// acts upon the e.Label selected
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo,
            System.Windows.Forms.SelectedGridItemChangedEventArgs e)
        {
            // Calls the base class version of this method
            base.UpdateSelectedInfo(selectedInfo, e);

            // Both the category and the display name must match; both are "Checksum".
            if (Find(e, strCategoryChecksum,
                strDisplayNameChecksum))
            {
                UpdateSelectedCells(BeginOffset, 1);
            }
        }

        /// <summary>
        /// ComputeChecksumByte is a static method that takes an array of
        /// bytes("buffer") and determines what the checksum byte value should be.
        /// That is the last byte in the array is a checksum byte which
        /// ensures that the sum of all bytes is a multiple of 256.  This
        /// function will compute this sum and return that checksum byte.
        /// </summary>
        public static byte ComputeChecksumByte(byte[] blockDataBuffer)
        {
            // This byte is used to hold the actual value of the block sum
            long nBlockSumValue = 0;

            // Now iterate through the data block...
            for (int i = 0; i < blockDataBuffer.Length - 1; i++)
            {
                // Sums every byte except the last, which is the checksum slot itself; a long keeps
                // the sum from overflowing.
                nBlockSumValue = nBlockSumValue + blockDataBuffer[i];
            }
            // Finally, calculate the checksum byte per following
            // algorithm...
            //
            //	The checksum values in both the base and extensions blocks are
            //	calculated so that the sum of each 128-byte EDID data block
            //	(including the data bytes and the checksum byte) will be 0.
            byte blockChecksumSum =
                (byte)((0x100 - ((nBlockSumValue) % 0x100)) % 0x100);

            // Return the block sum...
            return blockChecksumSum;
        }

        /// <summary>
        /// VerifiedChecksumByte Property
        /// </summary>
        [Browsable(false)]
        public byte VerifiedChecksumByte
        {
            get
            {
                return mChecksumByte;
            }

            // The assigned value is ignored. The setter recomputes the checksum from EDIDBuffer
            // and replaces the byte read from the data.
            set
            {
                // Obtain the Verified Checksum
                mChecksumByte = ComputeChecksumByte(EDIDBuffer);
            }
        }

        /// <summary>
        /// ChecksumByte Property
        /// </summary>
        [
        Category("Checksum"),
        Browsable(true),
        PropertyOrder(1),
        DisplayName("Checksum"),
        Description("Checksum"),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte ChecksumByte
        {
            get
            {
                return mChecksumByte;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }
    } // end of CEAChecksum class definition
} // end of namespace ZalmeRo
