/*
 * Declares colour-encoding flags, each Yes a single bit and each No zero, with
 * DescriptionAttribute labels.
 */
namespace ZalmeRo
{
    using System.ComponentModel;


    #region Supported CEA Color Space 

    public enum StandardDefaultColorSpace
    {
        [Description("Non-sRGB")]
        No = 0x00000000,
        [Description("sRGB")]
        Yes = 0x00000004,
    }

    public enum YCbCr422
    {
        [Description("Yes")]
        Yes = 0x00000010,
        [Description("No")]
        No = 0x00000000,
    }
    public enum YCbCr444
    {
        [Description("Yes")]
        Yes = 0x00000020,
        [Description("No")]
        No = 0x00000000,
    }
    /// <summary>
    /// xyYCC601, xyYCC709 and sYCC601 take bits 0x01, 0x02 and 0x04; sYCC601 reuses the 0x04 of
    /// StandardDefaultColorSpace, so the two can only be told apart when read from different bytes.
    /// </summary>
    public enum xyYCC601
    {
        [Description("Yes")]
        Yes = 0x00000001,
        [Description("No")]
        No = 0x00000000,
    }

    public enum xyYCC709
    {
        [Description("Yes")]
        Yes = 0x00000002,
        [Description("No")]
        No = 0x00000000,
    }

    public enum sYCC601
    {
        [Description("Yes")]
        Yes = 0x00000004,
        [Description("No")]
        No = 0x00000000,
    }
    #endregion
}
