using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    /// Adds the secondary GTF curve bytes 12 to 17 on top of the range limits. The base class
    /// decodes bytes 5 to 10 first.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorRangeLimitsGTFDescriptor : EDIDMonitorRangeLimitsDescriptor
    {

        //Byte 10, Data Tag for Secondary GTF Curve Support value 02h


        //Byte 12 value * 2;
        //start frequency in kHz.  This is the frequency above which the Secondary
        //GTF Formula will be used and below which the Default GTF formula will be used

        //Byte 13 value / 2
        //This character, in combination with M and K, is used to characterize the
        //GTF formula used to calculate the minimum horizontal line frequency for
        //any given vertical field frequency.  fH = C ± (fV ± M)/K properly formatted.
        //If the sign (“±”) preceding C is “minus”, this shall correspond to a bit code of 0 in byte
        //#17. If positive, then this shall correspond to a bit code of 1 in byte #17.
        //The 1/2 multiplication factor is used to encode to the 0.5 resolution that
        //some monitors require.
        
        //Note:If, for example, C=63.5, then the value coded in Byte #13 is 127,
        //as this preserves the 0.5 resolution.

        //Bytes 14,15 LSB , MSB
        //Code for M parameter msb, lsb 14, 15
        //This character used in combination with C and K to determine GTF
        //formula.  The M multiplier has a resolution of 1.0

        //Byte 16 Value of K (constant)
        //This character used in combination with C and M to determine GTF
        //formula.  The K multiplier has a resolution of 1 / 2 ^8
        //Required For monitors requiring GTF V.F.R of 350 Hz
        //NOTE:  If for example a monitor requires an M value of 255, it is coded
        //as 255 in this byte.  If a monitor needs an M value greater than 255, bit 5
        //of the Secondary GTF Curve flags shall be set to 1.

        //Byte 17 Value of J (constant) * 2
        //This character used in combination with C and M to determine the GTF
        //formula.  The J multiplier has a resolution of 1/2
        //A monitor default that doesn’t use the K factor programs this character to
        //20Dh which corresponds to 135 in the GTF formula.  A monitor default
        //that does use the K factor must program this character to 8Bh which
        //corresponds to 69 in the GTF formula.


        public const string strDisplayNameStartFrequency = "Start Frequency (kHz)";
        /// <summary>
        /// These offsets are relative to the descriptor start, like those in the base class.
        /// </summary>
        public const int FREQ_START_BYTE_12 = 12;//start frequency in kHz.
        public const int FREQ_SIZE_1_BYTE = 1;
        
        public const string strDisplayNameC = "C";
        public const int C_START_BYTE_13 = 13;
        public const int C_SIZE_1_BYTE = 1;

        public const string strDisplayNameM = "M";
        public const int M_START_BYTE_14 = 14;
        /// <summary>
        /// M spans bytes 14 and 15. Byte 14 is the low byte.
        /// </summary>
        public const int M_SIZE_2_BYTES = 2;

        public const string strDisplayNameK = "K";
        public const int K_START_BYTE_16 = 16;
        public const int K_SIZE_1_BYTE = 1;

        public const string strDisplayNameJ = "J";
        public const int J_START_BYTE_17 = 17;
        public const int J_SIZE_1_BYTE = 1;

        private int mStartFrequency;//byte 12
        private int mC;
        private int mM;
        private int mK;
        private int mJ;


        public EDIDMonitorRangeLimitsGTFDescriptor()
            : base()
        {
        }

        public new void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            
            // The base call fills RawData and the range fields before bytes 12 to 17 are read
            // from it.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            mStartFrequency = DecodeCurveStartFrequency(RawData[FREQ_START_BYTE_12]);
            mC = DecodeCurveValueC(RawData[C_START_BYTE_13]);
            // Byte 15 is the high byte of M and has no constant of its own.
            mM = DecodeCurveValueM(RawData[M_START_BYTE_14], RawData[15]);//14 and 15
            // K is kept as coded; J, like C, is stored times two.
            mK = RawData[K_START_BYTE_16];
            mJ = RawData[J_START_BYTE_17] / 2;
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            int offset = selectedInfo.SelectedCellNumber - BeginOffset;

            if (offset == FREQ_START_BYTE_12)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameStartFrequency;
            }
            else if (offset == C_START_BYTE_13)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameC;
            }
            else if (offset == M_START_BYTE_14 || offset == 15)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameM;
            }
            else if (offset == K_START_BYTE_16)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameK;
            }
            else if (offset == J_START_BYTE_17)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameJ;
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            if (FindCategory(e, strMonitorDescriptorCategory))
            {
                int nBeginOffset = 0;

                if (FindDisplayName(e, strDisplayNameStartFrequency))
                {
                    nBeginOffset = BeginOffset + FREQ_START_BYTE_12;
                    UpdateSelectedCells(nBeginOffset, FREQ_SIZE_1_BYTE);
                }

                else if (FindDisplayName(e, strDisplayNameC))
                {
                    nBeginOffset = BeginOffset + C_START_BYTE_13;
                    UpdateSelectedCells(nBeginOffset, C_SIZE_1_BYTE);
                }
                else if (FindDisplayName(e, strDisplayNameM))
                {
                    nBeginOffset = BeginOffset + M_START_BYTE_14;
                    // M is highlighted as two cells so both of its bytes show.
                    UpdateSelectedCells(nBeginOffset, M_SIZE_2_BYTES);
                }
                else if (FindDisplayName(e, strDisplayNameK))
                {
                    nBeginOffset = BeginOffset + K_START_BYTE_16;
                    UpdateSelectedCells(nBeginOffset, K_SIZE_1_BYTE);
                }
                else if (FindDisplayName(e, strDisplayNameJ))
                {
                    nBeginOffset = BeginOffset + J_START_BYTE_17;
                    UpdateSelectedCells(nBeginOffset, J_SIZE_1_BYTE);
                }
            }
        }


        #region Decode

        /// <summary>
        /// The byte holds kHz / 2. For example, 30 decodes to 60 kHz, and the maximum of 255 gives
        /// 510 kHz.
        /// </summary>
        public static int DecodeCurveStartFrequency(byte bEncodedStartFrequency)
        {
            int value = bEncodedStartFrequency * 2;
            return value;
        }

        /// <summary>
        /// Integer division keeps only the whole part. The coded 127 from the note above yields 63.
        /// </summary>
        public static int DecodeCurveValueC(byte bEncodedValueC)
        {
            int value = bEncodedValueC / 2;
            return value;
        }

        public static int DecodeCurveValueM(byte bEncodedMByte1, byte bEncodedMByte2)
        {
            // Byte 14 is passed first as the low byte, matching the LSB, MSB layout.
            int value = EDIDCalculator.GetLSB16BitsValue(bEncodedMByte1, bEncodedMByte2);
            return value;
        }

        #endregion Decode


        #region Properties


        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName(strDisplayNameStartFrequency)]
        [Description("Start Frequency")]
        [PropertyOrder(10)]
        public int StartFrequency
        {
            get
            {
                return mStartFrequency;
            }
            set 
            {
            }
        }

        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName(strDisplayNameC)]
        [Description("C")]
        [PropertyOrder(11)]
        public int C
        {
            get
            {
                return mC;
            }
            set 
            {
            }
        }

        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName(strDisplayNameM)]
        [Description("M")]
        [PropertyOrder(12)]
        public int M
        {
            get
            {
                return mM;
            }
            set 
            {
            }
        }

        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName(strDisplayNameK)]
        [Description("K")]
        [PropertyOrder(13)]
        public int K
        {
            get
            {
                return mK;
            }
            set 
            {
            }
        }

        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName(strDisplayNameJ)]
        [Description("J")]
        [PropertyOrder(14)]
        public int J
        {
            get
            {
                return mJ;
            }
            set 
            {
            }
        }

        #endregion Properties
    }
}
