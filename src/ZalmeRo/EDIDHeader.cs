/*
 * Models the eight header bytes at the start of an EDID block as one segment with eight one-byte
 * child segments. The children are held in a UserCollection so a property grid can list them under
 * "Bytes". Create must run before the selection methods, which read the child list.
 * SetSelectedInfo labels a selected byte cell by its number. UpdateSelectedInfo maps a selected
 * grid row back to cells: all eight for the "Bytes" row, or one child's cell for a single-byte
 * row.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDHeader: EDIDSegment
    {
        public const string strCategoryHeader = "Header";
        public const string strDisplayNameBytes = "Bytes";
        public const string strDescriptionHeader = "Size: 8 Bytes , Offset: 00h-07h";

        public const int BLOCK_OFFSET_0x00 = 0;
        public const int BLOCK_SIZE_8_BYTES = 8;

        private UserCollection mHeaderBytesList;     

        public EDIDHeader()
        {
        }

        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            // The size is fixed at eight bytes, and each call replaces any earlier child list with
            // a new one.
            CreateBlock(EDIDBufferSource, nBeginOffset, EDIDHeader.BLOCK_SIZE_8_BYTES, nBlockNumber);
            this.mHeaderBytesList = new UserCollection();
            for (int nIndex = 0; nIndex < EDIDHeader.BLOCK_SIZE_8_BYTES ; nIndex ++)
            {                
                EDIDHeaderByte headerByte = new EDIDHeaderByte();
                // Each child covers one byte at BeginOffset + index and is given its index; for
                // example, index 3 of a header at offset 0 covers byte 3.
                headerByte.CreateBlock(this.EDIDBuffer, this.BeginOffset + nIndex, 1, this.EDIDBlockNumber, nIndex);
                mHeaderBytesList.Add(headerByte);
            }
        }
       
        #region Selection Methods
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);
            // Cell numbers 0 to 7 are labelled "Byte n". The check uses the number as given rather
            // than relative to BeginOffset, so it lines up with the bytes when the header sits at
            // offset 0.
            if (selectedInfo.SelectedCellNumber >= 0 && selectedInfo.SelectedCellNumber < EDIDHeader.BLOCK_SIZE_8_BYTES)
            {
                this.SelectedInfo.SelectedParentLabel = EDIDHeader.strDisplayNameBytes;
                this.SelectedInfo.SelectedLabel = string.Format("Byte {0}", selectedInfo.SelectedCellNumber);
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            if (FindDisplayName(e, EDIDHeader.strDisplayNameBytes))
            {
                UpdateSelectedCells(this.BeginOffset, EDIDHeader.BLOCK_SIZE_8_BYTES);
            }
            else
            {
                string strDisplayName = GetDisplayName(e);
                if (!string.IsNullOrEmpty(strDisplayName))
                {
                    int nBase = 0;
                    // The child index is the row name's last character read as a digit, so a name
                    // ending in 5 selects child 5. Names not ending in a digit select nothing, and
                    // one digit is enough for eight entries.
                    if (int.TryParse(strDisplayName[strDisplayName.Length - 1].ToString(), out nBase))
                    {
                        EDIDHeaderByte headerByte = (EDIDHeaderByte)this.mHeaderBytesList[nBase];
                        if (headerByte != null)
                        {
                            headerByte.UpdateSelectedInfo(selectedInfo, e);
                        }
                    }
                }
            }
        }
        #endregion

        [Editor(typeof(ActionsEditor), typeof(UITypeEditor))]
        [Category(strCategoryHeader)]
        [PropertyOrder(0)]
        [DisplayName(strDisplayNameBytes)]
        [Description(strDescriptionHeader)]
        [TypeConverter(typeof(UserCollectionConverter))]
        [XmlElement, Browsable(true)]
        public UserCollection HeaderBytesList
        {
            get
            {
                return this.mHeaderBytesList;
            }
            set
            {
                this.mHeaderBytesList = value;
            }
        }


    }
}
