/*
 * Decodes one 18-byte EDID detailed timing descriptor, re-encodes it, and links its bytes to a
 * property grid. CreateBlock reads each field from the shared EDID buffer through ReadNextBuffer.
 * It stores the decoded value in a private field and, for most fields, also in a VideoTiming
 * object that backs derived properties such as Modeline and the frequencies. Field offsets are
 * written as if the descriptor began at byte 54, and GetNextStartOffset and ComputeSelectedOffset
 * translate between that frame and the block's real BeginOffset. The Encode methods write straight
 * into the buffer, using read-modify-write on bytes that pack several fields, and they do not
 * refresh the decoded fields. SetSelectedInfo and UpdateSelectedInfo map between grid rows and
 * highlighted buffer cells through the display-name constants.
 */
using System;
using System.Text;

using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ZalmeRo
{
    /// <summary>
    /// PropertySorter is the grid converter for this type. The browsable properties below carry
    /// PropertyOrder values 0 through 18 and all share the strDetailedTimingDescriptor category.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDDetailedTimingDescriptor:EDIDSegment
    {
        #region Constants
        /// <summary>
        /// Shared by every Category attribute and by the FindCategory test in UpdateSelectedInfo,
        /// so the two always agree.
        /// </summary>
        public const string strDetailedTimingDescriptor = "Detailed Descriptor";

        /// <summary>
        /// 54 is 0x36, where the first detailed descriptor sits in an EDID base block. Every field
        /// offset below is measured in that frame, not in the block's real position.
        /// </summary>
        public const int OFFSET_0x36 = 54;

        /// <summary>
        /// A detailed descriptor spans 18 bytes, so the field offsets below run from 54 up to the
        /// flag byte at 71.
        /// </summary>
        public const int SIZE_18_BYTES = 18;

        public const string strDisplayNamePixelClock = "Pixel Clock(MHz)";
        /// <summary>
        /// Bytes 54-55 hold the clock in 10 kHz units, which DecodePixelClockF scales to MHz.
        /// </summary>
        public const int PixelClockOffset = 54;
        public const int PixelClockBlockBufferSize = 2;

        public const string strDisplayNameHActivePixels = "Horizontal Active Pixels";
        /// <summary>
        /// Byte 56 holds bits 7-0. The 3-byte buffer reaches byte 58, whose upper nibble holds bits
        /// 11-8.
        /// </summary>
        public const int HActivePixelOffset = 56;
        public const int HActivePixelBufferSize = 3;

        public const string strDisplayNameHBlankingPixels = "Horizontal Blanking Pixels";
        /// <summary>
        /// Byte 57 holds bits 7-0 and the lower nibble of byte 58 holds bits 11-8, so this span
        /// shares byte 58 with the horizontal active pixels.
        /// </summary>
        public const int HBlankingOffset = 57;
        public const int HBlankingBlockBufferSize = 2;

        public const string strDisplayNameVActiveLines = "Vertical Active Lines";
        /// <summary>
        /// Byte 59 holds bits 7-0. The buffer reaches byte 61, whose upper nibble gives bits 11-8.
        /// </summary>
        public const int VActiveLineOffset = 59;
        public const int VActiveLineBufferSize = 3;

        public const string strDisplayNameHSyncOffset = "Horizontal Sync Offset Pixels";
        /// <summary>
        /// Four bytes starting at 62 so that byte 65 is included, since its bits 7-6 are the top of
        /// the sync offset. DecodeHSyncPulse reads its value from this same buffer.
        /// </summary>
        public const int HSyncOffsetOffset = 62;
        public const int HSyncOffsetBufferSize = 4;

        public const string strDisplayNameHSyncPulse = "Horizontal Sync Time";
        /// <summary>
        /// Byte 63 holds bits 7-0. Three bytes so that byte 65, bits 5-4, is covered.
        /// </summary>
        public const int HSyncPulseOffset = 63;
        public const int HSyncPulseBufferSize = 3;

        public const string strDisplayNameVBlankingLines = "Vertical Blanking Lines";
        /// <summary>
        /// Byte 60 plus the lower nibble of byte 61, a byte shared with the vertical active lines.
        /// </summary>
        public const int VBlankingOffset = 60;
        public const int VBlankingBlockBufferSize = 2;

        public const string strDisplayNameVSyncOffset = "Vertical Sync Offset Lines";
        /// <summary>
        /// Upper nibble of byte 64 plus bits 3-2 of byte 65.
        /// </summary>
        public const int VSyncOffsetOffset = 64;
        public const int VSyncOffsetBufferSize = 2;

        public const string strDisplayNameVSyncPulse = "Vertical Sync Time";
        /// <summary>
        /// Same start as VSyncOffsetOffset. The pulse uses the lower nibble of byte 64 and bits 1-0
        /// of byte 65.
        /// </summary>
        public const int VSyncPulseOffset = 64;
        public const int VSyncPulseBufferSize = 2;

        public const string strDisplayNameHImageSize = "Horizontal Image Size(mm)";
        /// <summary>
        /// Byte 66 plus the upper nibble of byte 68.
        /// </summary>
        public const int HImageSizeOffset = 66;
        public const int HImageSizeBufferSize = 3;

        public const string strDisplayNameVImageSize = "Vertical Image Size(mm)";
        /// <summary>
        /// Byte 67 plus the lower nibble of byte 68, a byte shared with the horizontal image size.
        /// </summary>
        public const int VImageSizeOffset = 67;
        public const int VImageSizeBufferSize = 2;

        public const string strDisplayNameHBorder = "Horizontal Border Pixels";
        /// <summary>
        /// The whole byte is the border value.
        /// </summary>
        public const int HBorderOffset = 69;
        public const int HBorderBufferSize = 1;

        public const string strDisplayNameVBorder = "Vertical Border Lines";
        /// <summary>
        /// The whole byte is the border value.
        /// </summary>
        public const int VBorderOffset = 70;
        public const int VBorderBufferSize = 1;

        public const string strDisplayNameInterlaceLines = "Interlace Lines";
        /// <summary>
        /// Byte 71 packs interlace (bit 7), stereo (bits 6-5 and 0), sync configuration (bits 4-3)
        /// and the polarity bits. Every flag decoder and encoder therefore works on this one byte.
        /// </summary>
        public const int FlagsOffset = 71;
        public const int FlagsBlockBufferSize = 1;

        public const string strDisplayNameStereoMode = "Stereo Mode";
        /// <summary>
        /// These names have no offset of their own. UpdateSelectedInfo highlights byte 71 for each
        /// of them.
        /// </summary>
        public const string strDisplayNameSyncSignalConfig = "Sync Signal Configuration";
        public const string strDisplayNameVerticalPolarity = "Vertical Polarity";
        public const string strDisplayNameHorizontalPolarity = "Horizontal Polarity";
        #endregion

        #region Data Members
        /// <summary>
        /// Cached decoded values, set only in CreateBlock. The Encode methods change the buffer but
        /// leave these fields as they were at the last CreateBlock.
        /// </summary>
        private float mPixelClock;
        private int mHActivePixel;
        private int mHImageSize;
        private int mHBlanking;
        private int mHSyncOffset;
        private int mHSyncPulse;
        private int mHBorder;

        private int mVImageSize;
        private int mVActiveLine;
        private int mVBlanking;
        private int mVSyncOffset;
        private int mVSyncPulse;
        private int mVBorder;

        /// <summary>
        /// Flag-byte values. Stereo mode and sync configuration are kept only here and are not
        /// copied into mVideoTiming.
        /// </summary>
        private InterlacedMode mInterlacedMode;
        private SyncConfig mSyncConfig;
        private StereoMode mStereoMode;
        private HorizontalPolarity mHPolarity;
        private VerticalPolarity mVPolarity;
        /// <summary>
        /// Null until CreateBlock runs. While it is null, the derived properties return zero or
        /// empty values.
        /// </summary>
        private VideoTiming mVideoTiming;
        /// <summary>
        /// Not decoded from the buffer. Only the IsPreferredTimingMode setter changes it.
        /// </summary>
        private bool mPreferredTimingMode;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its default. The decoded properties hold data only after
        /// CreateBlock.
        /// </summary>
        public EDIDDetailedTimingDescriptor()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Decodes every field of the descriptor found at nBeginOffset in EDIDBufferSource. Each
        /// decoder depends only on its buffer, so calling it twice (once for the private field,
        /// once for mVideoTiming) stores equal values. Calling this again replaces mVideoTiming
        /// with a fresh object and overwrites all cached fields.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, 
                                int nBeginOffset, 
                                int nBlockSize, 
                                int nEDIDBlockNumber)
        {
            // Runs before the reads below, because each of them is positioned from BeginOffset
            // through GetNextStartOffset.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nEDIDBlockNumber);
            mVideoTiming = new VideoTiming();

            // Two bytes, which DecodePixelClockF combines and scales to MHz.
            byte[] bufferPixelClock = ReadNextBuffer(PixelClockOffset, PixelClockBlockBufferSize);
            mPixelClock = DecodePixelClockF(bufferPixelClock);
            mVideoTiming.PixelClock = DecodePixelClockF(bufferPixelClock);

            byte[] HActivePixelBuffer = ReadNextBuffer(HActivePixelOffset, HActivePixelBufferSize);
            mHActivePixel = DecodeHActivePixel(HActivePixelBuffer);
            mVideoTiming.HActivePixel = DecodeHActivePixel(HActivePixelBuffer);

            // Starts at 57 and reads byte 58 again; that byte's lower nibble is the high part of
            // the blanking value.
            byte[] HBlankingBuffer = ReadNextBuffer(HBlankingOffset, HBlankingBlockBufferSize);
            mHBlanking = DecodeHBlanking(HBlankingBuffer);
            mVideoTiming.HBlanking = DecodeHBlanking(HBlankingBuffer);

            byte[] HImageSizeBuffer = ReadNextBuffer(HImageSizeOffset, HImageSizeBufferSize);
            mHImageSize = DecodeHImageSize(HImageSizeBuffer);
            mVideoTiming.HImageSize = DecodeHImageSize(HImageSizeBuffer);

			// The 4-byte buffer spans bytes 62-65 and also feeds DecodeHSyncPulse below.
			byte[] HSyncOffsetBuffer = ReadNextBuffer(HSyncOffsetOffset, HSyncOffsetBufferSize);
			mHSyncOffset = DecodeHSyncOffset(HSyncOffsetBuffer);
			mVideoTiming.HSyncOffset = DecodeHSyncOffset(HSyncOffsetBuffer);

			// No separate read is made for the pulse, because index 1 (byte 63) and index 3 (byte
			// 65) of the sync-offset buffer already hold it.
			mHSyncPulse = DecodeHSyncPulse(HSyncOffsetBuffer);
			mVideoTiming.HSyncPulse = DecodeHSyncPulse(HSyncOffsetBuffer);

            // Both border values are cached here but not copied into mVideoTiming.
            byte[] HBorderBuffer = ReadNextBuffer(HBorderOffset, HBorderBufferSize);
            mHBorder = DecodeHBorder(HBorderBuffer);

            byte[] VImageSizeBuffer = ReadNextBuffer(VImageSizeOffset, VImageSizeBufferSize);
            mVImageSize = DecodeVImageSize(VImageSizeBuffer);
            mVideoTiming.VImageSize = DecodeVImageSize(VImageSizeBuffer);

			byte[] VActiveLineBuffer = ReadNextBuffer(VActiveLineOffset, VActiveLineBufferSize);
			mVActiveLine = DecodeVerticalActive(VActiveLineBuffer);
			mVideoTiming.VActiveLine = DecodeVerticalActive(VActiveLineBuffer);

			// Starts at 60 and reads byte 61 again, whose lower nibble gives the blanking high
			// bits.
			byte[] VBlankingBlockBuffer = ReadNextBuffer(VBlankingOffset, VBlankingBlockBufferSize);
			mVBlanking = DecodeVerticalBlanking(VBlankingBlockBuffer);
			mVideoTiming.VBlanking = DecodeVerticalBlanking(VBlankingBlockBuffer);

            // The vertical sync offset and pulse reads both fetch bytes 64-65. The two values come
            // from different nibbles and bit pairs of those bytes.
            byte[] VSyncOffsetBuffer = ReadNextBuffer(VSyncOffsetOffset, VSyncOffsetBufferSize);
			mVSyncOffset = DecodeVSyncOffset(VSyncOffsetBuffer);
			mVideoTiming.VSyncOffset = DecodeVSyncOffset(VSyncOffsetBuffer);

			byte[] VSyncPulseBuffer = ReadNextBuffer(VSyncPulseOffset, VSyncPulseBufferSize);
			mVSyncPulse = DecodeVerticalSyncPulse(VSyncPulseBuffer);
			mVideoTiming.VSyncPulse = DecodeVerticalSyncPulse(VSyncPulseBuffer);

			byte[] VBorderBlockBuffer = ReadNextBuffer(VBorderOffset, VBorderBufferSize);
			mVBorder = DecodeVBorder(VBorderBlockBuffer);

            // All five flag decoders take this same single byte, 71.
            byte[] FlagsBlockBuffer = ReadNextBuffer(FlagsOffset, FlagsBlockBufferSize);
            mHPolarity = DecodeHPolarity(FlagsBlockBuffer);
            mVideoTiming.HPolarity = DecodeHPolarity(FlagsBlockBuffer);

            mVPolarity = DecodeVPolarity(FlagsBlockBuffer);
            mVideoTiming.VPolarity = DecodeVPolarity(FlagsBlockBuffer);

            mInterlacedMode = DecodeInterlacedMode(FlagsBlockBuffer);
            mVideoTiming.InterlacedMode = DecodeInterlacedMode(FlagsBlockBuffer);

            // Stereo mode and sync configuration are kept only in this object's fields.
            mStereoMode = DecodeStereoMode(FlagsBlockBuffer);
            mSyncConfig = DecodeSyncConfig(FlagsBlockBuffer);
        }

        /// <summary>
        /// Labels a selected buffer cell. The cell number is mapped into the 54-based frame and
        /// tested against the field offsets in order, and the first match wins. A byte shared by
        /// two fields gets the label of the earlier test. A cell with no match keeps whatever label
        /// the base call left.
        /// </summary>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            int nIndex = selectedInfo.SelectedCellNumber;
            // For example, with BeginOffset 90, selected cell 92 gives 54 + (92 - 90) = 56, the
            // horizontal active pixel offset.
            int nSelectedOffset = ComputeSelectedOffset(nIndex);

            if ((nSelectedOffset == PixelClockOffset) ||
                (nSelectedOffset == (PixelClockOffset + 1)))
            {
                SelectedInfo.SelectedLabel = strDisplayNamePixelClock;
            }
            else if ((nSelectedOffset == HActivePixelOffset) ||
                     (nSelectedOffset == (HActivePixelOffset + 2)))
            {
                SelectedInfo.SelectedLabel = strDisplayNameHActivePixels;
            }
            else if (nSelectedOffset == HBlankingOffset)
            {
                SelectedInfo.SelectedLabel = strDisplayNameHBlankingPixels;
            }
			else if ((nSelectedOffset == VActiveLineOffset) ||
                     (nSelectedOffset == (VActiveLineOffset + 2)))
			{
				SelectedInfo.SelectedLabel = strDisplayNameVActiveLines;
			}
			else if (nSelectedOffset == VBlankingOffset)
			{
				SelectedInfo.SelectedLabel = strDisplayNameVBlankingLines;
			}
            else if ((nSelectedOffset == HSyncOffsetOffset) ||
                     (nSelectedOffset == (HSyncOffsetOffset + 3)))
            {
                SelectedInfo.SelectedLabel = strDisplayNameHSyncOffset;
            }
            else if (nSelectedOffset == HSyncPulseOffset)
            {
                SelectedInfo.SelectedLabel = strDisplayNameHSyncPulse;
            }
            else if (nSelectedOffset == (VSyncOffsetOffset))
            {
                SelectedInfo.SelectedLabel = strDisplayNameVSyncOffset;
            }
            else if ((nSelectedOffset == HImageSizeOffset) ||
                     (nSelectedOffset == (HImageSizeOffset + 2)))
            {
                SelectedInfo.SelectedLabel = strDisplayNameHImageSize;
            }
            else if (nSelectedOffset == VImageSizeOffset)
            {
                SelectedInfo.SelectedLabel = strDisplayNameVImageSize;
            }
            else if (nSelectedOffset == HBorderOffset)
            {
                SelectedInfo.SelectedLabel = strDisplayNameHBorder;
            }
            else if (nSelectedOffset == VBorderOffset)
			{
				SelectedInfo.SelectedLabel = strDisplayNameVBorder;
			}
            else if (nSelectedOffset == FlagsOffset)
            {
                SelectedInfo.SelectedLabel = strDisplayNameInterlaceLines;
            }
        }

        /// <summary>
        /// Works in the other direction from SetSelectedInfo: when a grid row in this category is
        /// selected, it highlights the buffer cells behind that property. Split fields get their
        /// low byte through UpdateSelectedCells and then their shared byte through
        /// AppendSelectedCells. Each branch returns at once. A row whose name matches nothing, such
        /// as the descriptor number, changes no cells here.
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, 
                                                SelectedGridItemChangedEventArgs e)
        {
			base.UpdateSelectedInfo(selectedInfo, e);
            int nStartOffset = 0;
            // FindDisplayName compares against the same constants used in the DisplayName
            // attributes, so a row and its branch stay matched as long as both use the constant.
            if (FindCategory(e, strDetailedTimingDescriptor))
            {
                if (FindDisplayName(e, strDisplayNamePixelClock))
                {
                    // The pixel clock is contiguous, so one call covers bytes 54 and 55.
                    nStartOffset = GetNextStartOffset(PixelClockOffset);					
                    UpdateSelectedCells(nStartOffset, PixelClockBlockBufferSize);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameHActivePixels))
                {
                    // Highlights bytes 56 and 58, skipping byte 57, which belongs to horizontal
                    // blanking.
                    nStartOffset = GetNextStartOffset(HActivePixelOffset);					
                    UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 2, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameHBlankingPixels))
                {
                    // Highlights bytes 57 and 58.
                    nStartOffset = GetNextStartOffset(HBlankingOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 1, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameHSyncOffset))
                {
                    // Highlights bytes 62 and 65.
                    nStartOffset = GetNextStartOffset(HSyncOffsetOffset);					
                    UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 3, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameHSyncPulse))
                {
                    // Highlights bytes 63 and 65. The +2 is measured from the pulse's own start,
                    // 63.
                    nStartOffset = GetNextStartOffset(HSyncPulseOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 2, 1);
                    return;
                }
				
				
				if (FindDisplayName(e, strDisplayNameVActiveLines))
				{
					// Highlights bytes 59 and 61.
					nStartOffset = GetNextStartOffset(VActiveLineOffset);
					UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 2, 1);
                    return;
				}
				if (FindDisplayName(e, strDisplayNameVBlankingLines))
				{
					// Highlights bytes 60 and 61.
					nStartOffset = GetNextStartOffset(VBlankingOffset);
					UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 1, 1);
                    return;
				}
                if (FindDisplayName(e, strDisplayNameVSyncOffset))
                {
                    // Highlights bytes 64 and 65 together, the same pair the vertical sync pulse
                    // branch highlights.
                    nStartOffset = GetNextStartOffset(VSyncOffsetOffset);
                    UpdateSelectedCells(nStartOffset, VSyncOffsetBufferSize);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameVSyncPulse))
                {
                    nStartOffset = GetNextStartOffset(VSyncPulseOffset);
					UpdateSelectedCells(nStartOffset, VSyncPulseBufferSize);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameHImageSize))
                {
                    // Highlights bytes 66 and 68.
                    nStartOffset = GetNextStartOffset(HImageSizeOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 2, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameVImageSize))
                {
                    // Highlights bytes 67 and 68.
                    nStartOffset = GetNextStartOffset(VImageSizeOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    AppendSelectedCells(nStartOffset + 1, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameHBorder))
                {
                    nStartOffset = GetNextStartOffset(HBorderOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameVBorder))
                {
					nStartOffset = GetNextStartOffset(VBorderOffset);
					UpdateSelectedCells(nStartOffset, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameInterlaceLines))
                {
                    // Each of the five flag rows highlights byte 71 alone, since their bits share
                    // it.
                    nStartOffset = GetNextStartOffset(FlagsOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameStereoMode))
                {
                    nStartOffset = GetNextStartOffset(FlagsOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameSyncSignalConfig))
                {
                    nStartOffset = GetNextStartOffset(FlagsOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameVerticalPolarity))
                {
                    nStartOffset = GetNextStartOffset(FlagsOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    return;
                }
                if (FindDisplayName(e, strDisplayNameHorizontalPolarity))
                {
                    nStartOffset = GetNextStartOffset(FlagsOffset);
                    UpdateSelectedCells(nStartOffset, 1);
                    return;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Any value other than InterlacedMode.Yes, including the default before CreateBlock, reads
        /// as "Non-interlaced".
        /// </summary>
        [Browsable(false)]
        public string InterlacedModeString
        {
            get
            {
                string result = string.Empty;
                if (mInterlacedMode == InterlacedMode.Yes)
                {
                    result = "Interlaced";

                }
                else
                {
                    result = "Non-interlaced";
                }
                return result;
            }
        }

        /// <summary>
        /// CreateBlock does not derive this flag; only callers set it.
        /// </summary>
        [Browsable(false)]
        public bool IsPreferredTimingMode
        {
            get
            {
                return mPreferredTimingMode;
            }

            set
            {
                mPreferredTimingMode = value;
            }
        }

        /// <summary>
        /// Zero until CreateBlock has built mVideoTiming. After that, the value is whatever
        /// VideoTiming reports.
        /// </summary>
        [Browsable(false)]
        public int VerticalFrequency
        {
            get
            {
                int nVerticalFrequency = 0;
                if (mVideoTiming != null)
                {
                    nVerticalFrequency = mVideoTiming.VFrequency;
                }
                return nVerticalFrequency;
            }
        }

        /// <summary>
        /// Same pattern: zero before CreateBlock, otherwise the VideoTiming value.
        /// </summary>
        [Browsable(false)]
        public int HFrequency
        {
            get
            {
                int nHFrequency = 0;
                if (mVideoTiming != null)
                {
                    nHFrequency = mVideoTiming.HFrequency;
                }
                return nHFrequency;
            }
        }

        /// <summary>
        /// Empty before CreateBlock, otherwise the text VideoTiming reports for the timing values
        /// CreateBlock copied in.
        /// </summary>
        [Browsable(false)]
        public string Modeline
        {
            get
            {
                string strModeline = string.Empty;
                if (mVideoTiming != null)
                {
                    strModeline = mVideoTiming.Modeline;
                }
                return strModeline;
            }
        }

        [Browsable(false)]
        public string ModeName
        {
            get
            {
                string strModeName = string.Empty;
                if(mVideoTiming != null)
                {
                    strModeName = mVideoTiming.ModeName;
                }
                return strModeName;
            }
        }

        /// <summary>
        /// These four polarity strings read from mVideoTiming, which CreateBlock fills from the
        /// same flag decoders as mHPolarity and mVPolarity.
        /// </summary>
        [Browsable(false)]
        public string VPolarityString
        {
            get
            {
                string result = string.Empty;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.VPolarityString;
                }
                return result;
            }
        }

        [Browsable(false)]
        public string VPolaritySign
        {
            get
            {
                string result = string.Empty;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.VPolaritySign;
                }
                return result;
            }
        }

        [Browsable(false)]
        public string HPolarityString
        {
            get
            {
                string result = string.Empty;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.HPolarityString;
                }
                return result;
            }
        }

        [Browsable(false)]
        public string HPolaritySign
        {
            get
            {
                string result = string.Empty;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.HPolaritySign;
                }
                return result;
            }
        }

        [Browsable(false)]
        public string AspectRatioString
        {
            get
            {
                string result = string.Empty;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.AspectRatioString;
                }
                return result;
            }
        }

        [Browsable(false)]
        public string DescriptorHeadline
        {
            get
            {
                string result = string.Empty;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.DescriptorHeadline;
                }
                return result;
            }
        }

        /// <summary>
        /// Unlike the other derived properties, this falls back to the cached vertical active line
        /// count, not zero, when mVideoTiming is null.
        /// </summary>
        [Browsable(false)]
        public int VDisp
        {
            get
            {
                int result = mVActiveLine;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.VDisp;
                }
                return result;
            }
        }

        /// <summary>
        /// Forwards to the base member so that the descriptor number appears first in the grid
        /// (PropertyOrder 0) and is written as an XML element.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName("Detailed Timing")]
        [Description("Detailed Timing")]
        [PropertyOrder(0)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int DescriptorNumber
        {
            get
            {
                return base.DescriptorNumber;
            }
            set
            {
                base.DescriptorNumber = value;
            }
        }

        /// <summary>
        /// Reads the VideoTiming copy rather than mPixelClock. Both hold the same decoded value
        /// after CreateBlock, but before it this returns 0.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNamePixelClock)]
        [Description("Size: 2 Bytes")]
        [PropertyOrder(1)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public float PixelClock
        {
            get
            {
                float result = 0.0F;
                if (mVideoTiming != null)
                {
                    result = mVideoTiming.PixelClock;
                }
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// The Description sizes match the widths the decoders assemble. Here that is 12 bits, from
        /// one byte plus one nibble.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameHActivePixels)]
        [Description("Size: 12 Bits")]
        [PropertyOrder(2)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int HorizontalActive
        {
            get
            {
                return mHActivePixel;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameHBlankingPixels)]
        [Description("Size: 12 Bits")]
        [PropertyOrder(3)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int HorizontalBlanking
        {
            get
            {
                return mHBlanking;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameVActiveLines)]
        [Description("Size: 12 Bits")]
        [PropertyOrder(4)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VerticalActive
        {
            get
            {
                return mVActiveLine;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameVBlankingLines)]
        [Description("Size: 12 Bits")]
        [PropertyOrder(5)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VerticalBlanking
        {
            get
            {
                return mVBlanking;
            }
            set
            {
            }
        }

        /// <summary>
        /// Ten bits: byte 62 plus bits 7-6 of byte 65.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameHSyncOffset)]
        [Description("Size: 10 Bits")]
        [PropertyOrder(6)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int HorizontalSyncOffset
        {
            get
            {
                return mHSyncOffset;
            }
            set
            {
            }
        }

        /// <summary>
        /// Ten bits: byte 63 plus bits 5-4 of byte 65.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameHSyncPulse)]
        [Description("Size: 10 Bits")]
        [PropertyOrder(7)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int HorizontalSyncPulse
        {
            get
            {
                return mHSyncPulse;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameVSyncOffset)]
        [Description("Size: 10 Bits")]
        [PropertyOrder(8)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VerticalSyncOffset
        {
            get
            {
                return mVSyncOffset;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameVSyncPulse)]
        [Description("Size: 10 Bits")]
        [PropertyOrder(9)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VerticalSyncPulse
        {
            get
            {
                return mVSyncPulse;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameHImageSize)]
        [Description("Size: 12 Bits")]
        [PropertyOrder(10)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int HorizontalImageSize
        {
            get
            {
                return mHImageSize;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameVImageSize)]
        [Description("Size: 12 Bits")]
        [PropertyOrder(11)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VerticalImageSize
        {
            get
            {
                return mVImageSize;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameHBorder)]
        [Description("Size: 1 Byte")]
        [PropertyOrder(12)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int HorizontalBorder
        {
            get
            {
                return mHBorder;
            }
            set
            {
            }
        }

        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameVBorder)]
        [Description("Size: 1 Byte")]
        [PropertyOrder(13)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public int VerticalBorder
        {
            get
            {
                return mVBorder;
            }
            set
            {
            }
        }

        /// <summary>
        /// Holds bit 7 as masked (0x80 or 0) and cast to InterlacedMode.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameInterlaceLines)]
        [Description("Size: 1 Bit (Bit 7)")]
        [PropertyOrder(14)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public InterlacedMode InterlacedMode
        {
            get
            {
                return mInterlacedMode;
            }
            set
            {
            }
        }

        /// <summary>
        /// Shows the text from StereoModeString. A decoded value outside that method's cases shows
        /// as empty.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameStereoMode)]
        [Description("Size: 2 Bits (Bit 6, Bit 5)")]
        [PropertyOrder(15)]
        [XmlElement]
        [TypeConverter(typeof(ArrayConverter))]
        public string StereoModeText
        {
            get
            {
                return StereoModeString(mStereoMode);
            }
            set
            {
            }
        }

        /// <summary>
        /// Shows the text from SyncConfigString. A value none of its cases covers shows as empty.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameSyncSignalConfig)]
        [Description("Size: 2 Bits (Bit 4, Bit 3)")]
        [PropertyOrder(16)]
        [XmlElement]
        [TypeConverter(typeof(ArrayConverter))]
        public string SyncConfigText
        {
            get
            {
                return SyncConfigString(mSyncConfig);
            }
            set
            {
            }
        }

        /// <summary>
        /// Hidden from the grid. The visible row for this value is VerticalPolarityText.
        /// </summary>
        [Browsable(false)]
        public VerticalPolarity VerticalPolarity
        {
            get
            {
                return mVPolarity;
            }
            set
            {
            }
        }

        /// <summary>
        /// Joins name and sign as "name (sign)". Before CreateBlock both parts are empty, which
        /// gives " ()".
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameVerticalPolarity)]
        [Description("Size: 1 Bit")]
        [PropertyOrder(17)]
        [XmlElement]
        [TypeConverter(typeof(ArrayConverter))]
        public string VerticalPolarityText
        {
            get
            {
                string result = string.Format("{0} ({1})", VPolarityString, VPolaritySign);
                return result;
            }
            set
            {
            }
        }

        /// <summary>
        /// Hidden from the grid. The visible row for this value is HorizontalPolarityText.
        /// </summary>
        [Browsable(false)]
        public HorizontalPolarity HorizontalPolarity
        {
            get
            {
                return mHPolarity;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same format as the vertical text, built from the horizontal name and sign.
        /// </summary>
        [Browsable(true)]
        [Category(strDetailedTimingDescriptor)]
        [DisplayName(strDisplayNameHorizontalPolarity)]
        [Description("Size: 1 Bit")]
        [PropertyOrder(18)]
        [XmlElement]
        [TypeConverter(typeof(ArrayConverter))]
        public string HorizontalPolarityText
        {
            get
            {
                string result = string.Format("{0} ({1})", HPolarityString, HPolaritySign);
                return result;
            }
            set
            {
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Maps each listed StereoMode member to display text. Any other value gives an empty
        /// string through the default branch.
        /// </summary>
        public static string StereoModeString(StereoMode stereoMode)
        {
            string result = string.Empty;
            switch (stereoMode)
            {
                case StereoMode.NoStereo:
                    result = "Normal Display, No Stereo";
                    break;
                case StereoMode.SequentialStereoLeftImage:
                    result = "Sequential Stereo, Left Image When Stereo Sync";
                    break;
                case StereoMode.SequentialStereoRightImage:
                    result = "Sequential Stereo, Right Image When Stereo Sync";
                    break;
                case StereoMode.TwoWayInterleavedStereoLeftImage:
                    result = "2-Way Interleaved Stereo, Left Image on Even Lines";
                    break;
                case StereoMode.TwoWayInterleavedStereoRightImage:
                    result = "2-Way Interleaved Stereo, Right Image on Even Lines";
                    break;
                case StereoMode.FourWayInterleavedStereo:
                    result = "4-Way Interleaved Stereo";
                    break;
                case StereoMode.SideBySideInterleavedStereo:
                    result = "Side-by-Side Interleaved Stereo";
                    break;
                default:
                    result = string.Empty;
                    break;
            }
            return result;
        }


        
        /// <summary>
        /// Maps the four SyncConfig members to text. Any other value gives an empty string.
        /// </summary>
        public static string SyncConfigString(SyncConfig syncConfig)
        {
            string result = string.Empty;
            switch (syncConfig)
            {
                case SyncConfig.AnalogComposite:
                    result = "Analog Composite";
                    break;
                case SyncConfig.BipolarAnalogComposite:
                    result = "Bipolar Analog Composite";
                    break;
                case SyncConfig.DigitalComposite:
                    result = "Digital Composite";
                    break;
                case SyncConfig.DigitalSeparate:
                    result = "Digital Separate";
                    break;
                default:
                    result = string.Empty;
                    break;
            }
            return result;
        }
        #endregion

        #region Member Methods
        /// <summary>
        /// Converts a 54-based field offset into a buffer index by adding to BeginOffset the shift
        /// that ComputeOffsetShift derives from the field offset and PixelClockOffset. Every read
        /// and every encode is positioned through here.
        /// </summary>
        private int GetNextStartOffset(int nStartOffset)
        {
            int result = BeginOffset + ComputeOffsetShift(nStartOffset,PixelClockOffset);
            return result;
        }

        /// <summary>
        /// Maps a buffer index back into the 54-based frame as PixelClockOffset + (index -
        /// BeginOffset). An index before BeginOffset gives a value below 54, which matches no field
        /// test in SetSelectedInfo.
        /// </summary>
        public int ComputeSelectedOffset(int nSelectedOffset)
        {
            int offsetDifference = nSelectedOffset - BeginOffset;
            int nOffset = PixelClockOffset + offsetDifference;
            return nOffset;
        }


        /// <summary>
        /// Returns nNextItemSize bytes from the translated start through the base ReadBuffer.
        /// Buffers for fields that share bytes overlap.
        /// </summary>
        public byte[] ReadNextBuffer(int nNextItemBeginOffset,int nNextItemSize)
        {
            int nStartOffset = GetNextStartOffset(nNextItemBeginOffset);
            byte[] bufferResult = ReadBuffer(nStartOffset, nNextItemSize);
            return bufferResult;
        }

        #region Decoding
        /// <summary>
        /// Combines bytes 54-55 with GetLSB16BitsValue and divides by 100, turning 10 kHz units
        /// into MHz. A combined value of 14850 gives 148.5, and float division keeps the fraction.
        /// </summary>
        public float DecodePixelClockF(byte[] bufferPixelClock)
        {
            byte byte0 = bufferPixelClock[0];
            byte byte1 = bufferPixelClock[1];
            int nValue = EDIDCalculator.GetLSB16BitsValue(byte0, byte1);
            float result = nValue / 100.0F;
            return result;
        }

        /// <summary>
        /// Index 0 supplies bits 7-0 and the upper nibble of index 2 supplies bits 11-8, so the
        /// result fits in 12 bits.
        /// </summary>
        public int DecodeHActivePixel(byte[] HActivePixelBuffer)
        {
            byte byte0 = HActivePixelBuffer[0];
            byte byte2 = EDIDCalculator.GetUpperNibble(HActivePixelBuffer[2]);
            int result = EDIDCalculator.GetLSB16BitsValue(byte0, byte2);
            return result;
        }
        /// <summary>
        /// Index 0 supplies bits 7-0 and the lower nibble of index 1 (byte 58) supplies bits 11-8.
        /// </summary>
        public int DecodeHBlanking(byte[] HBlankingBuffer)
        {
            byte byte0 = HBlankingBuffer[0];
            byte byte1 = EDIDCalculator.GetLowerNibble(HBlankingBuffer[1]);
            int result = EDIDCalculator.GetLSB16BitsValue(byte0, byte1);
            return result;
        }
        /// <summary>
        /// Same layout as horizontal active, applied to the millimetre bytes 66 and 68.
        /// </summary>
        public int DecodeHImageSize(byte[] inputByte)
        {
            byte byte0 = inputByte[0];
            byte byte2 = EDIDCalculator.GetUpperNibble(inputByte[2]);
            int result = EDIDCalculator.GetLSB16BitsValue(byte0, byte2);
            return result;
        }

        /// <summary>
        /// Bits 7-6 of byte 65, shifted left by 2, become bits 9-8. Example: byte 62 = 0x58 and
        /// byte 65 = 0x80 give 0x58 | 0x200 = 600.
        /// </summary>
        public int DecodeHSyncOffset(byte[] inputByte)
        {
            int ext = ((inputByte[3] & 0xC0) << 2);
            int result = inputByte[0] | ext;
            return result;
        }

        

        /// <summary>
        /// Bits 5-4 of byte 65, shifted left by 4, become bits 9-8 above byte 63. Example: byte 63
        /// = 0x2C and byte 65 = 0x10 give 0x2C | 0x100 = 300.
        /// </summary>
        public int DecodeHSyncPulse(byte[] inputByte)
        {
            int ext = ((inputByte[3] & 0x30) << 4);
            int result = inputByte[1] | ext;
            return result;
        }

        /// <summary>
        /// The whole byte is the value, so the range is 0-255.
        /// </summary>
        public int DecodeHBorder(byte[] inputByte)
        {
            int result = inputByte[0];
            return result;
        }

        /// <summary>
        /// Index 0 (byte 67) supplies bits 7-0 and the lower nibble of byte 68 supplies bits 11-8.
        /// </summary>
        public int DecodeVImageSize(byte[] inputByte)
        {
            byte byte0 = inputByte[0];
            byte byte1 = EDIDCalculator.GetLowerNibble(inputByte[1]);
            int result = EDIDCalculator.GetLSB16BitsValue(byte0, byte1);
            return result;
        }

        /// <summary>
        /// The upper nibble of byte 61, shifted left by 4, lands as bits 11-8. Example: byte 59 =
        /// 0x38 and byte 61 = 0x40 give 0x438 = 1080.
        /// </summary>
        public int DecodeVerticalActive(byte[] inputByte)
        {
            int ext = ((inputByte[2] & 0xF0) << 4);
            int result = inputByte[0] | ext;
            return result;
        }


        /// <summary>
        /// The lower nibble of byte 61, shifted left by 8, gives bits 11-8. Example: 0x2D with a
        /// zero nibble gives 45.
        /// </summary>
        public int DecodeVerticalBlanking(byte[] inputByte)
        {
            int ext = ((inputByte[1] & 0x0F) << 8);
            int result = inputByte[0] | ext;
            return result;
        }

        /// <summary>
        /// The upper nibble of byte 64 becomes bits 3-0 and bits 3-2 of byte 65 become bits 5-4,
        /// giving a 6-bit value. Example: 0x40 and 0x08 give 4 | 0x20 = 36.
        /// </summary>
        public int DecodeVSyncOffset(byte[] VSyncOffsetBuffer)
        {
            int ext0 = (VSyncOffsetBuffer[0] & 0xF0) >> 4;
            int ext2 = (VSyncOffsetBuffer[1] & 0x0C) << 2;
            int result = ext0 | ext2;
            return result;
        }

        /// <summary>
        /// The lower nibble of byte 64 gives bits 3-0 and bits 1-0 of byte 65 give bits 5-4.
        /// Example: 0x45 and 0x01 give 5 | 0x10 = 21.
        /// </summary>
        public int DecodeVerticalSyncPulse(byte[] inputByte)
        {
            int ext0 = inputByte[0] & 0x0F;
            int ext1 = (inputByte[1] & 0x03) << 4;
            int result = ext0 | ext1;
            return result;
        }
        
        /// <summary>
        /// The whole byte is the value, so the range is 0-255.
        /// </summary>
        public int DecodeVBorder(byte[] DVBorderBuffer)
        {
            int result = DVBorderBuffer[0];
            return result;
        }

        /// <summary>
        /// Masks bit 7 and casts 0x80 or 0 straight to the enum, so InterlacedMode's values must
        /// equal those raw patterns.
        /// </summary>
        public InterlacedMode DecodeInterlacedMode(byte[] inputByte)
        {
            byte result1 = (byte)(inputByte[0] & 0x80);
            InterlacedMode result = (InterlacedMode)result1;
            return result;
        }

        /// <summary>
        /// When bits 6-5 are both clear, bit 0 is ignored and the result is 0. Otherwise bits 6, 5
        /// and 0 are kept in place (mask 0x61) and cast, so StereoMode members must equal those raw
        /// bit patterns. Example: 0x41 stays 0x41, while 0x01 becomes 0.
        /// </summary>
        public StereoMode DecodeStereoMode(byte[] inputByte)
        {
            int tempvar = inputByte[0];
            if ((tempvar & 0x60) == 0)
            {
                tempvar = 0;
            }
            else
            {
                tempvar = inputByte[0] & 0x61;
            }
            StereoMode stereo = (StereoMode)tempvar;
            return stereo;
        }

        /// <summary>
        /// Keeps bits 4-3 in place, giving 0x00, 0x08, 0x10 or 0x18, and casts them to SyncConfig
        /// without shifting.
        /// </summary>
        public SyncConfig DecodeSyncConfig(byte[] inputByte)
        {
            int tempvar = (inputByte[0] & 0x18);
            SyncConfig sync = (SyncConfig)tempvar;
            return sync;
        }

        /// <summary>
        /// Returns Positive only when bits 4, 3 and 2 are all set. Any other pattern, such as 0x18
        /// with bit 2 clear, gives Negative.
        /// </summary>
        public VerticalPolarity DecodeVPolarity(byte[] VPolarityBuffer)
        {
            VerticalPolarity vPol;
            if ((VPolarityBuffer[0] & 0x1C) == 0x1C)
            {
                vPol = VerticalPolarity.Positive;
            }
            else
            {
                vPol = VerticalPolarity.Negative;
            }
            return vPol;
        }
        /// <summary>
        /// With bit 4 set, bit 1 is kept in place (0x02 or 0) and cast to HorizontalPolarity. With
        /// bit 4 clear the result is Negative, whatever bit 1 holds.
        /// </summary>
        public HorizontalPolarity DecodeHPolarity(byte[] HPolarityBuffer)
        {
            HorizontalPolarity hPol;

            if ((HPolarityBuffer[0] & 0x10) != 0)
            {
                hPol = (HorizontalPolarity)(HPolarityBuffer[0] & 0x02);
            }
            else
            {
                hPol = HorizontalPolarity.Negative;
            }
            return hPol;
        }
        #endregion

        #region Encoding

        /// <summary>
        /// Scales MHz back to 10 kHz units with a truncating cast, so 148.5 becomes 14850, and
        /// writes the two bytes from GetLSBByte0 and GetLSBByte1 to bytes 54 and 55. mPixelClock
        /// and mVideoTiming keep their old values.
        /// </summary>
        public void EncodePixelClockF(float fPixelClock)
        {
            int nStartOffset = GetNextStartOffset(PixelClockOffset);
            int nPixelClock = (int)(fPixelClock * 100.0F);
            byte byte0 = EDIDCalculator.GetLSBByte0(nPixelClock);
            byte byte1 = EDIDCalculator.GetLSBByte1(nPixelClock);
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 1, byte1);
        }

        /// <summary>
        /// Writes the low byte to byte 56. The next byte, moved into the upper nibble by
        /// ShiftToUpperNibble, goes into byte 58, whose lower nibble (horizontal blanking) is read
        /// first and kept.
        /// </summary>
        public void EncodeHActivePixel(int nHorizontalActivePixels)
        {
            int nStartOffset = GetNextStartOffset(HActivePixelOffset);
            byte byte0 = EDIDCalculator.GetLSBByte0(nHorizontalActivePixels);
            byte byte1 = EDIDCalculator.GetLSBByte1(nHorizontalActivePixels);
            byte upperNibbleBytes = EDIDCalculator.ShiftToUpperNibble(byte1);
            byte EDIDByte = GetEDIDByte(nStartOffset + 2);
            byte lowerNibbleBytes = EDIDCalculator.GetLowerNibble(EDIDByte);
            byte byte2 = (byte)(upperNibbleBytes | lowerNibbleBytes);
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 2, byte2);
        }
        /// <summary>
        /// Keeps the upper nibble of byte 58 (horizontal active) and ORs the value's high byte into
        /// it before writing bytes 57 and 58.
        /// </summary>
        public void EncodeHBlanking(int nHorizontalBlanking)
        {
            int nStartOffset = GetNextStartOffset(HBlankingOffset);
            byte byte0 = EDIDCalculator.GetLSBByte0(nHorizontalBlanking);
            byte byte1 = EDIDCalculator.GetLSBByte1(nHorizontalBlanking);
            byte EDIDValue = GetEDIDByte(nStartOffset + 1);
            EDIDValue &= 0xF0;
            byte1 |= EDIDValue;
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 1, byte1);
        }

        /// <summary>
        /// Writes the low byte to byte 66 and moves the high part into the upper nibble of byte 68,
        /// keeping that byte's lower nibble (vertical image size).
        /// </summary>
        public void EncodeHImageSize(int nHorizontalImageSize)
        {
            int nStartOffset = GetNextStartOffset(HImageSizeOffset);
            byte byte0 = EDIDCalculator.GetLSBByte0(nHorizontalImageSize);
            byte byte1 = EDIDCalculator.GetLSBByte1(nHorizontalImageSize);
            byte EDIDValue = GetEDIDByte(nStartOffset + 2);
            byte lowerNibbleBytes = EDIDCalculator.GetLowerNibble(EDIDValue);
            byte upperNibbleBytes = EDIDCalculator.ShiftToUpperNibble(byte1);
            byte byte2 = (byte)(upperNibbleBytes | lowerNibbleBytes);
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 2, byte2);
        }

        /// <summary>
        /// Keeps bits 5-0 of byte 65, which hold the sync pulse and vertical sync bits, and puts
        /// value bits 9-8 into bits 7-6. Example: 600 = 0x258 writes 0x58 to byte 62 and sets bits
        /// 7-6 of byte 65 to binary 10 (0x80).
        /// </summary>
        public void EncodeHorizontalSyncOffset(int nHorizontalSyncOffset)
        {
            int nStartOffset = GetNextStartOffset(HSyncOffsetOffset);
            byte byte0 = (byte)(nHorizontalSyncOffset & 0x00FF);

            byte EDIDValue = GetEDIDByte(nStartOffset + 3);

            byte tempdat = (byte)((nHorizontalSyncOffset & 0x300) >> 8);
            tempdat = (byte)(tempdat << 6);

            //set EDID configuration value
            EDIDValue &= 0x3F;
            EDIDValue |= tempdat;

            //write values
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 3, EDIDValue);
        }


        /// <summary>
        /// Starts at byte 63, so +2 is byte 65. Mask 0xCF clears bits 5-4, and value bits 9-8 are
        /// shifted there. Example: 300 = 0x12C writes 0x2C and sets 0x10.
        /// </summary>
        public void EncodeHorizontalSyncPulse(int nHorizontalSyncPulse)
        {
            int nStartOffset = GetNextStartOffset(HSyncPulseOffset);
            byte byte0 = (byte)(nHorizontalSyncPulse & 0x00FF);


            byte EDIDValue = GetEDIDByte(nStartOffset + 2);

            byte tempdat = (byte)((nHorizontalSyncPulse & 0x300) >> 8);
            tempdat = (byte)(tempdat << 4);

            //clear EDID configuration
            EDIDValue &= (0xFF ^ 0x30);


            //set EDID configuration value
            EDIDValue |= tempdat;

            //write values
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 2, EDIDValue);
        }

        /// <summary>
        /// Only the low byte of the value is written.
        /// </summary>
        public void EncodeHorizontalBorder(int nHorizontalBorder)
        {
            int nStartOffset = GetNextStartOffset(HBorderOffset);
            byte byte0 = EDIDCalculator.GetLSBByte0(nHorizontalBorder);
            SetEDIDByte(nStartOffset, byte0);
        }

        /// <summary>
        /// The high byte is masked to its low 4 bits and merged under byte 68's upper nibble, which
        /// holds the horizontal image size.
        /// </summary>
        public void EncodeVerticalImageSize(int nVerticalImageSize)
        {
            int nStartOffset = GetNextStartOffset(VImageSizeOffset);
            byte byte0 = EDIDCalculator.GetLSBByte0(nVerticalImageSize);
            byte byte1 = EDIDCalculator.GetLSBByte1(nVerticalImageSize);

            //clear EDID configuration
            byte1 &= 0x0F;

            byte EDIDValue = GetEDIDByte(nStartOffset + 1);
            EDIDValue &= 0xF0;

            //set EDID configuration value
            byte1 |= EDIDValue;


            //write values
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 1, byte1);
        }

        /// <summary>
        /// Value bits 11-8 move into the upper nibble of byte 61 through one right shift by 4, and
        /// the lower nibble (vertical blanking) is kept. Example: 1080 = 0x438 writes 0x38 to byte
        /// 59 and 0x40 into byte 61's upper nibble.
        /// </summary>
        public void EncodeVerticalActive(int nVerticalActive)
        {
            int nStartOffset = GetNextStartOffset(VActiveLineOffset);
            byte byte0 = (byte)(nVerticalActive & 0x00FF);

            byte EDIDValue = GetEDIDByte(nStartOffset + 2);

            byte tempdat = (byte)((nVerticalActive & 0xF00) >> 4);

            //clear EDID configuration
            EDIDValue &= 0x0F;

            //set EDID configuration value
            EDIDValue |= tempdat;

            //write values
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 2, EDIDValue);
        }

        /// <summary>
        /// Bits 11-8 go into the lower nibble of byte 61, and the upper nibble (vertical active) is
        /// kept. Example: 291 = 0x123 writes 0x23 to byte 60 and 1 into that nibble.
        /// </summary>
        public void EncodeVerticalBlanking(int nVerticalBlanking)
        {
            int nStartOffset = GetNextStartOffset(VBlankingOffset);
            byte byte0 = (byte)(nVerticalBlanking & 0x00FF);


            byte EDIDValue = GetEDIDByte(nStartOffset + 1);

            byte tempdat = (byte)((nVerticalBlanking & 0xF00) >> 8);

            //clear EDID configuration
            EDIDValue &= 0xF0;

            //set EDID configuration value
            EDIDValue |= tempdat;

            //write values
            SetEDIDByte(nStartOffset, byte0);
            SetEDIDByte(nStartOffset + 1, EDIDValue);
        }

        /// <summary>
        /// Makes two separate read-modify-writes. Bits 3-0 go to the upper nibble of byte 64,
        /// keeping its lower nibble (the sync pulse). Bits 5-4 go to bits 3-2 of byte 65, where
        /// mask 0xF3 keeps the other bits. Value bits above 5 are dropped. Example: 36 = 0x24 puts
        /// 0x40 into byte 64 and 0x08 into byte 65.
        /// </summary>
        public void EncodeVerticalSyncOffset(int nVerticalSyncOffset)
        {
            int nStartOffset = GetNextStartOffset(VSyncOffsetOffset);
            byte tempbyte1 = (byte)(nVerticalSyncOffset & 0x000F);
            tempbyte1 = (byte)(tempbyte1 << 4);

            byte EDIDValue = GetEDIDByte(nStartOffset);

            //clear EDID configuration
            EDIDValue &= 0x0F;

            //set EDID configuration value
            EDIDValue |= tempbyte1;

            //write values
            SetEDIDByte(nStartOffset, EDIDValue);


            byte tempbyte2 = (byte)((nVerticalSyncOffset & 0x0030) >> 4);
            tempbyte2 = (byte)(tempbyte2 << 2);
            byte EDIDValue2 = GetEDIDByte(nStartOffset + 1);

            //clear EDID configuration
            EDIDValue2 &= 0xF3;

            //set EDID configuration value
            EDIDValue2 |= tempbyte2;

            //write values
            SetEDIDByte(nStartOffset + 1, EDIDValue2);
        }

        /// <summary>
        /// VSyncOffsetOffset and VSyncPulseOffset are both 64, so this starts at the pulse's bytes.
        /// Bits 3-0 replace the lower nibble of byte 64 and bits 5-4 replace bits 1-0 of byte 65
        /// (mask 0xFC). Example: 21 = 0x15 writes nibble 5 and bits 01.
        /// </summary>
        public void EncodeVerticalSyncPulse(int nVerticalSyncPulse)
        {
            int nStartOffset = GetNextStartOffset(VSyncOffsetOffset);
            byte tempbyte1 = (byte)(nVerticalSyncPulse & 0x000F);


            byte EDIDValue = GetEDIDByte(nStartOffset);

            //clear EDID configuration
            EDIDValue &= 0xF0;

            //set EDID configuration value
            EDIDValue |= tempbyte1;

            //write values
            SetEDIDByte(nStartOffset, EDIDValue);

            byte tempbyte2 = (byte)((nVerticalSyncPulse & 0x0030) >> 4);
            byte EDIDValue2 = GetEDIDByte(nStartOffset + 1);


            //clear EDID configuration
            EDIDValue2 &= 0xFC;

            //set EDID configuration value
            EDIDValue2 |= tempbyte2;

            //write values
            SetEDIDByte(nStartOffset + 1, EDIDValue2);
        }

        /// <summary>
        /// Only the low byte of the value is written.
        /// </summary>
        public void EncodeVerticalBorder(int nVerticalBorder)
        {
            int nStartOffset = GetNextStartOffset(VBorderOffset);
            byte byte0 = EDIDCalculator.GetLSBByte0(nVerticalBorder);
            SetEDIDByte(nStartOffset, byte0);
        }

        /// <summary>
        /// The enum value is ORed in as a raw byte, so it must occupy bit 7 alone for the other
        /// flags to stay intact.
        /// </summary>
        public void EncodeInterlacedMode(InterlacedMode interlacedMode)
        {
            int nStartOffset = GetNextStartOffset(FlagsOffset);
            byte EDIDValue = GetEDIDByte(nStartOffset);
            // Bit 7 is cleared first, so encoding a zero mode clears a set bit.
            byte byte0 = (byte)((EDIDValue & 0x7F) | (byte)interlacedMode);
            SetEDIDByte(nStartOffset, byte0);
        }

        /// <summary>
        /// Mask 0x9E keeps bits 7, 4, 3, 2 and 1, so the raw StereoMode value must use only bits 6,
        /// 5 and 0.
        /// </summary>
        public void EncodeStereoMode(StereoMode stereoMode)
        {
            int nStartOffset = GetNextStartOffset(FlagsOffset);
            byte EDIDValue = GetEDIDByte(nStartOffset);
            // Bits 6, 5 and 0 are cleared before the new mode is ORed in.
            byte byte0 = (byte)((EDIDValue & 0x9E) | (byte)stereoMode);
            SetEDIDByte(nStartOffset, byte0);
        }

        /// <summary>
        /// Mask 0xE7 keeps every bit except 4-3, matching the in-place patterns DecodeSyncConfig
        /// produces.
        /// </summary>
        public void EncodeSyncConfig(SyncConfig sync)
        {
            int nStartOffset = GetNextStartOffset(FlagsOffset);
            byte EDIDValue = GetEDIDByte(nStartOffset);
            // Bits 4-3 are cleared before the new configuration is ORed in.
            byte byte0 = (byte)((EDIDValue & 0xE7) | (byte)sync);
            SetEDIDByte(nStartOffset, byte0);
        }



        /// <summary>
        /// Writes bit 2 only when bits 4-3 are both set. Otherwise the byte is written back
        /// unchanged and Negative is returned, whatever was requested, so the return value shows
        /// which polarity the byte now encodes.
        /// </summary>
        public VerticalPolarity EncodeVerticalPolarity(VerticalPolarity verticalPolarity)
        {
            VerticalPolarity result = VerticalPolarity.Negative;
            int nStartOffset = GetNextStartOffset(FlagsOffset);
            byte EDIDValue = GetEDIDByte(nStartOffset);

            byte byte0;

            if ((EDIDValue & 0x18) == 0x18)
            {
                result = verticalPolarity;
                // Bit 2 is cleared first, so Negative clears a positive polarity.
                byte0 = (byte)((EDIDValue & 0xFB) | (byte)verticalPolarity);
            }
            else
            {
                result = VerticalPolarity.Negative;
                byte0 = EDIDValue;
            }

            SetEDIDByte(nStartOffset, byte0);
            return result;
        }
        #endregion
        #endregion
    }
}
