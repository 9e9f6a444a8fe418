/*
 * Defines EDID base-block field values as enums whose numbers equal the bits or codes they stand
 * for, plus VideoInputDefinitionBitMask, whose constants pick each field out of an 8-bit video
 * input byte. Because a masked result equals an enum value, a field can be decoded by ANDing a raw
 * byte with a mask and casting, e.g. byte & SignalLevelStandard cast to SignalLevelStandard. Some
 * enums are single flags, others list every combination of a multi-bit field, and a few are plain
 * sequential codes. The DescriptionAttribute on each member gives its display text; nothing here
 * holds state or runs code.
 */
namespace ZalmeRo
{
    using System;
    using System.ComponentModel;

    #region EDID 
    /// <summary>
    /// Each value equals its week number, 0x00 (0) to 0x35 (53), so a byte in that range casts
    /// straight to a member; 54 or more casts to an unnamed value whose ToString is just the
    /// number.
    /// </summary>
    public enum WeekOfManufacture
    {
        [Description("0")]
        Week0 = 0x00,
        [Description("1")]
        Week1 = 0x01,
        [Description("2")]
        Week2 = 0x02,
        [Description("3")]
        Week3 = 0x03,
        [Description("4")]
        Week4 = 0x04,
        [Description("5")]
        Week5 = 0x05,
        [Description("6")]
        Week6 = 0x06,
        [Description("7")]
        Week7 = 0x07,
        [Description("8")]
        Week8 = 0x08,
        [Description("9")]
        Week9 = 0x09,
        [Description("10")]
        Week10 = 0x0A,
        [Description("11")]
        Week11 = 0x0B,
        [Description("12")]
        Week12 = 0x0C,
        [Description("13")]
        Week13 = 0x0D,
        [Description("14")]
        Week14 = 0x0E,
        [Description("15")]
        Week15 = 0x0F,
        [Description("16")]
        Week16 = 0x10,
        [Description("17")]
        Week17 = 0x11,
        [Description("18")]
        Week18 = 0x12,
        [Description("19")]
        Week19 = 0x13,
        [Description("20")]
        Week20 = 0x14,
        [Description("21")]
        Week21 = 0x15,
        [Description("22")]
        Week22 = 0x16,
        [Description("23")]
        Week23 = 0x17,
        [Description("24")]
        Week24 = 0x18,
        [Description("25")]
        Week25 = 0x19,
        [Description("26")]
        Week26 = 0x1A,
        [Description("27")]
        Week27 = 0x1B,
        [Description("28")]
        Week28 = 0x1C,
        [Description("29")]
        Week29 = 0x1D,
        [Description("30")]
        Week30 = 0x1E,
        [Description("31")]
        Week31 = 0x1F,
        [Description("32")]
        Week32 = 0x20,
        [Description("33")]
        Week33 = 0x21,
        [Description("34")]
        Week34 = 0x22,
        [Description("35")]
        Week35 = 0x23,
        [Description("36")]
        Week36 = 0x24,
        [Description("37")]
        Week37 = 0x25,
        [Description("38")]
        Week38 = 0x26,
        [Description("39")]
        Week39 = 0x27,
        [Description("40")]
        Week40 = 0x28,
        [Description("41")]
        Week41 = 0x29,
        [Description("42")]
        Week42 = 0x2A,
        [Description("43")]
        Week43 = 0x2B,
        [Description("44")]
        Week44 = 0x2C,
        [Description("45")]
        Week45 = 0x2D,
        [Description("46")]
        Week46 = 0x2E,
        [Description("47")]
        Week47 = 0x2F,
        [Description("48")]
        Week48 = 0x30,
        [Description("49")]
        Week49 = 0x31,
        [Description("50")]
        Week50 = 0x32,
        [Description("51")]
        Week51 = 0x33,
        [Description("52")]
        Week52 = 0x34,
        [Description("53")]
        Week53 = 0x35,
    }

