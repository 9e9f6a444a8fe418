/*
 * Decodes one three-byte CEA short audio descriptor out of an EDID buffer into values for a
 * property grid, and maps a selected grid item back to the byte it came from. CreateBlock has to
 * run before the array, the list and the text built from them are read. It takes the format code
 * and channel count from the packed first byte and keeps the second byte's frequency flags raw. It
 * then expands those flags into a seven-entry array and a list of supported frequency names,
 * ordered from 192 kHz down to 32 kHz. The per-frequency properties test bits of the raw byte
 * again, while AudioModeline and Frequencies join names into one-line summaries, and
 * UpdateSelectedInfo picks which of the three bytes to highlight from the selected item's display
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// Defines the ShortAudioDescriptor class.
    /// The Short Audio Descriptors contain information about supported audio formats in the form of Short Audio Descriptors (SADs).
    /// </summary>
    [TypeConverter(typeof(UserObjectConverter))]
    [Browsable(true),
    Description("Audio Data Block"),
    DisplayName("Audio Data Block")]
    public class CEAShortAudioDescriptor : EDIDSegment
    {
        #region Constants

        /// <summary>
        /// Each descriptor spans three bytes: byte 0 packs the format code and channel count, byte
        /// 1 holds the sampling frequency flags, and byte 2 is the format-dependent byte that
        /// UpdateSelectedInfo highlights as its fallback.
        /// </summary>
        public const int BLOCK_SIZE_3_BYTES = 3;

        /// <summary>
        /// Define the number of Bytes for Sampling Frequencies (1 Byte).
        /// </summary>
        public const int MAX_FREQUENCY_7 = 7;

        /// <summary>
        /// Defines the Audio Descriptor category name
        /// </summary>
        public const string strCategory = "Audio Descriptor";

        /// <summary>
        /// Defines the Sampling Frequency category name.
        /// </summary>
        public const string strCategorySamplingFrequency = "Sampling Frequency";

        /// <summary>
        /// "Maximum Channels" display name
        /// </summary>
        public const string strMaxChannels = "Maximum Channels";

        /// <summary>
        /// "Audio Format Code" display name
        /// </summary>
        public const string strAudioFormatCode = "Audio Format Code";

        /// <summary>
        /// Defines the "192 kHz" display Name.
        /// </summary>
        public const string strFrequency192kHz = "192 kHz";

        /// <summary>
        /// Defines the "176.4 kHz" display Name.
        /// </summary>
        public const string strFrequency176_4kHz = "176.4 kHz";

        /// <summary>
        /// Defines the "96 kHz" display Name.
        /// </summary>
        public const string strFrequency96kHz = "96 kHz";

        /// <summary>
        /// Defines the display Name.
        /// </summary>
        public const string strFrequency88_2kHz = "88.2 kHz";

        /// <summary>
        /// Defines the "48 kHz" display Name.
        /// </summary>
        public const string strFrequency48kHz = "48 kHz";

        /// <summary>
        /// Defines the "44.1 kHz" display Name.
        /// </summary>
        public const string strFrequency44_1kHz = "44.1 kHz";

        /// <summary>
        /// Defines the "32 kHz" display Name.
        /// </summary>
        public const string strFrequency32kHz = "32 kHz";

        #endregion Constants

        #region Local Variables

        /// <summary>
        /// Format code taken from bits 3 to 6 of byte 0, so it lies in 0 to 15 after decoding; the
        /// AudioFormatCode setter can store any int.
        /// </summary>
        private int mAudioFormatCode;

        /// <see cref="CEAShortAudioDescriptor.SupportedSamplingFrequencies"/>
        private byte mFrequenciesCode;

        /// <summary>
        /// Channel count from bits 0 to 2 of byte 0 plus one, so it lies in 1 to 8 after decoding.
        /// </summary>
        private int mMaxChannel;

        /// <summary>
        /// Overwritten on each read of AudioFormatCodeString, so a value stored through that
        /// property's setter is never returned.
        /// </summary>
        private string mAudioFormatCodeText;

        /// <see cref="CEAShortAudioDescriptor.SupportedSamplingFrequencies"/>
        private SupportedSamplingFrequency[] mSamplingFrequencies;

        /// <summary>
        /// Names of the supported frequencies, in the order 192 kHz down to 32 kHz; null until
        /// CreateBlock builds it.
        /// </summary>
        private List<string> mSupportedFrequencies;

        #endregion Local Variables

        #region Constuctor

        /// <summary>
        /// Public Constructor instance.
        /// </summary>
        [TypeConverter(typeof(UserObjectConverter))]
        public CEAShortAudioDescriptor()
            : base()
        {

        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Override ToString.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Always yields an empty string; the readable summaries of this descriptor come from
            // AudioModeline and Frequencies.
            string strString = string.Empty;

            return strString;
        }

        /// <see cref="CEADataBlockHeader.CreateBlock"/>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nBeginOffset"></param>
        /// <param name="nBlockSize"></param>
        /// <param name="nBlockNumber"></param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Call base CreateBlock.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // Evaluate Audio Format Code.
            mAudioFormatCode = DecodeAudioFormatCode(GetByte(0));

            // Evaluate Maximum Channels.
            mMaxChannel = DecodeMaxChannel(GetByte(0));

            // Read Supported Sampling Frequency code which populates "Supported Sampling Frequencies" array.
            mFrequenciesCode = GetByte(1);

            // Both collections are rebuilt on every CreateBlock call, so a second call replaces
            // the earlier results rather than adding to them. Entry i of the array matches the
            // name SamplingFrequency(i).
            mSamplingFrequencies = new SupportedSamplingFrequency[MAX_FREQUENCY_7];
            mSupportedFrequencies = new List<string>();
            for (int i = 0; i < mSamplingFrequencies.Length; i++)
            {
                // Index i tests bit 6 - i, so entry 0 is bit 6 (192 kHz) and entry 6 is bit 0 (32
                // kHz). For byte 1 = 0x07, bits 0 to 2 are set, so entries 4, 5 and 6 are
                // Supported and the list becomes 48 kHz, 44.1 kHz, 32 kHz. Bit 7 is never tested.
                mSamplingFrequencies[i] = DecodeAudioSamplingFrequency(GetByte(1), 6 - i);
                if (mSamplingFrequencies[i] == SupportedSamplingFrequency.Supported)
                {
                    // Passes the loop index, not the bit number, because SamplingFrequency counts
                    // from 192 kHz at index 0.
                    string strFrequency = SamplingFrequency(i);
                    mSupportedFrequencies.Add(strFrequency);
                }
            }
        }

        /// <summary>
        /// Update the Selected Information with SelectedGridItemChanged event args
        /// </summary>
        /// <see cref="CEADataBlockHeader.UpdateSelectedInfo"/>
        /// <param name="selectedInfo"></param>
        /// <param name="e"></param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // Format code and channel count share byte 0, so both highlight that one byte, and all
            // seven frequency items share byte 1. Any item matching none of these names falls
            // through to the final branch and highlights byte 2.
            if (FindDisplayName(e, strAudioFormatCode))
            {
                // Audio Format Code (1 Nibble).
                UpdateSelectedCells(BeginOffset, 1);
            }
            else
                if (FindDisplayName(e, strMaxChannels))
                {
                    // Max Channel (1 Nibble).
                    UpdateSelectedCells(BeginOffset, 1);
                }
                else
                    if (FindDisplayName(e, strFrequency192kHz))
                    {
                        // 192 kHz (1 Bit).
                        UpdateSelectedCells(BeginOffset + 1, 1);
                    }
                    else
                        if (FindDisplayName(e, strFrequency176_4kHz))
                        {
                            // 176.4 kHz (1 Bit).
                            UpdateSelectedCells(BeginOffset + 1, 1);
                        }
                        else
                            if (FindDisplayName(e, strFrequency96kHz))
                            {
                                // 96 kHz (1 Bit).
                                UpdateSelectedCells(BeginOffset + 1, 1);
                            }
                            else
                                if (FindDisplayName(e, strFrequency88_2kHz))
                                {
                                    // 88.2 kHz (1 Bit).
                                    UpdateSelectedCells(BeginOffset + 1, 1);
                                }
                                else
                                    if (FindDisplayName(e, strFrequency48kHz))
                                    {
                                        // 48 kHz (1 Bit).
                                        UpdateSelectedCells(BeginOffset + 1, 1);
                                    }
                                    else
                                        if (FindDisplayName(e, strFrequency44_1kHz))
                                        {
                                            // 44.1 kHz (1 Bit).
                                            UpdateSelectedCells(BeginOffset + 1, 1);
                                        }
                                        else
                                            if (FindDisplayName(e, strFrequency32kHz))
                                            {
                                                // 32 kHz (1 Bit).
                                                UpdateSelectedCells(BeginOffset + 1, 1);
                                            }
                                            else
                                            {
                                                // Format dependent byte.
                                                UpdateSelectedCells(BeginOffset + 2, 1);
                                            }
        }

        /// <summary>
        /// Returns the list built by CreateBlock itself, not a copy, so changes made by a caller
        /// alter what Frequencies reports; the result is null before CreateBlock runs.
        /// </summary>
        public List<string> SupportedFrequencies()
        {
            return mSupportedFrequencies;
        }

        /// <summary>
        /// Return an string value from the Sampling Frequency number from nIndex int parameter.
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public static string SamplingFrequency(int nIndex)
        {
            string strFreqency = string.Empty;
            // Index order matches the loop in CreateBlock: index 0 is 192 kHz (bit 6) down to
            // index 6 at 32 kHz (bit 0). Any other index, negatives included, gives an empty
            // string.
            switch (nIndex)
            {
                case 0:
                    strFreqency = strFrequency192kHz;
                    break;
                case 1:
                    strFreqency = strFrequency176_4kHz;
                    break;
                case 2:
                    strFreqency = strFrequency96kHz;
                    break;
                case 3:
                    strFreqency = strFrequency88_2kHz;
                    break;
                case 4:
                    strFreqency = strFrequency48kHz;
                    break;
                case 5:
                    strFreqency = strFrequency44_1kHz;
                    break;
                case 6:
                    strFreqency = strFrequency32kHz;
                    break;
                default:
                    strFreqency = string.Empty;
                    break;

            }
            return strFreqency;
        }

        /// <summary>
        /// Return an integer value for the Audio Format code from provided byte.
        /// </summary>
        /// <param name="bAudioFormatCode"></param>
        /// <returns></returns>
        public static int DecodeAudioFormatCode(byte bAudioFormatCode)
        {
            // The shift drops the three channel bits, then the mask keeps four bits. Example: byte
            // 0x09 (binary 0000 1001) shifts to 1 and stays 1 after masking; byte 0xFF shifts to
            // 0x1F and masks to 15, so bit 7 is discarded.
            int nAudioFormatCode = bAudioFormatCode >> 3;
            nAudioFormatCode &= 0x0F;
            return nAudioFormatCode;
        }

        /// <summary>
        /// Return an integer value which represents the Maximum Channel for the provided byte.
        /// </summary>
        /// <param name="bEncodedMaxChanel"></param>
        /// <returns></returns>
        public static int DecodeMaxChannel(byte bEncodedMaxChanel)
        {
            // The low three bits store the count minus one. Example: 0x09 gives 1 + 1 = 2
            // channels, 0x07 gives 8, and 0x00 gives 1.
            int nMaxChannel = (bEncodedMaxChanel & 0x07) + 1;

            return nMaxChannel;
        }

        /// <summary>
        /// Return Supported Sampling Frequency byte.
        /// </summary>
        /// <param name="bEncodedSampleingFrequency"></param>
        /// <param name="nBitNumber"></param>
        /// <returns></returns>
        public static SupportedSamplingFrequency DecodeAudioSamplingFrequency(byte bEncodedSampleingFrequency, int nBitNumber)
        {
            // Starts as NotSuppoted and changes only when the tested bit is set, so a clear bit
            // leaves the default in place.
            SupportedSamplingFrequency supportedSamplingFrequency = SupportedSamplingFrequency.NotSuppoted;

            if (EDIDCalculator.IsBitSet(bEncodedSampleingFrequency, nBitNumber))
            {
                supportedSamplingFrequency = SupportedSamplingFrequency.Supported;
            }
            return supportedSamplingFrequency;
        }

        /// <summary>
        /// Return a Supported Sampling Frequency string value base on nIndex int value.
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public string SupportedSamplingFrequencyString(int nIndex)
        {
            string strSamplingFrequency = string.Empty;
            // Indexes the array built by CreateBlock, where 0 is 192 kHz and 6 is 32 kHz. An index
            // outside 0 to 6 throws IndexOutOfRangeException, and a call before CreateBlock throws
            // NullReferenceException.
            SupportedSamplingFrequency supportedSamplingFrequency = mSamplingFrequencies[nIndex];
            switch (supportedSamplingFrequency)
            {
                case SupportedSamplingFrequency.NotSuppoted:
                    strSamplingFrequency = "Not Supported";
                    break;
                case SupportedSamplingFrequency.Supported:
                    strSamplingFrequency = "Supported";
                    break;
                default:
                    strSamplingFrequency = string.Empty;
                    break;
            }
            return strSamplingFrequency;
        }

        /// <summary>
        /// Evaluate based on nBitNumber, a string value for the corresponding Supported Sampling Frequency.
        /// Bit 6 is the 192 kHz.
        /// Bit 0 is the 32 kHz.
        /// </summary>
        /// <param name="inputByte"></param>
        /// <param name="nBitNumber"></param>
        /// <returns></returns>
        public string SupportedString(byte inputByte, int nBitNumber)
        {
            string strSamplingFrequency = string.Empty;
            // Reads the bit straight from the given byte rather than from the decoded array, so
            // the Frequency properties below work from mFrequenciesCode directly.
            if (EDIDCalculator.IsBitSet(inputByte, nBitNumber))
            {
                strSamplingFrequency = "Supported";
            }
            else
            {
                strSamplingFrequency = "Not Supported";
            }
            return strSamplingFrequency;
        }

        /// <summary>
        /// Return a string value for the Audio Format Code.
        /// </summary>
        /// <param name="audioFormatCode"></param>
        /// <returns></returns>
        public string GetAudioFormatCodeString(DescriptorAudioFormatCode audioFormatCode)
        {
            string strAudioFormatCode = string.Empty;
            // Callers cast the stored int to the enum, so any code without a case here, including
            // values outside the enum, yields an empty string, which AudioModeline treats as an
            // unnamed format.
            switch (audioFormatCode)
            {
                case DescriptorAudioFormatCode.LPCM:
                    strAudioFormatCode = "LPCM";
                    break;
                case DescriptorAudioFormatCode.AC3:
                    strAudioFormatCode = "AC-3";
                    break;
                case DescriptorAudioFormatCode.MPEG1:
                    strAudioFormatCode = "MPEG1";
                    break;
                case DescriptorAudioFormatCode.MP3:
                    strAudioFormatCode = "MP3";
                    break;
                case DescriptorAudioFormatCode.MPEG2:
                    strAudioFormatCode = "MPEG2";
                    break;
                case DescriptorAudioFormatCode.AACLC:
                    strAudioFormatCode = "AAC LC";
                    break;
                case DescriptorAudioFormatCode.DTS:
                    strAudioFormatCode = "DTS";
                    break;
                case DescriptorAudioFormatCode.ATRAC:
                    strAudioFormatCode = "ATRAC";
                    break;
                case DescriptorAudioFormatCode.DSD:
                    strAudioFormatCode = "DSD";
                    break;
                case DescriptorAudioFormatCode.EAC3:
                    strAudioFormatCode = "E-AC-3";
                    break;
                case DescriptorAudioFormatCode.DTSHD:
                    strAudioFormatCode = "DTS-HD";
                    break;
                case DescriptorAudioFormatCode.MLP:
                    strAudioFormatCode = "MLP/Dolby TrueHD";
                    break;
                case DescriptorAudioFormatCode.DST:
                    strAudioFormatCode = "DST";
                    break;
                case DescriptorAudioFormatCode.WMAPro:
                    strAudioFormatCode = "WMA Pro";
                    break;
                case DescriptorAudioFormatCode.CXT:
                    strAudioFormatCode = "CXT";
                    break;
                default:
                    strAudioFormatCode = string.Empty;
                    break;
            }
            return strAudioFormatCode;
        }

        /// <summary>
        /// Return a string representing n value plus the word "Channel".
        /// </summary>
        /// <returns></returns>
        public string MaxChannelString()
        {
            // Reads through the MaxChannel property, so a value set there shows here; for 2 the
            // result is "2-Channel".
            string strMaxChannel = string.Format("{0}-Channel", MaxChannel);
            return strMaxChannel;
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets the auto generated audio modeline format name for this CEA short descriptor, such as "LPCM, 2-Channel".
        /// </summary>
        [Browsable(false)]
        public virtual string AudioModeline
        {
            get
            {
                string strAudioModeLine = string.Empty;
                // A named format gives "name, N-Channel", for example "AC-3, 6-Channel"; when the
                // name is empty the text is only the channel part, for example "6-Channel", with
                // no leading comma.
                string strAudioFormatCode = GetAudioFormatCodeString((DescriptorAudioFormatCode)mAudioFormatCode);
                if (!string.IsNullOrEmpty(strAudioFormatCode))
                {
                    strAudioModeLine += strAudioFormatCode;
                    strAudioModeLine += string.Format(", {0}", MaxChannelString());
                }
                else
                {
                    strAudioModeLine += MaxChannelString();
                }
                return strAudioModeLine;
            }
        }


        /// <summary>
        /// Hidden from the grid; joins the supported frequency names into one line.
        /// </summary>
        [Browsable(false)]
        public string Frequencies
        {
            get
            {
                string strFrequencies = string.Empty;
                // Needs CreateBlock to have run first, since the list is null before that.
                List<string> listStrings = SupportedFrequencies();

                for (int i = 0; i < listStrings.Count; ++i)
                {
                    // A comma and space follow every entry but the last: three names give "48 kHz,
                    // 44.1 kHz, 32 kHz", one gives just "32 kHz", and an empty list leaves an
                    // empty string.
                    if ((listStrings.Count > 1) && (i < (listStrings.Count - 1)))
                    {
                        strFrequencies += string.Format("{0}, ", listStrings[i]);
                    }
                    else
                    {
                        strFrequencies += string.Format("{0}", listStrings[i]);
                    }
                }
                return strFrequencies;
            }
        }

        /// <see cref="CEAShortAudioDescriptor.GetAudioFormatCodeString"/>
        [PropertyOrder(0)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategory),
        DisplayName(strAudioFormatCode)]
        public string AudioFormatCodeString
        {
            get
            {
                // Rebuilt from mAudioFormatCode on each read as "code (name)"; when the switch
                // names no format, the parentheses are empty, so the text is the number followed
                // by " ()".
                mAudioFormatCodeText = string.Format("{0} ({1})", mAudioFormatCode, GetAudioFormatCodeString((DescriptorAudioFormatCode)mAudioFormatCode));
                return mAudioFormatCodeText;
            }
            set
            {
                // Stores only into the cache field that the getter overwrites, so setting this
                // property changes neither the code nor what is read back.
                mAudioFormatCodeText = value;
            }
        }

        /// <summary>
        /// Hidden twin of AudioFormatCodeString with the same display name; its setter changes the
        /// code itself, and with it AudioFormatCodeString and AudioModeline.
        /// </summary>
        [PropertyOrder(0)]
        [Browsable(false),
        TypeConverter(typeof(UserObjectConverter)),
        Category(strCategory),
        DisplayName(strAudioFormatCode)]
        public int AudioFormatCode
        {
            get
            {
                return mAudioFormatCode;
            }
            set
            {
                mAudioFormatCode = value;
            }
        }

        /// <summary>
        /// Setting this changes MaxChannelString and AudioModeline but not the source bytes or the
        /// decoded frequency data.
        /// </summary>
        [PropertyOrder(1)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategory),
        DisplayName(strMaxChannels)]
        public int MaxChannel
        {
            get
            {
                return mMaxChannel;
            }
            set
            {
                mMaxChannel = value;
            }
        }

        /// <summary>
        /// Returns an array of SupportedSampleFrequency.
        /// </summary>
        [Browsable(false)]
        public SupportedSamplingFrequency[] SupportedSamplingFrequencies
        {
            // Returns the array itself, null before CreateBlock; entry 0 is 192 kHz and entry 6 is
            // 32 kHz.
            get { return mSamplingFrequencies; }
        }

        /// <see cref="CEAShortAudioDescriptor.SupportedString"/>
        [PropertyOrder(2)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategorySamplingFrequency),
        DisplayName(strFrequency192kHz)]
        public string Frequency192
        {
            // Bit 6 of byte 1. The empty setter discards edits made in the grid, and the same
            // holds for the six frequency properties that follow.
            get { return SupportedString(mFrequenciesCode, 6); }
            set { }
        }

        [PropertyOrder(3)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategorySamplingFrequency),
        DisplayName(strFrequency176_4kHz)]
        public string Frequency176_4
        {
            // Bit 5 is 176.4 kHz; each following property steps one bit lower, ending at bit 0 for
            // 32 kHz, which matches the order of the loop in CreateBlock.
            get { return SupportedString(mFrequenciesCode, 5); }
            set { }
        }

        [PropertyOrder(4)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategorySamplingFrequency),
        DisplayName(strFrequency96kHz)]
        public string Frequency96
        {
            get { return SupportedString(mFrequenciesCode, 4); }
            set { }
        }

        [PropertyOrder(5)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategorySamplingFrequency),
        DisplayName(strFrequency88_2kHz)]
        public string Frequency88_2
        {
            get { return SupportedString(mFrequenciesCode, 3); }
            set { }
        }

        [PropertyOrder(6)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategorySamplingFrequency),
        DisplayName(strFrequency48kHz)]
        public string Frequency48
        {
            get { return SupportedString(mFrequenciesCode, 2); }
            set { }
        }

        [PropertyOrder(7)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategorySamplingFrequency),
        DisplayName(strFrequency44_1kHz)]
        public string Frequency44_1
        {
            get { return SupportedString(mFrequenciesCode, 1); }
            set { }
        }

        [PropertyOrder(8)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategorySamplingFrequency),
        DisplayName(strFrequency32kHz)]
        public string Frequency32
        {
            get { return SupportedString(mFrequenciesCode, 0); }
            set { }
        }

        #endregion Properties
    }
}
