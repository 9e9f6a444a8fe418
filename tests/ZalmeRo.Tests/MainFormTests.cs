/*
 * Drives MainForm directly through its fields and methods: opening, creating and saving EDID
 * files, and the link both ways between the byte grid and the property grid. The byte grid has 16
 * columns and 8 rows for each 128-byte block. Byte o of block b therefore lives at row b*8 + o/16,
 * column o%16, the mapping that ClickByte and Color rely on. Selection is checked through
 * highlight colours: SelectedCellColor on the chosen field's bytes, SelectedBlockColor on the rest
 * of its data block, UnselectedCellColor elsewhere.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZalmeRo.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// A 128-byte extension block whose first byte is F0 and whose checksum is valid. The form
        /// opens it as an EDIDUnsupportedExtensionBlock.
        /// </summary>
        static byte[] BlockMap()
        {
            byte[] map = new byte[128];
            map[0] = 0xF0;
            return EdidSample.Checksum(map);
        }

        static void ClickByte(MainForm form, int block, int offset)
        {
            // Invokes the grid's protected OnCellClick through reflection, which raises CellClick
            // as a mouse click would. For example, block 1, offset 12 becomes column 12, row 8.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form.mByteGrid, new object[] { new DataGridViewCellEventArgs(offset % 16, block * 8 + offset / 16) });
        }

        static System.Drawing.Color Color(MainForm form, int block, int offset)
        {
            // Same mapping as ClickByte: block 0, offset 0x17 is row 1, column 7.
            return form.mByteGrid.Rows[block * 8 + offset / 16].Cells[offset % 16].Style.BackColor;
        }

        [Fact]
        public void OpensAndShowsEveryBlock()
        {
            string path = EdidSample.Write(EdidSample.Dir("open"), "monitor.bin", EdidSample.Join(EdidSample.BaseBlock(true, 1), EdidSample.CeaBlock()));
            using (MainForm form = new MainForm())
            {
                form.OpenEDIDFile(path);

                // Two blocks give 16 rows. Row 8, cell 4 is byte 4 of the CEA block, its first
                // data block header.
                Assert.Equal(16, form.mByteGrid.Rows.Count);
                Assert.Equal("FF", form.mByteGrid.Rows[0].Cells[1].Value);
                Assert.Equal("43", form.mByteGrid.Rows[8].Cells[4].Value);
                Assert.Contains(path, form.Text);
            }
        }

        [Fact]
        public void NewShowsABlankEDIDThatSaves()
        {
            using (MainForm form = new MainForm())
            {
                form.NewEDIDFile();
                Assert.Equal(16, form.mByteGrid.Rows.Count);
                // A new EDID is one block of zeros with no extensions. Saving writes 128 zero
                // bytes, checksum byte included, to the file name the EDID already carries.
                Assert.Equal("00", form.mByteGrid.Rows[15].Cells[15].Value);
                Assert.Equal(0, form.mEDID.CountExtensionBlocks);

                form.SaveEDIDFile();
                Assert.Equal(new byte[128], File.ReadAllBytes(form.mEDID.FileName));
            }
        }

        [Fact]
        public void SelectsBothWays()
        {
            string path = EdidSample.Write(EdidSample.Dir("select"), "monitor.bin", EdidSample.Join(EdidSample.BaseBlock(true, 1), EdidSample.CeaBlock()));
            using (MainForm form = new MainForm())
            {
                form.Show();
                form.OpenEDIDFile(path);

                // A click on the second audio descriptor's first byte shows the audio block and its row.
                ClickByte(form, 1, 12);
                // In the default CEA data the audio block header is at offset 8, with three-byte
                // descriptors at 9 and 12, so offset 12 is where descriptor 2 starts.
                Assert.IsType<CEAAudioDataBlock>(form.mPropertyGrid.SelectedObject);
                Assert.Equal("Audio Format Code", form.mPropertyGrid.SelectedGridItem.Label);
                Assert.Equal("Audio Descriptor 2", form.mPropertyGrid.SelectedGridItem.Parent.Label);
                Assert.Equal(form.mHighlightColor.SelectedCellColor, Color(form, 1, 8));
                Assert.Equal(form.mHighlightColor.SelectedCellColor, Color(form, 1, 14));
                Assert.Equal(form.mHighlightColor.SelectedBlockColor, Color(form, 1, 15));
                Assert.Equal(form.mHighlightColor.UnselectedCellColor, Color(form, 0, 12));

                // Choosing a row highlights its bytes.
                ClickByte(form, 0, 0x15);
                // Searches from the current grid item for the Gamma row. Selecting that row
                // highlights byte 0x17, and offset 0x15 of the same group gets the block colour.
                form.mPropertyGrid.SelectedGridItem = MainForm.FindGridItem(form.mPropertyGrid.SelectedGridItem, null, "Gamma");
                Assert.Equal(form.mHighlightColor.SelectedCellColor, Color(form, 0, 0x17));
                Assert.Equal(form.mHighlightColor.SelectedBlockColor, Color(form, 0, 0x15));
            }
        }

        [Fact]
        public void SelectsInLongAndGappedCEADataBlocks()
        {
            // Twelve video descriptors at 5-16; audio slots at 18 (reserved code 0) and 21 (LPCM),
            // then a trailing byte at 24.
            byte[] cea = EdidSample.CeaBlock(0x4C, 0x90, 4, 3, 63, 50, 42, 5, 19, 20, 31, 34, 4, 0x27, 0, 0, 0, 0x09, 0x07, 0x07, 0x15);
            string path = EdidSample.Write(EdidSample.Dir("gaps"), "monitor.bin", EdidSample.Join(EdidSample.BaseBlock(true, 1), cea));
            using (MainForm form = new MainForm())
            {
                form.Show();
                form.OpenEDIDFile(path);
                CEAVideoDataBlock video = ((CEA861EBlock)form.mEDID.EDIDBlock(1)).CEAVideoDataBlock;
                // Grid.Value follows display names the way a PropertyGrid shows them, down to a
                // single descriptor's format text.
                Assert.Equal("1920x1080p 119.88/120Hz (16:9, 1:1)", Grid.Value(video, "Video Descriptors (SVDs)", "Video Descriptor 4", "Video Descriptor Format"));
                Assert.Equal("720(1440)x480i 119.88/120Hz (4:3, 8:9)", Grid.Value(video, "Video Descriptors (SVDs)", "Video Descriptor 5", "Video Descriptor Format"));

                // Offset 16 is the last of the twelve SVDs at 5-16. Selecting Video Descriptor
                // 10's Native row highlights offset 14 (5 + 9), and offset 6 in the same video
                // block gets the block colour.
                ClickByte(form, 1, 16);
                form.mPropertyGrid.SelectedGridItem = MainForm.FindGridItem(form.mPropertyGrid.SelectedGridItem, null, "Video Descriptor 12");
                Assert.Equal(form.mHighlightColor.SelectedCellColor, Color(form, 1, 16));
                Assert.Equal(form.mHighlightColor.SelectedBlockColor, Color(form, 1, 6));
                form.mPropertyGrid.SelectedGridItem = MainForm.FindGridItem(form.mPropertyGrid.SelectedGridItem, "Video Descriptor 10", "Native");
                Assert.Equal(form.mHighlightColor.SelectedCellColor, Color(form, 1, 14));

                // The LPCM slot is the audio block's only listed descriptor.
                ClickByte(form, 1, 21);
                Assert.Equal("Audio Format Code", form.mPropertyGrid.SelectedGridItem.Label);
                Assert.Equal("Audio Descriptor 1", form.mPropertyGrid.SelectedGridItem.Parent.Label);
                // Offset 24 is the trailing byte that belongs to no descriptor, yet clicking it
                // still selects the audio block object.
                ClickByte(form, 1, 24);
                Assert.IsType<CEAAudioDataBlock>(form.mPropertyGrid.SelectedObject);
                form.mPropertyGrid.SelectedGridItem = MainForm.FindGridItem(form.mPropertyGrid.SelectedGridItem, null, "Audio Descriptor 1");
                // Audio Descriptor 1 maps to the LPCM slot at 21. The reserved slot at 18 is not
                // listed and gets only the block colour.
                Assert.Equal(form.mHighlightColor.SelectedCellColor, Color(form, 1, 21));
                Assert.Equal(form.mHighlightColor.SelectedBlockColor, Color(form, 1, 18));
            }
        }

        [Fact]
        public void SavesAndSavesAsBothFormats()
        {
            string dir = EdidSample.Dir("save");
            // An analog base block followed by the unsupported extension from BlockMap. Both Save
            // As formats are expected to reproduce these exact bytes.
            byte[] bytes = EdidSample.Join(EdidSample.BaseBlock(false, 1), BlockMap());
            string path = EdidSample.Write(dir, "map.bin", bytes);
            using (MainForm form = new MainForm())
            {
                form.Show();
                form.OpenEDIDFile(path);
                Assert.IsType<EDIDUnsupportedExtensionBlock>(form.mEDID.EDIDBlock(1));

                Dialogs.AnswerFile(Path.Combine(dir, "copy.dat"));
                form.SaveEDIDFileAs();
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "copy.dat")));
                Assert.Contains("copy.dat", form.Text);

                Dialogs.AnswerFile(Path.Combine(dir, "copy.bin"));
                form.SaveEDIDFileAs();
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "copy.bin")));

                // The deleted file reappears after SaveEDIDFile, showing that a plain save reuses
                // the most recent Save As name.
                File.Delete(Path.Combine(dir, "copy.bin"));
                form.SaveEDIDFile();
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "copy.bin")));

                // A full disk writes nothing and counts nothing.
                Assert.Equal(0, form.mEDID.SaveEDIDFileAs("/dev/full", FileFormatType.Bin));
            }
        }
    }
}
