/*
 * Decodes one five-byte color point entry. The entry holds an index byte, one byte sharing the
 * low-order bits of X and Y, the high-order X and Y bytes, and a gamma byte. CreateBlock fills
 * every field from RawData. UpdateSelectedInfo highlights the matching cells, and the shared
 * low-bits byte at local offset 1 is highlighted for both White X and White Y. The setters store
 * new values in the fields only; they do not write back to RawData or the buffer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDColorPoint : EDIDSegment
    {
        #region Fields
        public const string strDisplayNameWhitePointIndex = "White Point Index Number";
        public const string strDisplayNameWhiteX = "White X";
        public const string strDisplayNameWhiteY = "White Y";
        public const string strDisplayNameGamma = "Gamma";

        /// <summary>
        /// Entry length; the parent descriptor also uses it to step from one point to the next.
        /// </summary>
        public const int BLOCK_SIZE_5_BYTES = 5;

        private byte mWhitePointIndexNumber;
        private double mWhiteX;
        private double mWhiteY;
        private double mGamma;
        #endregion


        public EDIDColorPoint()
        {
        }

        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            this.mWhitePointIndexNumber = this.RawData[0];
            // One byte carries the extra low bits for both coordinates. DecodeColor is given bits
            // 3 and 2 of it for X, and bits 1 and 0 for Y.
            byte fractions = this.RawData[1];
            byte highOrderWhiteX = this.RawData[2];
            byte highOrderWhiteY = this.RawData[3];

            double whiteX = EDIDColorCharacteristics.DecodeColor(highOrderWhiteX, fractions, EDIDColorCharacteristics.SPLIT_BITS_BIT3, EDIDColorCharacteristics.SPLIT_BITS_BIT2);
            // Rounded to three decimal places before it is stored.
            this.mWhiteX = Math.Round(whiteX, 3);

            double whiteY = EDIDColorCharacteristics.DecodeColor(highOrderWhiteY, fractions, EDIDColorCharacteristics.SPLIT_BITS_BIT1, EDIDColorCharacteristics.SPLIT_BITS_BIT0);
            this.mWhiteY = Math.Round(whiteY, 3);

            byte nGammaByte = this.RawData[4];
            // The stored gamma is whatever DecodeGamma returns for the raw byte; no rounding is
            // applied here.
            this.mGamma = EDIDDisplayFeatures.DecodeGamma(nGammaByte);
        }

        public override string ToString()
        {
            string sOutString = string.Empty;

            return sOutString;
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // use displayName to match
            if (this.FindDisplayName(e, EDIDColorPoint.strDisplayNameWhitePointIndex))
            {
                this.UpdateSelectedCells(this.BeginOffset, 1);
            }
            else if (this.FindDisplayName(e, EDIDColorPoint.strDisplayNameWhiteX))
            {
                // White X spans cells 1 and 2: the shared low-bits byte followed by the high-order
                // X byte.
                this.UpdateSelectedCells(this.BeginOffset + 1, 2);
            }
            else if (this.FindDisplayName(e, EDIDColorPoint.strDisplayNameWhiteY))
            {
                // White Y needs cells 1 and 3, which are not next to each other, so cell 1 is
                // selected and cell 3 is appended, skipping X's byte 2.
                this.UpdateSelectedCells(this.BeginOffset + 1, 1);
                this.AppendSelectedCells(this.BeginOffset + 3, 1);
            }
            else if (this.FindDisplayName(e, EDIDColorPoint.strDisplayNameGamma))
            {
                // Gamma is the last byte of the entry, at local offset 4.
                this.UpdateSelectedCells(this.BeginOffset + 4, 1);
            }
        }

        #region Properties

        [Browsable(true)]
        [PropertyOrder(0)]
        [Category(EDIDMonitorDescriptor.strMonitorDescriptorCategory)]
        [DisplayName(EDIDColorPoint.strDisplayNameWhitePointIndex)]
        [TypeConverter(typeof(ArrayConverter))]
        public byte WhitePointIndexNumber
        {
            get { return this.mWhitePointIndexNumber; }
            // Only the field changes; RawData and the EDID buffer keep their original bytes.
            set { this.mWhitePointIndexNumber = value; }
        }

        [Browsable(true)]
        [PropertyOrder(1)]      
        [Category(EDIDMonitorDescriptor.strMonitorDescriptorCategory)]
        [DisplayName(EDIDColorPoint.strDisplayNameWhiteX)]
        [TypeConverter(typeof(ArrayConverter))]
        public double WhiteX
        {
            get { return this.mWhiteX; }
            set { this.mWhiteX = value; }
        }

        [Browsable(true)]
        [PropertyOrder(2)]
        [Category(EDIDMonitorDescriptor.strMonitorDescriptorCategory)]
        [DisplayName(EDIDColorPoint.strDisplayNameWhiteY)]
        [TypeConverter(typeof(ArrayConverter))]
        public double WhiteY
        {
            get { return this.mWhiteY; }
            set { this.mWhiteY = value; }
        }

        [Browsable(true)]
        [PropertyOrder(3)]
        [Category(EDIDMonitorDescriptor.strMonitorDescriptorCategory)]
        [DisplayName(EDIDColorPoint.strDisplayNameGamma)]
        [TypeConverter(typeof(ArrayConverter))]
        public double Gamma
        {
            get { return this.mGamma; }
            set { this.mGamma = value; }
        }
        #endregion
    }
}
