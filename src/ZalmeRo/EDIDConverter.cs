/*
 * Static helpers that turn raw EDID numbers into text and back. They scale byte sizes to
 * 1024-based units and convert the letter code in which 1 stands for 'A'. They format bytes and
 * integers as hex, decimal, binary or characters, and provide small buffer helpers for hex
 * strings, byte reversal and ASCII decoding. No method keeps state between calls.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace ZalmeRo
{
    public static class EDIDConverter
    {
        //*************************************
        public static double GetMemorySize(long nSize)
        {
            // The floor of the base-1024 logarithm picks the unit. Example: 1536 gives a log of
            // about 1.06, so unit 1 and a result of 1536 / 1024 = 1.5. Sizes must be positive for
            // the logarithm to give a unit.
            int nUnits = (int)(Math.Log(nSize, 1024));
            double dSizeInUnits = nSize / (Math.Pow(1024, nUnits));
            return dSizeInUnits;
        }

        //*************************************
        public static string GetMemorySizeString( long nSize )
        {
            string strResult = string.Empty;
            int nUnits = (int)(Math.Log(nSize, 1024));
            // Below 1024 bytes the log is under 1, so the plain byte count is printed.
            if (nUnits >= 1)
            {
                // The unit number is cast to MemoryUnit, and the enum member's name becomes the
                // unit text. Value 1 therefore has to name the first 1024 step, and each following
                // value the next one.
                MemoryUnit Unit = (MemoryUnit)nUnits;
                string strUnitText = Unit.ToString();
                // Rounded to two places and printed with F2. Example: 1536 gives "1.50" followed
                // by the name of MemoryUnit value 1.
                double dSizeInUnits = Math.Round(nSize / (Math.Pow(1024, nUnits)), 2);
                strResult = string.Format("{0:F2} {1}", dSizeInUnits, strUnitText);
            }
            else
            {
                strResult = string.Format("{0} Bytes", nSize);
            }
            return strResult;
        }

        //*************************************
        // As required by the EDIS Specificaiton
        // 'A' has a value of one in the look up-up table
        public static char EISAToASCIIChar(byte nEISAValue)
        {
            // Example: 26 gives 0x5A, which is 'Z'.
            char ch = (char)((nEISAValue + 0x41) - 1);
            return ch;
        }

        //*************************************
        public static byte ASCIICharToEISAByte(char chASCII)
        {
            // Return only the least Signigicant Byte
            byte b = (byte)((chASCII - 0x41) + 1);
            // Inverse of EISAToASCIIChar: 'C' (0x43) gives 3.
            return b;
        }

        //*************************************
        public static string DoubleToString(double dValue )
        {
            // Always three decimal places, in the current culture's number format: 1.5 gives
            // "1.500".
            string strDouble = string.Format("{0:F3}", dValue);
            return strDouble;
        }

        //*************************************
        public static string ToFormatString(byte aByte, DataFormat DataFormat)
        {
            string strFormat = string.Empty;
            switch (DataFormat)
            {
                case DataFormat.Hex_X2:
                    // Byte hex has no suffix, unlike the int overload below, which appends 'h'.
                    strFormat = string.Format("{0:X2}", aByte);
                    break;
                case DataFormat.Decimal:
                    strFormat = string.Format("{0:D}", aByte);
                    break;
                case DataFormat.Binary:
                    strFormat = ToBinaryString(aByte);
                    break;
                case DataFormat.ASSCII:
                    strFormat = ToASCIIString(aByte);
                    break;
                default:
                    strFormat = string.Format("{0:X2}", aByte);
                    break;
            }
            return strFormat;
        }

        //*************************************
        public static string ToFormatString(int nNumber, DataFormat DataFormat)
        {
            string strFormat = string.Empty;
            switch (DataFormat)
            {
                case DataFormat.Hex_X2:
                    // 255 gives "FFh". Values above 0xFF give more digits, because X2 only sets a
                    // minimum width.
                    strFormat = string.Format("{0:X2}h", nNumber);
                    break;
                case DataFormat.Decimal:
                    strFormat = string.Format("{0:D}", nNumber);
                    break;
                case DataFormat.Binary:
                    // Binary and ASCII have no int form here, so both print the decimal value.
                    strFormat = string.Format("{0:D}", nNumber);
                    break;
                case DataFormat.ASSCII:
                    strFormat = string.Format("{0:D}", nNumber);
                    break;
                default:
                    // Any format not listed gives hex without the 'h' suffix.
                    strFormat = string.Format("{0:X2}", nNumber);
                    break;
            }

            return strFormat;
        }

        //*************************************
        public static string ToBinaryString(byte aByte)
        {
            string strBinary = string.Empty;
            int number = 0;
            // Tests bits 7 down to 0, so the most significant bit comes first and the result is
            // always eight characters: 5 gives "00000101".
            for (int n = 7; n >= 0; n--)
            {
                number = (int)Math.Pow(2, n);
                if ((aByte & number) == number)
                {
                    strBinary += "1";
                }
                else
                {
                    strBinary += "0";
                }
            }
            return strBinary;
        }

        //*************************************
        public static string ToASCIIString(byte aByte)
        {
            // Convert.ToChar maps the byte to the character with the same code, 0 to 255.
            string strConverted = string.Format("{0}", Convert.ToChar(aByte));
            return strConverted;
        }

        //*************************************
        public static string ToHexString(byte[] buffer, int nByteStart, int nByteCount)
        {
            if (buffer == null || buffer.Length == 0)
            {
                return string.Empty;
            }
            int n = 1;
            string strTemp = string.Empty;
            // n counts the bytes written. The loop stops after nByteCount bytes or at the buffer
            // end, whichever comes first. Example: bytes 00 FF 10 with start 1 and count 5 give
            // "FF10".
            for( int i = nByteStart; n <= nByteCount && i < buffer.Length; ++i, ++n)
            {
                string strFormat = string.Format("{0:X2}", buffer[i]);
                strTemp += strFormat;
            }
            return strTemp;
        }

        //*************************************
        public static string[] GetHexStringArray(byte[] buffer)
        {
            string[] strArray = new string[buffer.Length];
            for (int i = 0; i < buffer.Length; ++i)
            {
                strArray[i] = string.Format("{0:X2}", buffer[i]);
            }
            return strArray;
        }

        //*************************************
        public static byte[] ReverseBytes(byte[] buffer)
        {
            // Writes into a new array and leaves the input unchanged: {1, 2, 3} gives {3, 2, 1}.
            byte[] aBuffer = new Byte[buffer.Length];
            int n = 0;
            for (int i = 0; i < buffer.Length; ++i)
            {
                n = (buffer.Length - i) - 1;
                aBuffer[n] = buffer[i];
            }
            return aBuffer;
        }

        //*************************************
        public static string BytesToASCIIString(byte[] buffer)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            // ASCIIEncoding turns any byte above 0x7F into '?'.
            string strConverted = ascii.GetString(buffer);
            return strConverted;
        }

        //*************************************
        public static int ByteToInt(byte aByte)
        {
            // Mask off sign-extended bits
            int n = (0xFF & aByte);
            return n;
        }
    }
}
