/*
 * Static bit and arithmetic helpers for EDID fields: single-bit tests and masks, splitting and
 * joining bytes and nibbles, and an inclusive range check. No state is shared; each method works
 * only on its arguments.
 */
using System;

namespace ZalmeRo
{
    public class EDIDCalculator
    {


        /// <summary>
        /// Integer division truncates, so 148,500,000 / (1920 × 1080) gives 71, not 71.6. A zero
        /// pixel or line count throws DivideByZeroException.
        /// </summary>
        public static int VerticalFrequency(int nPixelClock, int nHorizontalActivePixels, int nVerticalActiveLines)
        {
            int nVerticalFrequency = nPixelClock / (nHorizontalActivePixels * nVerticalActiveLines);

            return nVerticalFrequency;
        }


        /// <summary>
        /// The mask is 2^n, so n must be 0 to 7. Bit 3 of 0x0C counts as set because 0x08 &amp;
        /// 0x0C equals 0x08.
        /// </summary>
        public static bool IsBitSet(byte byteInput, int nBitNumber)
        {
            byte mask = (byte)Math.Pow(2, nBitNumber);

            bool bln = ((mask & byteInput) == mask);

            return bln;
        }

        /// <summary>
        /// 255 minus 2^n keeps every bit but n: for n = 3 the mask is 0xF7, so 0xFF becomes 0xF7.
        /// </summary>
        public static byte ClearBit(byte byteInput, int nBitNumber)
        {
            byte mask = (byte)(255 - Math.Pow(2, nBitNumber));
            byte byteOutput = (byte)(mask & byteInput);

            return byteOutput;
        }

        /// <summary>
        /// For 0x1234, GetLSBByte0 gives 0x34 and GetLSBByte1 gives 0x12, and
        /// GetLSB16BitsValue(0x34, 0x12) joins them back into 0x1234.
        /// </summary>
        public static byte GetLSBByte0(int nInputNunmber)
        {
            byte bytLSB = (byte)(nInputNunmber & 0x00FF);

            return bytLSB;
        }

        public static byte GetLSBByte1(int nInputNunmber)
        {
            byte bytLSB = (byte)((nInputNunmber & 0xFF00) >> 8);

            return bytLSB;
        }



        // Gets the lower Nibble of the Byte
        public static byte GetLowerNibble(byte byteInput)
        {
            // 0xA5 gives 0x05 here and 0x0A from GetUpperNibble.
            byte LSB = (byte)(byteInput & 0x0F);

            return LSB;
        }

        // Gets the Upper Nibble of the Byte
        public static byte GetUpperNibble(byte byteInput)
        {
            byte MSB = (byte)((byteInput & 0xF0) >> 4);

            return MSB;
        }

        /// <summary>
        /// Moves the lower nibble up and drops the upper one: 0xA5 gives 0x50.
        /// </summary>
        public static byte ShiftToUpperNibble(byte byteInput)
        {
            byte MSN = (byte)((byteInput) << 4);

            return MSN;
        }

        public static UInt16 GetLSB16BitsValue(byte bLSBByte0, byte bLSBByte1)
        {
            UInt16 nLSB16Bits = (UInt16)((bLSBByte1 << 8) | (bLSBByte0));

            return nLSB16Bits;
        }

        public static byte GetBitmaskedValue(byte bInputByte, byte bMaskValue)
        {
            byte bMasked = (byte)(bInputByte & bMaskValue);

            return bMasked;
        }

        public static byte LSB8BitsValue(byte bInputByte)
        {
            // Swaps the two nibbles, so 0xA5 becomes 0x5A. The cast drops the bits shifted past
            // bit 7.
            byte b = (byte)((bInputByte >> 4) | (bInputByte << 4));

            return b;
        }


        public static bool IsValidRange(int nMin, int nMax, int checkValue)
        {
            // Both ends are inclusive: IsValidRange(1, 53, 53) is true.
            if (checkValue < nMin || checkValue > nMax)
            {
                return false;
            }
            return true;
        }





    }
}
