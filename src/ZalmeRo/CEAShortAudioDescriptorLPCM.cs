/*
 * Adds LPCM sample-size flags to a short audio descriptor. CreateBlock lets the base class take in
 * the block, then keeps byte 2 of its raw data, whose bits 2, 1 and 0 stand for 24-, 20- and
 * 16-bit support. AudioModeline appends the names of the set sizes to the base summary, and three
 * grid properties show each flag through SupportedString under a Bit Rate category.
 */
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// CEAShortAudioDescriptorLPCM class.
    /// </summary>
    [TypeConverterAttribute(typeof(PropertySorter))]
    public class CEAShortAudioDescriptorLPCM : CEAShortAudioDescriptor
    {
        public const string strDisplayName24Bit = "24-Bit";

        protected const string strCategoryBitRate = "Bit Rate";

        /// <summary>
        /// Raw byte 2; AudioModeline and the three grid properties all read their flags from this
        /// one byte.
        /// </summary>
        private byte mBitRate;

        int mBitRate24Bits;
        int mBitRate20Bits;
        int mBitRate16Bits;

        /// <summary>
        /// CEAShortAudioDescriptorLPCM constructor.
        /// </summary>
        public CEAShortAudioDescriptorLPCM()
        {
        }

        /// <summary>
        /// CEAShortAudioDescriptorLPCM constructor #2.
        /// </summary>
        public CEAShortAudioDescriptorLPCM(int nDescriptorNo)
        {
        }

        /// <summary>
        /// CreateBlock method.
        /// </summary>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nBeginOffset"></param>
        /// <param name="nBlockSize"></param>
        /// <param name="nBlockNumber"></param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            byte b = (RawData[2]);

            mBitRate = RawData[2];
            // A shift followed by a mask isolates one bit: for b = 0x05 the 24-bit flag is (5 >>
            // 2) & 1 = 1 and the 16-bit flag is 5 & 1 = 1.
            mBitRate24Bits = b >> 2;
            mBitRate24Bits &= 0x1;

            // Unlike the other two flags, this one is taken from GetByte(3) rather than
            // RawData[2].
            mBitRate20Bits = GetByte(3) >> 1;
            mBitRate20Bits &= 0x1;

            mBitRate16Bits = b & 0x1;
        }


        public override string AudioModeline
        {
            get
            {
                string strModeline = string.Empty;

                // Starts from the base summary and appends ", " plus a name for each of bits 2, 1
                // and 0 that EDIDCalculator.IsBitSet reports in mBitRate, so 0x05 adds ", 24-Bit,
                // 16-Bit".
                strModeline = base.AudioModeline;

                if( EDIDCalculator.IsBitSet( mBitRate, 2 ) )
                {
                    strModeline += ", ";
                    strModeline += strDisplayName24Bit;
                }
                if( EDIDCalculator.IsBitSet( mBitRate, 1 ) )
                {
                    strModeline += ", ";
                    strModeline += "20-Bit";
                }
                if( EDIDCalculator.IsBitSet( mBitRate, 0 ) )
                {
                    strModeline += ", ";
                    strModeline += "16-Bit";
                }

                return strModeline;
            }
        }

        #region Properties


        /// <summary>
        /// Each property passes mBitRate and its own bit number, 2, 1 or 0, to SupportedString; the
        /// empty setters discard assigned values.
        /// </summary>
        [PropertyOrder( 11 ), TypeConverterAttribute( typeof( System.ComponentModel.ArrayConverter ) ), DisplayName( strDisplayName24Bit ),
        CategoryAttribute( strCategoryBitRate ), Description( strDisplayName24Bit ), Browsable( true )]
        public string BitRate24Bits
        {
            get { return SupportedString( mBitRate, 2 ); }
            set { }
        }

        [PropertyOrder( 12 ), TypeConverterAttribute( typeof( System.ComponentModel.ArrayConverter ) ), DisplayName( "20-Bit" ),
        CategoryAttribute( strCategoryBitRate ), Description( "20-Bit" ), Browsable( true )]
        public string BitRate20Bits
        {
            get { return SupportedString( mBitRate, 1 ); }
            set { }
        }



        [PropertyOrder( 13 ), TypeConverterAttribute( typeof( System.ComponentModel.ArrayConverter ) ), DisplayName( "16-Bit" ),
        CategoryAttribute( strCategoryBitRate ), Description( "16-Bit" ), Browsable( true )]
        public string BitRate16Bits
        {
            get { return SupportedString( mBitRate, 0 ); }
            set { }
        }

        #endregion
    }
}
