/*
 * Decodes the 10-byte vendor and product identification section of an EDID, bytes 0x08 to 0x11,
 * into a manufacturer code, product code, serial number, week and year, and shows them in a
 * property grid. Create sets up the block through the inherited CreateBlock, then fills the five
 * fields by calling the Decode methods, which read the buffer at the EDID-wide offset constants.
 * The Encode methods write single fields back into EDIDBuffer without refreshing the decoded
 * fields. The static IsValid checks match the formats the decoders produce. SetSelectedInfo and
 * UpdateSelectedInfo map between grid cells and property rows using the same offsets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDVendorProductID: EDIDSegment
    {
        #region Constants
               
        /// <summary>
        /// The block spans 0x08 to 0x11: a 2-byte manufacturer, 2-byte product code, 4-byte serial,
        /// 1-byte week and 1-byte year make the 10 bytes.
        /// </summary>
        public const int BLOCK_OFFSET_0x08 = 0x08;      
        public const int BLOCK_SIZE_10_BYTES = 10;

        public const int MANUFACTURER_NAME_OFFSET_0x08 = 0x08;
        public const int MANUFACTURER_NAME_SIZE_2_BYTES = 2;

        public const int IDPRODUCT_CODE_OFFSET_0x0A = 0x0A;
        public const int IDPRODUCT_CODE_SIZE_2_BYTES = 2;

        public const int IDSERIAL_NUMBER_OFFSET_0x0C = 0x0C;
        public const int IDSERIAL_NUMBER_SIZE_4_BYTES = 4;

        public const int WEEK_MANUFACTURE_OFFESET_0x10 = 0x10;
        public const int WEEK_MANUFACTOR_SIZE_1_BYTE = 1;

        public const int YearOfManufactureOffset = 0x11;
        public const int YearOfManufactureBufferSize = 1;
        /// <summary>
        /// The year byte counts from 1990, so a stored 26 means 2016.
        /// </summary>
        public const int YEAR_START_1990 = 1990;
        /// <summary>
        /// Returned as the serial number when any serial byte equals 0x01, and accepted by
        /// IsValidSerialNumber.
        /// </summary>
        public const string NA = "N/A";
        public const string strCategoryVendorProductID      = "Vendor / Product Identification";
        public const string strDisplayNameIDManufacturer    = "ID Manufacturer Name";
        public const string strDisplayNameIDProductCode     = "ID Product Code";
        public const string strDisplayNameSerialNumber      = "Serial Number";
        public const string strDisplayNameWeekOfManufacture = "Week of Manufacture";
        public const string strDisplayNameYearOfManufacture = "Year of Manufacture";
        #endregion

        #region Member Variables

        string mIDManufacturerName;

        string mIDProductCode;

        string mIDSerialNumber;

        /// <summary>
        /// Week and year hold the decoded numbers, and the year already includes the 1990 base.
        /// </summary>
        int mWeekOfManufacture = 0;
        
        int mYearOfManufacture = 0;

        #endregion

        #region Constructors

        public EDIDVendorProductID()
        {

        }
        
        #endregion

        #region Public Methods
        /// <summary>
        /// The block size is fixed at 10 bytes whatever the caller holds. The five fields are
        /// decoded only here, so they reflect the buffer as it was at this call.
        /// </summary>
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            CreateBlock(EDIDBufferSource, nBeginOffset, BLOCK_SIZE_10_BYTES, nBlockNumber);

            mIDManufacturerName = DecodeIDManufacturerName();
            mIDProductCode = DecodeIDProductCode();
            mIDSerialNumber = Decode32BitsIDSerialNumber();
            mWeekOfManufacture = DecodeWeekOfManufacture();
            mYearOfManufacture = DecodeYearOfManufacture();
        }
        #endregion
      
        #region Public Methods - GridViewExpandSelectedItem

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // Bands are tested in ascending order, so each test needs only an upper bound. Cell
            // 0x0D fails the first two tests (below 0x0A, below 0x0C) and is labelled Serial
            // Number. Cells past EndOffset get no label from this method.
            if (selectedInfo.SelectedCellNumber < (MANUFACTURER_NAME_OFFSET_0x08 + MANUFACTURER_NAME_SIZE_2_BYTES))
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameIDManufacturer;
            }
            else if (selectedInfo.SelectedCellNumber < IDSERIAL_NUMBER_OFFSET_0x0C)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameIDProductCode;
            }
            else if (selectedInfo.SelectedCellNumber < WEEK_MANUFACTURE_OFFESET_0x10)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameSerialNumber;
            }
            else if (selectedInfo.SelectedCellNumber < YearOfManufactureOffset)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameWeekOfManufacture;
            }
            else if (selectedInfo.SelectedCellNumber <= EndOffset)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameYearOfManufacture;
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            if (FindCategory(e, strCategoryVendorProductID))
            {
                // Each row highlights the cells its decoder reads; for example, Serial Number
                // marks 0x0C to 0x0F. Rows not matched here set no cells in this method.
                if (FindDisplayName(e, strDisplayNameIDProductCode))
                {
                    UpdateSelectedCells(IDPRODUCT_CODE_OFFSET_0x0A, IDPRODUCT_CODE_SIZE_2_BYTES);
                }
                else if (FindDisplayName(e, strDisplayNameIDManufacturer))
                {
                    UpdateSelectedCells(MANUFACTURER_NAME_OFFSET_0x08, MANUFACTURER_NAME_SIZE_2_BYTES);
                }
                else if (FindDisplayName(e, strDisplayNameSerialNumber))
                {
                    UpdateSelectedCells(IDSERIAL_NUMBER_OFFSET_0x0C, IDSERIAL_NUMBER_SIZE_4_BYTES);
                }
                else if (FindDisplayName(e, strDisplayNameWeekOfManufacture))
                {
                    UpdateSelectedCells(WEEK_MANUFACTURE_OFFESET_0x10, WEEK_MANUFACTOR_SIZE_1_BYTE);
                }
                else if (FindDisplayName(e, strDisplayNameYearOfManufacture))
                {
                    UpdateSelectedCells(YearOfManufactureOffset, YearOfManufactureBufferSize);
                }
            }

        }
        #endregion

        #region Public Methods - Decode Encode

        /// <summary>
        /// Three 5-bit codes are packed across two bytes: bits 6-2 of byte 0; bits 1-0 of byte 0
        /// joined with bits 7-5 of byte 1; and bits 4-0 of byte 1. Bit 7 of byte 0 is masked off.
        /// For bytes 0x10 0xAC the codes are 4, 5 and 12, and EDIDConverter.EISAToASCIIChar turns
        /// each code into a character.
        /// </summary>
        public string DecodeIDManufacturerName()
        {

            byte[] IDManufacturerBuffer = ReadBuffer(MANUFACTURER_NAME_OFFSET_0x08, MANUFACTURER_NAME_SIZE_2_BYTES);

            int nFirstBit = (IDManufacturerBuffer[0] & 0x7F) >> 2;

            int nReadBufferFirstBit = (IDManufacturerBuffer[0] & 0x03) << 3;
            int nReadBufferSecondBit = (IDManufacturerBuffer[1] & 0xE0) >> 5;
            int nSecondBit = nReadBufferFirstBit | nReadBufferSecondBit;

            int nThirdBit = IDManufacturerBuffer[1] & 0x1F;

            char chFirstBit = EDIDConverter.EISAToASCIIChar((byte)nFirstBit);
            char chfSecondBit = EDIDConverter.EISAToASCIIChar((byte)nSecondBit);
            char chThirdBit = EDIDConverter.EISAToASCIIChar((byte)nThirdBit);

            string strDecodedName = string.Format("{0}{1}{2}", chFirstBit, chfSecondBit, chThirdBit);

            return strDecodedName;
        }

        /// <summary>
        /// Packs the codes the way DecodeIDManufacturerName unpacks them. The first code goes to
        /// bits 6-2 of byte 0; the second code's top two bits go to bits 1-0 and its low three bits
        /// to bits 7-5 of byte 1; the third code goes to bits 4-0. The string needs at least three
        /// characters, and each code must fit in 5 bits or it spills into another field's bits.
        /// </summary>
        public void EncodeIDManufacturerName(string strManufactureName)
        {
            ReadBuffer(MANUFACTURER_NAME_OFFSET_0x08, MANUFACTURER_NAME_SIZE_2_BYTES);

            byte byFirst = EDIDConverter.ASCIICharToEISAByte(strManufactureName[0]);
            byFirst = (byte)(byFirst << 2);
              
            byte bySecond = EDIDConverter.ASCIICharToEISAByte(strManufactureName[1]);
            byte byteFirstBit = (byte)(bySecond >> 3);

            byte byteI = (byte)(byFirst | byteFirstBit);
            
            byte byteSecondBit = (byte)(bySecond << 5);

            byte byThird = EDIDConverter.ASCIICharToEISAByte(strManufactureName[2]);
           
            byte byteII = (byte)(byteSecondBit | byThird);

            // Writes straight into EDIDBuffer at 0x08 and 0x09, so ManufactureID keeps its old
            // value until Create runs again.
            Buffer.SetByte(EDIDBuffer, MANUFACTURER_NAME_OFFSET_0x08, byteI);
            Buffer.SetByte(EDIDBuffer, MANUFACTURER_NAME_OFFSET_0x08 + 1, byteII);
        }

        
        /// <summary>
        /// The two bytes pass through EDIDConverter.ReverseBytes before EDIDConverter.ToHexString
        /// formats them.
        /// </summary>
        public string DecodeIDProductCode()
        {
            byte[] IDProductCodeBuffer = ReadBuffer(IDPRODUCT_CODE_OFFSET_0x0A, IDPRODUCT_CODE_SIZE_2_BYTES);
            byte[] ReverseBuffer = EDIDConverter.ReverseBytes(IDProductCodeBuffer);
            string strProductCode = EDIDConverter.ToHexString(ReverseBuffer, 0, ReverseBuffer.Length);

            return strProductCode;
        }

        public string Decode32BitsIDSerialNumber()
        {
            string strVal = string.Empty;

            byte[] SerialNumberBuffer = ReadBuffer(IDSERIAL_NUMBER_OFFSET_0x0C, IDSERIAL_NUMBER_SIZE_4_BYTES);

            // A buffer that EDID.IsBlankDataBlock reports as blank decodes to "0". This test comes
            // before the 0x01 test, so such a buffer never shows N/A.
            if (EDID.IsBlankDataBlock(SerialNumberBuffer))
            {
                strVal = "0";
                return strVal;
            }

            List<byte> bySpecialCharacter = new List<byte> ();

            if (SerialNumberBuffer != null && SerialNumberBuffer.Length > 0)
            {
                // A single 0x01 byte makes the whole serial N/A; the list is only used for its
                // count.
                for (int i = 0; i < SerialNumberBuffer.Length; i++)
                {
                    if (SerialNumberBuffer[i] == 0x01)
                    {
                        bySpecialCharacter.Add(SerialNumberBuffer[i]);
                    }
                }

                if (bySpecialCharacter.Count > 0)
                {
                    strVal = NA;
                }
                else
                {
                    // Otherwise the four bytes, after EDIDConverter.ReverseBytes, are read as
                    // ASCII text with one character per byte, and ASCIIEncoding turns bytes above
                    // 0x7F into '?'.
                    byte[] ReverseBuffer = EDIDConverter.ReverseBytes(SerialNumberBuffer);

                    System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                    strVal = asciiEncoding.GetString(
                             ReverseBuffer, 0, ReverseBuffer.Length);
                }
            }

            return strVal;

        }

        public int DecodeWeekOfManufacture()
        {
            byte[] WeekManufactureBuffer = ReadBuffer(WEEK_MANUFACTURE_OFFESET_0x10, WEEK_MANUFACTOR_SIZE_1_BYTE);
            byte byWeekofManufacture = WeekManufactureBuffer[0];
            // The raw byte is returned as it is, 0 to 255, with no check against
            // IsValidWeekManuFacture.
            int nWeekofManufacture = byWeekofManufacture;

            return nWeekofManufacture;
        }

        public void EncodeWeekOfManufacture(WeekOfManufacture weekManufacture)
        {
            // The enum's numeric value is written as the byte; IsValidWeekManuFacture limits it to
            // 0 to 53.
            byte byteWeekOfManufacture = (byte)weekManufacture;
            Buffer.SetByte(EDIDBuffer, WEEK_MANUFACTURE_OFFESET_0x10, byteWeekOfManufacture);
        }

        public int DecodeYearOfManufacture()
        {
            byte[] YearManufactureBuffer = ReadBuffer(YearOfManufactureOffset, YearOfManufactureBufferSize);
            // A stored 0x1A (26) gives 2016.
            int nYearManuFactor = YearManufactureBuffer[0] + YEAR_START_1990;

            return nYearManuFactor;
        }

        public void EncodeYearOfManufacture(YearOfManufacture yearOfManufacture)
        {
           
            // Reverses the decode, so 2016 minus 1990 stores 26. Run IsValidYearManufacture first,
            // since years outside its range do not fit the byte.
            byte byteYearOfManufacture = (byte)((int)yearOfManufacture - YEAR_START_1990);
            Buffer.SetByte(EDIDBuffer, YearOfManufactureOffset, byteYearOfManufacture);
        }

        #endregion

        #region Public Methods - Static
        public static bool IsValidWeekManuFacture(WeekOfManufacture weekManufacture)
        {
            int nWeekManufacture = (int)weekManufacture;
            // 0 through 53 inclusive pass.
            if (nWeekManufacture < 0 || nWeekManufacture > 53)
            {
                return false;
            }

            return true;
        }

        public static bool IsValidYearManufacture(YearOfManufacture yearOfManufacture)
        {
            int nYearOfManufacture = (int)yearOfManufacture;
            // Only 1990–2245 fit the byte that stores the year.
            if (nYearOfManufacture < YEAR_START_1990 || nYearOfManufacture > YEAR_START_1990 + 255)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Public Properties

        public static bool IsValidSerialNumber(string strSerialNumber)
        {
            // N/A is accepted because Decode32BitsIDSerialNumber can produce it. Any other value
            // must be exactly four characters, one per serial byte.
            if (strSerialNumber == NA)
            {
                return true;
            }
            else if (String.IsNullOrEmpty(strSerialNumber) || strSerialNumber.Length != IDSERIAL_NUMBER_SIZE_4_BYTES)
            {
                return false;
            }
            return true;
        }
       
        public static bool IsValidManufacturerName(string strManufacturerName)
        {
            // Exactly three characters, one for each 5-bit code that EncodeIDManufacturerName
            // packs into the two bytes.
            if (String.IsNullOrEmpty(strManufacturerName) || strManufacturerName.Length != MANUFACTURER_NAME_SIZE_2_BYTES + 1)
            {
                return false;
            }

            return true;
        }
        public static bool IsValidIDProductCode(string strIDProductCode)
        {
            // Two hex digits a byte, as DecodeIDProductCode gives it.
            if (String.IsNullOrEmpty(strIDProductCode) || strIDProductCode.Length != IDPRODUCT_CODE_SIZE_2_BYTES * 2)
            {
                return false;
            }

            return true;
        }
      
      
        #endregion

        #region Public Properties

        /// <summary>
        /// The getters return the values decoded by Create and the empty setters drop grid edits;
        /// in this class only the Encode methods write to the buffer.
        /// </summary>
        [XmlElement()]
        [TypeConverter(typeof(ArrayConverter))]
        [Category(EDIDVendorProductID.strCategoryVendorProductID)]
        [PropertyOrder(0)]
        [DisplayName(strDisplayNameIDManufacturer)]
        [Description("Size: 2 Bytes , Offset: 08h-09h")]
        public string ManufactureID
        {
            get { return mIDManufacturerName; }
            set { }
        }

        [XmlElement()]
        [TypeConverter(typeof(ArrayConverter))]
        [PropertyOrder(1)]
        [DisplayName(strDisplayNameIDProductCode)]
        [Category(EDIDVendorProductID.strCategoryVendorProductID)]
        [Description("Size: 2 Bytes, Offset: 09h-0Ah")]
        public string IDProductCode
        {
            get { return mIDProductCode; }
            set { }
        }

        [XmlElement()]
        [TypeConverter(typeof(ArrayConverter))]
        [Description("The 32-bit Serial Number (Size: 4 Bytes , Offset: 0Bh-0Eh)")]
        [PropertyOrder(2)]
        [DisplayName(strDisplayNameSerialNumber)]
        [Category(EDIDVendorProductID.strCategoryVendorProductID)]
        public string SerialNumber
        {
            get { return mIDSerialNumber; }
            set { }
        }

        [DisplayName(strDisplayNameWeekOfManufacture)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category(EDIDVendorProductID.strCategoryVendorProductID)]
        [Description("Size: 1 Byte, Offset: 10h")]
        [XmlElement()]
        [PropertyOrder(3)]
        public int WeekOfManufacture
        {
            get { return mWeekOfManufacture; }
            set { }
        }

        [XmlElement()]
        [DisplayName(strDisplayNameYearOfManufacture)]
        [Description("Size: 1 Byte, Offset: 10h")]
        [PropertyOrder(4)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category(EDIDVendorProductID.strCategoryVendorProductID)]
        public int YearOfManufacture
        {
            get { return mYearOfManufacture; }
            set { }
        }

        #endregion
    }

}
