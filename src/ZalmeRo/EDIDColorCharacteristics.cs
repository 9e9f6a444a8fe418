using System;
using System.Text;
using System.Windows.Forms;
using ZalmeRo;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// EDIDColorCharacteristics
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDColorCharacteristics : EDIDSegment
    {
        /// <summary>
        /// SIZE_10_BYTES reprsents the total number of bytes that comprise the
        /// display's color characteristics
        /// </summary>
        ///
        public const int
            SIZE_10_BYTES = 10;

        /// <summary>
        /// OFFSET_0x19 reprsents the offset to the Analog & Digital Bit Encoding
        /// Data
        /// </summary>
        ///
        public const int
            OFFSET_0x19 = 0x19;

        public const int
            RedXOffset = 27;

        /// <summary>
        /// SPLIT_BITS_BIT3 to SPLIT_BITS_BIT0 name the bits of a low-order byte that hold the
        /// two least significant bits of a color coordinate (bits 3 and 2 for x, 1 and 0 for y)
        /// </summary>
        public const int
            SPLIT_BITS_BIT3 = 3,
            SPLIT_BITS_BIT2 = 2,
            SPLIT_BITS_BIT1 = 1,
            SPLIT_BITS_BIT0 = 0;

        /// <summary>
        /// strCategoryColorCharacteristics describes the Color Characteristics
        /// </summary>
        public const string
            strCategoryColorCharacteristics = "Color Characteristics";

        /// <summary>
        /// strDisplayNameRedChromaticity describes the Red Chromaticity Collection
        /// </summary>
        public const string
            strDisplayNameRedChromaticity = "Red Chromaticity";

        /// <summary>
        /// strDisplayNameRedX describes the Red X
        /// </summary>
        public const string
            strDisplayNameRedX = "Red X";

        /// <summary>
        /// strDisplayNameRedY describes the Red Y
        /// </summary>
        public const string
            strDisplayNameRedY = "Red Y";

        /// <summary>
        /// strDisplayNameGreenChromaticity describes the Green Chromaticity Collection
        /// </summary>
        public const string
            strDisplayNameGreenChromaticity = "Green Chromaticity";

        /// <summary>
        /// strDisplayNameGreenX describes the Green X
        /// </summary>
        public const string
            strDisplayNameGreenX = "Green X";

        /// <summary>
        /// strDisplayNameGreenY describes the Green Y
        /// </summary>
        public const string
            strDisplayNameGreenY = "Green Y";

        /// <summary>
        /// strDisplayNameBlueChromaticity describes the Blue Chromaticity Collection
        /// </summary>
        public const string
            strDisplayNameBlueChromaticity = "Blue Chromaticity";

        /// <summary>
        /// strDisplayNameBlueX describes the Blue X
        /// </summary>
        public const string
            strDisplayNameBlueX = "Blue X";

        /// <summary>
        /// strDisplayNameBlueY describes the Blue Y
        /// </summary>
        public const string
            strDisplayNameBlueY = "Blue Y";

        /// <summary>
        /// strDisplayNameDefaultWhitePoint describes the Default White Point Collection
        /// </summary>
        public const string
            strDisplayNameDefaultWhitePoint = "Default White Point";

        /// <summary>
        /// strDisplayNameWhiteX describes the White X
        /// </summary>
        public const string
            strDisplayNameWhiteX = "White X";

        /// <summary>
        /// strDisplayNameWhiteY describes the White Y
        /// </summary>
        public const string
            strDisplayNameWhiteY = "White Y";

        /// <summary>
        /// mRedX represents the decoded Red X value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mRedX;

        /// <summary>
        /// mRedY represents the decoded Red Y value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mRedY;

        /// <summary>
        /// mGreenX represents the decoded Green X value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mGreenX;

        /// <summary>
        /// mGreenY represents the decoded Green Y value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mGreenY;

        /// <summary>
        /// mBlueX represents the decoded Blue X value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mBlueX;

        /// <summary>
        /// mBlueY represents the decoded Blue Y value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mBlueY;

        /// <summary>
        /// mWhiteX represents the decoded White X value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mWhiteX;

        /// <summary>
        /// mWhiteY represents the decoded White Y value per the current EDID display
        /// device
        /// </summary>
        ///
        private
            double mWhiteY;

        /// <summary>
        /// mChromaticityRedList
        /// </summary>
        private
            UserCollection mChromaticityRedList;

        /// <summary>
        /// mChromaticityGreenList
        /// </summary>
        private
            UserCollection mChromaticityGreenList;

        /// <summary>
        /// mChromaticityBlueList
        /// </summary>
        private
            UserCollection mChromaticityBlueList;

        /// <summary>
        /// mChromaticityWhiteList
        /// </summary>
        private
            UserCollection mChromaticityWhiteList;

        /// <summary>
        /// Constructor
        /// </summary>
        public EDIDColorCharacteristics()
        {
            // This text is the category name used to match property grid selections to this
            // segment.
            Text = strCategoryColorCharacteristics;
        }

        /// <summary>
        /// Create
        /// </summary>
        ///
        ///	<param name= "EDIDBufferSource">
        /// Original EDID Like Block In Memory
        ///	</param>
        ///
        ///	<param name= "nBeginOffset">
        /// Offset into the EDIDBufferSource
        ///	</param>
        ///
        ///	<param name= "nBlockNumber">
        /// Sequence of the Block
        ///	</param>
        ///
        public void Create(byte[] EDIDBufferSource, int nBeginOffset,
            int nBlockNumber)
        {
            // Calls base class version of the create definition
            CreateBlock(EDIDBufferSource, nBeginOffset, SIZE_10_BYTES, nBlockNumber);

            // Temp EDID Strucutre Variables
            byte
                EDID_0x19_0xX7_0xX6_0xX5_0xX4,
                EDID_0x1A_0xX7_0xX6_0xX5_0xX4,
                byRedX,
                byRedY,
                GREENX,
                GREENY,
                BLUEX,
                BLUEY,
                WHITEX,
                WHITEY;

            // The first two bytes hold the two low-order bits of every coordinate, packed two bits
            // per coordinate: red and green in byte 0, blue and white in byte 1.
            EDID_0x19_0xX7_0xX6_0xX5_0xX4 = GetByte( 0 );
            EDID_0x1A_0xX7_0xX6_0xX5_0xX4 = GetByte( 1 );

            // Bytes 2 to 9 hold the upper eight bits of each 10-bit coordinate, in the order red
            // x, red y, green x, green y, blue x, blue y, white x, white y.
            byRedX = GetByte( 2 );
            byRedY = GetByte( 3 );
            GREENX = GetByte( 4 );
            GREENY = GetByte( 5 );
            BLUEX = GetByte( 6 );
            BLUEY = GetByte( 7 );
            WHITEX = GetByte( 8 );
            WHITEY = GetByte( 9 );

            // Calculates the respective color values...
            double nValue1 = DecodeColor(byRedX,
                EDID_0x19_0xX7_0xX6_0xX5_0xX4 , 7,6);
            // Rounded to three places for display; for example an upper byte of 0xA0 with both low
            // bits clear gives 0.625.
            mRedX = Math.Round(nValue1, 3);

            // Calculates the respective color values...
            double nValue2 = DecodeColor(byRedY,
                EDID_0x19_0xX7_0xX6_0xX5_0xX4 , 5,4);
            // Red y takes its low bits from bits 5 and 4 of byte 0.
            mRedY = Math.Round(nValue2, 3);

            // Calculates the respective color values...
            double nValue3 = DecodeColor(GREENX,
                EDID_0x19_0xX7_0xX6_0xX5_0xX4 , 3,2);
            // Green x takes its low bits from bits 3 and 2 of byte 0.
            mGreenX = Math.Round(nValue3, 3);

            // Calculates the respective color values...
            double nValue4 = DecodeColor(GREENY,
                EDID_0x19_0xX7_0xX6_0xX5_0xX4 , 1,0);
            // Green y takes its low bits from bits 1 and 0 of byte 0.
            mGreenY = Math.Round(nValue4, 3);

            // Calculates the respective color values...
            double nValue5 = DecodeColor(BLUEX,
                EDID_0x1A_0xX7_0xX6_0xX5_0xX4 , 7,6);
            // Blue and white take their low bits from byte 1, in the same bit pairs that red and
            // green use in byte 0.
            mBlueX = Math.Round(nValue5, 3);

            // Calculates the respective color values...
            double nValue6 = DecodeColor(BLUEY,
                EDID_0x1A_0xX7_0xX6_0xX5_0xX4 , 5,4);
            mBlueY = Math.Round(nValue6, 3);

            // Calculates the respective color values...
            double nValue7 = DecodeColor(WHITEX,
                EDID_0x1A_0xX7_0xX6_0xX5_0xX4 , 3,2);
            mWhiteX = Math.Round(nValue7, 3);

            // Calculates the respective color values...
            double nValue8 = DecodeColor(WHITEY,
                EDID_0x1A_0xX7_0xX6_0xX5_0xX4 , 1,0);
            // White y uses bits 1 and 0 of byte 1, the last pair.
            mWhiteY = Math.Round(nValue8, 3);

            ///////////////////////////////////////////////////////////////////////////
            ////////////////////// Sorts the Primary Color Collections ////////////////
            ///////////////////////////////////////////////////////////////////////////
            // Initializes the Red Chromaticities Collection of EDIDChromaticity items
            mChromaticityRedList = new UserCollection();

            // Temp Variable
            EDIDChromaticity theChromaticity = new EDIDChromaticity();

            // Now sort each item...
            theChromaticity.ChromaticityName = strDisplayNameRedX;
            // Each list holds an x entry then a y entry; the property grid shows them in insertion
            // order.
            theChromaticity.ChromaticityValue = mRedX;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityRedList.Add(theChromaticity);

            // Now sort each item...
            theChromaticity = new EDIDChromaticity();
            // A new instance is needed for each entry because the list stores references, and
            // reusing one would overwrite the x entry.
            theChromaticity.ChromaticityName = strDisplayNameRedY;
            theChromaticity.ChromaticityValue = mRedY;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityRedList.Add(theChromaticity);

            ///////////////////////////////////////////////////////////////////////////
            ////////////////////// Sorts the Green Color Collections //////////////////
            ///////////////////////////////////////////////////////////////////////////

            // Initializes the Green Chromaticities Collection of EDIDChromaticity items
            mChromaticityGreenList = new UserCollection();

            // Now sort each item...
            theChromaticity = new EDIDChromaticity();
            theChromaticity.ChromaticityName = strDisplayNameGreenX;
            theChromaticity.ChromaticityValue = mGreenX;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityGreenList.Add(theChromaticity);

            // Now sort each item...
            theChromaticity = new EDIDChromaticity();
            theChromaticity.ChromaticityName = strDisplayNameGreenY;
            theChromaticity.ChromaticityValue = mGreenY;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityGreenList.Add(theChromaticity);

            ///////////////////////////////////////////////////////////////////////////
            ////////////////////// Sorts the Blue Color Collections ///////////////////
            ///////////////////////////////////////////////////////////////////////////

            // Initializes the Blue Chromaticities Collection of EDIDChromaticity items
            mChromaticityBlueList = new UserCollection();

            // Now sort each item...
            theChromaticity = new EDIDChromaticity();
            theChromaticity.ChromaticityName = strDisplayNameBlueX;
            theChromaticity.ChromaticityValue = mBlueX;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityBlueList.Add(theChromaticity);

            // Now sort each item...
            theChromaticity = new EDIDChromaticity();
            theChromaticity.ChromaticityName = strDisplayNameBlueY;
            theChromaticity.ChromaticityValue = mBlueY;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityBlueList.Add(theChromaticity);

            ///////////////////////////////////////////////////////////////////////////
            ////////////////////// Sorts the White Color Collections //////////////////
            ///////////////////////////////////////////////////////////////////////////

            // Initializes the White Chromaticities Collection of EDIDChromaticity items
            mChromaticityWhiteList = new UserCollection();

            // Now sort each item...
            theChromaticity = new EDIDChromaticity();
            theChromaticity.ChromaticityName = strDisplayNameWhiteX;
            theChromaticity.ChromaticityValue = mWhiteX;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityWhiteList.Add(theChromaticity);

            // Now sort each item...
            theChromaticity = new EDIDChromaticity();
            theChromaticity.ChromaticityName = strDisplayNameWhiteY;
            theChromaticity.ChromaticityValue = mWhiteY;

            // Now add this Chromaticity to the Chromaticity Collection...
            mChromaticityWhiteList.Add(theChromaticity);
        }

        /// <summary>
        /// If the user is working with the VisibleData() Cell HEX Form, then
        /// this method sets the label to the respective member name. In this case,
        /// the member name for any selected Cell is strVisibleDataLabel
        /// </summary>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            // Calls the base class version of this method...
            base.SetSelectedInfo(selectedInfo);

            // Test for Offset 0x19..
            if( selectedInfo.SelectedCellNumber == OFFSET_0x19)
            {
                // Cell 0x19 is the first low-bits byte, shared by red and green, and is labeled
                // with the first field it serves.
                SelectedInfo.SelectedLabel = strDisplayNameRedX;
            }

            // Test for Offset 0x1A..
            if( selectedInfo.SelectedCellNumber == 0x1A)
            {
                // Cell 0x1A is the second low-bits byte, shared by blue and white, and is labeled
                // with the first field it serves.
                SelectedInfo.SelectedLabel = strDisplayNameBlueX;
            }

            // Test for Offset RedXOffset..
            if( selectedInfo.SelectedCellNumber == RedXOffset)
            {
                // RedXOffset is 27 (0x1B), the red x upper byte. These tests use absolute cell
                // numbers, so they assume the segment begins at 0x19.
                SelectedInfo.SelectedLabel = strDisplayNameRedX;
            }

            // Test for Offset 28..
            if( selectedInfo.SelectedCellNumber == 28)
            {
                // Cells 28 to 34 follow in the same order as bytes 3 to 9 read in Create.
                SelectedInfo.SelectedLabel = strDisplayNameRedY;
            }

            // Test for Offset 29..
            if( selectedInfo.SelectedCellNumber == 29)
            {
                SelectedInfo.SelectedLabel = strDisplayNameGreenX;
            }

            // Test for Offset 30..
            if( selectedInfo.SelectedCellNumber == 30)
            {
                SelectedInfo.SelectedLabel = strDisplayNameGreenY;
            }

            // Test for Offset 31..
            if( selectedInfo.SelectedCellNumber == 31)
            {
                SelectedInfo.SelectedLabel = strDisplayNameBlueX;
            }

            // Test for Offset 32..
            if( selectedInfo.SelectedCellNumber == 32)
            {
                SelectedInfo.SelectedLabel = strDisplayNameBlueY;
            }

            // Test for Offset 33..
            if( selectedInfo.SelectedCellNumber == 33)
            {
                SelectedInfo.SelectedLabel = strDisplayNameWhiteX;
            }

            // Test for Offset 34..
            if( selectedInfo.SelectedCellNumber == 34)
            {
                SelectedInfo.SelectedLabel = strDisplayNameWhiteY;
            }
        }

        /// <summary>
        /// UpdateSelectedInfo
        ///
        /// acts upon the e.Label selected
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo,
            SelectedGridItemChangedEventArgs e)
        {
            // Calls the base class version of this method
            base.UpdateSelectedInfo(selectedInfo, e);

            // Select Offset 0x19 and Offset 0x1A?
            if (FindDisplayName(e, strDisplayNameRedChromaticity))
            {
                // Selecting a colour group highlights its shared low-bits byte plus both of its
                // upper bytes.
                UpdateSelectedCells(BeginOffset, 1);

                AppendSelectedCells(BeginOffset +2, 2);
            }

            // Select Offset 0x19?
            else if (FindDisplayName(e, strDisplayNameRedX))
            {
                // A single coordinate needs both its low-bits byte and its own upper byte, because
                // its value spans the two.
                UpdateSelectedCells(BeginOffset, 1);

                AppendSelectedCells(BeginOffset +2, 1);
            }

            // Select Offset 0x1A?
            else if (FindDisplayName(e, strDisplayNameRedY))
            {
                UpdateSelectedCells(BeginOffset, 1);

                AppendSelectedCells(BeginOffset +3, 1);
            }

            // Select Offset 0x1B and Offset 0x1C?
            else if (FindDisplayName(e, strDisplayNameGreenChromaticity))
            {
                UpdateSelectedCells(BeginOffset, 1);

                AppendSelectedCells(BeginOffset +4, 2);
            }

            // Select Offset 0x1B?
            else if (FindDisplayName(e, strDisplayNameGreenX))
            {
                UpdateSelectedCells(BeginOffset, 1);

                AppendSelectedCells(BeginOffset +4, 1);
            }

            // Select Offset 0x1C?
            else if (FindDisplayName(e, strDisplayNameGreenY))
            {
                UpdateSelectedCells(BeginOffset, 1);

                AppendSelectedCells(BeginOffset +5, 1);
            }

            // Select Offset 0x1D and Offset 0x1E?
            else if (FindDisplayName(e, strDisplayNameBlueChromaticity))
            {
                // Blue and white take their low bits from the second low-bits byte, so selection
                // starts at BeginOffset + 1.
                UpdateSelectedCells(BeginOffset +1, 1);

                AppendSelectedCells(BeginOffset +6, 2);
            }

            // Select Offset 0x1D?
            else if (FindDisplayName(e, strDisplayNameBlueX))
            {
                UpdateSelectedCells(BeginOffset +1, 1);

                AppendSelectedCells(BeginOffset +6, 1);
            }

            // Select Offset 0x1E?
            else if (FindDisplayName(e, strDisplayNameBlueY))
            {
                UpdateSelectedCells(BeginOffset +1, 1);

                AppendSelectedCells(BeginOffset +7, 1);
            }

            // Select Offset 0x1F and Offset 0x20?
            else if (FindDisplayName(e, strDisplayNameDefaultWhitePoint))
            {
                UpdateSelectedCells(BeginOffset +1, 1);

                AppendSelectedCells(BeginOffset +8, 2);
            }

            // Select Offset 0x1F?
            else if (FindDisplayName(e, strDisplayNameWhiteX))
            {
                UpdateSelectedCells(BeginOffset +1, 1);

                AppendSelectedCells(BeginOffset +8, 1);
            }

            // Select Offset 0x20?
            else if (FindDisplayName(e, strDisplayNameWhiteY))
            {
                UpdateSelectedCells(BeginOffset +1, 1);

                AppendSelectedCells(BeginOffset +9, 1);
            }
        }

        /// <summary>
        /// DecodeColor
        /// </summary>
        ///
        ///	<param name= "bColorByte">
        /// Color Data
        ///	</param>
        public static double DecodeColor(byte bColorByte,
            byte bLowerBitByte, int nX1, int nX0)
        {
            // Required Return Value
            double nRValue = 0;

            // Mask the Data Value
            int nBitMask = bColorByte;

            // Examines each bit of the color byte, most significant first...
            for (int nBit=1; nBit <=8; nBit++)
            {
                // Each set bit n of the upper byte, counting 1 from the most significant, adds
                // 2^-n, which is the same as byte / 256.
                if ((nBitMask &
                        (int)Math.Pow(2, 8 - nBit)) !=0 )
                {
                    // Example: 0x80 adds 2^-1 = 0.5, and 0xFF sums to 255/256.
                    nRValue += Math.Pow(2, -nBit);
                }
            }

            //  Examines bit position X1 if bit is set, increment ColorValue with 2 raised to -9
            if ( EDIDCalculator.IsBitSet(bLowerBitByte ,nX1 ))
            {
                // The two low-order bits extend the byte to 10 bits; nX1 holds the higher of the
                // two and is worth 2^-9.
                nRValue += Math.Pow(2, -9);
            }

            //  Examines bit position X0 if bit is set, increment ColorValue with 2 raised to -10
            if (EDIDCalculator.IsBitSet(bLowerBitByte, nX0))
            {
                // The full range is 0 to 1023/1024, so the result is always below 1.0.
                nRValue += Math.Pow(2, -10);
            }

            return nRValue;
        }

        /// <summary>
        /// RedX Property
        /// </summary>
        [Browsable(false)]
        public double RedX
        {
            get
            {
                return mRedX;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        /// <summary>
        /// RedY Property
        /// </summary>
        [Browsable(false)]
        public double RedY
        {
            get
            {
                return mRedY;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        [Browsable(false)]
        public double GreenX
        {
            get
            {
                return mGreenX;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        [Browsable(false)]
        public double GreenY
        {
            get
            {
                return mGreenY;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        [Browsable(false)]
        public double BlueX
        {
            get
            {
                return mBlueX;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        [Browsable(false)]
        public double BlueY
        {
            get
            {
                return mBlueY;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        [Browsable(false)]
        public double WhiteX
        {
            get
            {
                return mWhiteX;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        [Browsable(false)]
        public double WhiteY
        {
            get
            {
                return mWhiteY;
            }

            set
            {
                // Should never set this property that describes an EDID...
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        ///////////////////////// Red Properties ///////////////////////////////////
        /////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// ChromaticityRedList Property
        /// </summary>
        [
        Browsable(true),
        Category("Color Characteristics"),
        PropertyOrder(0),
        DisplayName("Red Chromaticity"),
        XmlElement(),
        TypeConverter(typeof(UserCollectionConverter)),
        Editor(typeof(ActionsEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public UserCollection ChromaticityRedList
        {
            get
            {
                return mChromaticityRedList;
            }
            set
            {
                // This setter is kept so the collection editor and XML deserialization can replace
                // the list.
                mChromaticityRedList = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        /////////////////////////// Green Properties //////////////////////////////////
        /////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// ChromaticityGreenList Property
        /// </summary>
        [
        Browsable(true),
        Category("Color Characteristics"),
        PropertyOrder(2),
        DisplayName("Green Chromaticity"),
        XmlElement(),
        TypeConverter(typeof(UserCollectionConverter)),
        Editor(typeof(ActionsEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public UserCollection ChromaticityGreenList
        {
            get
            {
                return mChromaticityGreenList;
            }
            set
            {
                mChromaticityGreenList = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        //////////////////////////// Blue Properties //////////////////////////////////
        /////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// ChromaticityBlueList Property
        /// </summary>
        [
        Browsable(true),
        Category("Color Characteristics"),
        PropertyOrder(4),
        DisplayName("Blue Chromaticity"),
        XmlElement(),
        TypeConverter(typeof(UserCollectionConverter)),
        Editor(typeof(ActionsEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public UserCollection ChromaticityBlueList
        {
            get
            {
                return mChromaticityBlueList;
            }
            set
            {
                mChromaticityBlueList = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        //////////////////////////// White Default Point Properties //////////////////
        /////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// ChromaticityWhiteList Property
        /// </summary>
        [
        Browsable(true),
        Category("Color Characteristics"),
        PropertyOrder(6),
        DisplayName("Default White Point"),
        XmlElement(),
        TypeConverter(typeof(UserCollectionConverter)),
        Editor(typeof(ActionsEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public UserCollection ChromaticityWhiteList
        {
            get
            {
                return mChromaticityWhiteList;
            }
            set
            {
                mChromaticityWhiteList = value;
            }
        }
    } // End of EDIDColorCharacteristics class definition
} // End of Namespace ZalmeRo
