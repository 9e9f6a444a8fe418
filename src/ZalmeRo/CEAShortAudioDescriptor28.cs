/*
 * Extends the short audio descriptor with a maximum bit rate. The rate is taken from local byte 2
 * of the descriptor, multiplied by 8, and appended to the base modeline text when it is non-zero.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalmeRo
{
    [Browsable(true)]
    [TypeConverter(typeof(PropertySorter))]
    [DisplayName("Audio Data Block")]
    [Description("Audio Data Block")]
    public class CEAShortAudioDescriptor28 : CEAShortAudioDescriptor
    {
        public const string strDisplayNameMaximumBitRate = "Maximum Bit Rate";
        private int mMaxBitRate;

        public CEAShortAudioDescriptor28()
        {
        }

        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // Index 2 is local to the block set up by the base CreateBlock call, so that call must
            // come first.
            this.mMaxBitRate = this.GetByte(2);

            // Maximum Bit Rate = 8 kHz * mMaxBitRate
            this.mMaxBitRate = 8 * this.mMaxBitRate;
        }

        public override string AudioModeline
        {
            get
            {
                string sModeline = string.Empty;
                sModeline = base.AudioModeline;
                // A zero rate leaves the base modeline unchanged, with no trailing text.
                if (this.mMaxBitRate > 0)
                {
                    sModeline += String.Format(", {0} k Max bit rate", this.mMaxBitRate);
                }

                return sModeline;
            }
        }
        
        #region Properties

        [Browsable(true)]
        [PropertyOrder(11)]
        [Category("Audio Descriptor")]
        [DisplayName(CEAShortAudioDescriptor28.strDisplayNameMaximumBitRate)]
        [Description(CEAShortAudioDescriptor28.strDisplayNameMaximumBitRate)]
        [TypeConverter(typeof(ArrayConverter))]
        public int BitRate
        {
            get { return this.mMaxBitRate; }
            // Empty setter, so a grid edit never changes the decoded rate.
            set { }
        }
        #endregion
    }
}
