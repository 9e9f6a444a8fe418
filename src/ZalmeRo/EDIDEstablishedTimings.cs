/*
 * Decodes three consecutive EDID bytes into three lists of EDIDEstablishedTimingID entries, one
 * entry per bit, and shows them in a property grid. The three bytes are the two established-timing
 * bytes and the manufacturer's byte. Create must run first: it calls CreateBlock for the
 * three-byte range and fills the lists, which otherwise stay null. Selection is kept in step both
 * ways: SetSelectedInfo turns a selected hex cell into a label, and UpdateSelectedInfo turns a
 * selected grid item into a range of cells. The Count properties report how many entries in each
 * list are in use.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;//for XmlIgnore

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDEstablishedTimings : EDIDSegment
    {

        //*15) Offset 0x23 EDID Established Timings I ¿V Byte 35
        //¿V Six monitor timings (bits 7 to 0) AND with 40, 50, 60, (bits 7 and 6)
        
        //EDIDEstablishedTimingID instance
        //EDIDEstablishedTimingID.Create(36); returns true/false
        //*16) Offset 0x24 EDID Established Timings II ¿V Byte 36
        //¿V Five monitor timings (bits 0 to 4) AND with 70, 60, (bits 1, 2, 3) EDID
        //EDIDEstablishedTimingID instance
        //EDIDEstablishedTimingID.Create(36); returns true/false
        //*17) Offset 0x25 Bytes 25-26 Manufacturer¿s Reserved Timings ¿V Byte 37
        // bits 0 to 6 have meaning, set a flag variableName=EDIDEstablishedTimingID.Create(37
        //variableName.IsUsed() returns true/false based on bits 0 to 6

        public const int BLOCK_OFFSET_0x23 = 0x23;//35
        public const int BLOCK_SIZE_3_BYTES = 3;
        public const int HIGHEST_BIT_7 = 7;
        public const int ESTABLISHED_TIMNG_SIZE_1_BYTE = 1;

        /// <summary>
        /// These strings double as the property-grid category and display names. UpdateSelectedInfo
        /// compares the selected item's display name against them, so the attribute values on the
        /// properties below must stay equal to these constants.
        /// </summary>
        public const string strCategoryEstablishedTimings = "Established Timings";
        public const string strCategoryEstablishedTimingsI = "Established Timings I";
        public const string strCategoryEstablishedTimingsII = "Established Timings II";
        public const string strCategoryManufacturerTimings = "Manufacturer's Timings";

        
        //offset 0x23 (byte 35) Six monitor timings (bits 7 to 0) AND with 40, 50, 60, (bits 7 and 6)
        private UserCollection mEstablishedTimings1List;
        //offset 0x24 (byte 36) Five monitor timings (bits 0 to 4) AND with 70, 60, (bits 1, 2, 3) 
        private UserCollection mEstablishedTimings2List;
        //Manufacturer’s reserved timings bits 0 to 6
        //AND the manufacturer reserved timing with decimal value 128 and above.
        private UserCollection mManufacturerTimingsList;

       
        public EDIDEstablishedTimings()
        {
            
        }

        public void Create(byte[] EDIDBufferSource, int nBeginOffset, int nBlockNumber)
        {
            // The three lists are built after this call, from the same buffer at consecutive
            // bytes. For example, nBeginOffset 0x23 gives lists read from bytes 0x23, 0x24 and
            // 0x25.
            CreateBlock(EDIDBufferSource, nBeginOffset, BLOCK_SIZE_3_BYTES, nBlockNumber);
            //create three userCollections    


            mEstablishedTimings1List = CreateEstablishedTimings(EDIDBufferSource, nBeginOffset, ESTABLISHED_TIMNG_SIZE_1_BYTE, nBlockNumber, TimingCategory.I);
            mEstablishedTimings2List = CreateEstablishedTimings(EDIDBufferSource, nBeginOffset + ESTABLISHED_TIMNG_SIZE_1_BYTE, ESTABLISHED_TIMNG_SIZE_1_BYTE, nBlockNumber, TimingCategory.II);
            mManufacturerTimingsList = CreateEstablishedTimings(EDIDBufferSource, (nBeginOffset + ESTABLISHED_TIMNG_SIZE_1_BYTE * 2), ESTABLISHED_TIMNG_SIZE_1_BYTE, nBlockNumber, TimingCategory.Manufacturer);

        }

        public UserCollection CreateEstablishedTimings(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber, TimingCategory timingCategory)
        {
            UserCollection timingList = new UserCollection();
            
            int max = HIGHEST_BIT_7;
            int min = 0;//reverse order
            if (timingCategory == TimingCategory.Manufacturer)
            {
                //The manufacturer's byte holds a single timing at bit 7
                min = HIGHEST_BIT_7;
            }

            for (int i = max; i >= min; i--)
            {
                EDIDEstablishedTimingID establishedTimingID = new EDIDEstablishedTimingID();

                establishedTimingID.CreateEDIDBlock(EDIDBufferSource, nBeginOffset, ESTABLISHED_TIMNG_SIZE_1_BYTE, nBlockNumber, timingCategory, i);
                timingList.Add(establishedTimingID);
            }
            
            return timingList;
        }

        #region Virtual Function Overrides

        /// <summary>
        /// Runs the base handling first, then replaces the label with the name of bit 7 if the
        /// selected cell is one of the three timing bytes. The comparisons use the absolute offsets
        /// 0x23, 0x24 and 0x25, not BeginOffset. For example, cell 0x24 gets the bit 7 name of
        /// Established Timings II.
        /// </summary>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            if (selectedInfo.SelectedCellNumber == BLOCK_OFFSET_0x23)
            {
                this.SelectedInfo.SelectedLabel = EDIDEstablishedTimingID.EstablishedTimingI(HIGHEST_BIT_7);
            }
            else if (selectedInfo.SelectedCellNumber == (BLOCK_OFFSET_0x23 + ESTABLISHED_TIMNG_SIZE_1_BYTE))
            {
                this.SelectedInfo.SelectedLabel = EDIDEstablishedTimingID.EstablishedTimingII(HIGHEST_BIT_7);
            }
            else if (selectedInfo.SelectedCellNumber == (BLOCK_OFFSET_0x23 + ESTABLISHED_TIMNG_SIZE_1_BYTE * 2))
            {
                this.SelectedInfo.SelectedLabel = EDIDEstablishedTimingID.EstablishedManufacturerTiming(HIGHEST_BIT_7);
            }
        }


        /// <summary>
        /// Maps the grid item the user picked back to hex cells. A category name highlights its own
        /// byte, or all three bytes for the whole group. An individual timing name is matched
        /// against the bit names of each byte in turn. A null or empty display name changes nothing
        /// beyond the base handling.
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e) 
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            string sDisplayName = GetDisplayName(e);

            if (sDisplayName == strCategoryEstablishedTimings)
            {
                UpdateSelectedCells(this.BeginOffset, BLOCK_SIZE_3_BYTES);
            }

            else if (sDisplayName == strCategoryEstablishedTimingsI)
            {
                UpdateSelectedCells(this.BeginOffset, 1);
            }
            else if (sDisplayName == strCategoryEstablishedTimingsII)
            {
                UpdateSelectedCells(this.BeginOffset + 1, 1);
            }
            else if (sDisplayName == strCategoryManufacturerTimings) 
            {
                UpdateSelectedCells(this.BeginOffset + 2, 1);
            }
            else if (!string.IsNullOrEmpty(sDisplayName))//individual timing bits
            {
                // Bit names are tried in the order I, II, manufacturer, and the first match
                // returns, so a name found in two tables highlights the earlier byte. For example,
                // a name equal to EstablishedTimingII(3) misses all eight names of byte I, then
                // matches in the second loop and selects BeginOffset + 1 with length 1.
                for (int i = HIGHEST_BIT_7; i >=0; i--)
                {
                    if (sDisplayName == EDIDEstablishedTimingID.EstablishedTimingI(i))
                    {
                        UpdateSelectedCells(this.BeginOffset, 1);
                        return;
                    }
                }

                for (int i = HIGHEST_BIT_7; i >= 0; i--)
                {
                    if (sDisplayName == EDIDEstablishedTimingID.EstablishedTimingII(i))
                    {
                        UpdateSelectedCells(this.BeginOffset + 1, 1);
                        return;
                    }
                }

                // All eight manufacturer bit names are tried, even though the manufacturer list
                // holds only a bit 7 entry.
                for (int i = HIGHEST_BIT_7; i >= 0; i--)
                {
                    if (sDisplayName == EDIDEstablishedTimingID.EstablishedManufacturerTiming(i))
                    {
                        UpdateSelectedCells(this.BeginOffset + 2, 1);
                        return;
                    }
                }
            }
            

        }

        #endregion Virtual Function Overrides

        #region Calculations

        /// <summary>
        /// These counts read zero until Create has filled the lists.
        /// </summary>
        [Browsable(false)]
        public int CountEstablishedTimingsI
        {
            get
            {
                return CountTimings(mEstablishedTimings1List);
            }
        }

        [Browsable(false)]
        public int CountEstablishedTimingsII
        {
            get
            {
                return CountTimings(mEstablishedTimings2List);
            }
        }

        [Browsable(false)]
        public int CountManufacturerTimings
        {
            get
            {
                return CountTimings(mManufacturerTimingsList);
            }
        }


        /// <summary>
        /// Counts entries whose IsUsed returns true. A null or empty collection gives 0, and null
        /// items or items of any other type are skipped.
        /// </summary>
        private int CountTimings(UserCollection userCollection)
        {
            int count = 0;
            if (userCollection != null && userCollection.Count > 0)
            {
                EDIDEstablishedTimingID timingID;
                foreach(object item in userCollection)
                {
                    timingID = null;
                    if (item != null)
                    {
                        timingID = item as EDIDEstablishedTimingID;
                    }
                    if (timingID != null && timingID.IsUsed()) //handles the null case too
                    {
                        count += 1;
                    }
                }
            }
            return count;
        }

        #endregion Calculations


        #region Property Grid Listing
        
        /// <summary>
        /// The setters replace a whole list, and the Count properties read whichever list is
        /// current.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(UserCollectionConverter))]
        [XmlElement]
        [Category(strCategoryEstablishedTimings)]
        [DisplayName(strCategoryEstablishedTimingsI)]
        [Description("EstablishedTimingsI")]
        [PropertyOrder(0)]//Byte 35 offset 0x23
        [Editor(typeof(ActionsEditor), typeof(UITypeEditor))]
        public UserCollection EstablishedTimingsI
        {
            get
            {
                
                return mEstablishedTimings1List;
            }
            set
            {
                mEstablishedTimings1List = value;
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(UserCollectionConverter))]
        [XmlElement]
        [Category(strCategoryEstablishedTimings)]
        [DisplayName(strCategoryEstablishedTimingsII)]
        [PropertyOrder(8)]//offset 0x24
        [Editor(typeof(ActionsEditor), typeof(UITypeEditor))]
        public UserCollection EstablishedTimingsII
        {
            get
            {
                return mEstablishedTimings2List;
            }
            set
            {
                mEstablishedTimings2List = value;
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(UserCollectionConverter))]
        [XmlElement]
        [Category(strCategoryEstablishedTimings)]
        [DisplayName(strCategoryManufacturerTimings)]
        [PropertyOrder(16)]//offset 0x25
        [Editor(typeof(ActionsEditor), typeof(UITypeEditor))]
        public UserCollection ManufacturerTimings
        {
            get
            {
                return mManufacturerTimingsList;
            }
            set
            {
                mManufacturerTimingsList = value;
            }
        }
        #endregion Property Grid Listing

    }
}
