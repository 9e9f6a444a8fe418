namespace ZalmeRo
{
    #region Const Defines

    /// <summary>
    /// defines the possible memory unit/size values
    /// </summary>
    public enum MemoryUnit
    {
        /// <summary>
        /// Order matters if the value is used as a power of 1024, BYTE being zero.
        /// </summary>
        BYTE,
        KB,
        MB,
        GB,
        TB,
    }

    /// <summary>
    /// Members are implicit values from zero, so inserting a new one in the middle shifts every
    /// later value.
    /// </summary>
    public enum FileFormatType
    {
        Bin,
        Text,
        PDF,
        LanterexDAT,
    }

    public enum DataFormat
    {
        Hex_X2,
        Decimal,
        Binary,
        ASSCII
    }

    /// <summary>
    /// Plain value struct; both fields default to zero, so check before dividing one by the other.
    /// </summary>
    public struct HVAspectRatio
    {
        public int HorizontalAspectRatio;
        public int VerticalAspectRatio;
    }

    /// <summary>
    /// Block numbers of an EDID; block 0 is always the VESA base block.
    /// </summary>
    public struct EDIDBlockType
    {
        public const int Vesa = 0;
    }


    #endregion
}