    /// <summary>
    /// Values are full calendar years from 1990 to 2030, not offsets, so only a number that is
    /// already a year casts to a named member; e.g. 2015 gives Year2015, while 25 matches nothing.
    /// </summary>
    public enum YearOfManufacture
    {
        [Description("1990")]
        Year1990 = 1990,
        [Description("1991")]
        Year1991 = 1991,
        [Description("1992")]
        Year1992 = 1992,
        [Description("1993")]
        Year1993 = 1993,
        [Description("1994")]
        Year1994 = 1994,
        [Description("1995")]
        Year1995 = 1995,
        [Description("1996")]
        Year1996 = 1996,
        [Description("1997")]
        Year1997 = 1997,
        [Description("1998")]
        Year1998 = 1998,
        [Description("1999")]
        Year1999 = 1999,
        [Description("2000")]
        Year2000 = 2000,
        [Description("2001")]
        Year2001 = 2001,
        [Description("2002")]
        Year2002 = 2002,
        [Description("2003")]
        Year2003 = 2003,
        [Description("2004")]
        Year2004 = 2004,
        [Description("2005")]
        Year2005 = 2005,
        [Description("2006")]
        Year2006 = 2006,
        [Description("2007")]
        Year2007 = 2007,
        [Description("2008")]
        Year2008 = 2008,
        [Description("2009")]
        Year2009 = 2009,
        [Description("2010")]
        Year2010 = 2010,
        [Description("2011")]
        Year2011 = 2011,
        [Description("2012")]
        Year2012 = 2012,
        [Description("2013")]
        Year2013 = 2013,
        [Description("2014")]
        Year2014 = 2014,
        [Description("2015")]
        Year2015 = 2015,
        [Description("2016")]
        Year2016 = 2016,
        [Description("2017")]
        Year2017 = 2017,
        [Description("2018")]
        Year2018 = 2018,
        [Description("2019")]
        Year2019 = 2019,
        [Description("2020")]
        Year2020 = 2020,
        [Description("2021")]
        Year2021 = 2021,
        [Description("2022")]
        Year2022 = 2022,
        [Description("2023")]
        Year2023 = 2023,
        [Description("2024")]
        Year2024 = 2024,
        [Description("2025")]
        Year2025 = 2025,
        [Description("2026")]
        Year2026 = 2026,
        [Description("2027")]
        Year2027 = 2027,
        [Description("2028")]
        Year2028 = 2028,
        [Description("2029")]
        Year2029 = 2029,
        [Description("2030")]
        Year2030 = 2030,
    }

    /// <summary>
    /// Unlike most enums here, these members carry no DescriptionAttribute, and 0, 1 and 2 are
    /// sequential codes rather than bit masks.
    /// </summary>
    public enum TimingCategory
    {
        I = 0x00,
        II = 0x01,
        Manufacturer = 0x02,
    }

    /// <summary>
    /// Yes occupies bit 0x01, so a byte masked with 0x01 is always one of the two members.
    /// </summary>
    public enum DefaultGTFSupported
    {
        [Description("Not")]
        No     = 0x00000000,
        [Description("Yes")]
        Yes     = 0x00000001,
    }

    /// <summary>
    /// Yes is 0x02, a different bit from DefaultGTFSupported's 0x01, so both flags can sit in one
    /// byte.
    /// </summary>
    public enum PreferredTimingMode
    {
        [Description("No")]
        No = 0x00000000,
        [Description("Yes")]
        Yes = 0x00000002,
    }

    /// <summary>
    /// Reserved is 0x03, both low bits together, so these are codes of a two-bit pattern rather
    /// than a single flag; a result of 0x01 has no member and casts to an unnamed value.
    /// </summary>
    public enum SecondaryGTF
    {
        [Description("Not Supported")]
        None            = 0x00000000,
        [Description("Supported")]
        Supported       = 0x00000002,
        [Description("Reserved for Future")]
        Reserved         = 0x00000003,
    }

    /// <summary>
    /// Unidentified is 0, so a default or unset EDIDSource reads as Unidentified; BinaryFile and
    /// Registry take 1 and 2 by auto-numbering.
    /// </summary>
    public enum EDIDSource
    {
        Unidentified = 0,
        BinaryFile,
        Registry,
    }

    /// <summary>
    /// Positive is the single bit 0x02 and Negative is zero, so a byte masked with 0x02 yields one
    /// of the two.
    /// </summary>
    public enum HorizontalPolarity
    {
        [Description("Positive ( + )")]
        Positive = 0x00000002,
        [Description("Negative ( - )")]
        Negative = 0x00000000,
    }
    /// <summary>
    /// Positive is 0x1C, the bits 0x10, 0x08 and 0x04 together, so a byte masked with 0x1C matches
    /// it only when all three are set; a partial result such as 0x14 is neither member.
    /// </summary>
    public enum VerticalPolarity
    {
        [Description("Positive ( + )")]
        Positive = 0x0000001C,
        [Description("Negative ( - )")]
        Negative = 0x00000000,
    }

