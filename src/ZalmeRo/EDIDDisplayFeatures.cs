/*
 * Decodes and edits the five-byte EDID display-parameter area at offsets 14h–18h (20–24): the
 * video input definition, the maximum horizontal and vertical image size in cm, the encoded gamma
 * and the supported-features bit field. Create must run first, because it registers the five-byte
 * block through CreateBlock and caches each decoded value in a private field that the read-only
 * grid properties later return. The Encode methods rewrite one field of the buffer through
 * SetEDIDByte, clearing only their own bits before OR-ing in the new value. SetSelectedInfo and
 * UpdateSelectedInfo link the property grid and the byte view: one maps a selected cell to a
 * label, the other maps a selected grid item to the byte it came from. The static string helpers
 * and VideoPowerManagemnet turn the feature flags into a readable summary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace ZalmeRo
{
    #region Class Definition - EDIDDisplayFeatures
    /// <summary>
    /// A Generic clsss for EDIDDisplayFeatures class.  Contains the byte array data for this feature.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDDisplayFeatures : EDIDSegment
    {
        /// <summary>
        /// Start of this segment: 20 is 14h. Together with SIZE_5_BYTES, the block spans offsets 20
        /// to 24 (14h–18h), which is the range all the offset fields below fall in.
        /// </summary>
        public const int OFFESET_0x14 = 20;
        public const int SIZE_5_BYTES = 5;
        /// <summary>
        /// Grid category names. UpdateSelectedInfo picks its branch by matching these strings, so a
        /// property's Category attribute and the branch that highlights its byte must use the same
        /// constant.
        /// </summary>
        protected const string strCategoryDisplayParameter = "Display Parameters";
        protected const string strCategoryFeatureSupport = "Feature Support";
        /// <summary>
        /// Each display name is used three ways: as the grid label through a DisplayName attribute,
        /// as the key FindDisplayName matches in UpdateSelectedInfo, and (for some) as the label
        /// SetSelectedInfo assigns. Changing one string changes all of these at once.
        /// </summary>
        protected const string strDisplayNameVideoInputSignal = "Video Input Signal";
        protected const string strDisplayNameHImageSize = "Max Horizontal Image Size (cm)";
        protected const string strDisplayNameVImageSize = "Max Vertical Image Size (cm)";
        //------------------------------------------//
        protected const string strDisplayNameGamma = "Gamma";
        /// <summary>
        /// Also returned by StandbyString, so this same text appears in the VideoPowerManagemnet
        /// summary.
        /// </summary>
        protected const string strDisplayNameStandby = "Standby";
        /// <summary>
        /// Also returned by SuspendString for the summary text.
        /// </summary>
        protected const string strDisplayNameSuspend = "Suspend";
        protected const string strDisplayNameLowPower = "Active-Off/Low Power";
        protected const string strDisplayNameDisplayType = "Display Type";
        protected const string strDisplayNameDefaultColorSpace = "Standard Default Color Space";
        /// <summary>
        /// Also returned by PreferredTimingModeString, so the grid label and the summary entry are
        /// the same text.
        /// </summary>
        protected const string strDisplayNamePreferredTimingMode = "Preferred Timing Mode";
        /// <summary>
        /// Offsets of the single bytes this class reads are 20 for the input definition, 23 for
        /// gamma and 24 for the feature bits. Each BufferSize of 1 is the width that
        /// UpdateSelectedCells highlights.
        /// </summary>
        public  readonly static int InputDefinitionOffset = 20;
        public readonly static int InputDefinitionBufferSize = 1;
        public readonly static int GammaOffset = 23;
        public readonly static int GammaBufferSize = 1;
        /// <summary>
        /// Public while the other labels are protected. It serves as the DisplayName of the GTF
        /// property and as its matching key in UpdateSelectedInfo.
        /// </summary>
        public const string strDisplayNameDefaultGTF = "Default Generalized Fomula (GTF)";
        public readonly static int SupportedFeatureOffset = 24;
        public readonly static int SupportedFeatureBufferSize = 1;
        /// <summary>
        /// The image sizes sit in bytes 21 and 22, between the input definition and gamma.
        /// SetSelectedInfo's range checks rely on this ascending order.
        /// </summary>
        public const int MAX_H_IMAGE_SIZE_OFFSET_0x15 = 21;
        public const int MAX_H_IMAGE_SIZE_1_BYTE = 1;
        public const int MAX_V_IMAGE_SIZE_OFFSET_0x16 = 22;
        public const int MAX_V_IMAGE_SIZE_BUFFER = 1;


        // Private information
        private VideoInputSignal mVideoInputSignal;
        /// <summary>
        /// Create caches byte 20 here, but the VideoInputByte property reads the buffer on every
        /// call instead of this field.
        /// </summary>
        private byte mVideoInputByte;
        /// <summary>
        /// Raw byte values from 0 to 255, copied straight from offsets 21 and 22 with no scaling.
        /// </summary>
        private int mMaxHorizontalImageSize;
        private int mMaxVerticalImageSize;
        /// <summary>
        /// Gamma decoded from byte 23. DecodeGamma maps the byte range 0–255 onto 1.00 to 3.55.
        /// </summary>
        private double mGamma;
        /// <summary>
        /// The seven fields below all come from the single feature byte at offset 24. Each holds
        /// that byte masked to its own bits, left unshifted.
        /// </summary>
        private Standby mStandby;
        private Suspend mSuspend;
        private LowPower mLowPower;
        private DisplayType mDisplayType;
        private StandardDefaultColorSpace mStandardDefaultColorSpace;
        private PreferredTimingMode mPreferredTimingMode;
        private DefaultGTFSupported mDefaultGTFSupported;

        /// <summary>
        /// Construct the class object
        /// </summary>
        public EDIDDisplayFeatures()
        {

        }

        /// <summary>
        /// Create the Display Features Structure
        /// </summary>
        /// <param name="EDIDBufferSource">The source buffer in EDID</param>
        /// <param name="nBeginOffset">Ths source offset</param>
        /// <param name="nBlockNumber">The EDID Block Number</param>
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            // Registers this segment as five bytes starting at nBeginOffset before any field is
            // decoded.
            CreateBlock(EDIDBufferSource, nBeginOffset, SIZE_5_BYTES, nBlockNumber);
            //----------------------------------------------------------------------------
            mVideoInputByte = GetEDIDByte(InputDefinitionOffset);
            // Decodes from the VideoInputByte property, which rereads byte 20 from the buffer, not
            // from the field assigned on the line above.
            mVideoInputSignal = DecodeVideoInputSignal(VideoInputByte);
            // A byte converts to int implicitly, so the sizes end up as 0–255 without any call to
            // DecodeMaxImageSize.
            mMaxHorizontalImageSize = GetEDIDByte(MAX_H_IMAGE_SIZE_OFFSET_0x15);
            mMaxVerticalImageSize = GetEDIDByte(MAX_V_IMAGE_SIZE_OFFSET_0x16);
            // Example: a stored 120 (78h) becomes (120 + 100) / 100 = 2.2.
            mGamma = DecodeGamma(GetEDIDByte(GammaOffset));
            // Byte 24 is read once per flag. For a stored EAh the masks give these raw enum
            // values: Standby 80h, Suspend 40h, LowPower 20h, display type 08h, color space 00h,
            // preferred timing 02h and GTF 00h.
            mStandby = DecodeStandby(GetEDIDByte(SupportedFeatureOffset));
            mSuspend = DecodeSuspend(GetEDIDByte(SupportedFeatureOffset));
            mLowPower = DecodeLowPower(GetEDIDByte(SupportedFeatureOffset));
            mDisplayType = DecodeDisplayType(GetEDIDByte(SupportedFeatureOffset));
            mStandardDefaultColorSpace = DecodeStandardDefaultColorSpace(GetEDIDByte(SupportedFeatureOffset));
            mPreferredTimingMode = DecodePreferredTimingMode(GetEDIDByte(SupportedFeatureOffset));
            mDefaultGTFSupported = DecodeDefaultGTFSupported(GetEDIDByte(SupportedFeatureOffset));
        }

        /// <summary>
        /// Sets the Selected Information
        /// </summary>
        /// <param name="selectedInfo">The selected information.</param>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
           // The base call comes first. The chain below then picks a label by the first upper
           // bound the cell number falls under, which relies on the ascending offsets. For
           // example, cell 22 fails < 21 and < 22 but passes < 23, so it is labelled Max Vertical
           // Image Size.
           base.SetSelectedInfo(selectedInfo);
            //-----------------
            if (selectedInfo.SelectedCellNumber < MAX_H_IMAGE_SIZE_OFFSET_0x15)
            {
                // Any cell number below 21 lands here, not only 20.
                this.SelectedInfo.SelectedLabel = strDisplayNameVideoInputSignal;
            }
            else if (selectedInfo.SelectedCellNumber < MAX_V_IMAGE_SIZE_OFFSET_0x16)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameHImageSize;
            }
            else if (selectedInfo.SelectedCellNumber < GammaOffset)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameVImageSize;
            }
            else if (selectedInfo.SelectedCellNumber < SupportedFeatureOffset)
            {
                this.SelectedInfo.SelectedLabel = strDisplayNameGamma;
            }
            else if (selectedInfo.SelectedCellNumber <= EndOffset)
            {
                // The whole of byte 24 gets the Standby label, even though it also holds the other
                // six feature flags. A cell past EndOffset matches no branch and sets no label.
                this.SelectedInfo.SelectedLabel = strDisplayNameStandby;
            }
        }

        /// <summary>
        /// Update the Selected Information
        /// </summary>
        /// <param name="selectedInfo">The seleced info</param>
        /// <param name="e">The SelectedGridItemChangedEventArgs</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            // The base call runs first and this method then narrows the highlight. The digital
            // subclass calls this override before checking its own DFP name.
            base.UpdateSelectedInfo(selectedInfo, e);
            // In this class, Display Parameters holds only the video input signal. Every other
            // property sits in Feature Support, including gamma and both image sizes, so those are
            // matched in the else branch.
            if (FindCategory(e, strCategoryDisplayParameter))
            {
                if (FindDisplayName(e, strDisplayNameVideoInputSignal))
                {
                    UpdateSelectedCells(InputDefinitionOffset, InputDefinitionBufferSize);
                }
            }
            else
            {
                // Each match returns at once, so the first display name that matches decides which
                // bytes are highlighted.
                if (FindCategory(e, strCategoryFeatureSupport))
                {
                    if (FindDisplayName(e, strDisplayNameGamma))
                    {
                        // Highlights the single gamma byte at offset 23.
                        UpdateSelectedCells(GammaOffset, GammaBufferSize);
                        return;
                    }

                    //----------------------------
                    if (FindDisplayName(e, strDisplayNameHImageSize))
                    {
                        // The image sizes carry the Feature Support category in their attributes,
                        // which is why they are matched here and not under Display Parameters.
                        UpdateSelectedCells(MAX_H_IMAGE_SIZE_OFFSET_0x15, MAX_H_IMAGE_SIZE_1_BYTE);
                        return;
                    }
                    //----------------------------

                    if (FindDisplayName(e, strDisplayNameVImageSize))
                    {
                        UpdateSelectedCells(MAX_V_IMAGE_SIZE_OFFSET_0x16, MAX_V_IMAGE_SIZE_BUFFER);
                        return;
                    }

                    // This flag and the six after it all share byte 24, so each of them highlights
                    // the same single cell.
                    if (FindDisplayName(e, strDisplayNameStandby))
                    {
                        UpdateSelectedCells(SupportedFeatureOffset, SupportedFeatureBufferSize);
                        return;
                    }
                    //-----------------
                    if (FindDisplayName(e, strDisplayNameSuspend))
                    {
                        UpdateSelectedCells(SupportedFeatureOffset, SupportedFeatureBufferSize);
                        return;
                    }
                    if (FindDisplayName(e, strDisplayNameLowPower))
                    {
                        UpdateSelectedCells(SupportedFeatureOffset, SupportedFeatureBufferSize);
                        return;
                    }
                    if (FindDisplayName(e, strDisplayNameDisplayType))
                    {
                        UpdateSelectedCells(SupportedFeatureOffset, SupportedFeatureBufferSize);
                        return;
                    }
                    if (FindDisplayName(e, strDisplayNameDefaultColorSpace))
                    {
                        UpdateSelectedCells(SupportedFeatureOffset, SupportedFeatureBufferSize);
                        return;
                    }
                    if (FindDisplayName(e, strDisplayNamePreferredTimingMode))
                    {
                        UpdateSelectedCells(SupportedFeatureOffset, SupportedFeatureBufferSize);
                        return;
                    }
                    if (FindDisplayName(e, strDisplayNameDefaultGTF))
                    {
                        // Last check, so it needs no return. A name in this category that matches
                        // nothing leaves only what the base call did.
                        UpdateSelectedCells(SupportedFeatureOffset, SupportedFeatureBufferSize);
                    }
                }
            }
        }

        #region Helper Functions
        /// <summary>
        /// Standby support or not
        /// </summary>
        /// <param name="standby">The standby setting</param>
        /// <returns></returns>
        public static string StandbyString(Standby standby)
        {
            // Gives text only for the Yes member. No, and any value that matches neither member,
            // yield an empty string. Most of the helpers below follow this same shape.
            string strString = string.Empty;
            switch (standby)
            {
                case Standby.No:
                    strString = string.Empty;
                    break;
                case Standby.Yes:
                    strString = strDisplayNameStandby;
                    break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }

        /// <summary>
        /// Retrun the string of Suspend setting
        /// </summary>
        /// <param name="suspend">Suspend setting</param>
        /// <returns></returns>
        public static string SuspendString(Suspend suspend)
        {
            string strString = string.Empty;
            switch (suspend)
            {
                case Suspend.No:
                    strString = string.Empty;
                    break;
                case Suspend.Yes:
                    strString = strDisplayNameSuspend;
                    break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }

        /// <summary>
        /// Return the strings of Active-Off/LowPower Settings
        /// </summary>
        /// <param name="lowPower"></param>
        /// <returns></returns>
        public static string LowPowerString(LowPower lowPower)
        {
            string strString = string.Empty;
            switch (lowPower)
            {
                case LowPower.No:
                    strString = string.Empty;
                    break;
                case LowPower.Yes:
                    // Unlike most flags, this text differs from the grid label
                    // strDisplayNameLowPower.
                    strString = "Active Off/Very Low Power";
                        break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }

        /// <summary>
        /// Return the preferred timing mode
        /// </summary>
        /// <param name="referredTimingMode"></param>
        /// <returns></returns>
        public static string PreferredTimingModeString(PreferredTimingMode referredTimingMode)
        {
            string strString = string.Empty;
            switch (referredTimingMode)
            {
                case PreferredTimingMode.No:
                    strString = string.Empty;
                    break;
                case PreferredTimingMode.Yes:
                    strString = strDisplayNamePreferredTimingMode;
                    break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }

        /// <summary>
        /// Default GTF support do not support or support
        /// </summary>
        /// <param name="defaultGTFSupported"></param>
        /// <returns></returns>
        public static string DefaultGTFSupportedString(DefaultGTFSupported defaultGTFSupported)
        {
            string strString = string.Empty;
            switch (defaultGTFSupported)
            {
                case DefaultGTFSupported.No:
                    strString = string.Empty;
                    break;
                case DefaultGTFSupported.Yes:
                    // This text also differs from the grid label strDisplayNameDefaultGTF.
                    strString = "Default GTF Supported";
                    break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }

        /// <summary>
        /// Default color is standard 
        /// </summary>
        /// <param name="standardDefaultColorSpace"></param>
        /// <returns></returns>
        public static string StandardDefaultColorSpaceString(StandardDefaultColorSpace standardDefaultColorSpace)
        {
            string strString = string.Empty;
            switch (standardDefaultColorSpace)
            {
                case StandardDefaultColorSpace.No:
                    // Both named members produce text, so this helper returns an empty string only
                    // for a value that matches neither.
                    strString = "Non-sRGB";
                    break;
                case StandardDefaultColorSpace.Yes:
                    strString = "sRGB";
                    break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }


        /// <summary>
        /// Video Power Management
        /// </summary>
        /// <returns></returns>
        public string VideoPowerManagemnet()
        {
            // The four flag entries (Standby, Suspend, LowPower, PreferredTimingMode,
            // DefaultGTFSupported) are added only when Yes, while the display type and color space
            // entries are always added. So the list never has fewer than two entries, even when
            // those entries are empty strings.
            List<string> strings = new List<string>();
            string strDisplayText = string.Empty;

            if (this.Standby == Standby.Yes)
            {
                strings.Add(StandbyString(this.Standby));
            }
           
            if (this.Suspend == Suspend.Yes)
            {
                strings.Add(SuspendString(this.Suspend));
            }
           
            if (this.LowPower == LowPower.Yes)
            {
                strings.Add(LowPowerString(this.LowPower));
            }
            
            strings.Add(DisplayTypeSupport);
            strings.Add(StandardDefaultColorSpaceString(this.StandardDefaultColorSpace));
            
            if (this.PreferredTimingMode == PreferredTimingMode.Yes)
            {
                strings.Add(PreferredTimingModeString(this.PreferredTimingMode));
            }

            if (this.DefaultGTFSupported == DefaultGTFSupported.Yes)
            {
                strings.Add(DefaultGTFSupportedString(this.DefaultGTFSupported));
            }

            // Example: Standby Yes, Suspend No, LowPower Yes, RGB color, sRGB, preferred timing
            // Yes and GTF No give "Standby, Active Off/Very Low Power, RGB Color, sRGB, Preferred
            // Timing Mode".
            if (strings.Count > 0)
            {
                for (int i = 0; i < strings.Count; i++)
                {
                    strDisplayText += string.Format("{0}", strings[i]);
                    // Appends ", " after every entry except the last, including after an entry
                    // that is an empty string.
                    if (strings.Count > 1 && i < strings.Count - 1)
                    {
                        strDisplayText += ", ";
                    }
                }
            }

            return strDisplayText;
        }

        /// <summary>
        /// Virtual function for EDIDDisplayDigitalFeatures to override
        /// </summary>
        /// <returns></returns>
        public virtual string VideoInputDefinition()
        {
            // Returns empty text here. The digital subclass overrides it to return its DFP label
            // when DFP is Yes.
            string strText = string.Empty;
            return strText;
        }

        /// <summary>
        /// Return the string of Display type
        /// </summary>
        /// <param name="displayType"></param>
        /// <returns></returns>
        public string DisplayTypeString(DisplayType displayType)
        {
            // An instance method, unlike the static helpers. DisplayTypeSupport calls it on every
            // read, and a value that is not one of the four named members gives an empty string.
            string strString = string.Empty;
            switch (displayType)
            {
                case DisplayType.Monochrome:
                    strString = "Monochrome";
                    break;
                case DisplayType.NoneRGBColor:
                    strString = "Non-RGB";
                    break;
                case DisplayType.RGBColorDisplay:
                    strString = "RGB Color";
                    break;
                case DisplayType.Undefined:
                    strString = "Undefined";
                    break;
                default:
                    strString = string.Empty;
                    break;
            }

            return strString;
        }

        /// <summary>
        /// Deocde Video Input Signal
        /// </summary>
        /// <param name="byteVideoInput">Input byte</param>
        /// <returns>One with external synchronization compatible</returns>
        public VideoInputSignal DecodeVideoInputSignal(byte byteVideoInput)
        {
            // Masks byte 20 with VideoInputDefinitionBitMask.InputSignal and casts the masked
            // bits, unshifted, to the enum.
            return (VideoInputSignal)(byteVideoInput & VideoInputDefinitionBitMask.InputSignal);
        }

        /// <summary>
        /// Decode max image size
        /// </summary>
        /// <param name="byteMaxImageSize">The id of the byte that contains the MaxIimageSize</param>
        /// <returns>Return the size of the horizontal or vertical</returns>
        public int DecodeMaxImageSize(byte byteMaxImageSize)
        {
            // Returns the byte unchanged, because the stored value is already the size in cm.
            return byteMaxImageSize;
        }

        /// <summary>
        /// Decode gamma
        /// </summary>
        /// <param name="bEncodedGamma">The input id</param>
        /// <returns>Return the gamma value</returns>
        public static double DecodeGamma(byte bEncodedGamma)
        {
            // Inverse of EncodeGamma. Byte 0 gives 1.00 and byte 255 gives 3.55, in steps of 0.01.
            return ((double)bEncodedGamma + 100 ) / 100;
        }

        /// <summary>
        /// Encode the gammat
        /// </summary>
        /// <param name="nGammaValue">The gamma value</param>
        public void EncodeGamma(double nGammaValue)
        {
            int nLSB;

            // The stored byte is (display-gamma * 100) - 100,
            // e.g. a gamma of 2.2 is stored as 120 = 78h. Rounding keeps 2.3, whose product is
            // just below 230, from being stored one too low.
            nLSB = (int)Math.Round(nGammaValue * 100) - 100;
            // Writes only byte 23. mGamma and the Gamma property keep the value decoded at Create
            // until Create runs again.
            SetEDIDByte(GammaOffset, EDIDCalculator.GetLSBByte0(nLSB));
        }

        /// <summary>
        /// Decode Standby from supported features
        /// </summary>
        /// <param name="byteFeature">byte 18H</param>
        /// <returns>Yes or No of Standby</returns>
        public static Standby DecodeStandby(byte byteFeature)
        {
            // Returns bit 7 in place, as 80h or 0, not shifted down to 1.
            return (Standby)(byteFeature & 0x80);
        }
        /// <summary>
        /// Encode the Standby
        /// </summary>
        /// <param name="standbyValue"></param>
        public void EncodeStandby(Standby standbyValue)
        {
            // Read-modify-write on byte 24. The mask 7Fh clears bit 7 and keeps the other six
            // flags exactly as stored.
            byte byteValue = GetEDIDByte(SupportedFeatureOffset);//Keep the original settings
            byteValue &= 0x7F;
            // standbyValue must be 0 or 0x80. Any other value would also set bits owned by the
            // other flags.
            byte byteStandby = (byte)(byteValue | (byte)standbyValue);
            SetEDIDByte(SupportedFeatureOffset, byteStandby);
        }

        /// <summary>
        /// Decode the Suspend
        /// </summary>
        /// <param name="byteFeature">The byte that contains the Suspend</param>
        /// <returns>%Yes or No of Suspend</returns>
        public static Suspend DecodeSuspend(byte byteFeature)
        {
            // Bit 6 in place: the result is 40h or 0.
            return (Suspend)(byteFeature & 0x40);
        }

        /// <summary>
        /// Encode the Suspend
        /// </summary>
        /// <param name="suspendValue"></param>
        public void EncodeSuspend(Suspend suspendValue)
        {
            // BFh is the complement of the decode mask 40h. For example, EAh becomes AAh before
            // OR-ing; as with Standby, the value's byte must fit inside 40h.
            byte byteValue = GetEDIDByte(SupportedFeatureOffset);
            byteValue &= 0xBF;
            byte byteSuspend = (byte)(byteValue | (byte)suspendValue);
            SetEDIDByte(SupportedFeatureOffset, byteSuspend);
        }

        /// <summary>
        /// Decode Active-Off/LowPower
        /// </summary>
        /// <param name="byteFeature"></param>
        /// <returns></returns>
        public LowPower DecodeLowPower(byte byteFeature)
        {
            // Bit 5 in place: the result is 20h or 0.
            return (LowPower)(byteFeature & 0x20);
        }

        /// <summary>
        /// Encode the Active-off/LowPower
        /// </summary>
        /// <param name="lowPowerValue"></param>
        public void EncodeLowPower(LowPower lowPowerValue)
        {
            // DFh clears bit 5 only, leaving the other flags untouched.
            byte byteValue = GetEDIDByte(SupportedFeatureOffset);
            byteValue &= 0xDF;
            byte byteLowPower = (byte)(byteValue | (byte)lowPowerValue);
            SetEDIDByte(SupportedFeatureOffset, byteLowPower);

        }

        /// <summary>
        /// Decode DisplayType
        /// </summary>
        /// <param name="byteFeature"></param>
        /// <returns></returns>
        public static DisplayType DecodeDisplayType(byte byteFeature)
        {
            // A two-bit field at bits 4 and 3, kept in place, so the result is 00h, 08h, 10h or
            // 18h. DisplayTypeString gives text for the four named members.
            return (DisplayType)(byteFeature & 0x18);
        }

        /// <summary>
        /// Encode the Display type
        /// </summary>
        /// <param name="displayTypeValue"></param>
        public void EncodeDisplayType(DisplayType displayTypeValue)
        {
            byte byteValue = GetEDIDByte(SupportedFeatureOffset);
            // E7h clears bits 4 and 3. For example, EAh & E7h = E2h, and OR-ing in 10h then gives
            // F2h.
            byteValue &= 0xE7;
            byte byteDisplayType = (byte)(byteValue | (byte)displayTypeValue);
            SetEDIDByte(SupportedFeatureOffset, byteDisplayType);
        }

        /// <summary>
        /// Decode the Standard Default Color
        /// </summary>
        /// <param name="byteFeature"></param>
        /// <returns></returns>
        public StandardDefaultColorSpace DecodeStandardDefaultColorSpace(byte byteFeature)
        {
            // Bit 2 in place: the result is 04h or 0.
            return (StandardDefaultColorSpace)(byteFeature & 0x04);
        }

        /// <summary>
        /// Encode the Standard Default Color
        /// </summary>
        /// <param name="defaultColorSpace"></param>
        public void EncodeStandardDefaultColorSpace(StandardDefaultColorSpace defaultColorSpace)
        {
            byte byteValue = GetEDIDByte(SupportedFeatureOffset);
            // FBh clears bit 2 only.
            byteValue &= 0xFB;
            byte byteStandardDefaultColor = (byte)(byteValue | (byte)defaultColorSpace);
            SetEDIDByte(SupportedFeatureOffset, byteStandardDefaultColor);
        }

        /// <summary>
        /// Decode the Preferred Timing Mode
        /// </summary>
        /// <param name="byteFeature"></param>
        /// <returns></returns>
        public PreferredTimingMode DecodePreferredTimingMode(byte byteFeature)
        {
            // Bit 1 in place: the result is 02h or 0.
            return (PreferredTimingMode)(byteFeature & 0x02);
        }

        /// <summary>
        /// Encode the Preferred Timying Mode
        /// </summary>
        /// <param name="preferredTimingMode"></param>
        public void EncodePreferredTimingMode(PreferredTimingMode preferredTimingMode)
        {
            byte byteValue = GetEDIDByte(SupportedFeatureOffset);
            // FDh clears bit 1 only.
            byteValue &= 0xFD;
            byte byteTimingMode = (byte)(byteValue | (byte)preferredTimingMode);
            SetEDIDByte(SupportedFeatureOffset, byteTimingMode);
        }

        /// <summary>
        /// Decode the if support the Default GTF
        /// </summary>
        /// <param name="byteFeature"></param>
        /// <returns></returns>
        public DefaultGTFSupported DecodeDefaultGTFSupported(byte byteFeature)
        {
            // Bit 0 is already the lowest bit, so the result is 01h or 0.
            return (DefaultGTFSupported)(byteFeature & 0x01);
        }

        /// <summary>
        /// Encode the if support the Default GTF
        /// </summary>
        /// <param name="defaultGTFSupported"></param>
        public void EncodeDefaultGTFSupported(DefaultGTFSupported defaultGTFSupported)
        {
            byte byteValue = GetEDIDByte(SupportedFeatureOffset);
            // FEh clears bit 0 only.
            byteValue &= 0xFE;
            byte byteGTFSupported = (byte)(byteValue | (byte)defaultGTFSupported);
            SetEDIDByte(SupportedFeatureOffset, byteGTFSupported);
        }
         #endregion

        #region EDIDDisplayFeatures Properties
        /// <summary>
        /// For Expert Use Only!
        /// </summary>
        [Browsable(false)]
        public byte VideoInputByte
        {
            // Reads byte 20 from the buffer on every access, so it reflects later writes. The
            // other properties below instead return fields cached by Create.
            get { return GetEDIDByte(InputDefinitionOffset); }
            // XmlSerializer only writes public properties that have both accessors. The empty set
            // accessors here and below keep these properties serializable, but any assigned value
            // is dropped.
            set { }
        }

        /// <summary>
        /// Video Input Signal
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(0)]
        [DisplayName(strDisplayNameVideoInputSignal)]
        [Category(strCategoryDisplayParameter)]
        [Description("Size: 1 Bit, Offset: 14h")]
        [XmlElement()]
        public VideoInputSignal VideoInputSignal
        {
            // Returns the value decoded at Create; it is not reread from byte 20.
            get { return mVideoInputSignal; }
            set { }
        }

        /// <summary>
        /// Gamma
        /// </summary>
        [DisplayName(strDisplayNameGamma)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(9)]
        [Description("Size: 1 Byte, Offset: 17h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public double Gamma
        {
            get { return mGamma; }
            set { }
        }

        /// <summary>
        /// Max Horizontal Image Size
        /// </summary>
        [DisplayName(strDisplayNameHImageSize)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(7)]
        [Description("Size: 1 Byte, Offset: 15h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public int MaxHorizontalImageSize
        {
            get { return mMaxHorizontalImageSize; }
            set { }
        }
        
        /// <summary>
        /// Max Vertical Image Size
        /// </summary>
        [DisplayName(strDisplayNameVImageSize)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(8)]
        [Description("Size: 1 Byte, Offset: 16h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public int MaxVerticalImageSize
        {
            get { return mMaxVerticalImageSize; }
            set { }
        }
        
        /// <summary>
        /// Standby
        /// </summary>
        [DisplayName(strDisplayNameStandby)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(10)]
        [Description("Size: 1 Bit, Offset: 18h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public Standby Standby
        {
            // Returns the value cached at Create. EncodeStandby changes byte 24 in the buffer but
            // not this field.
            get { return mStandby; }
            set { }
        }

        /// <summary>
        /// Suspend
        /// </summary>
        [DisplayName(strDisplayNameSuspend)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(11)]
        [Description("Size: 1 Bit, Offset: 18h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public Suspend Suspend
        {
            get { return mSuspend; }
            set { }
        }
        
        /// <summary>
        /// Low Power/ Active-Off
        /// </summary>
        [DisplayName(strDisplayNameLowPower)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(12)]
        [Description("Size: 1 Bit, Offset: 18h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public LowPower LowPower
        {
            get { return mLowPower; }
            set { }
        }

        /// <summary>
        /// Support one of the display types
        /// </summary>
        [DisplayName(strDisplayNameDisplayType)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(13)]
        [Description("Size: 2 Bit, Offset: 18h")]
        [TypeConverter(typeof(ArrayConverter))]
        [XmlElement()]
        public string DisplayTypeSupport
        {
            // Converts the cached enum to text on each read, so the grid and the XML output show a
            // name instead of the raw bits.
            get { return DisplayTypeString(mDisplayType); }
            set { }
        }
        
        /// <summary>
        /// Standard Default Color Space
        /// </summary>
        [DisplayName(strDisplayNameDefaultColorSpace)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(14)]
        [Description("Size: 2 Bits, Offset: 18h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public StandardDefaultColorSpace StandardDefaultColorSpace
        {
            // The cached masked bit, either 04h or 0, as decoded at Create.
            get { return mStandardDefaultColorSpace; }
            set { }
        }
        
        /// <summary>
        /// Preferred Timying Mode
        /// </summary>
        [DisplayName(strDisplayNamePreferredTimingMode)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(15)]
        [Description("Size: 1 Bit, Offset: 18h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public PreferredTimingMode PreferredTimingMode
        {
            get { return mPreferredTimingMode; }
            set { }
        }

        /// <summary>
        /// Default GTF supported or not
        /// </summary>
        [DisplayName(strDisplayNameDefaultGTF)]
        [Category(strCategoryFeatureSupport)]
        [PropertyOrder(16)]
        [Description("Size: 1 Bit, Offset: 18h")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        public DefaultGTFSupported DefaultGTFSupported
        {
            // The cached masked bit, either 01h or 0. EncodeDefaultGTFSupported changes only the
            // buffer, not this value.
            get { return mDefaultGTFSupported; }
            set { }
        }

        #endregion
    }
    #endregion
}
