/*
 * Declares the value sets for CEA extension fields, each member tagged with a DescriptionAttribute
 * whose text can be read by reflection as a display label. Most values are the bit pattern a
 * member stands for within its byte, so a masked byte can be cast straight to the enum. The types
 * hold no state and run no code; only their numbers and labels matter.
 */
namespace ZalmeRo
{
    using System;
    using System.ComponentModel;

    #region CEA block 

    /// <summary>
    /// Yes is 0x04, the same bit as VideoInputDefinitionBitMask.CompositeSyncs, so a byte ANDed
    /// with that constant is 0 or 4 and casts to No or Yes.
    /// </summary>
    public enum CompositeSyncs
    {
        [Description("No")]
        No = 0,
        [Description("Yes")]
        Yes = 0x00000004,
    }

    /// <summary>
    /// Codes run 0 to 15 without gaps, so any 4-bit value casts to a named member; 15 defers to the
    /// extension type, per its description.
    /// </summary>
    public enum DescriptorAudioFormatCode
    {
        [Description("Stream Header Reserved")]
        StreamHeaderReserved = 0,
        [Description("Linear Pulse Code Modulation (LPCM)")]
        LPCM = 1,
        [Description("AC-3")]
        AC3 = 2,
        [Description("MPEG-1 (Layers 1 and 2)")]
        MPEG1 = 3,
        [Description("MP3")]
        MP3 = 4,
        [Description("MPEG2")]
        MPEG2 = 5,
        [Description("AAC LC")]
        AACLC = 6,
        [Description("DTS")]
        DTS = 7,
        [Description("ATRAC")]
        ATRAC = 8,
        [Description("DSD")]
        DSD = 9,
        [Description("E-AC-3")]
        EAC3 = 10,
        [Description("DTS-HD")]
        DTSHD = 11,
        [Description("MLP/Dolby TrueHD")]
        MLP = 12,
        [Description("DST")]
        DST = 13,
        [Description("WMA Pro")]
        WMAPro = 14,
        [Description("Refer to Audio Coding Extension Type (CXT)")]
        CXT = 15,
    }

    /// <summary>
    /// This and the next seven channel enums each own one bit, 0x01 up to 0x80, so together they
    /// fill one byte without overlap; e.g. a byte of 0x0B (0x01|0x02|0x08) means FL_FR, LFE and
    /// RL_RR are present.
    /// </summary>
    public enum FL_FR_Channel
    {
        [Description("Yes")]
        Yes = 0x01,
        [Description("No")]
        No = 0,
    }

    public enum LFE_Channel
    {
        [Description("Yes")]
        Yes = 0x02,
        [Description("No")]
        No = 0,
    }

    public enum FC_Channel
    {
        [Description("Yes")]
        Yes = 0x04,
        [Description("No")]
        No = 0,
    }

    public enum RL_RR_Channel
    {
        [Description("Yes")]
        Yes = 0x08,
        [Description("No")]
        No = 0,
    }

    public enum RC_Channel
    {
        [Description("Yes")]
        Yes = 0x10,
        [Description("No")]
        No = 0,
    }

    public enum FLC_FRC_Channel
    {
        [Description("Yes")]
        Yes = 0x20,
        [Description("No")]
        No = 0,
    }

    public enum RLC_RRC_Channel
    {
        [Description("Yes")]
        Yes = 0x40,
        [Description("No")]
        No = 0,
    }

    public enum FLW_FRW_Channel
    {
        [Description("Yes")]
        Yes = 0x80,
        [Description("No")]
        No = 0,
    }

    /// <summary>
    /// FLH_FRH, TC and FCH restart at 0x01, 0x02 and 0x04, the same bits as FL_FR, LFE and FC, so
    /// the two groups can only be told apart when read from different bytes.
    /// </summary>
    public enum FLH_FRH_Channel
    {
        [Description("Yes")]
        Yes = 0x01,
        [Description("No")]
        No = 0,
    }

    public enum TC_Channel
    {
        [Description("Yes")]
        Yes = 0x02,
        [Description("No")]
        No = 0,
    }

    public enum FCH_Channel
    {
        [Description("Yes")]
        Yes = 0x04,
        [Description("No")]
        No = 0,
    }


    /// <summary>
    /// Yes is 0x01, equal to VideoInputDefinitionBitMask.DFP.
    /// </summary>
    public enum DFP
    {
        [Description("No")]
        No =0 ,
        [Description("Yes")]
        Yes = 0x01, 
    }
    #endregion
}
