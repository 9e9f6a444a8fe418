namespace ZalmeRo
{
	/// <summary>
	/// A Generic clsss for EDIDExtensionBlock class.  Contains the byte array data for this block.
	/// </summary>
	public class EDIDExtensionBlock : EDIDBlock
	{
        /// <summary>
        /// Identify the extenion Data
        /// </summary>
        private byte[] mExtensionData;
		
		/// <summary>
		/// Constructor.  Constructs an Vendor Specific Extension Block object.
		/// </summary>
		public EDIDExtensionBlock()
		{
            Tag = "CEA-EDID";
		}

        /// <summary>
        /// Constructor - Constructs an Vendor Specific Extension Block object.
        /// </summary>
        /// <param name="EDIDRawData">EDID Block structure</param>
        /// <param name="nBeginOffset">Begin Offset</param>
        /// <param name="nBlockSize">Block Size</param>
        /// <param name="nEDIDBlockNumber">Block Number</param>
        public EDIDExtensionBlock(byte[] EDIDRawData, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber)
        {
            // CreateBlock names the block using Tag before Tag is set here, so Name is rebuilt
            // afterwards once Tag holds its final value.
            CreateBlock(EDIDRawData, nBeginOffset, nBlockSize, nEDIDBlockNumber);
            Tag = "CEA-EDID";
            Name = string.Format("Block {0} ( {1}) ", nEDIDBlockNumber, Tag);
        }

        /// <summary>
        /// Create the Extension Block
        /// </summary>
        /// <param name="EDIDRawData">EDID raw data</param>
        /// <param name="nBeginOffset">Begin Offset</param>
        /// <param name="nBlockSize">Block Size</param>
        /// <param name="nEDIDBlockNumber">Block Number</param>
        new public void CreateBlock(byte[] EDIDRawData, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber)
        {
            base.CreateBlock(EDIDRawData, nBeginOffset, nBlockSize, nEDIDBlockNumber);
            //-----------------------------------------------------------------------------
            //Copy the block data to local 
            mExtensionData = ReadBuffer(RawData, 126, 2);

            // Tag is read at this point, so the name shows whatever Tag held before this call.
            Name = string.Format("Block {0} ( {1}) ", nEDIDBlockNumber, Tag);
        }

        #region Properties of EDIDExtensionBlock

        /// <summary>
        /// Provides access to the Product Information structure
        /// </summary>
        public byte[] ExtensionData
        {
            get { return mExtensionData; }
            set { mExtensionData = value; }
        }

        #endregion /* Properties */

        /// <summary>
        /// Return the extension block tag text
        /// </summary>
        public static string ExtensionTagText(ExtTag extTag)
        {
            // Tags with no case here return an empty string, which callers can treat as unknown.
            string strString = string.Empty;
            switch (extTag)
            {
                case ExtTag.TimingExtension:
                    strString = "Timing Extension Block";
                    break;
                case ExtTag.LCDTimingExtension:
                    strString = "LCD Timings Extension Block";
                    break;
                case ExtTag.CEAExtensionBlock:
                    strString = "CEA-EDID Extension Block";
                    break;
                case ExtTag.DIExtension:
                    strString = "DI-EXT Extension Block";
                    break;
                case ExtTag.CIExtension:
                    strString = "Color Information Extension Block";
                    break;
                case ExtTag.DVIExtension:
                    strString = "DVI Extension Block";
                    break;
                case ExtTag.LSEXT:
                    strString = "LS-EXT Extension Block";
                    break;
                case ExtTag.MIExtension:
                    strString = "MI-EXT Extension Block";
                    break;
                case ExtTag.BlockMap:
                    strString = "Map Extension Block";
                    break;
                case ExtTag.UserDefine:
                    // UserDefine shares the "LS-EXT" prefix with LSEXT but produces separate text.
                    strString = "LS-EXT Manufacturer Defined Extension Block";
                    break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }
	}
}
