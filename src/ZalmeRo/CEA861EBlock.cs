/*
 * Splits one EDID extension block into the segments shown to the user, in byte order: the CEA
 * header, the display-support byte, the run of data blocks, the detailed timing descriptors, any
 * padding after them, and the checksum. CreateBlock loads the bytes through the base class and
 * then calls BuildEDIDSegments. That method must build the header first, because the descriptor
 * offset, the data-block loop bound and the descriptor count all read it. The data-block loop
 * reads a two-byte header at each position, lets AddCEADataCollection pick a segment class by tag,
 * and jumps to the offset that header reports. Each typed data-block field keeps the last block of
 * its kind met and stays null when the block has none.
 */
namespace ZalmeRo
{
    /// <summary>
    /// Owns the segments parsed from one extension block. The properties expose those with a fixed
    /// role, while extended data blocks can only be reached through the added segment list.
    /// </summary>
    public class CEA861EBlock : EDIDExtensionBlock
    {
        /// <summary>
        /// Also forms part of the Text caption set by CreateBlock.
        /// </summary>
        public const string strBlockTag = "CEA-861 Extension Block";
        private CEAHeader mCEAHeader;
        private CEADisplaySupport mCEADisplaySupport;
        private CEAVideoDataBlock mCEAVideoDataBlock;
        private CEAAudioDataBlock mCEAAudioDataBlock;
        private CEASpeakerAllocationDataBlock mCEASpeakerAllocationDataBlock;
        private CEAVendorSpecificDataBlock mCEAVendorSpecificDataBlock;
        private CEAPostDTDPadding mCEAPostDTDPaddingBlock;
        private CEAChecksum mCEAChecksum;
        /// <summary>
        /// Sets only the tag. No bytes are loaded and no segments are built, so every segment
        /// property stays null until CreateBlock runs.
        /// </summary>
        public CEA861EBlock()
        {
            this.Tag = strBlockTag;
        }

        public CEA861EBlock(byte[] EDIDRawDataSource, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber)
        {
            CreateBlock(EDIDRawDataSource, nBeginOffset, nBlockSize, nEDIDBlockNumber);
        }

        public void CreateBlock(byte[] EDIDRawDataSource, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber)
        {
            // The base call must come first, because it supplies EDIDBuffer, RawData and
            // EDIDBlockNumber, which every segment built below reads.
            base.CreateBlock(EDIDRawDataSource, nBeginOffset, nBlockSize, nEDIDBlockNumber);
            this.Tag = strBlockTag;
            // For block 1 the caption reads "Block 1 ( CEA-861 Extension Block) ".
            this.Text = string.Format("Block {0} ( {1}) ", nEDIDBlockNumber, this.Tag);
            BuildEDIDSegments();
        }

