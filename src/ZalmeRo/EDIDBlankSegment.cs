/*
 * Marks a stretch of the EDID buffer as a blank block, showing only a fixed description in the
 * property grid. Create reads the block through the base CreateBlock and then sets the
 * description. When the Description item is picked in the grid, UpdateSelectedInfo highlights
 * cells starting at BeginOffset.
 */
using System.ComponentModel;
// Project Specific
namespace ZalmeRo
{
    //*************************************
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDBlankSegment : EDIDSegment
    {
        #region Constants

        /// <summary>
        /// Both names must match the attributes on Description, because UpdateSelectedInfo needs
        /// the category and the display name to match before it highlights anything.
        /// </summary>
        public const string strCategoryEDIDBlankBlock = "EDID Blank Block";
        public const string strDisplayNameDescription = "Description";

        #endregion // Contants

        //*************************************
        #region Constructors

        //*************************************
        public EDIDBlankSegment()
        {
            Description = "A Blank EDID Block";
        }

        #endregion // Constructors

        //*************************************
        #region Methods

        //*************************************
        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber)
        {
            CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nEDIDBlockNumber);
            // Set again after CreateBlock, so the segment shows the blank text whatever the block
            // creation leaves in Description.
            Description = "A Blank EDID Block";
        }

        //*************************************
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // Any selected cell maps to the Description item, the only field this segment shows.
            this.SelectedInfo.SelectedLabel = EDIDBlankSegment.strDisplayNameDescription;
        }

        //*************************************
        public override void UpdateSelectedInfo( SelectedInfo selectedInfo, System.Windows.Forms.SelectedGridItemChangedEventArgs e )
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            if (FindCategory(e, strCategoryEDIDBlankBlock) && FindDisplayName(e, strDisplayNameDescription))
            {
                if (this.EDIDBuffer != null)
                {
                    // The count is the whole EDIDBuffer length, not the block size passed to
                    // Create. Nothing is highlighted when no buffer is set.
                    UpdateSelectedCells(BeginOffset, this.EDIDBuffer.Length);
                }
            }

        }

        #endregion // Methods

        //*************************************
        #region Properties

        //*************************************
        [Category(strCategoryEDIDBlankBlock), Description("This EDID block is a blank, and its has not been assigned the data.")]
        [PropertyOrder(0)]
        [DisplayName(strDisplayNameDescription)]
        [Browsable(true)]
        [System.Xml.Serialization.XmlElement]
        public new string Description
        {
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
