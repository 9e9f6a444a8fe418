using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace ZalmeRo
{
    #region Class Definition - EDIDDisplayDigitalFeatures
    /// <summary>
    /// Class for EDIDDisplayDigitalFeatures.  Contains the byte array data for this feature.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDDisplayDigitalFeatures : EDIDDisplayFeatures
    {
        /// <summary>
        /// Identify the attributes name for viewing
        /// </summary>
        public const string strDisplayDFP = "DFP 1.x Compatible";

        /// <summary>
        /// DFP support status
        /// </summary>
        protected DFP mDFP;

        /// <summary>
        /// Construct the class object
        /// </summary>
        public EDIDDisplayDigitalFeatures()
        { }

        /// <summary>
        /// Create the Display Features Structure
        /// </summary>
        /// <param name="EDIDBufferSource">The source buffer in EDID</param>
        /// <param name="nBeginOffset">Ths source offset</param>
        /// <param name="nBlockNumber">The EDID Block Number</param>
        new public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            // The base Create caches all shared fields first. DFP is then decoded from the same
            // input byte at 0x14.
            base.Create(EDIDBufferSource, nBeginOffset, nBlockNumber);
           
            //----------------------------------------------------------------------------
            mDFP = DecodeDFP(VideoInputByte);
            
        }

        /// <summary>
        /// Update the Selected Information
        /// </summary>
        /// <param name="selectedInfo">The seleced info</param>
        /// <param name="e">The SelectedGridItemChangedEventArgs</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // The base call has already handled the Video Input Signal name. This only adds the
            // DFP field, which maps to the same byte at 0x14.
            if (FindCategory(e, EDIDDisplayDigitalFeatures.strCategoryDisplayParameter))
            {
                if (FindDisplayName(e, strDisplayDFP))
                {
                    UpdateSelectedCells(EDIDDisplayFeatures.InputDefinitionOffset, EDIDDisplayFeatures.InputDefinitionBufferSize);
                }
            }
        }

        /// <summary>
        /// Return the string of video input definition
        /// </summary>
        /// <returns></returns>
        public override string VideoInputDefinition()
        {
            string strText = string.Empty;
            // The text is non-empty only when DFP is Yes. Otherwise the empty base result is kept.
            if (this.DFP == DFP.Yes)//for digital device
            {
                    strText = strDisplayDFP;
            }

            return strText;
        }

        /// <summary>
        /// Decode the DFP status 
        /// </summary>
        /// <param name="byteVideoInput">byte 14h</param>
        /// <returns></returns>
        public DFP DecodeDFP(byte byteVideoInput)
        {
            // The DFP flag is bit 0 of the input byte, so DFP.Yes must equal 0x01.
            return (DFP)(byteVideoInput & VideoInputDefinitionBitMask.DFP);
        }

        /// <summary>
        /// Encode the DFP status
        /// </summary>
        /// <param name="DFPvalue"></param>
        public void EncodeDFP(DFP DFPvalue)
        {
            // This clears bit 0 and keeps the rest of the input byte. DFPvalue must be 0 or 1.
            byte byteValue = this.VideoInputByte;//Keep the original settings
            byteValue &= 0xFE;
            byteValue |= (byte)DFPvalue;
            // This assigns through the VideoInputByte property rather than calling SetEDIDByte
            // directly.
            this.VideoInputByte = byteValue;
        }
        //---------------------------------------------------------------------------/
 #region EDIDDisplayDigitalFeatures Properties
        /// <summary>
        /// for digital device only
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(5)]
        [DisplayName(strDisplayDFP)]
        [Category(strCategoryDisplayParameter)]
        [Description("Size: 1 Bit, Offset: 14h")]
        [XmlElement()]
        public DFP DFP
        {
            get { return mDFP; }
            set { }
        }

        #endregion
    }
    #endregion
}
