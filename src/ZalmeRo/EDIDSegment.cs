/*
 * Models 128-byte EDID data as byte ranges that a PropertyGrid can show and select.
 * GridHighlightColor holds the grid's highlight colors. EDIDCell records a range by block number,
 * offset and size, keeps a copy of its bytes, and derives offsets and addresses. EDIDSegment adds
 * the full source buffer, the modified flag and the SelectedInfo used for highlighting, plus
 * lookups on the grid's selected item. CreateBlock stores the full buffer, copies the range into
 * RawData, and lets subclasses decode it into display strings. When the grid selection changes,
 * UpdateSelectedInfo maps the chosen property's display name back to byte offsets.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalmeRo
{
    [Browsable(true)]
    public class GridHighlightColor
    {
        /// <summary>
        /// Leaves every color as default(Color) and DefaultColorSettings false until SetColor or
        /// the setters run.
        /// </summary>
        public GridHighlightColor() { }
        public GridHighlightColor(Color selectedCellColor, Color selectedBlockColor,
                                  Color unselectedCellColor, bool bDefaultColorSettings)
        {
            SetColor(selectedCellColor, selectedBlockColor, unselectedCellColor, bDefaultColorSettings);
        }

        /// <summary>
        /// Assigns all four settings together, so a caller cannot update the colors and leave the
        /// flag from an earlier call.
        /// </summary>
        public void SetColor(Color selectedCellColor, Color selectedBlockColor,
                                  Color unselectedCellColor, bool bDefaultColorSettings)
        {
            mSelectedCellColor = selectedCellColor;
            mSelectedBlockColor = selectedBlockColor;
            mUnselectedCellColor = unselectedCellColor;
            mDefaultColorSettings = bDefaultColorSettings;
        }

        public bool DefaultColorSettings
        {
            get
            {
                return mDefaultColorSettings;
            }
            set
            {
                mDefaultColorSettings = value;
            }
        }

        public Color UnselectedCellColor
        {
            get
            {
                return mUnselectedCellColor;
            }
            set
            {
                mUnselectedCellColor = value;
            }
        }

        public Color SelectedCellColor
        {
            get
            {
                return mSelectedCellColor;
            }
            set
            {
                mSelectedCellColor = value;
            }
        }

        public Color SelectedBlockColor
        {
            get
            {
                return mSelectedBlockColor;
            }
            set
            {
                mSelectedBlockColor = value;
            }
        }

        Color mUnselectedCellColor;
        Color mSelectedCellColor;
        Color mSelectedBlockColor;

        bool mDefaultColorSettings;
    }

    /*************************************************************************/
    /*
     * EDIDCell class, describes structure of a EDID cell.
     * It includes the following attributes
     * BeginAddress - Begin address of this EDID section.  Note that this is relative
     * to address 0000h of a EDID block.  For example, if this section is from the second
     * EDID block and its beginining offset is at 22, then the BeginAddress of this EDID section
     * is at 128 + 22 = 150.
     * 
     * EndAddress - End address of this EDID section.
     * 
     * */

    public class EDIDCell
    {
        /// <summary>
        /// Describes a run of bytes inside one 128-byte block, along with its raw data.
        /// </summary>
        public EDIDCell()
        {
            // Reset runs before any derived constructor body. Values a subclass constructor sets
            // afterwards, such as the blank descriptor's Description, therefore survive.
            Reset();
        }

        public void Reset()
        {
            mBlockNumber = 0;
            mBeginOffset = 0;
            mSize = 0;
            mRawDataBuffer = null;
            mSelected = false;
            mTag = string.Empty;
            mName = string.Empty;
            mDescription = string.Empty;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("EDIDCell");
            return sb.ToString();
        }

        /// <summary>
        /// The range is given by offset and size within block nBlockNumber. The buffer given here
        /// is stored as RawData itself, not copied.
        /// </summary>
        public EDIDCell(byte[] rawDataBuffer, int nBeginOffset,
            int nSize, int nBlockNumber)
        {
            CreateBlock(rawDataBuffer, nBeginOffset, nSize, nBlockNumber);
        }

        /// <summary>
        /// Stores the buffer reference as given. Only EDIDSegment's CreateBlock copies a slice into
        /// RawData first.
        /// </summary>
        public void CreateBlock(byte[] rawDataBuffer, int nBeginOffset,
            int nSize, int nBlockNumber)
        {
            mRawDataBuffer = rawDataBuffer;
            mBeginOffset = nBeginOffset;
            mSize = nSize;
            mBlockNumber = nBlockNumber;
            mName = "EDID Cell";            
        }

        [Browsable(false)]
        public string Tag
        {
            get
            {
                return mTag;
            }

            set
            {
                mTag = value;
            }
        }

        [Browsable(false)]
        public string Name
        {
            get
            {
                return mName;
            }

            set
            {
                mName = value;
            }
        }

        [Browsable(false)]
        public string Text
        {
            get
            {
                return mText;
            }

            set
            {
                mText = value;
            }
        }

        [Browsable(false)]
        public string Description
        {
            get
            {
                return mDescription;
            }

            set
            {
                mDescription = value;
            }
        }

        [Browsable(false)]
        public int DescriptorNumber
        {
            get
            {
                return mDescriptorNumber;
            }
            set
            {
                mDescriptorNumber = value;
            }
        }


        /// <summary>
        /// Both ends are inclusive. For example, BeginOffset 54 with Size 18 gives EndOffset 71, so
        /// 54 and 71 match and 72 does not. With Size 0 no offset matches, because EndOffset is
        /// then BeginOffset - 1.
        /// </summary>
        public bool Contains(int nSelOffset)
        {
                return (BeginOffset <= nSelOffset && nSelOffset <= EndOffset);
        }

        [Browsable(false)]
        public byte[] RawData
        {
            get
            {
                return mRawDataBuffer;
            }
            set
            {
                mRawDataBuffer = value;
            }
        }

        /// <summary>
        /// nByteNumber is relative to RawData, not to the whole buffer. An index outside the data,
        /// or a null buffer, yields 0 rather than an exception.
        /// </summary>
        public byte GetByte(int nByteNumber)
        {
            byte b = 0;

            try
            {
                if (RawData != null && nByteNumber >= 0 && nByteNumber < RawData.Length)
                {
                    b = RawData[nByteNumber];
                }
            }
            catch (ArgumentNullException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message + e.Message);
            }
            catch (ArgumentOutOfRangeException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message + e.Message);
            }
            catch (ArgumentException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message + e.Message);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message + e.Message);
                throw;
            }

            return b;
        }

        
        [Browsable(false)]
        public bool IsSelected
        {
            get
            {
                return mSelected;
            }
            set
            {
                mSelected = value;
            }
        }

        [Browsable(false)]
        public int EDIDBlockNumber
        {
            get
            {
                return mBlockNumber;
            }

            set
            {
                mBlockNumber = value;
            }
        }

        [Browsable(false)]
        public int BeginOffset
        {
            get
            {
                return mBeginOffset;
            }

            set
            {
                mBeginOffset = value;
            }
        }

        [Browsable(false)]
        public int EndOffset
        {
            get
            {
                // This is the last byte in the range, not one past it. For example, offset 38 with
                // Size 2 gives 39.
                return BeginOffset + Size - 1;
            }
        }

        [Browsable(false)]
        public int BeginAddress
        {
            get
            {
                // Adds one block size, EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES, per block number
                // to the in-block offset. Block 0 therefore gives the offset unchanged.
                return BeginOffset + EDIDBlockNumber * EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES;
            }
        }

        [Browsable(false)]
        public int EndAddress
        {
            get
            {
                return BeginAddress + Size - 1;
            }
        }

        [Browsable(false)]
        public int Size
        {
            get
            {
                return mSize;
            }

            set
            {
                mSize = value;
            }
        }

        /// <summary>
        /// Returns a new nSize-byte array. When sourceBuffer is null or nOffset is not below its
        /// length, the array comes back all zero rather than null. A range that runs past the end
        /// makes BlockCopy throw, which shows a message box and returns null.
        /// </summary>
        protected byte[] ReadBuffer(byte[] sourceBuffer, int nOffset, int nSize)
        {
            byte[] destBuffer = new byte[nSize];
            try
            {
                if (sourceBuffer != null && nOffset < sourceBuffer.Length)
                {
                    Buffer.BlockCopy(sourceBuffer, nOffset, destBuffer, 0, nSize);
                }
            }
            catch (ArgumentNullException e)
            {
                MessageBox.Show(e.Message + e.StackTrace);
                destBuffer = null;
            }
            catch (ArgumentOutOfRangeException e)
            {
                MessageBox.Show(e.Message + e.StackTrace);
                destBuffer = null;
            }
            catch (ArgumentException e)
            {
                MessageBox.Show(e.Message + e.StackTrace);
                destBuffer = null;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + e.StackTrace);
                destBuffer = null;
            }
            
            return destBuffer;
        }

        /// <summary>
        /// Copies the first nSize bytes of sourceBuffer into destBuffer at nOffset. A failure shows
        /// a message box and nothing is rethrown, so the caller cannot tell that the copy did not
        /// happen.
        /// </summary>
        public void WriteBuffer(byte[] sourceBuffer, byte[] destBuffer, int nOffset, int nSize)
        {
            try
            {
                Buffer.BlockCopy(sourceBuffer, 0, destBuffer, nOffset, nSize);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + e.StackTrace);
            }
        }

        int mBlockNumber;
        int mBeginOffset;
        int mSize;
        /// <summary>
        /// Set only through DescriptorNumber, so it keeps its value across Reset and CreateBlock.
        /// </summary>
        int mDescriptorNumber;
        byte[] mRawDataBuffer;
        bool mSelected;

        string mTag = string.Empty;
        string mName = string.Empty;
        string mText = string.Empty;
        string mDescription = string.Empty;
    }

    /*
     * Defines a EDID Segment.  A EDID segment is a class that couple with UI
     * properties. A EDID segment represents a section of a EDID block.
     */
    public class EDIDSegment : EDIDCell
    {
        #region public members
        public EDIDSegment()
        {
            // SelectedOffset stays 0 on this path. After CreateBlock it is -1.
            mDocModified = false;
        }

        public EDIDSegment(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
        }
             
        /// <summary>
        /// Has the same signature as EDIDCell.CreateBlock and hides it rather than overriding it. A
        /// call through an EDIDCell reference therefore stores the buffer directly and skips this
        /// copy.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Must come before ReadBuffer, which copies from mEDIDBlockBuffer. Reversing the two
            // would copy from the previous buffer, or from null.
            mEDIDBlockBuffer = EDIDBufferSource;

            // RawData becomes a separate copy of the range, so later edits to the full buffer do
            // not reach it.
            byte[] inputBuffer = ReadBuffer(nBeginOffset, nBlockSize);
            base.CreateBlock(inputBuffer, nBeginOffset, nBlockSize, nBlockNumber);
            mDocModified = false;

            mSelectedOffset = -1;
        }

        public bool IsDocModified()
        {
            return mDocModified;
        }


        /// <summary>
        /// This writes to the full buffer only. RawData and any decoded values keep their old
        /// contents until CreateBlock is called again.
        /// </summary>
        public void SetEDIDByte(int nIndex, byte byteValue)
        {
            // nIndex counts from the start of the full buffer, not from BeginOffset. A null buffer
            // or an out-of-range index throws here, because there is no catch.
            Buffer.SetByte(EDIDBuffer, nIndex, byteValue);
            mDocModified = true;
        }

        public byte GetEDIDByte(int nIndex)
        {
            // nIndex is absolute in the full buffer, unlike GetByte, which counts from the start
            // of RawData.
            byte b = Buffer.GetByte(EDIDBuffer, nIndex);
            return b;
        }

        [Browsable(false)]
        public byte[] EDIDBuffer
        {
            get
            {
                return mEDIDBlockBuffer;
            }

            set
            {
                mEDIDBlockBuffer = value;
            }
        }

		[Browsable(false)]
		public int SelectedOffset
		{
            get
            {
                return mSelectedOffset;
            }

			set
			{
                mSelectedOffset = value;
			}
		}
        public byte[] ReadBuffer(int nOffset, int nSize)
        {
            byte[] destBuffer = ReadBuffer(mEDIDBlockBuffer, nOffset, nSize);
            return destBuffer;
        }

        /// <summary>
        /// Writes into the full buffer only, and unlike SetEDIDByte it leaves the modified flag
        /// unchanged.
        /// </summary>
        public void WriteBuffer(byte[] sourceBuffer, int nOffset, int nSize)
        {
            WriteBuffer(sourceBuffer, EDIDBuffer, nOffset, nSize);
        }

        /*************************************************************************/

		/*
		 * Overridable since each segment may have its own source of information.
		 **/
		public virtual void SetSelectedInfo(SelectedInfo selectedInfo)
		{
			// Writes this segment's range into the caller's object and then keeps a reference to
			// that same object. Later changes through either side are shared.
			selectedInfo.StartCellNumber = BeginOffset;
			selectedInfo.EndCellNumber = EndOffset;
			SelectedInfo = selectedInfo;
		}

        [Browsable(false)]
        public virtual string SelectedLabel
        {
            get
            {
                return mSelectedLabel;
            }

            set
            {
                mSelectedLabel = value;
            }
        }

        /// <summary>
        /// Matches only when both the category and the display name of the newly selected grid item
        /// equal the given strings, compared case-sensitively. Any null along e, NewSelection or
        /// PropertyDescriptor gives false.
        /// </summary>
        public bool Find(SelectedGridItemChangedEventArgs e, string strCategory, string strDisplayName)
        {
            bool bDetected = false;


            if (e != null)
            {
                GridItem item = e.NewSelection;
                if (item != null)
                {
					PropertyDescriptor propertyDescriptor = item.PropertyDescriptor;
                    
                    if ( propertyDescriptor  != null)
                    {
                        if (propertyDescriptor.Category == strCategory)
                        {
                            string strDisplay = propertyDescriptor.DisplayName;
                            if (strDisplay == strDisplayName)
                            {
                                bDetected = true;
                            }
                        }
                    }
                }
            }


            return bDetected;
        }

        public bool FindCategory(SelectedGridItemChangedEventArgs e, string strCategory)
        {
            bool bDetected = false;


            if (e != null)
            {
                GridItem item = e.NewSelection;
                if (item != null)
                {
                    PropertyDescriptor propertyDescriptor = item.PropertyDescriptor;

                    if (propertyDescriptor != null)
                    {
                        bDetected = propertyDescriptor.Category == strCategory;
                    }
                }
            }

            return bDetected;
        }

        /// <summary>
        /// GetDisplayName returns string.Empty when nothing is selected, so passing an empty
        /// strDisplayName matches a null or empty selection.
        /// </summary>
        public bool FindDisplayName(SelectedGridItemChangedEventArgs e, string strDisplayName)
        {
            bool bDetected = false;

            string strDisplay = GetDisplayName(e);
            
            bDetected = strDisplay == strDisplayName;
            return bDetected;
        }

        public string GetDisplayName(SelectedGridItemChangedEventArgs e)
        {
            string strDisplayName = string.Empty;
            if (e != null)
            {
                GridItem item = e.NewSelection;
                if (item != null)
                {
                    PropertyDescriptor propertyDescriptor = item.PropertyDescriptor;

                    if (propertyDescriptor != null)
                    {
                        strDisplayName = propertyDescriptor.DisplayName;
                    }
                }
            }

            return strDisplayName;
        }

        /// <summary>
        /// Reads the descriptor of the selected item's Parent. It returns string.Empty when there
        /// is no parent or the parent has no descriptor.
        /// </summary>
        public string GetParentDisplayName(SelectedGridItemChangedEventArgs e)
        {
            string strDisplayName = string.Empty;
            if (e != null)
            {
                GridItem item = e.NewSelection;
                if (item != null)
                {
                    GridItem grandParentItem = item.Parent;
                    if (grandParentItem != null)
                    {
                        PropertyDescriptor propertyDescriptor = grandParentItem.PropertyDescriptor;

                        if (propertyDescriptor != null)
                        {
                            strDisplayName = propertyDescriptor.DisplayName;
                        }
                    }
                }
            }

            return strDisplayName;
        }

		/// <summary>
		/// The base version only stores selectedInfo. Overrides call it first and then narrow the
		/// highlighted cells for the chosen property.
		/// </summary>
		public virtual void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
		{
			SelectedInfo = selectedInfo;
		}


        [Browsable(false)]
        public SelectedInfo SelectedInfo
        {
            get
            {
                return mSelectedInfo;
            }

            set
            {
                mSelectedInfo = value;
            }
        }

        /// <summary>
        /// Does nothing until a SelectedInfo has been set through SetSelectedInfo,
        /// UpdateSelectedInfo or the property.
        /// </summary>
        public void UpdateSelectedCells(int nStartCell, int nNumberOfCells)
        {
            if (mSelectedInfo != null)
            {
                mSelectedInfo.UpdateSelectedCells(nStartCell, nNumberOfCells);
            }
        }
        public void AppendSelectedCells(int nStartCell, int nNumberOfCells)
        {
            if (SelectedInfo != null)
            {
                this.SelectedInfo.AppendSelectedCells(nStartCell, nNumberOfCells);
            }
        }


        /*************************************************************************/
        public static int ComputeOffsetShift(int nOffset1, int nOffset0)
        {
            // Gives the signed distance from nOffset0 to nOffset1. For example, (40, 38) gives 2
            // and (38, 40) gives -2.
            return nOffset1 - nOffset0;
        }
        /*************************************************************************/

        #endregion

        #region members

        bool mDocModified;
        string mSelectedLabel = string.Empty;
        byte[] mEDIDBlockBuffer;
        SelectedInfo mSelectedInfo;
        /// <summary>
        /// -1 after CreateBlock, and 0 after the parameterless constructor.
        /// </summary>
        int mSelectedOffset;

        #endregion
    }

    /*
     * EDIDStandardTimingID defines the standard timing EDID segment.
     * */
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDStandardTimingID : EDIDSegment
    {
        #region Constants

        /// <summary>
        /// A standard timing entry takes two bytes. The first holds the horizontal size, and the
        /// second packs the aspect ratio with the refresh rate.
        /// </summary>
        public const int SIZE_2_BYTES = 2;
        /// <summary>
        /// These strings serve as both the DisplayName attributes below and the names
        /// UpdateSelectedInfo matches against. Editing one changes both together.
        /// </summary>
        public const string strHorizontalActivePixels = "Horizontal Active Pixels";
        public const string strImageAspectRatio = "Image Aspect Ratio";
        public const string strImageRefreshRate = "Image Refresh Rate (Hz)";

        #endregion

        #region public members

        [Browsable(false)]
        public EDIDStandardTimingID()
        {
            
        }

        [Browsable(false)]
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Must run first, because it fills RawData, which GetByte reads.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // These indices are relative to the segment, because RawData is the slice copied out
            // by base.CreateBlock.
            byte standardTimingByte1 = GetByte(0);
            byte standardTimingByte2 = GetByte(1);

            // Both values must be decoded before ComputeVerticalActivePixels runs, and that method
            // must run before the format calls, because the strings read the fields it sets.
            mHorizontalActivePixels = DecodeStandardHorizontalActivePixels(standardTimingByte1);
            mImageAspectRatio = DecodeImageAspecRatio(standardTimingByte2);
            mRefreshRate = DecodeRefreshRate(standardTimingByte2);

            mVerticalActivePixels = ComputeVerticalActivePixels();

            mStrHorizontalActivePixels = GetHorizontalActivePixelsString();
            mStrImageAspectRatio = GetAspectRatioString(":");
            mStrRefreshRate = GetRefreshRateString();
        }

        public override string ToString()
        {
            string str = string.Empty;
            return str;
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            // The aspect ratio and the refresh rate share the second byte, so both highlight
            // BeginOffset + 1, while the horizontal size highlights BeginOffset.
            base.UpdateSelectedInfo(selectedInfo, e);

            if (FindDisplayName(e, strHorizontalActivePixels))
            {
                UpdateSelectedCells(BeginOffset, 1);
            }
            else if (FindDisplayName(e, strImageAspectRatio))
            {
                UpdateSelectedCells(BeginOffset + 1, 1);
            }
            else if (FindDisplayName(e, strImageRefreshRate))
            {
                UpdateSelectedCells(BeginOffset + 1, 1);
            }
        }

        /// <summary>
        /// True when the first byte, or the second, is 0x01. Those are the two bytes the decoders
        /// mark with -1.
        /// </summary>
        public bool IsNotUsed()
        {
            return (mHorizontalActivePixels == -1 || mRefreshRate == -1);
        }

        public static int DecodeStandardHorizontalActivePixels(byte inputByte)
        {
            int temp;
            // For other values the result is (byte + 31) * 8. For example, 0x81 (129) gives 160 *
            // 8 = 1280. Results are always multiples of 8, from 248 for 0x00 up to 2288 for 0xFF.
            if (inputByte == 0x01)
            {
                temp = -1;
            }
            else
            {
                temp = (inputByte + 31) * 8;
            }

            return temp;
        }

        public static ImageAspectRatio DecodeImageAspecRatio(byte bEncodedAspectRatio)
        {
            if (bEncodedAspectRatio == 0x01)
            {
                return ImageAspectRatio.AspecRatioNotInUsed;
            }
            else
            {
                // Masking with 0xC0 keeps only bits 7 and 6, so the six refresh-rate bits never
                // affect which enum value is chosen.
                return (ImageAspectRatio)(0xC0 & bEncodedAspectRatio);
            }
        }

        public static int DecodeRefreshRate(byte bEncodedRefreshRate)
        {
            int nRefreshRate = -1;
            if (bEncodedRefreshRate == 0x01)
            {
               nRefreshRate = -1;
            }
            else
            {
                // Bits 5-0 hold the rate less 60. Example: 0x4F gives 15 + 60 = 75 Hz, and 0xFC
                // gives 60 + 60 = 120 Hz.
                nRefreshRate = (0x3F & bEncodedRefreshRate) + 60;
            }

            return nRefreshRate;
        }

        public string PrintedString()
        {
            string str;
            // Both formatting methods use the same layout when the entry is in use. This one gives
            // "Not Used" for an unused entry, while PrintSupportedTiming gives string.Empty.
            if (mHorizontalActivePixels == -1 || mRefreshRate == -1)
            {
                str = "Not Used";
            }
            else
            {
                str = string.Format("{0}x{1} @ {2} Hz ({3}:{4} Aspect Ratio)", mHorizontalActivePixels,
                    mVerticalActivePixels, mRefreshRate, mHVAspectRatio.HorizontalAspectRatio,
                    mHVAspectRatio.VerticalAspectRatio);
            }

            return str;
        }

        public string PrintSupportedTiming()
        {
            string strSupportedTiming;

            if (mHorizontalActivePixels == -1 || mRefreshRate == -1)
            {
                strSupportedTiming = string.Empty;
            }
            else
            {
                strSupportedTiming = string.Format("{0}x{1} @ {2} Hz ({3}:{4} Aspect Ratio)", mHorizontalActivePixels,
                    mVerticalActivePixels, mRefreshRate, mHVAspectRatio.HorizontalAspectRatio,
                    mHVAspectRatio.VerticalAspectRatio);
            }

            return strSupportedTiming;
        }

        public string GetHorizontalActivePixelsString()
        {
            string strHorizontal = string.Empty;

            if (mHorizontalActivePixels == -1)
            {
                strHorizontal = "Not Used";
            }
            else
            {
                strHorizontal = string.Format("{0}", mHorizontalActivePixels);
            }

            return strHorizontal;
        }

        /// <summary>
        /// strFormat is placed between the two ratio numbers. For example, ":" gives "16:10" and
        /// "x" gives "16x10". An enum value not listed gives string.Empty.
        /// </summary>
        public string GetAspectRatioString(string strFormat)
        {
            string strAspectRatio = string.Empty;

            switch (mImageAspectRatio)
            {
                case ImageAspectRatio.AspecRatio16x10:
                    strAspectRatio = string.Format("16{0}10", strFormat);
                    break;
                case ImageAspectRatio.AspecRatio4x3:
                    strAspectRatio = string.Format("4{0}3", strFormat);
                    break;
                case ImageAspectRatio.AspecRatio5x4:
                    strAspectRatio = string.Format("5{0}4", strFormat);
                    break;
                case ImageAspectRatio.AspecRatio16x9:
                    strAspectRatio = string.Format("16{0}9", strFormat);
                    break;
                case ImageAspectRatio.AspecRatioNotInUsed:
                    strAspectRatio = "Not Used";
                    break;
                default:
                    strAspectRatio = string.Empty;
                    break;
            }

            return strAspectRatio;
        }

        public string GetRefreshRateString()
        {
            string strRefreshRate = string.Empty;

            if (mRefreshRate == -1)
            {
                strRefreshRate = "Not Used";
            }
            else
            {
                strRefreshRate = string.Format("{0}", mRefreshRate);
            }

            return strRefreshRate;
        }

		#endregion

		#region  public properties

 		[Browsable(false)]
		public int VerticalActivePixels
		{
            get
            {
                return mVerticalActivePixels;
            }

			set
			{
                mVerticalActivePixels = value;
			}
		}

        [Browsable(false)]
        public HVAspectRatio HVAspectRatio
        {
            get
            {
                return mHVAspectRatio;
            }

            set
            {
                mHVAspectRatio = value;
            }
        }

        /// <summary>
        /// Fills mHVAspectRatio for the four known ratios and returns width * vertical /
        /// horizontal, using integer division. For example, 1280 at 16:10 gives 800, and 1368 at
        /// 16:9 gives 769.5, truncated to 769. The Horizontal != 0 check guards the division when
        /// no ratio has been set.
        /// </summary>
        public int ComputeVerticalActivePixels()
        {
            int vertActivePixels = 0;

            switch (mImageAspectRatio)
            {
                case ImageAspectRatio.AspecRatio16x10:
                    mHVAspectRatio.HorizontalAspectRatio = 16;
                    mHVAspectRatio.VerticalAspectRatio = 10;
                    break;

                case ImageAspectRatio.AspecRatio4x3:
                    mHVAspectRatio.HorizontalAspectRatio = 4;
                    mHVAspectRatio.VerticalAspectRatio = 3;
                    break;

                case ImageAspectRatio.AspecRatio5x4:
                    mHVAspectRatio.HorizontalAspectRatio = 5;
                    mHVAspectRatio.VerticalAspectRatio = 4;
                    break;
                case ImageAspectRatio.AspecRatio16x9:
                    mHVAspectRatio.HorizontalAspectRatio = 16;
                    mHVAspectRatio.VerticalAspectRatio = 9;
                    break;

                default:
                    mVerticalActivePixels = 0;
                    break;
            }

            if (mHVAspectRatio.HorizontalAspectRatio != 0)
            {
                vertActivePixels = (mHorizontalActivePixels * mHVAspectRatio.VerticalAspectRatio)
                    /
                    mHVAspectRatio.HorizontalAspectRatio;
            }
            return vertActivePixels;
        }

        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
		[Browsable(true)]
        [DisplayName(EDIDStandardTimingID.strHorizontalActivePixels)]
        [Description("Size: 1 Byte")]
        public string HorizontalActivePixels
		{
			get
			{
                return mStrHorizontalActivePixels;
			}

			set
			{
                // Stores only the display string. The decoded width and the buffer stay unchanged.
                mStrHorizontalActivePixels = value;
			}
		}

        [Browsable(true)]
        [Description("Size: 2 Bits (Bit 7, Bit 6)")]
        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
        [System.Xml.Serialization.XmlElement]
        [DisplayName(EDIDStandardTimingID.strImageAspectRatio)]
        public string ImageRatio
        {
            get
            {
                return mStrImageAspectRatio;
            }

            // Assigned values are discarded, so the grid cannot change the displayed ratio.
            set
            {
                //read-only
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
        [System.Xml.Serialization.XmlElement]
        [DisplayName(EDIDStandardTimingID.strImageRefreshRate)]
        [Description("Size: 6 Bits (Bit 5 to Bit 0)")]
        public string RefreshRate
        {
            get
            {
                return mStrRefreshRate;
            }

            set
            {
                //read-only
            }
        }
        #endregion

        #region local members

        int mHorizontalActivePixels;
        string mStrHorizontalActivePixels;

        int mVerticalActivePixels;

        ImageAspectRatio mImageAspectRatio;
        string mStrImageAspectRatio;

        int mRefreshRate;
        string mStrRefreshRate;

        //Horizontal, Vertical (5:3)
        HVAspectRatio mHVAspectRatio;
        #endregion
    }


    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorBlankDescriptor : EDIDSegment
    {
        /// <summary>
        /// Base constructors, including the Reset call, run before this body, so "Blank" stays in
        /// place as the Description.
        /// </summary>
        public EDIDMonitorBlankDescriptor()
        {
            base.Description = "Blank";
        }
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
        }

        [Category("Blank Descriptor")]
        [Description("Blank Descriptor")]
        [Browsable(true)]
        [DisplayName("Blank Descriptor")]
        [PropertyOrder(0)]
        [System.Xml.Serialization.XmlElement]
        public new string Description
        {
            get
            {
                return base.Description;
            }

            set
            {
                //read-only
            }
        }
    }
}
