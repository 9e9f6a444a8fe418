using System;
using ZalmeRo;
using System.Xml.Serialization;
using System.ComponentModel;

/// <summary>
/// CEA Video Capability Data Block (VCDB)
///
/// 7.5.6	Video Capability Data Block (VCDB)
/// </summary>
namespace ZalmeRo
{
    /// <summary>
    /// CEAVideoCapabilityDataBlock
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CEAVideoCapabilityDataBlock : CEADataBlockHeader
    {
        // CEA-861-F Video Capability Data Block (VCDB)
        public const string
            strCategoryVideoCapabilityDataBlock = "Video Capability Data Block (VCDB)";

        public const string
            strDisplayNameQY = "Quantization Range (QY)";

        public const string
            strDisplayNameQS = "Quantization Range Selectable (QS)";

        public const string
            strDisplayNameS_PT1 = "Overscan/Underscan Behavior (S_PT1)";

        public const string
            strDisplayNameS_PT0 = "Overscan/Underscan Behavior (S_PT0)";

        public const string
            strDisplayNameS_IT1 = "Overscan/Underscan Behavior (S_IT1)";

        public const string
            strDisplayNameS_IT0 = "Overscan/Underscan Behavior (S_IT0)";

        public const string
            strDisplayNameS_CE1 = "Overscan/Underscan Behavior (S_CE1)";

        public const string
            strDisplayNameS_CE0 = "Overscan/Underscan Behavior (S_CE0)";

        private
            byte
                mQY;

        private
            byte
                mQS;

        private
            byte
                mS_PT1;

        private
            byte
                mS_PT0;

        private
            byte
                mS_IT1;

        private
            byte
                mS_IT0;

        private
            byte
                mS_CE1;

        private
            byte
                mS_CE0;

        /// Constructor
        [TypeConverter(typeof(PropertySorter))]
        public CEAVideoCapabilityDataBlock()
        {

        }

        /// <summary>
        /// CreateBlock
        /// 1) Calls base class version of CreateBlock
        /// </summary>
        ///
        ///	<param name= "EDIDBufferSource">
        /// Original EDID Like Block In Memory
        ///	</param>
        ///
        ///	<param name= "nBeginOffset">
        /// Offset into the EDIDBuffer
        ///	</param>
        ///	<param name= "nBlockSize">
        /// Size of the Block in Bytes
        ///	</param>
        ///	<param name= "nBlockNumber">
        /// Sequence of the Block
        ///	</param>
        public new void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset,
            int nBlockSize, int nBlockNumber)
        {
            // Calls base class version of this method
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize,
                nBlockNumber);

            // Obtains the Video Capability Data...
            byte byVideoCapabilityDataByte = GetByte(2);

