using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;


namespace ZalmeRo
{
    /// <summary>
    /// EDID Basic Display Analog Parameters
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDDisplayAnalogFeatures : EDIDDisplayFeatures
    {
        protected const string strDisplayNameSignalLevelStandard = "Signal Level Standard";
        protected const string strDisplayNameBlankToBlack = "Blank-to-black Set Up";
        protected const string strDisplayNameSeparateSyncs = "Separate Syncs";
        protected const string strDisplayNameCompositeSyncs = "Composite Syncs";
        protected const string strDisplayNameSyncOnGreen = "Sync on Green";
        protected const string strDisplayNameSerrationVsync = "Serration of the Vsync";

        SignalLevelStandard mSignalLevelStandard;
        BlankToBlackSetUp mBlankToBlackSetUp;
        SeparateSyncs mSeparateSyncs;
        CompositeSyncs mCompositeSyncs;
        GreenOnSyncs mGreenOnSyncs;
        SerrationVsyncs mSerrationVsyncs;


        /// <summary>
        /// Constructor for the EDID Basic Display Analog Features Class
        /// </summary>
        public EDIDDisplayAnalogFeatures()
        {
        }

        /// <summary>
        /// Create the EDID Analog display parameters
        /// </summary>
        /// <param name="EDIDBufferSource">EDID from file</param>
        /// <param name="nBeginOffset">Starting offset</param>
        /// <param name="nBlockNumber">EDID Block Number</param>
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            base.Create(EDIDBufferSource, nBeginOffset, nBlockNumber);

            // The signal level is read directly at InputDefinitionOffset, while the other flags
            // come from VideoInputByte; both must refer to the same byte for the fields to agree.
            mSignalLevelStandard = DecodeSignalLevelStandard(GetEDIDByte(InputDefinitionOffset));
            mBlankToBlackSetUp = DecodeBlankToBlackSetUp(VideoInputByte);
            mSeparateSyncs = DecodeSeparateSyncs(VideoInputByte);
            mCompositeSyncs = DecodeCompositeSyncs(VideoInputByte);
            mGreenOnSyncs = DecodeGreenOnSyncs(VideoInputByte);
            mSerrationVsyncs = DecodeSerrationVsyncs(VideoInputByte);
        }

        /// <summary>
        /// Decode a Video Signal Level Standard from the EDID
        /// </summary>
        /// <param name="byteVideoInput">Size: 1 Byte, Offset: 14h</param>
        /// <returns>Enumeration of the Video Signal Level Standard. Mask of byte. 60h</returns>
        public static SignalLevelStandard DecodeSignalLevelStandard(byte byteVideoInput)
        {
            // The bits are kept in place (bits 6-5), so SignalLevelStandard values must be 0x00,
            // 0x20, 0x40 and 0x60 rather than 0 to 3; for example a byte of 0x2F gives 0x20.
            return (SignalLevelStandard)(byteVideoInput & VideoInputDefinitionBitMask.SignalLevelStandard);
        }

        /// <summary>
        /// Decode a Separate Syncs from the EDID
        /// </summary>
        /// <param name="byteVideoInput">Size: 1 Byte, Offset: 14h</param>
        /// <returns>Boolean for separate syncs signaling</returns>
        public static SeparateSyncs DecodeSeparateSyncs(byte byteVideoInput)
        {
            // Each of the one-bit decoders depends on GetBitmaskedValue returning a value that
            // matches the No/Yes members of its enum.
            return (SeparateSyncs)EDIDCalculator.GetBitmaskedValue(byteVideoInput, VideoInputDefinitionBitMask.SeparateSyncs);
        }

        /// <summary>
        /// Decode a Composite Syncs from the EDID byte
        /// </summary>
        /// <param name="byteVideoInput">Size: 1 Byte, Offset: 14h</param>
        /// <returns>Enumeration of the CompositeSyncs</returns>
        public static CompositeSyncs DecodeCompositeSyncs(byte byteVideoInput)
        {
            return (CompositeSyncs)EDIDCalculator.GetBitmaskedValue(byteVideoInput, VideoInputDefinitionBitMask.CompositeSyncs);
        }

        /// <summary>
        /// Decode a Blank To Black Set Up from the EDID
        /// </summary>
        /// <param name="byteVideoInput">Size: 1 Byte, Offset: 14h</param>
        /// <returns>Boolean for blank to black signaling</returns>
        public static BlankToBlackSetUp DecodeBlankToBlackSetUp(byte byteVideoInput)
        {
            return (BlankToBlackSetUp)EDIDCalculator.GetBitmaskedValue(byteVideoInput, VideoInputDefinitionBitMask.BlankToBlackSetUp);
        }

