/*
 * Splits a CEA audio data block's payload into fixed-size short audio descriptors, and links cells
 * in the hex view with rows in the property grid. CreateBlock lets the base parse the header
 * first. It then walks the payload slot by slot, reads each slot's format code through a plain
 * descriptor, and stores a subclass chosen by that code in mCEAShortAudioDescriptorList.
 * SetSelectedInfo turns a selected byte into a descriptor label and field name, and
 * UpdateSelectedInfo turns a selected grid row into a cell range or hands it to the matching
 * descriptor. Both selection methods read the list, so CreateBlock has to run before either of
 * them.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace ZalmeRo
{
    /// <summary>
    /// CEA-861 Audio Data Block
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CEAAudioDataBlock : CEADataBlockHeader
    {
        #region Constants

        /// <summary>
        /// Category text shared by the grid attributes below and by UpdateSelectedInfo, which
        /// matches rows against it, so renaming it changes both.
        /// </summary>
        public const string strCategoryAudioDataBlock = "Audio Data Block";
        /// <summary>
        /// Display name of the descriptor list row; UpdateSelectedInfo compares the selected row's
        /// name with it to decide whether to highlight the whole payload.
        /// </summary>
        public const string strAudioDescriptors = "Audio Descriptors";

        #endregion
        #region Private Attributes
        /// <summary>
        /// Holds only descriptors whose format code fell in a handled range, in payload order; it
        /// is null until CreateBlock runs and is replaced on every call.
        /// </summary>
        private UserCollection mCEAShortAudioDescriptorList;

        #endregion
        #region Public Properties
        /// <summary>
        /// Shows the base block's tag text under this block's category; the empty setter drops any
        /// edit made in the grid.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ArrayConverter))]
        [XmlElement()]
        [DisplayName("Block Type Tag")]
        [Category(strCategoryAudioDataBlock)]
        [PropertyOrder(0)]
        public string CEADataBlockTagCodeText
        {
            get { return base.CEADataBlockTagCodeText; }
            set {}
        }

        /// <summary>
        /// Re-exposes the base payload length for display only, since the setter ignores input; the
        /// descriptor count and every offset in this class are derived from it.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlElement()]
        [DisplayName("Payload Length")]
        [Description("Length of the Following Data Block Payload (in Byes)")]
        [Category(strCategoryAudioDataBlock)]
        [PropertyOrder(1)]
        public Byte PayloadLength
        {
            get { return base.PayloadLength; }
            set { }
        }

        /// <summary>
        /// Grid row for the parsed descriptors: UserCollectionConverter gives it an empty summary
        /// text and ActionsEditor gives it no edit button, while the ignored setter leaves
        /// CreateBlock as the only source of the list.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(UserCollectionConverter))]
        [Editor(typeof(ActionsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [XmlElement()]
        [DisplayName(strAudioDescriptors)]
        [Description("Audio Descriptors")]
        [Category(strCategoryAudioDataBlock)]
        [PropertyOrder(3)]
        public UserCollection CEAShortAudioDescriptorList
        {
            get { return mCEAShortAudioDescriptorList; }
            set { }
        }
        #endregion
        #region Public Functions
        [TypeConverter(typeof(PropertySorter))]
        public CEAAudioDataBlock() 
        {
        }
        /// <summary>
        /// Create Block
        /// </summary>
        /// <param name="EDIDBufferSource"></param>
        /// <param name="nOffset"></param>
        /// <param name="nBlockNumber"></param>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // BeginOffset and PayloadLength, which the loop below reads, describe the block the
            // base call parses, so that call comes first.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // A new list on each call keeps descriptors from an earlier parse from piling up.
            mCEAShortAudioDescriptorList = new UserCollection();
            int nOffsetTmp = 0;
            int nBlockSizeTmp = 0;
            // One pass per whole slot in the payload; bytes past the last full slot are never
            // parsed.
            for (int nIdx = 0; nIdx < MaxAudioDescriptors; nIdx++)
            {
                // This plain descriptor is parsed only to read the slot's format code; the
                // subclass picked below parses the same bytes again and is what gets stored.
                CEAShortAudioDescriptor descriptor = new CEAShortAudioDescriptor();

                // The +1 skips the block's header byte. Taking the descriptor size as 3, slot 0
                // starts at BeginOffset+1, slot 1 at BeginOffset+4 and slot 2 at BeginOffset+7.
                nOffsetTmp = BeginOffset + 1 + nIdx * CEAShortAudioDescriptor.BLOCK_SIZE_3_BYTES;
                nBlockSizeTmp = CEAShortAudioDescriptor.BLOCK_SIZE_3_BYTES;

                // 1-based slot number kept on each stored entry; because slots with an unhandled
                // code are dropped, it can differ from the entry's list position, and
                // SetSelectedInfo searches by it.
                int nDescriptorIndex = nIdx + 1;
                descriptor.CreateBlock(EDIDBufferSource, nOffsetTmp, nBlockSizeTmp, nBlockNumber);
                // Codes 1, 2-8, 9-13, 14 and 15 each get their own subclass; any other code, such
                // as 0, adds nothing to the list for that slot.
                if (descriptor.AudioFormatCode == 1) 
                {

                    CEAShortAudioDescriptorLPCM descriptorLPCM = new CEAShortAudioDescriptorLPCM(nIdx);
                    descriptorLPCM.CreateBlock(EDIDBufferSource, nOffsetTmp, nBlockSizeTmp, nBlockNumber);
                    descriptorLPCM.DescriptorNumber = nDescriptorIndex;
                    mCEAShortAudioDescriptorList.Add(descriptorLPCM);
                }
                else if (descriptor.AudioFormatCode >= 2 &&
                         descriptor.AudioFormatCode <= 8)
                {
                    CEAShortAudioDescriptor28 descriptor28 = new CEAShortAudioDescriptor28();
                    descriptor28.CreateBlock(EDIDBufferSource, nOffsetTmp, nBlockSizeTmp, nBlockNumber);
                    descriptor28.DescriptorNumber = nDescriptorIndex;
                    mCEAShortAudioDescriptorList.Add(descriptor28);
                }
                else if (descriptor.AudioFormatCode >= 9 &&
                         descriptor.AudioFormatCode <= 13)
                {
                    CEAShortAudioDescriptor913 descriptor913 = new CEAShortAudioDescriptor913();
                    descriptor913.CreateBlock(EDIDBufferSource, nOffsetTmp, nBlockSizeTmp, nBlockNumber);
                    descriptor913.DescriptorNumber = nDescriptorIndex;
                    mCEAShortAudioDescriptorList.Add(descriptor913);
                }
                else if (descriptor.AudioFormatCode == 14)
                {
                    CEAShortAudioDescriptor14 descriptor14 = new CEAShortAudioDescriptor14();
                    descriptor14.CreateBlock(EDIDBufferSource, nOffsetTmp, nBlockSizeTmp, nBlockNumber);
                    descriptor14.DescriptorNumber = nDescriptorIndex;
                    mCEAShortAudioDescriptorList.Add(descriptor14);
                }
                else if (descriptor.AudioFormatCode == 15)
                {
                    CEAShortAudioDescriptor15 descriptor15 = new CEAShortAudioDescriptor15();
                    descriptor15.CreateBlock(EDIDBufferSource, nOffsetTmp, nBlockSizeTmp, nBlockNumber);
                    descriptor15.DescriptorNumber = nDescriptorIndex;
                    mCEAShortAudioDescriptorList.Add(descriptor15);
                }
            }
        }

        /// <summary>
        /// Set selected information
        /// </summary>
        /// <param name="selectedInfo">Set parameters</param>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // 0-based position of the selected cell inside the payload; the header cell at
            // BeginOffset gives -1 and fails the range check, leaving it to the base call.
            int nIdx = selectedInfo.SelectedCellNumber - BeginOffset - 1;
            if (nIdx >= 0 && nIdx < PayloadLength)
            {
                // A slot whose format code was skipped has no list entry, so the slot's descriptor
                // is found by its number. Trailing bytes that fill no slot have no descriptor.
                int nCADIdx = 0;
                // Taking the descriptor size as 3, payload position 4 lies in slot 4/3+1 = 2, so
                // the loop looks for the entry whose DescriptorNumber is 2.
                while (nCADIdx < mCEAShortAudioDescriptorList.Count &&
                       ((CEAShortAudioDescriptor)mCEAShortAudioDescriptorList[nCADIdx]).DescriptorNumber != nIdx / CEAShortAudioDescriptor.BLOCK_SIZE_3_BYTES + 1)
                {
                    nCADIdx++;
                }
                // Reaching Count means the search failed; returning here keeps the indexing below
                // inside the list.
                if (nCADIdx == mCEAShortAudioDescriptorList.Count)
                {
                    return;
                }
                CEAShortAudioDescriptor descriptor = (CEAShortAudioDescriptor)mCEAShortAudioDescriptorList[nCADIdx];
                // The number in this label is the entry's 1-based list position, not its slot
                // number, which matches how UpdateSelectedInfo reads row names back.
                this.SelectedInfo.SelectedParentLabel = string.Format("Audio Descriptor {0}", nCADIdx + 1);

                // 1-based byte within the descriptor; for payload position 4 and a size of 3 it is
                // 4%3+1 = 2, which is labeled 192 kHz.
                int localOffset = nIdx % CEAShortAudioDescriptor.BLOCK_SIZE_3_BYTES + 1;
                if (localOffset == 1)
                {
                    this.SelectedInfo.SelectedLabel = "Audio Format Code";
                }
                else if (localOffset == 2)
                {
                    this.SelectedInfo.SelectedLabel = "192 kHz";
                }
                // The third byte's label depends on the format code, using the same ranges
                // CreateBlock used to pick the subclass.
                if (descriptor.AudioFormatCode == 1)
                {
                    if (localOffset == 3)
                    {
                        this.SelectedInfo.SelectedLabel = "24-Bit";
                    }
                }
                else if (descriptor.AudioFormatCode >= 2 &&
                         descriptor.AudioFormatCode <= 8)
                {
                    if (localOffset == 3)
                    {
                        this.SelectedInfo.SelectedLabel = "Maximum Bit Rate";
                    }
                }
                else if (descriptor.AudioFormatCode >= 9 &&
                         descriptor.AudioFormatCode <= 13)
                {
                    if (localOffset == 3)
                    {
                        this.SelectedInfo.SelectedLabel = "Dependent Audio Code Format";
                    }
                }
                else if (descriptor.AudioFormatCode == 14)
                {
                    if (localOffset == 3)
                    {
                        this.SelectedInfo.SelectedLabel = "Reserved";
                    }
                }
                else if (descriptor.AudioFormatCode == 15)
                {
                    if (localOffset == 3)
                    {
                        this.SelectedInfo.SelectedLabel = "Audio Code Format Extension";
                    }
                }
            }
        }

        /// <summary>
        /// Maximum number of audio descriptors
        /// </summary>
        [Browsable(false)]
        public int MaxAudioDescriptors
        {
            get
            {
                // Integer division drops leftover bytes: a payload of 10 with a descriptor size of
                // 3 gives 3 descriptors and leaves one byte unparsed.
                int nMaxAudioDescriptors = PayloadLength / CEAShortAudioDescriptor.BLOCK_SIZE_3_BYTES;
                return nMaxAudioDescriptors;
            }
        }

        /// <summary>
        /// Update Selected Information
        /// </summary>
        /// <param name="parameters">Update parameters</param>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            int nSelectedCellNumber = 0;
            // Rows outside this block's category are handled below as either a single descriptor's
            // row or a field inside a descriptor.
            if (FindCategory(e, strCategoryAudioDataBlock))
            {
                if (FindDisplayName(e, strAudioDescriptors))
                {
                    // Selecting the list row itself highlights the whole payload, starting one
                    // cell past BeginOffset to skip the header byte.
                    UpdateSelectedCells(BeginOffset + 1, PayloadLength);
                }
            }
            else
            {
                // Taking the text after the last space turns a name like "Audio Descriptor 2" into
                // 2; a name with no space is parsed whole, since LastIndexOf then returns -1 and
                // the substring starts at 0.
                string strDisplayName = GetDisplayName(e);
                if (!string.IsNullOrEmpty(strDisplayName))
                {
                    // The number after the last space is the row's 1-based place in the list. A
                    // skipped format code leaves its slot out of the list, so the cells are those
                    // of the listed descriptor.
                    if (Int32.TryParse(strDisplayName.Substring(strDisplayName.LastIndexOf(' ') + 1), out nSelectedCellNumber)
                         && nSelectedCellNumber >= 1 && nSelectedCellNumber <= mCEAShortAudioDescriptorList.Count)
                    {
                        // Highlights the chosen descriptor's cells from its own BeginOffset and
                        // returns, so the parent lookup below does not also run.
                        UpdateSelectedCells(((CEAShortAudioDescriptor)mCEAShortAudioDescriptorList[nSelectedCellNumber - 1]).BeginOffset, CEAShortAudioDescriptor.BLOCK_SIZE_3_BYTES);
                        return;
                    }
                }
                // When the row's own name yields no descriptor, it is treated as a field inside
                // one: the parent row names the descriptor, and that descriptor picks the cells
                // for the field.
                string strParentDisplayName = GetParentDisplayName(e);
                if (!string.IsNullOrEmpty(strParentDisplayName))
                {
                    // The parent row's trailing number is a 1-based descriptor number, and it is
                    // range-checked against the list before indexing.
                    if (Int32.TryParse(strParentDisplayName.Substring(strParentDisplayName.LastIndexOf(' ') + 1), out nSelectedCellNumber)
                         && nSelectedCellNumber >= 1 && nSelectedCellNumber <= mCEAShortAudioDescriptorList.Count)
                    {
                        CEAShortAudioDescriptor foundDescriptor = (CEAShortAudioDescriptor)mCEAShortAudioDescriptorList[nSelectedCellNumber - 1];
                        if (foundDescriptor != null)
                        {
                            foundDescriptor.UpdateSelectedInfo(selectedInfo, e);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
