using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// Define the CEAPostDTDPadding class.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CEAPostDTDPadding : EDIDSegment
    {
         #region Constants

        /// <summary>
        /// Defines the Category Name.
        /// </summary>
        public const string strCategoryPostDTDPadding = "Post DTD Padding";

        /// <summary>
        /// Defines the display name.
        /// </summary>
        public const string strDisplayNamePostDTDPadding = "Post DTD Padding";

        /// <summary>
        /// Defines the description.
        /// </summary>
        public const string strDescriptionPostDTDPadding = "";
        #endregion Constants

        #region Local Variables

        /// <summary>
        /// Store hex value.
        /// </summary>
        private string mPadding = string.Empty;

        #endregion Local Variables

        #region Constructors

        /// <summary>
        /// Constructor instance.
        /// </summary>
        public CEAPostDTDPadding()
            : base()
        {

        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// CreateBlock instance.
        /// </summary>
        /// <see cref="EDIDSegment.CreateBlock"/>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nBeginOffset"></param>
        /// <param name="nBlockBufferSize"></param>
        /// <param name="nBlockNumber"></param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockBufferSize, int nBlockNumber)
        {
            // Call base CreateBlock.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockBufferSize, nBlockNumber);

            // Read padding Data block.
            mPadding = EDIDConverter.ToHexString(EDIDBufferSource, nBeginOffset, nBlockBufferSize);
        }

        /// <summary>
        /// Update the Selected Information.
        /// </summary>
        /// <see cref="EDIDSegment.SetSelectedInfo"/>
        /// <param name="selectedInfo"></param>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            // The base label is kept unless the selection falls inside this block.
            base.SetSelectedInfo(selectedInfo);

            // The offset is relative to the block; any byte from 0 to Size - 1 is labelled as
            // padding.
            int nOffset = selectedInfo.SelectedCellNumber - BeginOffset;
            if ((nOffset >= 0) && (nOffset < this.Size))
            {
                // Post DTD Padding.
                this.SelectedInfo.SelectedLabel = strDisplayNamePostDTDPadding;
            }
        }

        /// <summary>
        /// Update the Selected Information with SelectedGridItemChanged event args.
        /// </summary>
        /// <see cref="EDIDSegment.UpdateSelectedInfo"/>
        /// <param name="selectedInfo"></param>
        /// <param name="e"></param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            // The whole padding run is highlighted at once. This only happens when RawData is
            // non-null, and the highlight length comes from RawData.
            if (Find(e, strCategoryPostDTDPadding, strDisplayNamePostDTDPadding))
            {
                // Post DTD Padding.
                if (RawData != null)
                {
                    // This uses the length of RawData, so the highlight spans exactly the bytes
                    // stored for this segment.
                    UpdateSelectedCells(BeginOffset, RawData.Length);
                }
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// This is the padding bytes as one hex string built in CreateBlock. It is empty before
        /// CreateBlock runs, and the setter throws away edits.
        /// </summary>
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Description(""),
        Category("Post DTD Padding"),
        DisplayName("Post DTD Padding")]
        [PropertyOrder(0)]
        [XmlElement]
        public string Padding
        {
            get { return mPadding; }
            set { }
        }

        #endregion Properties
    }
   
}
