using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    /// Adds decoding of byte 2 of a short audio descriptor. Bits 7 to 3 become Reserved and bits 2
    /// to 0 become Profile.
    /// </summary>
    [Browsable(true)]
    [TypeConverter(typeof(PropertySorter))]
    [Description("Audio Data Block")]
    [DisplayName("Audio Data Block")]
    public class CEAShortAudioDescriptor14 : CEAShortAudioDescriptor
    {

        public const string strDisplayNameReserved = "Reserved";
        public const string strDisplayNameProfile = "Profile";

        //Byte 2
        //Bits 7~3 - Reserved (0)
        private int mReserved;
        //Bit 2~0 - Profile number

        //Profile values:
        //? 000b - Profiles not defined (i.e., not indicated)
        //? 001b - Profile 1 (described in Note 1)
        //? <> 010b - Profile 2 (described in Note 2)
        //? <> 011b - Profile 3
        //? <> 100b - Profile 4
        //? <> 101b - Profile 5 (graceful degradation to Profile 4 or 3)
        //? <> 110b - Reserved for Unicast etc. (see the following note)
        //? <> 111b - Special case Extended descriptor
        private int mProfile;

        [TypeConverter(typeof(UserObjectConverter))]
        public CEAShortAudioDescriptor14()
        {
        }

        public new void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // The base call must come first so GetByte reads from the block just created.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // Shifting right by 3 keeps bits 7 to 3, and the mask keeps bits 2 to 0. For example,
            // 0x0B gives Reserved 1 and Profile 3.
            mReserved = (GetByte(2) >> 3);
            mProfile = (GetByte(2) & 0x07);
        }

        #region Properties

        [Browsable(true)]
        [TypeConverter(typeof(ArrayConverter))]
        [DisplayName(strDisplayNameReserved)]
        [Category(strCategory)]
        [Description("Reserved")]
        [PropertyOrder(10)]
        public int Reserved
        {
            get
            {
                return mReserved;
            }
            set 
            {
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(ArrayConverter))]
        [DisplayName(strDisplayNameProfile)]
        [Category(strCategory)]
        [Description("Profile")]
        [PropertyOrder(11)]
        public int Profile
        {
            get
            {
                return mProfile;
            }
            set 
            {
            }
        }

        #endregion Properties
    }
}