        /// <summary>
        /// Decode Syncs On Green from the EDID
        /// </summary>
        /// <param name="byteVideoInput">Size: 1 Byte, Offset: 14h</param>
        /// <returns>Enumeration for the Syncs on Green</returns>
        public static GreenOnSyncs DecodeGreenOnSyncs(byte byteVideoInput)
        {
            return (GreenOnSyncs)EDIDCalculator.GetBitmaskedValue(byteVideoInput, VideoInputDefinitionBitMask.GreenOnSyncs);
        }

        /// <summary>
        /// Decode a Serration of Vsyncs from the EDID
        /// </summary>
        /// <param name="byteVideoInput">Size: 1 Byte, Offset: 14h</param>
        /// <returns>Boolean for serration of vsyncs signaling</returns>
        public static SerrationVsyncs DecodeSerrationVsyncs(byte byteVideoInput)
        {
            return (SerrationVsyncs)EDIDCalculator.GetBitmaskedValue(byteVideoInput, VideoInputDefinitionBitMask.SerrationVsync);
        }

        /// <summary>
        /// Encode a Signal Level Standard for the EDID byte
        /// </summary>
        /// <param name="signalLevelStandard">Enumeration of the Video Signal Level Standard Settings</param>
        public void EncodeSignalLevelStandard(SignalLevelStandard signalLevelStandard)
        {
            byte byteVideoInput = GetEDIDByte(InputDefinitionOffset);
            // 0x9F clears bits 6-5 only, so every other bit in the byte survives the write; for
            // example 0xEF & 0x9F gives 0x8F.
            byteVideoInput = (byte)(byteVideoInput & 0x9F);
            // The enum value is ORed in unshifted, so it has to carry the bits already in position
            // 6-5.
            byte encodedSignalLevelStandard = (byte)(byteVideoInput | (byte)signalLevelStandard);
            this.SetEDIDByte(InputDefinitionOffset, encodedSignalLevelStandard);
        }

        /// <summary>
        /// Changes the SignalLevelStandard to a presentable string
        /// </summary>
        /// <param name="signalLevelStandard">SignalLevelStandard</param>
        /// <returns>Presentation of the Signal Level Standard</returns>
        public string SignalLevelStandardString(SignalLevelStandard signalLevelStandard)
        {
            string strSignalLevelStandard = string.Empty;

            // A value outside the four two-bit patterns gives an empty string.
            switch (signalLevelStandard)
            {
                case SignalLevelStandard.SignalLevelStandard0:
                    {
                        strSignalLevelStandard = "0.700, 0.300 (1.000 V p-p)";
                        break;
                    }
                case SignalLevelStandard.SignalLevelStandard1:
                    {
						strSignalLevelStandard = "0.714, 0.286 (1.000 V p-p)";
                        break;
                    }
                case SignalLevelStandard.SignalLevelStandard2:
                    {
						strSignalLevelStandard = "1.000, 0.400 (1.400 V p-p)";
                        break;
                    }
                case SignalLevelStandard.SignalLevelStandard3:
                    {
						strSignalLevelStandard = "0.700, 0.000 (0.700 V p-p)";
                        break;
                    }
                default:
                    {
                        strSignalLevelStandard = string.Empty;
                        break;
                    }
            }
            return strSignalLevelStandard;
        }

