/*
 * Checks the EDID classes against sample bytes from EdidSample. The tests read a base block and a
 * CEA block into typed segments, compare their property-grid values as text through Grid, and map
 * a click and then a chosen grid row to byte numbers. They also check that encoders replace only
 * their own bits in RawData, and that the blank-to-black flag reads Yes. Each test builds its own
 * EDID: the first from a file written to a test folder, the others from a block added directly.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ZalmeRo.Tests
{
    public class EDIDFileTests
    {
        [Fact]
        public void ReadsBaseAndCEABlocksAsTheGridShowsThem()
        {
            string path = EdidSample.Write(EdidSample.Dir("read"), "monitor.bin", EdidSample.Join(EdidSample.BaseBlock(true, 1), EdidSample.CeaBlock()));
            EDID edid = new EDID(EDIDSource.BinaryFile);

            // Two blocks of 128 bytes, so the read reports 256.
            Assert.Equal(256, edid.ReadEDIDFile(path));
            Assert.Equal(2, edid.CountBlocks);
            EDIDVesaBlock vesa = Assert.IsType<EDIDVesaBlock>(edid.EDIDBlock(0));
            CEA861EBlock cea = Assert.IsType<CEA861EBlock>(edid.EDIDBlock(1));

            EDIDSegment vendor = Assert.IsType<EDIDVendorProductID>(vesa.EDIDSegmentList[1]);
            Assert.Equal("ABC", Grid.Value(vendor, "ID Manufacturer Name"));
            Assert.Equal("2020", Grid.Value(vendor, "Year of Manufacture"));
            Assert.True(EDIDVendorProductID.IsValidIDProductCode(Grid.Value(vendor, "ID Product Code")));
            Assert.Equal("3", Grid.Value(vesa.EDIDSegmentList[2], "Revision Number"));
            Assert.IsType<EDIDDisplayDigitalFeatures>(vesa.EDIDSegmentList[3]);
            Assert.Equal("0.312", Grid.Value(vesa.EDIDSegmentList[4], "Default White Point", "White X"));
            Assert.Equal("1280", Grid.Value(vesa.EDIDSegmentList[6], "Standard Timing Identifications", "Standard Timing Identification 1", "Horizontal Active Pixels"));
            Assert.Equal("120", Grid.Value(vesa.EDIDSegmentList[6], "Standard Timing Identifications", "Standard Timing Identification 2", "Image Refresh Rate (Hz)"));
            Assert.Equal("1920", Grid.Value(vesa.EDIDSegmentList[7], "Horizontal Active Pixels"));
            Assert.Equal("Monitor Range Limits", Grid.Value(vesa.EDIDSegmentList[8], "Descriptor Data Type Tag"));
            Assert.Equal("TESTMON", Grid.Value(vesa.EDIDSegmentList[9], "Monitor Name"));
            Assert.Equal(1, edid.CountExtensionBlocks);

            Assert.Equal("1920x1080p @ 59.94/60Hz - HDTV (16:9, 1:1)", Grid.Value(cea.CEAVideoDataBlock, "Video Descriptors (SVDs)", "Video Descriptor 1", "Video Descriptor Format"));
            Assert.Equal("Block Type Tag", Grid.Property(cea.CEAVideoDataBlock, "Block Type Tag").DisplayName);
            Assert.Equal("3", Grid.Value(cea.CEAVideoDataBlock, "Payload Length"));
            Assert.Equal("2 (AC-3)", Grid.Value(cea.CEAAudioDataBlock, "Audio Descriptors", "Audio Descriptor 2", "Audio Format Code"));
            Assert.Equal("6", Grid.Value(cea.CEAAudioDataBlock, "Audio Descriptors", "Audio Descriptor 2", "Maximum Channels"));
            Assert.Equal("Yes", Grid.Value(cea.CEASpeakerAllocationDataBlock, "FL/FR"));
            Assert.Equal("No", Grid.Value(cea.CEASpeakerAllocationDataBlock, "FLW/FRW"));
            Assert.Equal("0x000C03", Grid.Value(cea.CEAVendorSpecificDataBlock, "IEEE Registration Identifier"));
            Assert.Equal("0x1000", Grid.Value(cea.CEAVendorSpecificDataBlock, "CEC Physical Address"));
            Assert.Equal("225MHz", Grid.Value(cea.CEAVendorSpecificDataBlock, "Maximum TMDS Clock"));
            Assert.Equal("1280", Grid.Value(cea.EDIDSegmentList[6], "Horizontal Active Pixels"));

            // A click on the audio block's header byte, then on the row of its second descriptor.
            edid.SetSelectedInfo(new SelectedInfo(8, true, 1));
            Assert.Same(cea.CEAAudioDataBlock, edid.SelectedEDIDSegment);
            PropertyGrid grid = new PropertyGrid();
            grid.SelectedObject = edid.SelectedEDIDSegment;
            // Wired as MainForm wires it but without mSelectingRow, so setting the row below
            // updates SelectedInfo.
            grid.SelectedGridItemChanged += (sender, e) => edid.SelectedEDIDSegment.UpdateSelectedInfo(edid.SelectedInfo, e);
            // With a null parent label the search covers the whole grid from its root.
            grid.SelectedGridItem = MainForm.FindGridItem(grid.SelectedGridItem, null, "Audio Descriptor 2");
            // Byte 8 is the audio block's header and 9 to 11 its first descriptor, so the second
            // three-byte descriptor spans 12 to 14.
            Assert.Equal(new[] { 12, 13, 14 }, edid.SelectedInfo.SelectedCellNumbers);
        }

        [Fact]
        public void EncodersReplaceTheBitsOfTheirField()
        {
            EDID edid = new EDID(EDIDSource.BinaryFile);
            edid.AddEDIDBlocks(EdidSample.BaseBlock(true, 0));
            EDIDVesaBlock vesa = (EDIDVesaBlock)edid.EDIDBlock(0);

            ((EDIDDisplayFeatures)vesa.EDIDSegmentList[3]).EncodeGamma(2.3);
            // Gamma is stored in byte 17h, and decoding that byte must give back 2.3 exactly.
            Assert.Equal(2.3, EDIDDisplayFeatures.DecodeGamma(vesa.RawData[0x17]));

            // The preferred timing's flags (47h) start as digital separate sync, both polarities positive.
            EDIDDetailedTimingDescriptor timing = (EDIDDetailedTimingDescriptor)vesa.EDIDSegmentList[7];
            byte[] flags = new byte[1];
            // Each mode is set and then changed, so the checks below show that a later encode
            // replaces the earlier bits rather than adding to them.
            timing.EncodeInterlacedMode(InterlacedMode.Yes);
            timing.EncodeInterlacedMode(InterlacedMode.No);
            timing.EncodeStereoMode(StereoMode.TwoWayInterleavedStereoLeftImage);
            timing.EncodeStereoMode(StereoMode.SequentialStereoRightImage);
            // EncodeVerticalPolarity returns the polarity it wrote.
            Assert.Equal(VerticalPolarity.Negative, timing.EncodeVerticalPolarity(VerticalPolarity.Negative));
            // The decoders read a one-byte array, so 47h is copied in only after all the encodes
            // are done.
            flags[0] = vesa.RawData[0x47];
            Assert.Equal(InterlacedMode.No, timing.DecodeInterlacedMode(flags));
            Assert.Equal(StereoMode.SequentialStereoRightImage, timing.DecodeStereoMode(flags));
            Assert.Equal(VerticalPolarity.Negative, timing.DecodeVPolarity(flags));
            timing.EncodeSyncConfig(SyncConfig.AnalogComposite);
            flags[0] = vesa.RawData[0x47];
            Assert.Equal(SyncConfig.AnalogComposite, timing.DecodeSyncConfig(flags));

            // Bits 11-8 of the active width and image width go to the upper nibbles of 3Ah and 44h.
            timing.EncodeHActivePixel(1280);
            timing.EncodeHImageSize(700);
            // Only the first and third entries are filled: the low byte (38h or 42h) and the byte
            // holding the high bits. The middle entry is 0.
            Assert.Equal(1280, timing.DecodeHActivePixel(new[] { vesa.RawData[0x38], (byte)0, vesa.RawData[0x3A] }));
            Assert.Equal(700, timing.DecodeHImageSize(new[] { vesa.RawData[0x42], (byte)0, vesa.RawData[0x44] }));
            // 1280 = 500h, so the upper nibble is 5, while the lower nibble 1 (horizontal blanking
            // bits) is left as it was.
            Assert.Equal(0x51, vesa.RawData[0x3A]);
            // 700 = 2BCh, so the upper nibble is 2, and the lower nibble 1 (vertical image size
            // bits) is kept.
            Assert.Equal(0x21, vesa.RawData[0x44]);
        }

        [Fact]
        public void AnalogBlankToBlackBitReadsYes()
        {
            EDID edid = new EDID(EDIDSource.BinaryFile);
            edid.AddEDIDBlocks(EdidSample.BaseBlock(false, 0));
            EDIDVesaBlock vesa = (EDIDVesaBlock)edid.EDIDBlock(0);

            Assert.Equal("Yes", Grid.Value(vesa.EDIDSegmentList[3], "Blank-to-black Set Up"));
        }
    }
}
