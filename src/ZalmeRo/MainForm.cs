/*
 * Shows an EDID as a hex grid next to a PropertyGrid of the segment that owns the clicked byte.
 * The grid has 16 bytes a row and eight rows a block. A new file, an opened file or a registry
 * monitor all end in ShowEDID, which replaces mEDID and rebuilds the grid. A byte click stores a
 * SelectedInfo on the EDID, shows its segment, selects its property row and colours the bytes it
 * spans. Picking a property row lets the segment narrow SelectedInfo and recolours the grid.
 * mSelectingRow keeps the second handler from reacting to the first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanterex.WCPUtility;

namespace ZalmeRo
{
    /// <summary>
    /// The main window: a byte grid of every EDID block beside a PropertyGrid of the segment that
    /// holds the selected byte.
    /// </summary>
    public class MainForm : Form
    {
        #region Constants

        public const string strTitle = "ZalmeRo";
        public const string strFileFilter = "EDID Files (*.bin;*.dat)|*.bin;*.dat|All Files (*.*)|*.*";
        public const int BYTES_PER_ROW_16 = 16;
        /// <summary>
        /// The click and highlight code divide a row index by this to get the block, and take the
        /// remainder to get the row within it.
        /// </summary>
        public const int ROWS_PER_BLOCK_8 = EDID.VESA_STANDARD_BLOCK_SIZE_128_BYTES / BYTES_PER_ROW_16;

        #endregion

        #region Local Variables

        internal EDID mEDID;
        internal DataGridView mByteGrid;
        internal PropertyGrid mPropertyGrid;
        internal GridHighlightColor mHighlightColor = new GridHighlightColor(Color.LightSkyBlue, Color.LightYellow, Color.White, true);
        /// <summary>
        /// True only while ByteGrid_CellClick sets the PropertyGrid's object and row.
        /// PropertyGrid_SelectedGridItemChanged then ignores the events this raises, so the
        /// byte-based selection is kept.
        /// </summary>
        private bool mSelectingRow;

        #endregion

        #region Constructors

        public MainForm()
        {
            this.Text = strTitle;
            this.Size = new Size(1000, 700);

            mByteGrid = new DataGridView();
            mByteGrid.Dock = DockStyle.Fill;
            mByteGrid.ReadOnly = true;
            mByteGrid.AllowUserToAddRows = false;
            mByteGrid.AllowUserToResizeRows = false;
            mByteGrid.RowHeadersWidth = 60;
            mByteGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            for (int i = 0; i < BYTES_PER_ROW_16; i++)
            {
                mByteGrid.Columns.Add(i.ToString(), i.ToString("X"));
                mByteGrid.Columns[i].Width = 30;
            }
            mByteGrid.CellClick += new DataGridViewCellEventHandler(ByteGrid_CellClick);

            mPropertyGrid = new PropertyGrid();
            mPropertyGrid.Dock = DockStyle.Fill;
            mPropertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(PropertyGrid_SelectedGridItemChanged);

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(mByteGrid);
            split.Panel2.Controls.Add(mPropertyGrid);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&New", null, delegate { NewEDIDFile(); });
            fileMenu.DropDownItems.Add("&Open...", null, delegate { OpenEDIDFile(FileManager.OpenFileDialog("Open EDID File", strFileFilter)); });
            fileMenu.DropDownItems.Add("&Save", null, delegate { SaveEDIDFile(); });
            fileMenu.DropDownItems.Add("Save &As...", null, delegate { SaveEDIDFileAs(); });
            fileMenu.DropDownItems.Add("Load from &Registry...", null, delegate { LoadFromRegistry(); });
            fileMenu.DropDownItems.Add(new ToolStripSeparator());
            fileMenu.DropDownItems.Add("E&xit", null, delegate { Close(); });
            menu.Items.Add(fileMenu);

            this.Controls.Add(split);
            this.Controls.Add(menu);
            // The byte grid gets 560 of the window's 1000 pixels, enough for its 60-pixel row
            // headers plus 16 columns of 30 (540).
            split.SplitterDistance = 560;
            this.MainMenuStrip = menu;

            // If this gives a null or empty path, nothing is loaded and mEDID stays null, which
            // the Save and click handlers check for.
            OpenEDIDFile(CommandlineManager.GetFilenameFromCommandline());
        }

        #endregion

        #region File Menu

        public void NewEDIDFile()
        {
            EDID edid = new EDID(EDIDSource.Unidentified);
            edid.NewEDIDFile(FileManager.GenerateDefaultFile(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "EDID", "bin"));
            ShowEDID(edid);
        }

        /// <summary>
        /// An empty path, as from a cancelled dialog, leaves the window as it is.
        /// </summary>
        public void OpenEDIDFile(string strPath)
        {
            if (!string.IsNullOrEmpty(strPath))
            {
                EDID edid = new EDID(EDIDSource.BinaryFile);
                edid.ReadEDIDFile(strPath);
                ShowEDID(edid);
            }
        }

        public void SaveEDIDFile()
        {
            if (mEDID != null)
            {
                // Always passes the binary format. Only SaveEDIDFileAs can choose LanterexDAT.
                mEDID.Save(FileFormatType.Bin);
            }
        }

        /// <summary>
        /// A name ending in .dat is saved in the DAT form, any other name as binary.
        /// </summary>
        public void SaveEDIDFileAs()
        {
            if (mEDID != null)
            {
                string strPath = FileManager.SaveFileDialog(mEDID.FileName, strFileFilter);
                if (!string.IsNullOrEmpty(strPath))
                {
                    // The comparison ignores case, so MONITOR.DAT also gives LanterexDAT, while
                    // .bin or no extension gives Bin.
                    FileFormatType format = string.Equals(Path.GetExtension(strPath), ".dat", StringComparison.OrdinalIgnoreCase) ? FileFormatType.LanterexDAT : FileFormatType.Bin;
                    mEDID.SaveEDIDFileAs(strPath, format);
                    // The title shows mEDID.FileName, which the save under a new path may have
                    // changed.
                    ShowTitle();
                }
            }
        }

        /// <summary>
        /// Lists the monitors that the registry holds, active ones first, and shows the EDID of
        /// the one chosen.
        /// </summary>
        public void LoadFromRegistry()
        {
            List<EDIDRegistry> monitors = new EDIDRegistryManager().GetSortedEDIDRegistryList();
            // A null list means no monitors: the message is shown and the current EDID stays.
            if (monitors == null)
            {
                MessageBox.Show("No monitor was found in the registry.", strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (Form dialog = new Form())
            {
                ListBox list = new ListBox();
                list.Dock = DockStyle.Fill;
                foreach (EDIDRegistry monitor in monitors)
                {
                    list.Items.Add(string.Format("{0} ({1})", monitor.DeviceDescription, monitor.PNPDeviceID));
                }
                // The first monitor is preselected, so pressing OK or Enter (the AcceptButton)
                // straight away loads it.
                list.SelectedIndex = 0;
                // Setting DialogResult on a modal form ends ShowDialog, so a double-click accepts
                // just as the button does.
                list.DoubleClick += delegate { dialog.DialogResult = DialogResult.OK; };
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Dock = DockStyle.Bottom;
                dialog.Text = "Load from Registry";
                dialog.Size = new Size(500, 300);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.Controls.Add(list);
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                // Items were added in the order of monitors, so the list index picks the matching
                // EDID directly.
                if (dialog.ShowDialog(this) == DialogResult.OK && list.SelectedIndex >= 0)
                {
                    ShowEDID(monitors[list.SelectedIndex].EDID);
                }
            }
        }

        #endregion

        #region Display

        /// <summary>
        /// Fills the byte grid with every block, 8 rows of 16 bytes a block.
        /// </summary>
        public void ShowEDID(EDID edid)
        {
            // Stored first because ShowTitle and HighlightCells both read mEDID.
            mEDID = edid;
            ShowTitle();
            // The shown segment belongs to the previous EDID, so the property grid is emptied.
            mPropertyGrid.SelectedObject = null;
            mByteGrid.Rows.Clear();
            foreach (EDIDBlock block in edid.EDIDBlocks)
            {
                for (int nRow = 0; nRow < ROWS_PER_BLOCK_8; nRow++)
                {
                    string[] cells = new string[BYTES_PER_ROW_16];
                    for (int i = 0; i < BYTES_PER_ROW_16; i++)
                    {
                        // Row nRow holds RawData[nRow*16] to RawData[nRow*16+15]. For example, row
                        // 3 shows bytes 48 to 63 as two hex digits each.
                        cells[i] = EDIDConverter.ToFormatString(block.RawData[nRow * BYTES_PER_ROW_16 + i], DataFormat.Hex_X2);
                    }
                    int nIndex = mByteGrid.Rows.Add(cells);
                    // The header gives the block number and starting offset. The fourth row of
                    // block 1 starts at 48 = 30h, so it reads 1:30.
                    mByteGrid.Rows[nIndex].HeaderCell.Value = string.Format("{0}:{1:X2}", block.EDIDBlockNumber, nRow * BYTES_PER_ROW_16);
                }
            }
            // Called with no cell numbers, so no cell gets the selected-cell colour.
            HighlightCells();
        }

        void ShowTitle()
        {
            // Needs mEDID set. It is called only after ShowEDID stores one or after Save As, which
            // checks it.
            this.Text = string.Format("{0} - {1}", strTitle, mEDID.FileName);
        }

        /// <summary>
        /// Colours the selected cells, the rest of the selected block, and every other cell.
        /// </summary>
        void HighlightCells(params int[] nSelectedCells)
        {
            // -1 matches no grid block, so with no selected segment every cell takes the
            // unselected colour.
            int nSelectedBlock = mEDID.SelectedEDIDSegment != null ? mEDID.SelectedInfo.BlockNumber : -1;
            foreach (DataGridViewRow row in mByteGrid.Rows)
            {
                // Rows were added eight per block in block order. For example, row 13 is block 13
                // / 8 = 1, and it starts at in-block offset (13 % 8) * 16 = 80. Offsets here run 0
                // to 127 within the block.
                int nBlockNumber = row.Index / ROWS_PER_BLOCK_8;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    int nOffset = (row.Index % ROWS_PER_BLOCK_8) * BYTES_PER_ROW_16 + cell.ColumnIndex;
                    Color color = mHighlightColor.UnselectedCellColor;
                    if (nBlockNumber == nSelectedBlock)
                    {
                        // Inside the selected block, cells whose offset is in nSelectedCells get
                        // the selected colour and the rest get the block colour.
                        color = Array.IndexOf(nSelectedCells, nOffset) >= 0 ? mHighlightColor.SelectedCellColor : mHighlightColor.SelectedBlockColor;
                    }
                    cell.Style.BackColor = color;
                }
            }
            // Clearing the grid's own selection keeps its selection colour from covering the
            // colours just set.
            mByteGrid.ClearSelection();
            mByteGrid.Invalidate();
        }

        #endregion

        #region Selection

        void ByteGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with a row or column index of -1 and are skipped, as are clicks
            // with no EDID loaded.
            if (mEDID != null && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // For example, row 9, column 8 gives block 9 / 8 = 1 and offset (9 % 8) * 16 + 8 =
                // 24.
                int nOffset = (e.RowIndex % ROWS_PER_BLOCK_8) * BYTES_PER_ROW_16 + e.ColumnIndex;
                mEDID.SetSelectedInfo(new SelectedInfo(nOffset, true, e.RowIndex / ROWS_PER_BLOCK_8));

                // Showing the segment and its row must not count as a row chosen by the user.
                mSelectingRow = true;
                mPropertyGrid.SelectedObject = mEDID.SelectedEDIDSegment;
                // Looks for the row with the label the EDID chose for this byte, under its parent
                // label when there is one.
                GridItem row = FindGridItem(mPropertyGrid.SelectedGridItem, mEDID.SelectedInfo.SelectedParentLabel, mEDID.SelectedInfo.SelectedLabel);
                if (row != null)
                {
                    // Every expandable ancestor is opened so the row can be shown when selected.
                    for (GridItem parent = row.Parent; parent != null; parent = parent.Parent)
                    {
                        if (parent.Expandable)
                        {
                            parent.Expanded = true;
                        }
                    }
                    mPropertyGrid.SelectedGridItem = row;
                }
                mSelectingRow = false;

                SelectedInfo selectedInfo = mEDID.SelectedInfo;
                // Colours every cell from StartCellNumber to EndCellNumber inclusive. For example,
                // start 8 and end 11 give Range(8, 4), which is cells 8, 9, 10 and 11.
                HighlightCells(Enumerable.Range(selectedInfo.StartCellNumber, selectedInfo.EndCellNumber - selectedInfo.StartCellNumber + 1).ToArray());
            }
        }

        void PropertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            // Acts only on rows the user picks. The segment narrows SelectedInfo to that row's
            // bytes, and SelectedCellNumbers then drives the colours.
            if (!mSelectingRow && mEDID != null && mEDID.SelectedEDIDSegment != null)
            {
                mEDID.SelectedEDIDSegment.UpdateSelectedInfo(mEDID.SelectedInfo, e);
                HighlightCells(mEDID.SelectedInfo.SelectedCellNumbers.ToArray());
            }
        }

        /// <summary>
        /// Searches the whole grid, from its root, for the row with the given label; under the row
        /// with the parent label when there is one.
        /// </summary>
        internal static GridItem FindGridItem(GridItem item, string strParentLabel, string strLabel)
        {
            if (item == null || string.IsNullOrEmpty(strLabel))
            {
                return null;
            }
            while (item.Parent != null)
            {
                item = item.Parent;
            }
            // If a parent label is given but not found, parent is null and the label is searched
            // for in the whole grid instead.
            GridItem parent = string.IsNullOrEmpty(strParentLabel) ? null : FindChildGridItem(item, strParentLabel);
            return FindChildGridItem(parent != null ? parent : item, strLabel);
        }

        static GridItem FindChildGridItem(GridItem item, string strLabel)
        {
            // Only Property rows match, so a category heading with the same label is skipped. The
            // search is depth-first, and the first match in grid order wins.
            if (item.Label == strLabel && item.GridItemType == GridItemType.Property)
            {
                return item;
            }
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = FindChildGridItem(child, strLabel);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        #endregion
    }
}
