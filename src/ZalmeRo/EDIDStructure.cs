/*
 * Declares flag enums for power, aspect ratio and underscan bits, a general yes/no flag, and the
 * choices of a start-up selection, all but the last tagged with DescriptionAttribute display text.
 */
namespace ZalmeRo
{
    using System.ComponentModel;

    #region CEA EDID 

    /// <summary>
    /// LowPower 0x20, Suspend 0x40 and Standby 0x80 use three distinct bits, so one byte can carry
    /// all three.
    /// </summary>
    public enum LowPower
    {
        [Description("No")]
        No = 0x00000000,
        [Description("Yes")]
        Yes = 0x00000020,
    }

    public enum Standby
    {
        [Description("No")]
        No = 0x00000000,
        [Description("Yes")]
        Yes = 0x00000080,
    }

    public enum Suspend
    {
        [Description("No")]
        No = 0x00000000,
        [Description("Yes")]
        Yes = 0x00000040,
    }

    /// <summary>
    /// All members but AspecRatioNotInUsed use the top two bits (0x00, 0x40, 0x80, 0xC0); e.g. 0xC5
    /// &amp; 0xC0 = 0xC0 gives 16:9. AspecRatioNotInUsed is 0x01, outside those bits.
    /// </summary>
    public enum ImageAspectRatio
    {
        [Description("16:10")]
        AspecRatio16x10     = 0x00000000,
        [Description("Not Used")]
        AspecRatioNotInUsed = 0x00000001,
        [Description("4:3")]
        AspecRatio4x3       = 0x00000040,
        [Description("5:4")]
        AspecRatio5x4       = 0x00000080,
        [Description("16:9")]
        AspecRatio16x9      = 0x000000C0
    }

    public enum YesNo
    {
        [Description("Yes")]
        Yes = 0x00000001,
        [Description("No")]
        No  = 0x00000000,
    }

    public enum Underscan
    {
        [Description("Yes")]
        Yes = 0x00000080,
        [Description("No")]
        No  = 0x00000000,
    }
    #endregion

    #region DisplayID
    /// <summary>
    /// ExitProgram is 0 and the rest auto-number 1 to 10, so default(StartupSelection) is
    /// ExitProgram.
    /// </summary>
    public enum StartupSelection
    {
        ExitProgram = 0,
        Cancel,
        NewBlankEDIDFile,
        NewDefaultEDIDFile,
        OpenExistingEDIDFile,
        LoadEDIDFileFromRegistry,
        LoadEDIDFileFromLibrary,
        ImportEDIDFileFromDevice,
        UploadEDIDFileToDevice,
        EDIDFirmwareManager,
        EDIDDeviceManager,
    }
    #endregion
}
