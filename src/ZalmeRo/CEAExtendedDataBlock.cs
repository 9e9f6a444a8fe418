/*
 * Represents a CEA extended data block by its shared header alone: CreateBlock only passes the
 * buffer to the base class, and this type adds grid and XML presentation plus cell-selection
 * mapping. The enum-typed tag properties are hidden from the grid and replaced by their text forms
 * under the extended data block category. The selection methods tie grid items to bytes by their
 * offset from BeginOffset: 0 for the tag and payload length, and 1 for the extended tag code.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// CEAExtendedDataBlock class.
    /// </summary>
    [TypeConverterAttribute( typeof( PropertySorter ) )]
    public class CEAExtendedDataBlock : CEADataBlockHeader
    {
        /// <summary>
        /// These strings are both grid labels and the keys UpdateSelectedInfo matches on, so
        /// renaming one changes both uses.
        /// </summary>
        public const string strCategoryExtendedDataBlock = "Extended Data Block";
        public const string strDisplayNameExtendedTagCode = "Extended Tag Code";

        /// <summary>
        /// Extended Data Block constructor.
        /// </summary>
        [TypeConverterAttribute( typeof( PropertySorter ) )]
        public CEAExtendedDataBlock()
        {
        }

        /// <summary>
        /// CreateBlock method.
        /// </summary>
        public void CreateBlock( byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber )
        {
            // No payload bytes are decoded here; every shown value comes from the base class.
            base.CreateBlock( EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber );
        }


        #region SetSelectedInfo, UpdateSelectedInfo methods

        /// <summary>
        /// Method used to set SelectedInfo object when a cell is selected.
        /// </summary>
        public override void SetSelectedInfo( SelectedInfo selectedInfo )
        {
            base.SetSelectedInfo( selectedInfo );

            // nOffset is relative to the block start: with BeginOffset 20, cell 21 gives offset 1
            // and is labeled as the extended tag code, while any other offset leaves the label
            // unchanged here.
            int nOffset = selectedInfo.SelectedCellNumber - BeginOffset;

            switch( nOffset )
            {
                case 1:
                    SelectedInfo.SelectedLabel = strDisplayNameExtendedTagCode;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Method used to update SelectedInfo object when an item in the property grid is selected.
        /// </summary>
        public override void UpdateSelectedInfo( SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e )
        {
            base.UpdateSelectedInfo( selectedInfo, e );

            // Only items in this block's category are handled: the tag and payload length both
            // select BeginOffset, the extended tag code selects BeginOffset + 1, and each match
            // returns at once.
            if( FindCategory( e, strCategoryExtendedDataBlock ) )
            {
                if( FindDisplayName( e, strDisplayNameBlockTypeTag ) )
                {
                    UpdateSelectedCells( BeginOffset, 1 );
                    return;
                }
                else if( FindDisplayName( e, strDisplayNamePayloadLength ) )
                {
                    UpdateSelectedCells( BeginOffset, 1 );
                    return;
                }
                else if( FindDisplayName( e, strDisplayNameExtendedTagCode ) )
                {
                    UpdateSelectedCells( BeginOffset + 1, 1 );
                    return;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The enum forms of the tag codes are hidden from the grid and the text properties below
        /// show them instead; every setter here discards the assigned value.
        /// </summary>
        [Browsable( false )]
        new public CEADataBlockTagCode CEADataBlockTagCode
        {
            get
            {
                return base.CEADataBlockTagCode;
            }
            set
            {
            }
        }

        /// <summary>
        /// The shown properties take PropertyOrder 0 to 2, matching the order their bytes follow
        /// BeginOffset.
        /// </summary>
        [XmlElement]
        [PropertyOrder( 0 ), DisplayName( strDisplayNameBlockTypeTag ), Description( "Block Tag Code" ),
        CategoryAttribute( strCategoryExtendedDataBlock ), Browsable( true ),
       TypeConverterAttribute( typeof( System.ComponentModel.ArrayConverter ) )]
        new public string CEADataBlockTagCodeText
        {
            get { return base.CEADataBlockTagCodeText; }
            set { }
        }

        [XmlElement]
        [PropertyOrder( 1 ), DisplayName( strDisplayNamePayloadLength ), Description( "Length of the Following Data Block Payload (in Bytes)" ),
        TypeConverterAttribute(typeof( System.ComponentModel.ExpandableObjectConverter)),
        CategoryAttribute( strCategoryExtendedDataBlock ), Browsable( true )]
        new public byte PayloadLength
        {
            get { return base.PayloadLength; }
            set { }
        }

        [Browsable( false )]
        new public CEADataBlockExtendedTagCode ExtendedTagCode
        {
            get
            {
                return base.ExtendedTagCode;
            }
            set
            {
            }
        }

        [XmlElement]
        [PropertyOrder( 2 ), DisplayName( strDisplayNameExtendedTagCode ), Description( strDisplayNameExtendedTagCode ),
        TypeConverterAttribute( typeof( System.ComponentModel.ArrayConverter ) ), CategoryAttribute( strCategoryExtendedDataBlock ), Browsable( true )]
        new public string ExtendedTagCodeText
        {
            get { return base.ExtendedTagCodeText; }
            set { }
        }


        #endregion
    }
}