            // QY
            mQY = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 7);

            // QS
            mQS = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 6);

            // S_PT1
            mS_PT1 = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 5);

            // S_PT0
            mS_PT0 = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 4);

            // S_IT1
            mS_IT1 = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 3);

            // S_IT0
            mS_IT0 = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 2);

            // S_CE1
            mS_CE1 = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 1);

            // S_CE0
            mS_CE0 = DecodeVideoDataCapabilityDescriptor(
                byVideoCapabilityDataByte, 0);
        }

        /// <summary>
        /// DecodeVideoDataCapabilityDescriptor Method
        /// </summary>
        ///
        ///	<param name= "bDescriptor">
        /// byte that holds a Video Capability Data Block
        ///	</param>
        ///	<param name= "nBitNumber">
        /// Bit Position that needs to be examined
        ///	</param>
        public static byte DecodeVideoDataCapabilityDescriptor(byte bDescriptor,
            int nBitNumber)
        {
            // Required Return Value
            byte bRValue = 0;

            // Pull Off Bit Position...
            bRValue = (byte) (bDescriptor &
                ((byte) Math.Pow(2, nBitNumber)));

            // Normalize the bit, if required
            if (nBitNumber >0 && nBitNumber <8)
            {
                // Shifts the isolated bit down to bit 0, so each flag is 0 or 1. Bit 0 needs no
                // shift, and positions outside 0 to 7 are left unshifted.
                bRValue = (byte) (bRValue >> nBitNumber);
            }

            return bRValue;
        }

        /// <summary>
        /// SetSelectedInfo
        ///
        /// If the user is working with the VisibleData() Cell HEX Form, then
        /// this method sets the label to the respective member name. In this case,
        /// the member name for any selected Cell is strDisplayNVisibleData()
        /// </summary>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            // Calls the base class version of this method
            base.SetSelectedInfo(selectedInfo);

            // Variable that holds the Data Byte
            int nByteNumber = selectedInfo.SelectedCellNumber - BeginOffset;

            // Byte 0 is the shared header byte, handled by the base class; byte 1 holds the
            // extended tag.
            if (nByteNumber == 1)
            {
                SelectedInfo.SelectedLabel = strDisplayNameExtendedTypeTag;
            }
            else if (nByteNumber == 2)
            {
                // Every flag lives in byte 2, so any click on it shows the QY label, the first
                // flag in that byte.
                SelectedInfo.SelectedLabel = strDisplayNameQY;
            }
        }

        /// <summary>
        /// UpdateSelectedInfo
        /// acts upon the e.Label selected
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo,
            System.Windows.Forms.SelectedGridItemChangedEventArgs e)
        {
            // Calls the base class version of this method
            base.UpdateSelectedInfo(selectedInfo, e);

            // Test for VCDB Category
            if (FindCategory(e, strCategoryVideoCapabilityDataBlock))
            {
                // Test for CEA Block Type Tag
                if (FindDisplayName(e, strDisplayNameBlockTypeTag))
                {
                    // Tag and payload length share header byte 0, so both highlight the same cell.
                    UpdateSelectedCells(BeginOffset, 1);
                }

                // Test for Payload Length
                else if (FindDisplayName(e, strDisplayNamePayloadLength))
                {
                    UpdateSelectedCells(BeginOffset, 1);
                }

                // Test for CEA Extended Tag Tag
                else if (FindDisplayName(e, strDisplayNameExtendedTypeTag))
                {
                    UpdateSelectedCells(BeginOffset +1, 1);
                }

                // Test for QY
                else if (FindDisplayName(e, strDisplayNameQY))
                {
                    UpdateSelectedCells(BeginOffset +2, 1);
                }

                // Test for QS
                else if (FindDisplayName(e, strDisplayNameQS))
                {
                    UpdateSelectedCells(BeginOffset +2, 1);
                }

                else
                {
                    // Every other field left in this category is one of the byte-2 flags, so the
                    // default case also highlights byte 2.
                    UpdateSelectedCells(BeginOffset +2, 1);
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// Block Type Tag Property ////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// CEADataBlockTagCode Property
        /// </summary>
        [
        Browsable(true),
        DisplayName("Block Type Tag"),
        Description("Block Type Tag"),
        Category("Video Capability Data Block (VCDB)"),
        PropertyOrder(0),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public new CEADataBlockTagCode CEADataBlockTagCode
        {
            get
            {
                return base.CEADataBlockTagCode;
            }

            // The setter ignores input so the property grid cannot alter the tag read from the
            // data.
            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        /// <summary>
        /// PayloadLength Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Length of the Following Data Block Payload (in Byes)"),
        DisplayName("Payload Length"),
        PropertyOrder(1),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public new byte PayloadLength
        {
            get
            {
                return base.PayloadLength;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        /// <summary>
        /// ExtendedTagCodeText Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Extended Type Tag"),
        DisplayName("Extended Type Tag"),
        PropertyOrder(2),
        TypeConverter(typeof(
                System.ComponentModel.ArrayConverter)),
        XmlElement()
        ]
        public new string ExtendedTagCodeText
        {
            get
            {
                return base.ExtendedTagCodeText;
            }

            set
            {
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// QY Property ////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// QY Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Quantization Range (Applies to YCC Only)"),
        DisplayName("Quantization Range (QY)"),
        PropertyOrder(8),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte QY
        {
            get
            {
                // Bit 7 of payload byte 2, stored as 0 or 1.
                return mQY;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// QS Property ////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// QS Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Quantization Range Selectable (Applies to RGB Only)"),
        DisplayName("Quantization Range Selectable (QS)"),
        PropertyOrder(9),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte QS
        {
            get
            {
                // Bit 6 of payload byte 2.
                return mQS;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// S_PT1 Acronym Property //////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// S_PT1 Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Overscan/Underscan Behavior (Applieds to Prefered Video Formats)"),
        DisplayName("Overscan/Underscan Behavior (S_PT1)"),
        PropertyOrder(10),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte S_PT1
        {
            get
            {
                // Bits 5 and 4 are stored separately as S_PT1 and S_PT0, not combined into one
                // two-bit value.
                return mS_PT1;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// S_PT0 Acronym Property //////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// S_PT0 Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Overscan/Underscan Behavior (Applieds to Prefered Video Formats)"),
        DisplayName("Overscan/Underscan Behavior (S_PT0)"),
        PropertyOrder(11),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte S_PT0
        {
            get
            {
                return mS_PT0;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// S_IT1 Acronym Property //////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// S_IT1 Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Overscan/Underscan Behavior ( Applieds to IT Video Formats)"),
        DisplayName("Overscan/Underscan Behavior (S_IT1)"),
        PropertyOrder(12),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte S_IT1
        {
            get
            {
                // Bits 3 and 2, stored as S_IT1 and S_IT0.
                return mS_IT1;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// S_IT0 Acronym Property //////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// S_IT0 Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Overscan/Underscan Behavior ( Applieds to IT Video Formats)"),
        DisplayName("Overscan/Underscan Behavior (S_IT0)"),
        PropertyOrder(13),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte S_IT0
        {
            get
            {
                return mS_IT0;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// S_CE1 Acronym Property //////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// S_CE1 Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Overscan/Underscan Behavior ( Applieds to CE Video Formats)"),
        DisplayName("Overscan/Underscan Behavior (S_CE1)"),
        PropertyOrder(14),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte S_CE1
        {
            get
            {
                // Bits 1 and 0, stored as S_CE1 and S_CE0.
                return mS_CE1;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// S_CE0 Acronym Property //////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// S_CE0 Property
        /// </summary>
        [
        Browsable(true),
        Category("Video Capability Data Block (VCDB)"),
        Description("Overscan/Underscan Behavior ( Applieds to CE Video Formats)"),
        DisplayName("Overscan/Underscan Behavior (S_CE0)"),
        PropertyOrder(15),
        TypeConverter(typeof(
                System.ComponentModel.ExpandableObjectConverter)),
        XmlElement()
        ]
        public byte S_CE0
        {
            get
            {
                return mS_CE0;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }
    } // end of CEAVideoCapabilityDataBlock class definition
} // end of namespace ZalmeRo