        /// <summary>
        /// Updates the hexdecimal viewer for the selected cell.
        /// </summary>
        /// <param name="selectedInfo">SelectedInfo property displays the hexdecimal values in all cells.</param>
        /// <param name="e">EventArgs provides the SelectedGridItemChangedEventArgs for the DataGridView.</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            if (FindCategory(e, strCategoryDisplayParameter))
            {
                if (FindDisplayName(e, strDisplayNameSignalLevelStandard))
                {
                    // Every analog flag shares the single input definition byte, so each branch
                    // highlights the same range.
                    UpdateSelectedCells(InputDefinitionOffset, InputDefinitionBufferSize);
                }
                else if (FindDisplayName(e, strDisplayNameBlankToBlack))
                {
                    UpdateSelectedCells(InputDefinitionOffset, InputDefinitionBufferSize);
                }
                else if (FindDisplayName(e, strDisplayNameSeparateSyncs))
                {
                    UpdateSelectedCells(InputDefinitionOffset, InputDefinitionBufferSize);
                }
                else if (FindDisplayName(e, strDisplayNameCompositeSyncs))
                {
                    UpdateSelectedCells(InputDefinitionOffset, InputDefinitionBufferSize);
                }
                else if (FindDisplayName(e, strDisplayNameSyncOnGreen))
                {
                    UpdateSelectedCells(InputDefinitionOffset, InputDefinitionBufferSize);
                }
                else if (FindDisplayName(e, strDisplayNameSerrationVsync))
                {
                    UpdateSelectedCells(InputDefinitionOffset, InputDefinitionBufferSize);
                }
            }
        }

        /// <summary>
        /// Changes the Blank to Black Setup flag to a presentable string
        /// </summary>
        /// <param name="blankToBlackSetUp">BlankToBlackSetUp flag</param>
        /// <returns>Presentation of the flag</returns>
        public static string BlankToBlackSetUpString(BlankToBlackSetUp blankToBlackSetUp)
        {
            string strBlankToBlackSetUp = string.Empty;

            switch (blankToBlackSetUp)
            {
                case BlankToBlackSetUp.No:
                    {
                        strBlankToBlackSetUp = "Non-Blank-to-Black";
                        break;
                    }
                case BlankToBlackSetUp.Yes:
                    {
                        strBlankToBlackSetUp = "Blank-to-Black";
                        break;
                    }
                default:
                    {
                        strBlankToBlackSetUp = string.Empty;
                        break;
                    }
            }
            return strBlankToBlackSetUp;
        }

        /// <summary>
        /// Changes the Separate Syncs flag to a presentable string
        /// </summary>
        /// <param name="separateSyncs">SeparateSyncs flag</param>
        /// <returns>Presentation of the flag</returns>
        public static string SeparateSyncsString(SeparateSyncs separateSyncs)
        {
            string strSeparateSyncs = string.Empty;

            switch (separateSyncs)
            {
                case SeparateSyncs.No:
                    {
                        strSeparateSyncs = "None Separate Syncs";
                        break;
                    }
                case SeparateSyncs.Yes:
                    {
                        strSeparateSyncs = strDisplayNameSeparateSyncs;
                        break;
                    }
                default:
                    {
                        strSeparateSyncs = string.Empty;
                        break;
                    }
            }
            return strSeparateSyncs;
        }

        /// <summary>
        /// Changes the Composite Syncs flag to a presentable string
        /// </summary>
        /// <param name="compositeSyncs">CompositeSyncs flag</param>
        /// <returns>Presentation of the flag</returns>
        public static string CompositeSyncsString(CompositeSyncs compositeSyncs)
        {
            string strCompositeSyncs = string.Empty;

            switch (compositeSyncs)
            {
                case CompositeSyncs.No:
                    {
                        strCompositeSyncs = "Non-Composite Syncs";
                        break;
                    }
                case CompositeSyncs.Yes:
                    {
                        strCompositeSyncs = strDisplayNameCompositeSyncs;
                        break;
                    }
                default:
                    {
                        strCompositeSyncs = string.Empty;
                        break;
                    }
            }
            return strCompositeSyncs;
        }

        /// <summary>
        /// Changes the Serration of Vsyncs flag to a presentable string
        /// </summary>
        /// <param name="serrationVsyncs">SerrationVsyncs flag</param>
        /// <returns>Presentation of the flag</returns>
        public static string SerrationVsyncsString(SerrationVsyncs serrationVsyncs)
        {
            string strSerrationVsyncs = string.Empty;

            switch (serrationVsyncs)
            {
                case SerrationVsyncs.No:
                    {
                        strSerrationVsyncs = "Non-Serration of Vsyncs";
                        break;
                    }
                case SerrationVsyncs.Yes:
                    {
                        strSerrationVsyncs = "Serration of Vsyncs";
                        break;
                    }
                default:
                    {
                        strSerrationVsyncs = string.Empty;
                        break;
                    }
            }
            return strSerrationVsyncs;
        }

        /// <summary>
        /// Changes the Syncs on Green flag to a presentable string
        /// </summary>
        /// <param name="greenOnSyncs">SyncOnGreen flag</param>
        /// <returns>Presentation of the flag</returns>
        public static string GreenOnSyncsString(GreenOnSyncs greenOnSyncs)
        {
            string strGreenOnSyncs = string.Empty;

            switch (greenOnSyncs)
            {
                case GreenOnSyncs.No:
                    {
                        strGreenOnSyncs = "Non-Syncs on Green";
                        break;
                    }
                case GreenOnSyncs.Yes:
                    {
                        strGreenOnSyncs = "Syncs on Green";
                        break;
                    }
                default:
                    {
                        strGreenOnSyncs = string.Empty;
                        break;
                    }
            }
            return strGreenOnSyncs;
        }

        /// <summary>
        /// Encapsulate the Video Input Definition into readable string properties (not enumerated properties)
        /// </summary>
        /// <returns>VideoInputDefinitionString</returns>
        public override string VideoInputDefinition()
        {
            // Only the signal level text goes into the result; the sync flags are left out of
            // this string.
            string VideoInputString = string.Empty;

            VideoInputString += string.Format("{0}", SignalLevelStandardText);
            return VideoInputString;
        }

        /// <summary>
        /// A more complete sting of the Video Configuration bits, bytes, signaling protocols supported in group format.
        /// </summary>
        /// <returns>Video Signal Configuration String</returns>
        public string VideoSignalConfiguation()
        {
            List<string> SignalInp = new List<string>();
            string VideoInpString = string.Empty;

            if (this.BlankToBlackSetUp == BlankToBlackSetUp.Yes)
            {
                SignalInp.Add(BlankToBlackSetUpString(this.BlankToBlackSetUp));
            }
            if (this.SeparateSyncs == SeparateSyncs.Yes)
            {
                SignalInp.Add(SeparateSyncsString(this.SeparateSyncs));
            }
            if (this.CompositeSyncs == CompositeSyncs.Yes)
            {
                SignalInp.Add(CompositeSyncsString(this.CompositeSyncs));
            }
            if (this.GreenOnSyncs == GreenOnSyncs.Yes)
            {
                SignalInp.Add(GreenOnSyncsString(this.GreenOnSyncs));
            }
            if (this.SerrationVsyncs == SerrationVsyncs.Yes)
            {
                SignalInp.Add(SerrationVsyncsString(this.SerrationVsyncs));
            }

            // Flags that are clear are left out, and entries are joined with ", " with no trailing
            // separator; for example blank-to-black and sync on green give "Blank-to-Black, Syncs
            // on Green". When no flag is set the result is an empty string.
            if (SignalInp.Count > 0)
            {
                for (int n = 0; n < SignalInp.Count; n++)
                {
                    VideoInpString += string.Format("{0}", SignalInp[n]);
                    if (SignalInp.Count > 1)
                    {
                        if (n < SignalInp.Count - 1)
                        {
                            VideoInpString += ", ";
                        }
                    }
                }
            }
            return VideoInpString;
        }

        /// <summary>
        /// Video Signal sync ancillary information 
        /// </summary>
        [XmlElement]
        [Category(strCategoryDisplayParameter)]
        [PropertyOrder(1)]
        [DisplayName(strDisplayNameSignalLevelStandard)]
        [Description("Size: 2 Bits, Offset: 14h")]
        [TypeConverter(typeof(ArrayConverter))]
        public string SignalLevelStandardText
        {
            // The text is computed on every read, so it always reflects mSignalLevelStandard from
            // the last Create.
            get
            {
                return SignalLevelStandardString(mSignalLevelStandard);
            }
            set
            {
            }
        }

        /// <summary>
        /// Blank to black setting parameter
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category(strCategoryDisplayParameter)]
        [PropertyOrder(2)]
        [DisplayName(strDisplayNameBlankToBlack)]
        [Description("Size: 1 Bit, Offset: 14h")]
        [XmlElement]
        public BlankToBlackSetUp BlankToBlackSetUp
        {
            get
            {
                return mBlankToBlackSetUp;
            }
            set
            {
            }
        }

        /// <summary>
        /// Separate Syncs definition 
        /// </summary>
        [Description("Size: 1 Bit, Offset: 14h")]
        [PropertyOrder(3)]
        [DisplayName(strDisplayNameSeparateSyncs)]
        [Category(strCategoryDisplayParameter)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SeparateSyncs SeparateSyncs
        {
            get
            {
                return mSeparateSyncs;
            }
            set
            {
            }
        }

        /// <summary>
        /// Composite Syncs definition
        /// </summary>
        [Category(strCategoryDisplayParameter)]
        [PropertyOrder(4)]
        [DisplayName(strDisplayNameCompositeSyncs)]
        [Description("Size: 1 Bit, Offset: 14h")]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CompositeSyncs CompositeSyncs
        {
            get
            {
                return mCompositeSyncs;
            }
            set
            {
            }
        }

        /// <summary>
        /// Green On Syncs definition.
        /// </summary>
        [Description("Size: 1 Bit, Offset: 14h")]
        [Category(strCategoryDisplayParameter)]
        [PropertyOrder(5)]
        [DisplayName(strDisplayNameSyncOnGreen)]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public GreenOnSyncs GreenOnSyncs
        {
            get
            {
                return mGreenOnSyncs;
            }
            set
            {
            }
        }

        /// <summary>
        /// Serration of Vsync definition during the vertical (frame) sync interval.
        /// </summary>
        [Category(strCategoryDisplayParameter)]
        [PropertyOrder(6)]
        [DisplayName(strDisplayNameSerrationVsync)]
        [Description("Size: 1 Bit, Offset: 14h")]
        [XmlElement]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SerrationVsyncs SerrationVsyncs
        {
            get
            {
                return mSerrationVsyncs;
            }
            set
            {
            }
        }
    }
}
