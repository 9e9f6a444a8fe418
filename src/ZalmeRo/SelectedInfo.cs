/*
 * Holds the state of a cell selection: a block number, a start and an end cell, a list of selected
 * cell numbers and two labels. SelectedCellNumber reads and writes the first list entry, so the
 * list needs at least one entry for that property to work; three of the four constructors seed it
 * with one. AppendSelectedCells and UpdateSelectedCells build a new list of consecutive cell
 * numbers and pass it to the SelectedCellNumbers setter, which copies the entries into the
 * existing list.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using System.Xml.Serialization;
using Lanterex.WCPUtility;

namespace ZalmeRo
{
    #region Selected Info class

    /// <summary>
    /// SelectedInfo class used to keep track of selected cell info.
    /// </summary>
    public class SelectedInfo
    {
        private int mBlockNumber;

        /// <summary>
        /// Start and end cells are set only by constructors 3 and 4 or through their properties;
        /// nothing here checks them against the selected cells.
        /// </summary>
        private int mStartCellNumber;
        private int mEndCellNumber;
        /// <summary>
        /// Keeps insertion order and may hold duplicates; its first entry is the one
        /// SelectedCellNumber exposes.
        /// </summary>
        private List<int> mSelectedCellNumbers;

        private int mSelectedItemIndex;
        private string mSelectedLabel = string.Empty;
        private string mSelectedParentLabel = string.Empty;

        /// <summary>
        /// SelectedInfo constructor.
        /// </summary>
        public SelectedInfo()
        {
            // Seeding the list with cell 0 keeps SelectedCellNumber usable on a new object.
            mSelectedCellNumbers = new List<int>();
            mSelectedCellNumbers.Add( 0 );
        }

        /// <summary>
        /// SelectedInfo constructor #2.
        /// </summary>
        public SelectedInfo(int nSelectedCellNumber, bool bSelected, int nBlockNumber)
        {
            mSelectedCellNumbers = new List<int>();
            mSelectedCellNumbers.Add( nSelectedCellNumber );
            mBlockNumber = nBlockNumber;
        }

        /// <summary>
        /// SelectedParentLabel property.
        /// </summary>
        public string SelectedParentLabel
        {
            get { return mSelectedParentLabel; }
            set { mSelectedParentLabel = value; }
        }

        /// <summary>
        /// SelectedLabel property.
        /// </summary>
        public string SelectedLabel
        {
            get { return mSelectedLabel; }
            set { mSelectedLabel = value; }
        }

        /// <summary>
        /// SelectedInfo constructor #3.
        /// </summary>
        public SelectedInfo(int nStartCellNumber, int nSelectedCellNumber, int nEndCellNumber, bool bSelected, int nBlockNumber)
        {
            mSelectedCellNumbers = new List<int>();
            mStartCellNumber = nStartCellNumber;
            mSelectedCellNumbers.Add( nSelectedCellNumber );
            mEndCellNumber = nEndCellNumber;

            mBlockNumber = nBlockNumber;
        }

        /// <summary>
        /// SelectedInfo constructor #4.
        /// </summary>
        public SelectedInfo(int nStartCellNumber, List<int> nSelectedCellNumbers, int nEndCellNumber, bool bSelected, int nBlockNumber)
        {
            mSelectedCellNumbers = new List<int>();
            // The entries are copied, so later changes to the caller's list do not reach this one;
            // an empty list leaves SelectedCellNumber throwing until cells are added.
            mSelectedCellNumbers.AddRange( nSelectedCellNumbers );

            mStartCellNumber = nStartCellNumber;
            mEndCellNumber = nEndCellNumber;

            mBlockNumber = nBlockNumber;
        }

        /// <summary>
        /// StartCellNumber property.
        /// </summary>
        public int StartCellNumber
        {
            get { return mStartCellNumber; }
            set { mStartCellNumber = value; }
        }

        /// <summary>
        /// EndCellNumber property.
        /// </summary>
        public int EndCellNumber
        {
            get { return mEndCellNumber; }
            set { mEndCellNumber = value; }
        }

        /// <summary>
        /// SelectedCellNumber property.
        /// </summary>
        public int SelectedCellNumber
        {
            // Index 0 throws ArgumentOutOfRangeException when the list is empty, as it is after
            // ClearSelectedCells or UpdateSelectedCells with zero cells.
            get { return mSelectedCellNumbers[0]; }
            set { mSelectedCellNumbers[0] = value; }
        }

        /// <summary>
        /// SelectedItemIndex property.
        /// </summary>
        public int SelectedItemIndex
        {
            get { return mSelectedItemIndex; }
            set { mSelectedItemIndex = value; }
        }

        /// <summary>
        /// SelectedCellNumbers property.
        /// </summary>
        public List<int> SelectedCellNumbers
        {
            get { return mSelectedCellNumbers; }
            set
            {
                // The stored list object is kept and refilled rather than replaced, so a reference
                // taken earlier from the getter sees the new cells; a null value makes AddRange
                // throw ArgumentNullException.
                if( mSelectedCellNumbers == null )
                    mSelectedCellNumbers = new List<int>();

                if( mSelectedCellNumbers != null )
                {
                    mSelectedCellNumbers.Clear();
                    mSelectedCellNumbers.AddRange( value );
                }
            }
        }

        /// <summary>
        /// AppendSelectedCells method used to add new selected cell(s).
        /// </summary>
        public void AppendSelectedCells(int nStartCell, int nNumberOfCells)
        {
            List<int> listOfSelectedCells = new List<int>();

            if( listOfSelectedCells != null )
            {
                listOfSelectedCells.Clear();

                // Existing cells come first and new ones follow with no duplicate removal: with
                // [5], AppendSelectedCells(10, 3) gives [5, 10, 11, 12], and
                // AppendSelectedCells(5, 1) gives [5, 5].
                if( SelectedCellNumbers != null && SelectedCellNumbers.Count > 0 )
                    listOfSelectedCells.AddRange( SelectedCellNumbers );

                for( int i = 0; i < nNumberOfCells; i++ )
                    listOfSelectedCells.Add( nStartCell + i );

                SelectedCellNumbers = listOfSelectedCells;
            }
        }

        /// <summary>
        /// UpdateSelectedCells method used to update selected cell(s).
        /// </summary>
        public void UpdateSelectedCells(int nStartCell, int nNumberOfCells)
        {
            List<int> listOfSelectedCells = new List<int>();

            if( listOfSelectedCells != null )
            {
                listOfSelectedCells.Clear();

                // Replaces the whole selection: UpdateSelectedCells(10, 3) gives [10, 11, 12], and
                // a count of 0 or less leaves the list empty.
                for( int i = 0; i < nNumberOfCells; i++ )
                    listOfSelectedCells.Add( nStartCell + i );

                SelectedCellNumbers = listOfSelectedCells;
            }
        }

        /// <summary>
        /// ClearSelectedCells method used to clear mSelectedCellNumbers.
        /// </summary>
        public void ClearSelectedCells()
        {
            if( mSelectedCellNumbers != null )
                mSelectedCellNumbers.Clear();
        }

        /// <summary>
        /// BlockNumber property.
        /// </summary>
        public int BlockNumber
        {
            get { return mBlockNumber; }
            set { mBlockNumber = value; }
        }
    }

    #endregion
}