    public enum InterlacedMode
    {
        [Description("Non-interlaced")]
        No = 0x00000000,
        /// <summary>
        /// 0x8000 &gt;&gt; 8 is 0x80: the top bit of a 16-bit value moved down to bit 7 of a single
        /// byte.
        /// </summary>
        [Description("Interlaced")]
        Yes = 0x00008000 >> 8,
    }

    /// <summary>
    /// Members combine the bits 0x20, 0x40 and 0x01: with 0x01 clear, 0x20 and 0x40 are
    /// field-sequential, with it set they are 2-way interleaved, and on 0x60 it separates 4-way
    /// from side-by-side; e.g. 0x21 is 0x20 plus 0x01. All three bits clear is NoStereo.
    /// </summary>
    public enum StereoMode
    {
        //Field Sequential
        [Description("Normal Display, No Stereo.")]
        NoStereo = 0x00000000,
        [Description("Sequential Stereo, Right Image When Stereo Sync.")]
        SequentialStereoRightImage = 0x00000020,
        [Description("Sequential Stereo, Left Image When Stereo Sync.")]
        SequentialStereoLeftImage = 0x00000040,

        //2 Way Interleaved
        [Description("2-Way Interleaved Stereo, Right Image on Even Lines")]
        TwoWayInterleavedStereoRightImage = 0x00000021,
        /// <summary>
        /// Right and left images differ only in 0x20 versus 0x40, the same split as the sequential
        /// pair.
        /// </summary>
        [Description("2-Way Interleaved Stereo, Left Image on Even Lines")]
        TwoWayInterleavedStereoLeftImage = 0x00000041,

        //4 Way Interleaved
        [Description("4-Way Interleaved Stereo")]
        FourWayInterleavedStereo = 0x00000060,

        //Side-by-Side
        [Description("Side-by-Side Interleaved Stereo")]
        SideBySideInterleavedStereo = 0x00000061,
    }

    /// <summary>
    /// The values are every combination of bits 0x08 and 0x10 (0x00, 0x08, 0x10, 0x18), so any byte
    /// ANDed with 0x18 casts to a named member.
    /// </summary>
    public enum SyncConfig
    {
        [Description("Analog Composite")]
        AnalogComposite=0,
        [Description("Bipolar Analog Composite")]
        BipolarAnalogComposite = 0x08,
        [Description("Digital Composite")]
        DigitalComposite = 0x10,
        [Description("Digital Separate")]
        DigitalSeparate = 0x18,

    }

    /// <summary>
    /// Yes equals VideoInputDefinitionBitMask.SerrationVsync, 0x01.
    /// </summary>
    public enum SerrationVsyncs
    {
        [Description("No")]
        No = 0x00000000,
        [Description("Yes")]
        Yes = 0x00000001,
    }

    /// <summary>
    /// Yes equals VideoInputDefinitionBitMask.GreenOnSyncs, 0x02.
    /// </summary>
    public enum GreenOnSyncs
    {
        [Description("No")]
        No = 0x00000000,
        [Description("Yes")]
        Yes = 0x00000002,
    }

    /// <summary>
    /// Yes equals VideoInputDefinitionBitMask.SeparateSyncs, 0x08.
    /// </summary>
    public enum SeparateSyncs
    {
        [Description("No")]
        No = 0x00000000,
        [Description("Yes")]
        Yes = 0x00000008,
    }

    /// <summary>
    /// Uses the same two bits as SyncConfig, 0x08 and 0x10, so ANDing with 0x18 always gives one of
    /// the four members; e.g. 0x1A &amp; 0x18 = 0x18, Undefined.
    /// </summary>
    public enum DisplayType
    {
        [Description("Monochrome")]
        Monochrome = 0x00000000,
        [Description("RGB Color")]
        RGBColorDisplay = 0x00000008,
        [Description("Non-RGB")]
        NoneRGBColor = 0x00000010,
        [Description("Undefined")]
        Undefined = 0x00000018,
    }

    /// <summary>
    /// The four values are all combinations under VideoInputDefinitionBitMask.SignalLevelStandard
    /// (0x60); e.g. an input byte of 0x25 masked with 0x60 gives 0x20, SignalLevelStandard1.
    /// </summary>
    public enum SignalLevelStandard
    {
        [Description("0.700, 0.300 (1.000 V p-p)")]
        SignalLevelStandard0 = 0x00000000,
        [Description("0.714, 0.286 (1.000 V p-p)")]
        SignalLevelStandard1 = 0x00000020,
        [Description("1.000, 0.400 (1.400 V p-p)")]
        SignalLevelStandard2 = 0x00000040,
        [Description("0.700, 0.000 (0.700 V p-p)")]
        SignalLevelStandard3 = 0x00000060,
    }

