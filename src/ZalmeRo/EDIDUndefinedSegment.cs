/*
 * Holds an EDID block that is shown only as undefined, with a fixed "Undefined EDID Block."
 * description under the "EDID Block" category in the property grid. Create reads the block through
 * the base CreateBlock and then sets that text again.
 */
using System.ComponentModel;
using System.Xml.Serialization;
// Project Specific
namespace ZalmeRo
{
    //*************************************
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDUndefinedSegment : EDIDSegment
    {
        #region Constants

        public const string strCategory = "EDID Block";

        #endregion // Constants

        //*************************************
        #region Constructors

        //*************************************
        public EDIDUndefinedSegment()
        {
            Description = "Undefined EDID Block.";
        }

        #endregion // Constructors

        //*************************************
        #region Methods

        //*************************************
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber)
        {
            CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nEDIDBlockNumber);
            // Set again after CreateBlock, as in the constructor, so the fixed text holds once the
            // block is built.
            Description = "Undefined EDID Block.";
        }

        #endregion // Methods

        //*************************************
        #region Properties

        //*************************************
        [Description("Undefined EDID Block.")]
        [PropertyOrder(0)]
        [DisplayName("Description")]
        [Category(strCategory), XmlElement]
        [Browsable(true)]
        public new string Description
        {
            // The new declaration adds grid and XML attributes; reads and writes pass straight
            // through to the base Description.
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

        #endregion // Properties
    }
}
