/*
 * Splits a run of bytes into two-byte standard timing IDs, each an EDIDStandardTimingID numbered
 * from nStartIDNumber. It keeps them in a collection for the property grid and can list the
 * printed form of the IDs that are in use. Create must run before any other member, since each of
 * them reads the collection it builds. SetSelectedInfo labels a clicked cell by its parity from
 * the fixed offset 0x26. UpdateSelectedInfo highlights all 16 bytes, one ID found by the display
 * name's last digit, or passes the event to the ID named by the parent's last digit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDStandardTimings : EDIDSegment
    {
        #region Fields
        /// <summary>
        /// Fixed position of the first ID, used by SetSelectedInfo instead of BeginOffset.
        /// </summary>
        public const int BLOCK_OFFSET_0x26 = 38;
        public const int SIZE_16_BYTES = 16;
        // Number of the first standard timing ID in the base block (IDs 1 to 8).
        public const int FIRST_TIMING_NUMBER_1 = 1;

        public const string strDisplayNameSTID = "Standard Timing Identifications";
        public const string strCategorySTDT = "Standard Timings";

        private UserCollection mSTDTimingIdentificationList;
        #endregion

        public EDIDStandardTimings()
        {
        }

        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockBufferSize, int nBlockNumber, int nStartIDNumber)
        {
            this.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockBufferSize, nBlockNumber);

            this.mSTDTimingIdentificationList = new UserCollection();

            // The count is Size / 2 using integer division, so 16 bytes give eight IDs and an odd
            // last byte is left out.
            for (int i = 0; i < this.Size / EDIDStandardTimingID.SIZE_2_BYTES; i++)
            {
                EDIDStandardTimingID edidStandardTimingID = new EDIDStandardTimingID();
                // Example: i = 3 starts that ID at BeginOffset + 6.
                int nIDOffset = this.BeginOffset + i * EDIDStandardTimingID.SIZE_2_BYTES;
                // With nStartIDNumber 1 the IDs are numbered 1 to 8; the selection code turns
                // these numbers back into list positions with nIndex - 1.
                edidStandardTimingID.DescriptorNumber = i + nStartIDNumber;
                // Uses EDIDBuffer and EDIDBlockNumber as set by the CreateBlock call above, so
                // that call must come first.
                edidStandardTimingID.CreateBlock(this.EDIDBuffer, nIDOffset, EDIDStandardTimingID.SIZE_2_BYTES, this.EDIDBlockNumber);

                this.mSTDTimingIdentificationList.Add(edidStandardTimingID);
            }
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // Example: cell 41 gives nOffset 3, so index 1 and remainder 1, labelled "Image Aspect
            // Ratio" under Standard Timing Identification 2. The parent number is nIndex + 1,
            // whatever nStartIDNumber was.
            int nOffset = selectedInfo.SelectedCellNumber - BLOCK_OFFSET_0x26;
            int nIndex = nOffset / EDIDStandardTimingID.SIZE_2_BYTES;

            if ((nOffset % EDIDStandardTimingID.SIZE_2_BYTES) == 0)
            {
                this.SelectedInfo.SelectedLabel = "Horizontal Active Pixels";
                this.SelectedInfo.SelectedParentLabel = String.Format("Standard Timing Identification {0}", nIndex + 1);
            }
            if ((nOffset % EDIDStandardTimingID.SIZE_2_BYTES) == 1)
            {
                this.SelectedInfo.SelectedLabel = "Image Aspect Ratio";
                this.SelectedInfo.SelectedParentLabel = String.Format("Standard Timing Identification {0}", nIndex + 1);
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // Without a selection or an event there is nothing to map, so nothing is highlighted.
            if ((this.SelectedInfo != null) && (e != null))
            {
                int nIndex = 0;
                string sDisplayName = this.GetDisplayName(e);

                // TAG
                if (!string.IsNullOrEmpty(sDisplayName) && (sDisplayName == EDIDStandardTimings.strDisplayNameSTID))
                {
                    // The whole-list highlight always covers 16 cells, whatever Size was given to
                    // Create.
                    UpdateSelectedCells(this.BeginOffset, EDIDStandardTimings.SIZE_16_BYTES);
                }
                // JUST ID, FIND BinClasses
                else if (!string.IsNullOrEmpty(sDisplayName) && int.TryParse(sDisplayName[sDisplayName.Length - 1].ToString(), out nIndex))
                {
                    UpdateSelectedCells(EDIDStandardTimingID.SIZE_2_BYTES * (nIndex - 1) + this.BeginOffset, EDIDStandardTimingID.SIZE_2_BYTES);
                }
                // List or ID, take no action, find BinClasses
                else if (!string.IsNullOrEmpty(sDisplayName))
                {
                    string sParentDispName = this.GetParentDisplayName(e);
                    // A field row under an ID is mapped through its parent's last digit to list
                    // entry nIndex - 1, which highlights its own cells.
                    if (int.TryParse(sParentDispName[sParentDispName.Length - 1].ToString(), out nIndex))
                    {
                        EDIDStandardTimingID edidStandardTimingID = (EDIDStandardTimingID)this.mSTDTimingIdentificationList[nIndex - 1];
                        if (edidStandardTimingID != null)
                        {
                            edidStandardTimingID.UpdateSelectedInfo(selectedInfo, e);
                        }
                    }
                }
            }
        }

        #region public methods
        /// <summary>
        /// Returns all supported standard resolutions.
        /// </summary>
        /// <returns></returns>
        public List<string> StandardTimingsSupported()
        {
            List<string> stdTimingIDList = new List<string>();

            for (int i = 0; i < this.mSTDTimingIdentificationList.Count; i++)
            {
                EDIDStandardTimingID stdTimingID = this.mSTDTimingIdentificationList[i] as EDIDStandardTimingID;
                // Null entries and entries for which IsNotUsed returns true are left out of the
                // result.
                if ((stdTimingID != null) && (!stdTimingID.IsNotUsed()))
                {
                    stdTimingIDList.Add(String.Format("{0}", stdTimingID.PrintedString()));
                }
            }

            return stdTimingIDList;
        }
        #endregion

        #region Properties

        [Browsable(true)]
        [Category(EDIDStandardTimings.strCategorySTDT)]
        [PropertyOrder(3)]
        [Description("Size: 16 Bytes, Offset: 26h")]
        [DisplayName(EDIDStandardTimings.strDisplayNameSTID)]
        [Editor(typeof(ActionsEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(UserCollectionConverter))]
        [XmlElement]
        public UserCollection STDTimingIdentificationList
        {
            get { return this.mSTDTimingIdentificationList; }
            // Replacing the collection also changes what the selection methods and
            // StandardTimingsSupported read.
            set { this.mSTDTimingIdentificationList = value; }
        }
        #endregion
    }
}