    #region Extension Block Tag

    /// <summary>
    /// Tag values are sparse between 0x00 and 0xFF, so a tag byte not listed casts to an unnamed
    /// value whose ToString is the number rather than a name.
    /// </summary>
    public enum ExtTag
    {
        [Description("Timing Extension")]
        TimingExtension = 0x00000000,
        [Description("LCD Timings")]
        LCDTimingExtension = 0x00000001,
        [Description("Additional Timing Data Block (CEA-EDID)")]
        CEAExtensionBlock = 0x00000002,               // Additional Timing Data Block (for CEA-EDID and later versions)
        [Description("Video Timing Block Extension (VTB-EXT)")]
        EDID2Extension = 0x00000010,                  // Video Timing Block Extension (VTB-EXT)
        [Description("Display Information Extension (DI-EXT)")]
        DIExtension = 0x00000020,                     // Display Information Extension (DI-EXT)
        [Description("Color Information")]
        CIExtension = 0x00000030,                     // Color Information
        [Description("DVI Feature data")]
        DVIExtension = 0x00000040,                    // DVI feature data
        [Description("Localized String Extension (LS-EXT)")]
        LSEXT = 0x00000050,                           // Localized String Extension
        [Description("Microdisplay Interface Extension(MI-EXT) ")]
        MIExtension = 0x00000056,                     // Microdisplay Interface Extension
        [Description("Block Map")]
        BlockMap = 0x000000F0,
        [Description("Extension Defined by Monitor Manufacturer")]
        UserDefine = 0x000000FF                       // Extension Defined by Monitor Manufacturer
    }

    /// <summary>
    /// The eight codes 0 to 7 cover every three-bit value, so any 3-bit tag casts to a named
    /// member; 7 defers to an extended tag, per its description.
    /// </summary>
    public enum CEADataBlockTagCode
    {
        [Description("Reserve 1")]
        Reserve1 = 0x00000000,
        [Description("Audio Data Block")]
        Audio = 0x00000001,
        [Description("Video Data Block")]
        Video = 0x00000002,
        [Description("Vendor Specific Data")]
        VendorSpecific = 0x00000003,
        [Description("Speaker Allocation")]
        SpeakerAllocation = 0x00000004,
        [Description("Vesa DTC Data Block")]
        VesaDTC = 0x00000005,
        [Description("Reserve 2")]
        Reserve2 = 0x00000006,
        [Description("Use Extended Tag")]
        UseExtendedTag = 0x00000007
    }

    /// <summary>
    /// Holds only int constants and no instance fields. The masks split one 8-bit byte: 0x80 for
    /// the signal type, 0x60 for the two-bit level field, then single bits from 0x10 down to 0x01.
    /// </summary>
    public struct VideoInputDefinitionBitMask
    {
        #region 8 bit field bit mask
        public const int InputSignal            = 0x00000080;
        public const int SignalLevelStandard    = 0x00000060;
        public const int BlankToBlackSetUp      = 0x00000010;
        public const int SeparateSyncs          = 0x00000008;
        public const int CompositeSyncs         = 0x00000004;
        public const int GreenOnSyncs           = 0x00000002;
        public const int SerrationVsync         = 0x00000001;
        /// <summary>
        /// Same bit, 0x01, as SerrationVsync.
        /// </summary>
        public const int DFP                    = 0x00000001;
        #endregion
    }


    /// <summary>
    /// Digital equals InputSignal (0x80), so byte &amp; InputSignal casts straight to Analog or
    /// Digital; e.g. 0x85 gives Digital and 0x05 gives Analog.
    /// </summary>
    public enum VideoInputSignal
    {
        [Description("Analog")]
        Analog  = 0x00000000,
        [Description("Digital")]
        Digital = 0x00000080,
    }
    #endregion

    #region Supported Sampling frequencies

    /// <summary>
    /// Supported is 0x01 and NotSuppoted is 0, so only a value already reduced to bit 0 casts to a
    /// named member; e.g. 0x04 would be unnamed.
    /// </summary>
    public enum SupportedSamplingFrequency
    {
        [Description("Supported")]
        Supported = 0x01,
        [Description("Not Suppoted")]
        NotSuppoted = 0x00,        
    }
    #endregion

    #endregion
}