        public void BuildEDIDSegments()
        {
            int nBeginOffset = 0;
            // When the readiness check fails, no segment is built or added.
            if (IsBuildEDIDSegmentsReady())
            {
                this.mCEAHeader = new CEAHeader();
                // The header is created before anything else because
                // FirstDescriptorBlockStartOffset, MaxNumberOfDTDBlocks and the padding start all
                // read mCEAHeader, and reading them earlier would dereference null.
                this.mCEAHeader.Create(this.EDIDBuffer, CEAHeader.BLOCK_OFFSET_0x00, this.EDIDBlockNumber);
                this.AddEDIDSegment(this.mCEAHeader);

                this.mCEADisplaySupport = new CEADisplaySupport();
                this.mCEADisplaySupport.CreateBlock(this.EDIDBuffer, CEADisplaySupport.DDTInfoBeginOffset, CEADisplaySupport.BLOCK_SIZE, this.EDIDBlockNumber);
                this.AddEDIDSegment(this.mCEADisplaySupport);
                // Data blocks begin on the byte right after the display-support segment.
                nBeginOffset = this.mCEADisplaySupport.EndOffset + 1;

                //create CEA data collection until we encounter CEA Detailed timing descriptor offset
                while (nBeginOffset < this.FirstDescriptorBlockStartOffset)
                {
                    CEADataBlockHeader dataBlockHeader = new CEADataBlockHeader();
                    // Only the two-byte header is read here. It yields the tag, the size of the
                    // whole block and the offset where the next block begins.
                    dataBlockHeader.CreateBlock(this.EDIDBuffer, nBeginOffset, CEADataBlockHeader.BLOCK_SIZE_2_BYTES, this.EDIDBlockNumber);
                    // A block whose end would pass the descriptor offset is dropped and the walk
                    // stops, so no data-block segment overlaps the timing descriptors.
                    if (dataBlockHeader.NextBlockBeginOffset > this.FirstDescriptorBlockStartOffset)
                    {
                        break;
                    }
                    AddCEADataCollection(dataBlockHeader);
                    // Each step advances by the size the header reports. The final nBeginOffset is
                    // reused below as the padding start when no descriptors are found.
                    nBeginOffset = dataBlockHeader.NextBlockBeginOffset;
                }

                // Detailed timings are parsed from the header's DTD offset up to the count that
                // fits before byte 126. An offset of 0 means the block holds no timings.
                if (this.FirstDescriptorBlockStartOffset > 0)
                {
                    this.BuildEDIDDescriptorList(this.RawData, this.FirstDescriptorBlockStartOffset, EDIDDetailedTimingDescriptor.SIZE_18_BYTES, this.MaxNumberOfDTDBlocks);
                }

                // With no descriptors, the padding starts where the data-block walk stopped.
                int nPostDTDPaddingBeginOffset = nBeginOffset;
                int nTotalDTD = this.TotalDetailedDescriptor;
                if (nTotalDTD > 0)
                {
                    // Example: a descriptor offset of 84 with two descriptors gives a padding
                    // start of 84 + 2 * 18 = 120.
                    nPostDTDPaddingBeginOffset = this.mCEAHeader.DTDsStartingOffset + EDIDDetailedTimingDescriptor.SIZE_18_BYTES * nTotalDTD;
                }
                // A result of zero or less adds no padding segment.
                int nSizePostDTDPadding = PostDTDPaddingSize(nPostDTDPaddingBeginOffset);
                if (nSizePostDTDPadding > 0)
                {
                    this.mCEAPostDTDPaddingBlock = new CEAPostDTDPadding();
                    this.mCEAPostDTDPaddingBlock.CreateBlock(this.EDIDBuffer, nPostDTDPaddingBeginOffset, nSizePostDTDPadding, this.EDIDBlockNumber);
                    this.AddEDIDSegment(mCEAPostDTDPaddingBlock);
                }

                this.mCEAChecksum = new CEAChecksum();
                // The checksum is read from RawData at its fixed offset and added after every
                // other segment, so it is last in the segment list.
                this.mCEAChecksum.Create(this.RawData, CEAChecksum.Offset, this.EDIDBlockNumber);
                this.AddEDIDSegment(mCEAChecksum);
              
            }
        }

        public CEAHeader CEAHeader
        {
            get
            {
                return this.mCEAHeader;
            }
        }

        public CEADisplaySupport CEADisplaySupport
        {
            get
            {
                return this.mCEADisplaySupport;
            }
        }

        /// <summary>
        /// Null when the block holds no video data block. If several appear, each is added as a
        /// segment, but only the last one parsed is kept here.
        /// </summary>
        public CEAVideoDataBlock CEAVideoDataBlock
        {
            get
            {
                return this.mCEAVideoDataBlock;
            }
        }

        public CEAAudioDataBlock CEAAudioDataBlock
        {
            get
            {
                return this.mCEAAudioDataBlock;
            }
        }

        public CEASpeakerAllocationDataBlock CEASpeakerAllocationDataBlock
        {
            get
            {
                return this.mCEASpeakerAllocationDataBlock;
            }
        }

        /// <summary>
        /// Follows the same rule: null when absent, and the last one parsed when repeated.
        /// </summary>
        public CEAVendorSpecificDataBlock CEAVendorSpecificDataBlock
        {
            get
            {
                return this.mCEAVendorSpecificDataBlock;
            }
        }

        public CEAPostDTDPadding CEAPostDTDPaddingBlock
        {
            get
            {
                return this.mCEAPostDTDPaddingBlock;
            }
        }

        public CEAChecksum CEAChecksum
        {
            get
            {
                return this.mCEAChecksum;
            }
        }

        /// <summary>
        /// Reads the header, so it throws a NullReferenceException if called before
        /// BuildEDIDSegments creates it. BuildEDIDSegments treats a value of 0 as "no descriptors".
        /// </summary>
        public int FirstDescriptorBlockStartOffset
        {
            get
            {
                return this.mCEAHeader.DTDsStartingOffset;
            }
        }
       
       
        /// <summary>
        /// Counts the whole 18-byte descriptors that fit between the descriptor offset and byte
        /// 126. Example: an offset of 84 leaves 42 bytes, and 42 / 18 = 2 in integer division, so
        /// at most two descriptors are parsed.
        /// </summary>
        public int MaxNumberOfDTDBlocks
        {
            get
            {
                int nTotalSpace = 126 - this.FirstDescriptorBlockStartOffset;
                int nDTDCount = nTotalSpace / EDIDDetailedTimingDescriptor.SIZE_18_BYTES;
                return nDTDCount;
            }
        }

