using ZalmeRo;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalmeRo
{
    /// <summary>
    /// EDID - CEA Extension Block Extended Data Block Consumer Electronic Short Audio Descriptor data block
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Browsable(true)]
    [Description("Audio Data Block")]
    [DisplayName("Audio Data Block")]
    public class CEAShortAudioDescriptor15 : CEAShortAudioDescriptor
    {
        public const string strDisplayNameAudioCodeFormatExtension = "Audio Code Format Extension";

        int mAudioCodeFormatExtension;

        /// <summary>
        /// CEA short audio descriptor constructor
        /// </summary>
        public CEAShortAudioDescriptor15()
        {
        }

        /// <summary>
        /// Creates the CEA short audio descriptor block
        /// </summary>
        /// <param name="EDIDBufferSource">EDID array</param>
        /// <param name="nBeginOffset">Segment beginning offset</param>
        /// <param name="nBlockSize">Segment block size</param>
        /// <param name="nBlockNumber">CEA Data block number</param>
        public new void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // This takes the top five bits of the third descriptor byte; for example 0x58 >> 3
            // gives 11.
            mAudioCodeFormatExtension = GetByte(2) >> 3;
        }

        /// <summary>
        /// Audio code format extension
        /// </summary>
        [Description("Audio Code Format Extension")]
        [Category(strCategory)]
        [PropertyOrder(11)]
        [DisplayName(strDisplayNameAudioCodeFormatExtension)]
        [Browsable(true)]
        [TypeConverter(typeof(ArrayConverter))]
        public int AudioCodeFormatExtension
        {
            get
            {
                return mAudioCodeFormatExtension;
            }
            set
            {
            }
        }
    }
}
