/*
 * Represents a CEA video data block (tag code 2) and the list of short video descriptors in its
 * payload. CreateBlock lets the base header read the tag and payload length. It then builds one
 * CEAShortVideoDescriptor for every payload byte, numbered from 1, at offsets just after the
 * header byte. The selection methods translate between a buffer cell and a property grid item in
 * both directions. SetSelectedInfo turns a payload cell into a "Video Descriptor n" label, and
 * UpdateSelectedInfo turns a picked item back into cells, passing child fields on to the matching
 * descriptor. The descriptor list is null until CreateBlock has run.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
// Project Specific
namespace ZalmeRo
{
	//*******************************************************************************
	// Video Data Block ( Tag Code = 2 )
	//*******************************************************************************
	[TypeConverter(typeof(PropertySorter))]
	public class CEAVideoDataBlock : CEADataBlockHeader
	{
		#region Constants

        /// <summary>
        /// Must match the Category attributes below, since UpdateSelectedInfo compares it with the
        /// picked grid item's category.
        /// </summary>
        public const string strCategoryVideoDataBlock = "Video Data Block";
		public const string strVideoDescriptors = "Video Descriptors (SVDs)";
		#endregion // Constants

        //*************************************
        #region Private Properties

        UserCollection mCEAShortVideoDescriptorList;	// Each byte can be its own descriptor, so create a nested list.

        #endregion // Private Properties

        //*************************************
        #region Constructors

        //*************************************
        [TypeConverter(typeof(PropertySorter))]
        public CEAVideoDataBlock()
		{
		}

		#endregion // Constructors

        //************************************
        #region Methods

        //*************************************
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // The base call must come first, so that the BeginOffset and PayloadLength used by the
            // loop are set.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // A fresh list is made on each call, so calling CreateBlock again replaces the
            // descriptors rather than adding to them.
            mCEAShortVideoDescriptorList = new UserCollection();

            for (int i = 0; i < this.MaxVideoDescriptors; ++i)
            {
                CEAShortVideoDescriptor VideoDescriptor = new CEAShortVideoDescriptor();
                // The first payload byte sits one byte after the header byte at BeginOffset.
                // Example: BeginOffset 4 and PayloadLength 3 give descriptors at offsets 5, 6 and
                // 7.
                int nShortVideoDescriptorBeginOffset = this.BeginOffset + CEAShortVideoDescriptor.BLOCK_SIZE_1_BYTE + i;
                VideoDescriptor.CreateBlock(EDIDBufferSource, nShortVideoDescriptorBeginOffset, CEAShortVideoDescriptor.BLOCK_SIZE_1_BYTE, nBlockNumber);
                // Numbering starts at 1 to match the "Video Descriptor n" labels and the offset
                // arithmetic in the selection methods.
                VideoDescriptor.DescriptorNumber = (i + 1);
                mCEAShortVideoDescriptorList.Add(VideoDescriptor);
            }
        }

        //*************************************
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // A cell's distance from the header byte equals its descriptor number. Example:
            // BeginOffset 4 and cell 6 give nIndex 2, labelled "Video Descriptor 2". Cell 4, the
            // header itself, gives 0 and keeps whatever the base call set.
            int nIndex = selectedInfo.SelectedCellNumber - this.BeginOffset;
            if (nIndex >= 1 && nIndex <= this.PayloadLength / CEAShortVideoDescriptor.BLOCK_SIZE_1_BYTE)
            {
                this.SelectedInfo.SelectedLabel = CEAShortVideoDescriptor.strNative;
                this.SelectedInfo.SelectedParentLabel = string.Format("Video Descriptor {0}", nIndex);
            }
        }


        //*************************************
        public override void UpdateSelectedInfo( SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e )
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            int nIndex = 0;
            // Picking the list itself highlights the whole payload, starting at the byte after the
            // header and running for PayloadLength bytes.
            if (FindCategory(e, strCategoryVideoDataBlock))
            {
                if (FindDisplayName(e, strVideoDescriptors))
                {
                    UpdateSelectedCells(BeginOffset + CEAShortVideoDescriptor.BLOCK_SIZE_1_BYTE, base.PayloadLength);
                }
            }
            else
            {
                // Outside the block's own category, the picked item is handled as a descriptor row
                // or as one of a descriptor's fields.
                string strDisplayName = GetDisplayName(e);
                if (!String.IsNullOrEmpty(strDisplayName))
                {
                    // The number after the last space, e.g. 12 in "Video Descriptor 12", is the
                    // descriptor's number.
                    if (int.TryParse(strDisplayName.Substring(strDisplayName.LastIndexOf(' ') + 1), out nIndex))
                    {
                        // This is the inverse of the offset used in CreateBlock: descriptor 2 with
                        // BeginOffset 4 selects cell 6.
                        int nOffset = nIndex + this.BeginOffset;
                        UpdateSelectedCells(nOffset, CEAShortVideoDescriptor.BLOCK_SIZE_1_BYTE);
                        // Returning here keeps the parent check below from also handling a
                        // descriptor row.
                        return;
                    }
                }

                // For child items, see if the parent names match.
                string strParentName = GetParentDisplayName(e);
                if (!String.IsNullOrEmpty(strParentName))
                {
                    if (int.TryParse(strParentName.Substring(strParentName.LastIndexOf(' ') + 1), out nIndex))
                    {
                        // Descriptor numbers start at 1, so number n sits at list index n - 1. The
                        // descriptor then highlights its own byte for the picked field.
                        CEAShortVideoDescriptor item = (CEAShortVideoDescriptor)mCEAShortVideoDescriptorList[nIndex - 1];
                        if (item != null)
                        {
                            item.UpdateSelectedInfo(selectedInfo, e);
                        }
                    }
                }
            }
        }

        //*************************************
        // The following Two Method can be used to get the individual CEA short descriptor.
        // They can than be used on the main form to populate a control such as a combo box.
        [Browsable(false)]
        public int MaxVideoDescriptors
        {
            get
            {
                // One descriptor per payload byte, since each descriptor is one byte long; a
                // payload length of 0 gives none.
                int nSize = this.PayloadLength / CEAShortVideoDescriptor.BLOCK_SIZE_1_BYTE;
                return nSize;
            }
        }

        //*************************************
		public string GetResolustion(int nResolutionNumber)
		{
			// Takes the descriptor number counted from 1, as in the labels, so number 1 reads list
			// index 0.
			return ((CEAShortVideoDescriptor)mCEAShortVideoDescriptorList[nResolutionNumber-1]).VideoDescription;
		}

        #endregion // Methods

        //*************************************
        #region Properties

        //*************************************
        [Category(strCategoryVideoDataBlock)]
		[DisplayName(strDisplayNameBlockTypeTag)]
        [XmlElement]
        [Browsable(true)]
        [PropertyOrder(0)]
        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
        public new string CEADataBlockTagCodeText
        {
            get
            {
                // The new declaration carries this block's grid and XML attributes; reading
                // returns the base value, and writes are ignored.
                return base.CEADataBlockTagCodeText;
            }
            set
            {
                // This member is read only and cannot be set
            }
        }

        //*************************************
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName(strDisplayNamePayloadLength)]
        [Browsable(true)]
        [PropertyOrder(1)]
        [Category(strCategoryVideoDataBlock), Description("Length of the Following Data Block Payload (in Byes)")]
        [XmlElement]
        public new byte PayloadLength
        {
            get
            {
                // A byte, so a block can describe at most 255 descriptors.
                return base.PayloadLength;
            }
            set
            {
                // This member is read only and cannot be set
            }
        }

        //*************************************
        [Browsable(true)]
        [DisplayName(strVideoDescriptors)]
        [Category(strCategoryVideoDataBlock)]
        [PropertyOrder(3)]
        [TypeConverter(typeof(UserCollectionConverter))]
        [XmlElement]
        [Description("Video Descriptors (SVDs)")]
        [Editor(typeof(ActionsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public UserCollection CEAShortVideoDescriptorList
        {
            get
            {
                // Null until CreateBlock runs.
                return mCEAShortVideoDescriptorList;
            }
            set
            {
                // This member is read only and cannot be set
            }
        }

        #endregion // Properties
    }
}