        /// <summary>
        /// Callers pass the first byte after the last descriptor, whatever the parameter name says.
        /// The result is the gap up to the checksum offset and can be zero or negative when no
        /// bytes are left.
        /// </summary>
        public int PostDTDPaddingSize(int nLastDTDEndOffset)
        {
            int nPaddingSize = CEAChecksum.Offset - nLastDTDEndOffset;
            return nPaddingSize;
        }

        /// <summary>
        /// Picks the segment class from the header's tag and builds it over the whole block, using
        /// BeginOffset and RequiredSize. Tags not listed in the switch fall through, so those
        /// blocks get no segment.
        /// </summary>
        private void AddCEADataCollection(CEADataBlockHeader dataBlockHeader)
        {
            switch (dataBlockHeader.CEADataBlockTagCode)
            {
                case CEADataBlockTagCode.Video:
                    mCEAVideoDataBlock = new CEAVideoDataBlock();
                    mCEAVideoDataBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                    this.AddEDIDSegment(this.mCEAVideoDataBlock);
                    break;

                case CEADataBlockTagCode.Audio:
                    mCEAAudioDataBlock = new CEAAudioDataBlock();
                    mCEAAudioDataBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                    this.AddEDIDSegment(this.mCEAAudioDataBlock);
                    break;

                case CEADataBlockTagCode.SpeakerAllocation:
                    mCEASpeakerAllocationDataBlock = new CEASpeakerAllocationDataBlock();
                    mCEASpeakerAllocationDataBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                    this.AddEDIDSegment(this.mCEASpeakerAllocationDataBlock);
                    break;
                case CEADataBlockTagCode.VendorSpecific:
                    mCEAVendorSpecificDataBlock = new CEAVendorSpecificDataBlock();
                    mCEAVendorSpecificDataBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                    this.AddEDIDSegment(this.mCEAVendorSpecificDataBlock);
                    break;
                // For extended-tag blocks, the header's ExtendedTagCode picks the class. These
                // segments are added but not kept in fields, and any extended code not matched
                // below falls back to the generic CEAExtendedDataBlock.
                case CEADataBlockTagCode.UseExtendedTag:
                    CEAColorimetryDataBlock colorimetryDataBlock;
                    CEAVideoCapabilityDataBlock videoCapabilityDataBlock;
                    CEAVendorSpecificAudioBlock vendorSpecificAudioBlock;
                    CEAVendorSpecificVideoBlock vendorSpecificVideoBlock;
                    if (dataBlockHeader.ExtendedTagCode == CEADataBlockExtendedTagCode.Colorimetry)
                    {
                        colorimetryDataBlock = new CEAColorimetryDataBlock();
                        colorimetryDataBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                        this.AddEDIDSegment(colorimetryDataBlock);
                    }
                    else if (dataBlockHeader.ExtendedTagCode == CEADataBlockExtendedTagCode.VideoCapability)
                    {
                        videoCapabilityDataBlock = new CEAVideoCapabilityDataBlock();
                        videoCapabilityDataBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                        this.AddEDIDSegment(videoCapabilityDataBlock);
                    }
                    else if (dataBlockHeader.ExtendedTagCode == CEADataBlockExtendedTagCode.VendorSpecificAudio)
                    {
                        vendorSpecificAudioBlock = new CEAVendorSpecificAudioBlock();
                        vendorSpecificAudioBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                        this.AddEDIDSegment(vendorSpecificAudioBlock);
                    }
                    else if (dataBlockHeader.ExtendedTagCode == CEADataBlockExtendedTagCode.VendorSpecificVideo)
                    {
                        vendorSpecificVideoBlock = new CEAVendorSpecificVideoBlock();
                        vendorSpecificVideoBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                        this.AddEDIDSegment(vendorSpecificVideoBlock);
                    }
                    else
                    {
                        CEAExtendedDataBlock extendedDataBlock = new CEAExtendedDataBlock();
                        extendedDataBlock.CreateBlock(this.RawData, dataBlockHeader.BeginOffset, dataBlockHeader.RequiredSize, this.EDIDBlockNumber);
                        this.AddEDIDSegment(extendedDataBlock);
                    }
                    break;
            }
        }
    }
}
