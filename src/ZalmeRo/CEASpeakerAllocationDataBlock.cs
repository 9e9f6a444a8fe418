/*
 * Decodes a CEA speaker allocation data block from an EDID byte buffer and shows it in a property
 * grid, mapping grid rows and buffer cells to each other. CreateBlock hands the buffer to the base
 * header class, then reads the two payload bytes after the header and splits them bit by bit into
 * eleven channel fields through DecodeSpeaker. The read-only properties expose those fields to the
 * grid. SetSelectedInfo goes from a selected cell to a row label, and UpdateSelectedInfo goes from
 * a selected row back to the cells to highlight. Both measure positions from the inherited
 * BeginOffset.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class CEASpeakerAllocationDataBlock : CEADataBlockHeader
    {
        #region Constants


        /// <summary>
        /// Every property below uses this category, and UpdateSelectedInfo tests it, so the
        /// Category attributes and the FindCategory call must keep the same string.
        /// </summary>
        public const string strCategorySpeaker = "Speaker Allocation Data Block (SADB)";
        /// <summary>
        /// Rows are matched by their display text, so changing one of these names also means
        /// changing the matching DisplayName attribute.
        /// </summary>
        public const string strDisplayNameFLW_FRW_Channel = "FLW/FRW";
        public const string strDisplayNameTC = "TC";
        public const string strDisplayNameFCH = "FCH";
        public const string strDisplayNameFLH_FRH = "FLH/FRH"; 

      #endregion

        #region Member Variables

        /// <summary>
        /// Each field holds the masked value of one payload bit, cast to its own enum type.
        /// </summary>
        private FLW_FRW_Channel mFLW_FRW_Channel = FLW_FRW_Channel.No;
        private RLC_RRC_Channel mRLC_RRC_Channel = RLC_RRC_Channel.No;
        private FLC_FRC_Channel mFLC_FRC_Channel = FLC_FRC_Channel.No;
        private RC_Channel mRC_Channel = RC_Channel.No;
        private RL_RR_Channel mRL_RR_Channel = RL_RR_Channel.No;
        private FC_Channel mFC_Channel = FC_Channel.No;
        private LFE_Channel mLFE_Channel = LFE_Channel.No;
        private FL_FR_Channel mFL_FR_Channel = FL_FR_Channel.No;
        private FCH_Channel mFCH_Channel = FCH_Channel.No;
        private TC_Channel mTC_Channel = TC_Channel.No;
        private FLH_FRH_Channel mFLH_FRH_Channel = FLH_FRH_Channel.No;

        /// <summary>
        /// Raw payload bytes at block positions 1 and 2: byte 1 feeds eight channels and byte 2
        /// feeds the other three.
        /// </summary>
        private byte mSpeakerByte1 = 0;
        private byte mSpeakerByte2 = 0;

        #endregion

      #region Constructors

      [TypeConverter(typeof(PropertySorter))]
      public CEASpeakerAllocationDataBlock()
      {
      }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before the grid reads any channel property, because all eleven channel fields
        /// stay No until this fills them. GetByte indexes relative to the block, so index 0 is
        /// the header byte and 1 and 2 are the two speaker bytes.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            mSpeakerByte1 = GetByte(1);
            mSpeakerByte2 = GetByte(2);


            // Byte 1 is split from bit 7 down to bit 0, and the cast keeps the bit's weight rather
            // than 0 or 1. For byte 1 = 0x0B (bits 0, 1 and 3), FL/FR gets 1, LFE gets 2, RL/RR
            // gets 8 and the other five get 0.
            mFLW_FRW_Channel = (FLW_FRW_Channel)DecodeSpeaker(mSpeakerByte1, 7);
            mRLC_RRC_Channel = (RLC_RRC_Channel)DecodeSpeaker(mSpeakerByte1, 6);
            mFLC_FRC_Channel = (FLC_FRC_Channel)DecodeSpeaker(mSpeakerByte1, 5);
            mRC_Channel = (RC_Channel)DecodeSpeaker(mSpeakerByte1, 4);
            mRL_RR_Channel = (RL_RR_Channel)DecodeSpeaker(mSpeakerByte1, 3);
            mFC_Channel = (FC_Channel)DecodeSpeaker(mSpeakerByte1, 2);
            mLFE_Channel = (LFE_Channel)DecodeSpeaker(mSpeakerByte1, 1);
            mFL_FR_Channel = (FL_FR_Channel)DecodeSpeaker(mSpeakerByte1, 0);

            // Only bits 2 to 0 of byte 2 are read and its upper five bits are ignored, so FCH gets
            // 4, TC gets 2 and FLH/FRH gets 1 when set.
            mFCH_Channel = (FCH_Channel)DecodeSpeaker(mSpeakerByte2, 2);
            mTC_Channel = (TC_Channel)DecodeSpeaker(mSpeakerByte2, 1);
            mFLH_FRH_Channel = (FLH_FRH_Channel)DecodeSpeaker(mSpeakerByte2, 0);
        }

      #endregion

      #region Public Methods - GridViewExpandSelectedItem

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // Turns the absolute cell number into a position within this block: 0 is the header
            // and 1 and 2 are the speaker bytes. With BeginOffset 0x84, a click on cell 0x85 gives
            // 1 and labels the FLW/FRW row, the first channel listed for byte 1.
            int nBeginCEADataBlockOffset = selectedInfo.SelectedCellNumber - BeginOffset;

            if (nBeginCEADataBlockOffset == 1)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameFLW_FRW_Channel;
            }
            else if (nBeginCEADataBlockOffset == 2)
            {
                // Offset 2 picks FCH, the first property listed for byte 2. Any other offset keeps
                // the label the base call set.
                this.SelectedInfo.SelectedLabel = strDisplayNameFCH;
              
            }

        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // Cells are highlighted here only when the selected row belongs to the speaker
            // category.
            if (FindCategory(e, strCategorySpeaker))
            {
                // Block Type Tag and Payload Length both highlight the single cell at BeginOffset,
                // the block's header byte.
                if (FindDisplayName(e, strDisplayNameBlockTypeTag))
                {
                    UpdateSelectedCells(BeginOffset, 1);
                }
                else if (FindDisplayName(e, strDisplayNamePayloadLength))
                {
                    UpdateSelectedCells(BeginOffset, 1);
                }
                else if (FindDisplayName(e, strDisplayNameExtendedTypeTag))
                {
                    // The extended tag row is highlighted at block position 1, the same cell as
                    // the byte-1 channels.
                    UpdateSelectedCells(BeginOffset + 1, 1);
                }
                else if (FindDisplayName(e, strDisplayNameFLW_FRW_Channel))
                {
                    UpdateSelectedCells(BeginOffset + 1, 1);
                }
                else if (FindDisplayName(e, strDisplayNameTC))
                {
                    // TC, FCH and FLH/FRH are the three channels decoded from byte 2, so they
                    // share the cell at BeginOffset + 2.
                    UpdateSelectedCells(BeginOffset + 2, 1);
                }
                else if (FindDisplayName(e, strDisplayNameFCH))
                {
                    UpdateSelectedCells(BeginOffset + 2, 1);
                }
                else if (FindDisplayName(e, strDisplayNameFLH_FRH))
                {
                    UpdateSelectedCells(BeginOffset + 2, 1);
                }
                else
                {
                    // Any other row in the category, such as RLC/RRC or LFE, is a byte-1 channel
                    // whose display name has no constant, so this fallback highlights byte 1 for
                    // all of them.
                    UpdateSelectedCells(BeginOffset + 1, 1);
                }
                   
                
            }
        }



        #endregion

      #region Public Methods - Static

      /// <summary>
      /// Masks one bit and returns it in place. For inputByte 0xA0 and bit 5 the mask is 32 and the
      /// result is 32, while bit 6 gives 0. Math.Pow is exact for bits 0 to 7, the range
      /// CreateBlock passes.
      /// </summary>
      public static byte DecodeSpeaker(byte inputByte, int nBitNumber)
      {
            byte Speaker = (byte)(inputByte & (int)Math.Pow(2,nBitNumber));

            return Speaker;
      }
      
        #endregion

      #region Public Properties

      /// <summary>
      /// new hides the inherited header property, letting it carry this block's category and order
      /// 0. The getter still reads the base value, and the empty setter discards grid edits.
      /// </summary>
      [Browsable(true)]

        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ArrayConverter))]
        [PropertyOrder(0)]
        [Description("Block Type Tag")]
        [DisplayName("Block Type Tag")]
        public new string CEADataBlockTagCodeText
        {
            get { return base.CEADataBlockTagCodeText; }
            set { }
        }

        [Browsable(true)]

        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(1)]
        [Description("Length of the Following Data Block Payload (in Bytes)")]
        [DisplayName("Payload Length")]
        public new byte PayloadLength
        {
            get { return base.PayloadLength; }
            set { }
        }

        /// <summary>
        /// Like every property here, the setter is empty, so grid edits are dropped and the value
        /// changes only through CreateBlock.
        /// </summary>
        [Browsable(true)]

        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(2)]
        [Description("Front Left Wide/Front Right Wide Audio Channel")]
        [DisplayName(strDisplayNameFLW_FRW_Channel)]
        public FLW_FRW_Channel FLW_FRW_Channel
        {
            get { return mFLW_FRW_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(3)]
         [Description("Rear Left Center/Rear Right Center Audio Channel (RLC/RRC)")]
        [DisplayName("RLC/RRC")]
        public RLC_RRC_Channel RLC_RRC_Channel
        {
            get { return mRLC_RRC_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(4)]
        [Description("Front Left Center/Front Right Center Channel(FLC/FRC)")]

        [DisplayName("FLC/FRC")]
        public FLC_FRC_Channel FLC_FRC_Channel
        {
            get { return mFLC_FRC_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(5)]
        [Description("Rear Left/Rear Right (RL/RR),")]
        [DisplayName("RL/RR")]
        public RL_RR_Channel RL_RR_Channel
        {
            get { return mRL_RR_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(6)]
        [Description("Front Center Audio Channel(FC),")]
        [DisplayName("FC")]
        public FC_Channel FC_Channel
        {
            get { return mFC_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(7)]
        [Description("Rear Center Audio Channel(RC)")]
        [DisplayName("RC")]
        public RC_Channel RC_Channel
        {
            get { return mRC_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(8)]
        [Description("Low Frequency Effect Audio Channel (LFE)")]
        [DisplayName("LFE")]
        public LFE_Channel LFE_Channel
        {
            get { return mLFE_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(9)]
        [Description("Front Left/Front Right Audio Channel (FL/FR)")]
        [DisplayName("FL/FR")]
        public FL_FR_Channel FL_FR_Channel
        {
            get { return mFL_FR_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(10)]
        [Description("Front Center High Audio Channel (FCH)")]
        [DisplayName("FCH")]
        public FCH_Channel FCH_Channel
        {
            get { return mFCH_Channel; }
            set { }
        }

        [Browsable(true)]
        
        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(11)]
        [Description("Top Cennter(TC)")]
        [DisplayName("TC")]
        public TC_Channel TC_Channel
        {
            get { return mTC_Channel; }
            set { }
        }

        /// <summary>
        /// The literal display name equals strDisplayNameFLH_FRH, which is the text
        /// UpdateSelectedInfo matches against.
        /// </summary>
        [Browsable(true)]

        [XmlElement()]
        [Category(CEASpeakerAllocationDataBlock.strCategorySpeaker)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(12)]
        [Description("Front Left High/Front Right High Audio Channel (FLH/FRH)")]
        [DisplayName("FLH/FRH")]
        public FLH_FRH_Channel FLH_FRH_Channel
        {
            get { return mFLH_FRH_Channel; }
            set { }
        }
       
      #endregion
    }

}
