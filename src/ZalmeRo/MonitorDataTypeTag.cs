/*
 * Declares the tag codes of monitor descriptor blocks, each with a DescriptionAttribute label.
 */
namespace ZalmeRo
{
    using System;
    using System.ComponentModel;

    #region Monitor Description Blocks
    /// <summary>
    /// Codes count down from 0xFF to 0xF9, one per member, then jump to 0x10 and 0x11; any other
    /// byte, such as 0xF8, casts to an unnamed value whose ToString is the number.
    /// </summary>
    public enum MonitorDataTypeTag
    {
        [Description("Monitor Serial Number")]
        MonitorSerialNumberDescriptor       = 0x000000FF,
        [Description("ASCII String Data")]
        MonitorASCIIStringDescriptor        = 0x000000FE,
        [Description("Monitor Range Limits")]
        MonitorRangeLimitsDescriptor        = 0x000000FD,
        [Description("Monitor Name")]
        MonitorNameDescriptor               = 0x000000FC,
        [Description("Color Point Data")]
        MonitorColorPointDescriptor         = 0x000000FB,
        [Description("Addional Standard Timing Identifications")]
        MonitorStandardTimingsDescriptor    = 0x000000FA,
        [Description("Currently Undefined")]
        MonitorUndefinedDescriptor          = 0x000000F9,
        [Description("Descriptor Space Is Unused")]
        MonitorDummyDescriptor              = 0x00000010,
        [Description("Defined by Manufacturer")]
        ManufacturerSpecifiedDescriptor     = 0x00000011
    }

    #endregion
}
