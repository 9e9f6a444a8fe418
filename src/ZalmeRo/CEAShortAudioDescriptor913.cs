using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// Define the CEAShortAudioDescriptor913 data block.
    /// </summary>
    [Browsable(true),
    Description("Audio Data Block"),
    DisplayName("Audio Data Block")]
    [TypeConverter(typeof(PropertySorter))]
    public class CEAShortAudioDescriptor913 : CEAShortAudioDescriptor
    {
        #region Constants
        /// <summary>
        /// This is the display name used for the third descriptor byte.
        /// </summary>
        public const string strDisplayNameDependentAudioCodeFormat = "Dependent Audio Code Format";
        #endregion Constants

        #region Local Variables

        /// <summary>
        /// Dependent Audio Code Format.
        /// </summary>
        private int mDependentAudioCodeFormat;
        #endregion Local Variables

        #region Constructors
        /// <summary>
        /// No extra state is set here; the dependent byte is only filled in by CreateBlock.
        /// </summary>
        public CEAShortAudioDescriptor913() : base() 
        {
                
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// CreateBlock instance.
        /// </summary>
        /// <see cref="CEAShortAudioDescriptor.CreateBlock"/>
        /// <see cref="EDIDSegment.CreateBlock"/>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nBeginOffset"></param>
        /// <param name="nBlockSize"></param>
        /// <param name="nBlockNumber"></param>
        new public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Call base CreateBlock.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // Read Dependent Audio Code Format Code.
            mDependentAudioCodeFormat = GetByte(2);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Evaluates the 4-bit Reserved Format Dependence Header value.
        /// </summary>
        [PropertyOrder(11)]
        [Browsable(true),
        TypeConverter(typeof(ArrayConverter)),
        Category(strCategory),
        DisplayName(strDisplayNameDependentAudioCodeFormat),
        Description(strDisplayNameDependentAudioCodeFormat)]
        public int DependentAudioCodeFormat 
        {
            // This is the whole third byte (offset 2), widened to int, so its range is 0 to 255.
            // The empty setter throws away grid edits.
            get { return mDependentAudioCodeFormat; }
            set { }
        }

        #endregion Properties
    }
}
