/*
 * Builds an EDID extension block whose content is not decoded. After the base extension block
 * reads its bytes, BuildEDIDSegments parses the header at offset 0 and sets the block's Text from
 * its number and Tag. It then adds a single segment that covers all 128 bytes and carries the
 * block's description. Segments are built only when IsBuildEDIDSegmentsReady reports true.
 */
using System;
// Project Specific
namespace ZalmeRo
{
    //*************************************
    public class EDIDUnsupportedExtensionBlock : EDIDExtensionBlock
    {
        //*************************************
        //**** Private   Members ****
        private CEAHeader mCEAHeader;

        //*************************************
        #region Constructors

        //*************************************
        public EDIDUnsupportedExtensionBlock()
        {
        }

        //*************************************
        public EDIDUnsupportedExtensionBlock(Byte[] EDIDRawDataSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Arguments follow this class's CreateBlock order, with size before offset.
            CreateBlock(EDIDRawDataSource, nBlockSize, nBeginOffset, nBlockNumber);
        }

        #endregion // Constructors

        //*************************************
        #region Methods

        //*************************************
        public void CreateBlock(Byte[] EDIDRawDataSource, int nBlockSize, int nBeginOffset, int nBlockNumber)
        {
            // This CreateBlock takes size before offset, unlike the base, and swaps them back
            // here, so callers must pass them in this class's order.
            base.CreateBlock(EDIDRawDataSource, nBeginOffset, nBlockSize, nBlockNumber);
            BuildEDIDSegments();
        }

        //*************************************
        public void BuildEDIDSegments()
        {
            if (IsBuildEDIDSegmentsReady())
            {
                // The standard defines BYTE 1,2,3 as the header. Could be used to display version, etc.
                mCEAHeader = new CEAHeader();
                mCEAHeader.Create(EDIDBuffer, CEAHeader.BLOCK_OFFSET_0x00, EDIDBlockNumber);
                // The text has the form "Block " + number + " ( " + Tag + ") ".
                this.Text = string.Format("Block {0} ( {1}) ", EDIDBlockNumber, Tag);
                EDIDUnsupportedExtensionSegment unsupportedSegment = new EDIDUnsupportedExtensionSegment();
                // One segment spans the whole 128-byte block from offset 0, header included, so
                // the full block appears as a single item.
                unsupportedSegment.Create(EDIDBuffer, OFFSET_0x00, BLOCK_SIZE_128_BYTES, EDIDBlockNumber);
                unsupportedSegment.Description = Description;
                AddEDIDSegment(unsupportedSegment);
            }
        }

        #endregion // Methods
    }
}
