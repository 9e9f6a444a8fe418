using System;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// Shows bytes 5 to 10 of a monitor range limits descriptor. The fields are filled only by
    /// CreateBlock. Every property setter discards what it is given, so the grid always shows the
    /// decoded bytes.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorRangeLimitsDescriptor : EDIDMonitorDescriptor
    {

        //19) Byte #5 Min. Vertical Rate (In Hz) ¿X 255Hz MSB = 0
        //20) Byte #6 Max. Vertical Rate (In Hz) ¿X 255Hz MSB = 0
        //21) Byte #7 Min. Horizontal Rate (In KHz) ¿X 255KHz MSB = 0
        //22) Byte #8 Max. Horizontal Rate (In KHz) ¿X 255KHz MSB = 0
        //23) Byte #9 Max. Supported Pixel Clock Rate (In MHz/10, rounded up to
        //the next 10MHz) Range: 10MHz to 2550MHz
        //24) Byte #10 Tag for Secondary GTF Curve Support
        // byte #11 remaining Monitor Range Limit descriptor fields are all zeros

        // Refer to VESA EDID document 3.13.1 EDID Descriptors



        public const string strDisplayNameMinVRate = "Minimum Vertical Rate (Hz)";//byte #5
        /// <summary>
        /// Offsets count from the start of the descriptor, not the EDID buffer. Both selection
        /// methods add or subtract BeginOffset, so changing an offset moves the decoded value and
        /// the highlighted byte together.
        /// </summary>
        public const int MinVRateOffsetShift = 5;

        public const string strDisplayNameMaxVRate = "Maximum Vertical Rate (Hz)";//byte #6
        public const int MaxVRateOffsetShift = 6;

        public const string strDisplayNameMinHRate = "Minimum Horizontal Rate (kHz)";//byte #7
        public const int MinHRateOffsetShift = 7;

        public const string strDisplayNameMaxHRate = "Maximum Horizontal Rate (kHz)";//byte #8
        public const int MaxHRateOffsetShift = 8;

        public const string strDisplayNameMaxPixelClock = "Maximum Pixel Clock (MHz)";//byte #9
        public const int MaxSupportedPixelClockOffsetShift = 9;


        public const string strDisplayNameSecondaryGTF = "Secondary GTF";//byte #10

        //Byte 10, Data Tag for Secondary GTF Curve Support
        //00h: Default GTF supported no additional data
        //02h:* Monitor also supports the Secondary GTF curve data indicated in bytes 12 to 17.

        //Bytes 12 to 17 have no meaning if 0x02 is not specified for Byte 10.
        //Additional bytes used only with the secondary GTF curve.


        private int mMinVRate;//byte #5
        private int mMaxVRate;//byte #6
        private int mMinHRate;//byte #7
        private int mMaxHRate;//byte #8
        private int mMaxSupportedPixelClock;//byte #9


        public EDIDMonitorRangeLimitsDescriptor()
        {
            mMinVRate = 0;
            mMaxVRate = 0;
            mMinHRate = 0;
            mMaxHRate = 0;
            mMaxSupportedPixelClock = 0;
        }

        #region VirtualMethods

        /// <summary>
        /// This hides the base method rather than overriding it. The decoding below runs only when
        /// the call is made through this type or a subclass that calls it.
        /// </summary>
        public new void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // The base call must come first because it fills RawData, which the lines below
            // index.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            mMinVRate = EDIDConverter.ByteToInt(RawData[MinVRateOffsetShift]);
            mMaxVRate = EDIDConverter.ByteToInt(RawData[MaxVRateOffsetShift]);
            mMinHRate = EDIDConverter.ByteToInt(RawData[MinHRateOffsetShift]);
            mMaxHRate = EDIDConverter.ByteToInt(RawData[MaxHRateOffsetShift]);
            // This is stored in MHz after scaling, not as the raw byte.
            mMaxSupportedPixelClock = DecodeMaxSupportedPixelClock(RawData[MaxSupportedPixelClockOffsetShift]);

        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // Converts the absolute cell number to an offset within the descriptor. Offsets
            // outside 5 to 10 leave the label the base class set.
            int offset = selectedInfo.SelectedCellNumber - BeginOffset;

            if (offset == MinVRateOffsetShift)
                this.SelectedInfo.SelectedLabel = strDisplayNameMinVRate;
            else if (offset == MaxVRateOffsetShift)
                this.SelectedInfo.SelectedLabel = strDisplayNameMaxVRate;
            else if (offset == MinHRateOffsetShift)
                this.SelectedInfo.SelectedLabel = strDisplayNameMinHRate;
            else if (offset == MaxHRateOffsetShift)
                this.SelectedInfo.SelectedLabel = strDisplayNameMaxHRate;
            else if (offset == MaxSupportedPixelClockOffsetShift)
                this.SelectedInfo.SelectedLabel = strDisplayNameMaxPixelClock;
            else if (offset == SECONDARY_GTF_START_BYTE_10)
                this.SelectedInfo.SelectedLabel = strDisplayNameSecondaryGTF;
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // This is an absolute index into the EDID buffer. Each range field here is exactly one
            // byte wide.
            int nBeginOffset = 0;

            if (FindCategory(e, strMonitorDescriptorCategory))
            {
                if (FindDisplayName(e, strDisplayNameMinVRate))
                {
                    nBeginOffset = BeginOffset + MinVRateOffsetShift;
                    UpdateSelectedCells(nBeginOffset, 1);
                }
                else if (FindDisplayName(e, strDisplayNameMaxVRate))
                {
                    nBeginOffset = BeginOffset + MaxVRateOffsetShift;
                    UpdateSelectedCells(nBeginOffset, 1);
                }
                else if (FindDisplayName(e, strDisplayNameMinHRate))
                {
                    nBeginOffset = BeginOffset + MinHRateOffsetShift;
                    UpdateSelectedCells(nBeginOffset, 1);
                }
                else if (FindDisplayName(e, strDisplayNameMaxHRate))
                {
                    nBeginOffset = BeginOffset + MaxHRateOffsetShift;
                    UpdateSelectedCells(nBeginOffset, 1);
                }
                else if (FindDisplayName(e, strDisplayNameMaxPixelClock)) 
                {
                    nBeginOffset = BeginOffset + MaxSupportedPixelClockOffsetShift;
                    UpdateSelectedCells(nBeginOffset, 1);
                }
                else if (FindDisplayName(e, strDisplayNameSecondaryGTF))
                {
                    nBeginOffset = BeginOffset + SECONDARY_GTF_START_BYTE_10;
                    UpdateSelectedCells(nBeginOffset, 1);
                }
            }
        }

        #endregion VirtualMethods

        /// <summary>
        /// The byte holds MHz / 10. For example, 15 decodes to 150 MHz, and the full byte range 0
        /// to 255 gives 0 to 2550 MHz.
        /// </summary>
        public static int DecodeMaxSupportedPixelClock(byte inputByte)
        {
            int value = 10 * EDIDConverter.ByteToInt(inputByte);
            return value;
        }


        #region Properties


        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [DisplayName(strDisplayNameMinVRate)]
        [Description("Minimum Vertical Rate , Frequency (Hertz)")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(4)]//byte #5
        public int MinVerticalRate
        {
            //Byte #5 ¿X Minimum Vertical Field Rate (In Hz) ¿X 255Hz MSB = 0
            //Byte #6 ¿X Maximum Vertical Field Rate (In Hz) ¿X 255Hz MSB = 0
            //Byte #7 ¿X Minimum Horizontal Line Rate (In KHz) ¿X 255KHz MSB = 0
            //Byte #8 ¿X Maximum Horizontal Line Rate (In KHz) ¿X 255KHz MSB = 0
            //Byte #9 ¿X Maximum Supported Pixel Clock Rate (In MHz / 10, rounded up to
            //the next 10MHz) Range: 10MHz to 2550Mhz
            //Byte #10 ¿X Secondary Timing Formula Support
            get
            {
                return mMinVRate;
            }
            // Writes from the grid are ignored. The field changes only in CreateBlock.
            set 
            {
            }
        }

        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [DisplayName(strDisplayNameMaxVRate)]
        [Description("Maximum Vertical Rate , Frequency (Hertz)")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(5)]//byte #6
        public int MaxVerticalRate
        {
            get
            {
                return mMaxVRate;
            }
            set 
            {
            }
        }

        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [DisplayName(strDisplayNameMinHRate)]
        [Description("Minimum Horizontal Rate , Frequency (Kilo Hertz)")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(6)]//byte #7
        public int MinHorizontalRate
        {
            get
            {
                return mMinHRate;
            }
            set 
            {
            }
        }


        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [DisplayName(strDisplayNameMaxHRate)]
        [Description("Maximum Horizontal Rate , Frequency (Kilo Hertz)")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(7)]//byte #8
        public int MaxHorizontalRate
        {
            get
            {
                return mMaxHRate;
            }
            set 
            {
            }
        }


        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [DisplayName(strDisplayNameMaxPixelClock)]
        [Description("Maximum Pixel Clock, Frequency (Mega Hertz)")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(8)]//byte #9
        public int MaxSupportedPixelClock
        {
            get
            {
                return mMaxSupportedPixelClock;
            }
            set 
            {
            }
        }


        [XmlElement]
        [Browsable(true)]
        [Category(strMonitorDescriptorCategory)]
        [DisplayName(strDisplayNameSecondaryGTF)]
        [Description("Secondary GTF")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(9)]//byte #10
        public SecondaryGTF SecondaryGTFSupport
        {
            get
            {
                // This value is not decoded in this class. It re-exposes the base value under this
                // descriptor's category and grid order.
                return base.SecondaryGTFSupport;
            }
            set 
            {
            }
        }


        #endregion Properties
    }
}
