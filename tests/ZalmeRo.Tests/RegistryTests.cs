/*
 * Tests reading monitor EDIDs registered under the display subkey of HKEY_LOCAL_MACHINE.
 * RegisterMonitor.Main writes each entry from an EDID file, hardware ID, instance, description and
 * active flag. EDIDRegistryManager, EDIDRegistry and MainForm.LoadFromRegistry then read those
 * entries back. Every test wipes the subkey and registers the same two monitors again, so none
 * depends on another test's leftovers.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ZalmeRo.Tests
{
    public class RegistryTests
    {
        readonly byte[] mDigital = EdidSample.BaseBlock(true, 0);
        readonly byte[] mAnalog = EdidSample.BaseBlock(false, 0);

        /// <summary>Registers an inactive analog monitor, then an active digital one.</summary>
        void RegisterTwoMonitors()
        {
            // Clears earlier entries so the sorted list holds exactly the two monitors registered
            // here. Main returns 0 when registration succeeds.
            Registry.LocalMachine.DeleteSubKeyTree(EDIDRegistryManager.DISPLAY_REG_SUBKEY, false);
            string dir = EdidSample.Dir("monitors");
            Assert.Equal(0, RegisterMonitor.Main(new[] { EdidSample.Write(dir, "analog.bin", mAnalog), "AAA0001", "1&1", "Analog Monitor", "inactive" }));
            Assert.Equal(0, RegisterMonitor.Main(new[] { EdidSample.Write(dir, "digital.bin", mDigital), "ZZZ0002", "2&2", "Digital Monitor", "active" }));
        }

        [Fact]
        public void SortedListPutsActiveMonitorsFirst()
        {
            RegisterTwoMonitors();

            // The digital monitor comes first because it is active, even though it was registered
            // second and its ID ZZZ0002 sorts after AAA0001.
            List<EDIDRegistry> monitors = new EDIDRegistryManager().GetSortedEDIDRegistryList();

            Assert.Equal(2, monitors.Count);
            Assert.True(monitors[0].IsActiveService);
            Assert.Equal("Digital Monitor", monitors[0].DeviceDescription);
            Assert.True(monitors[0].IsDigitalInput);
            Assert.Equal(mDigital, ((EDIDBlock)monitors[0].EDID.EDIDBlock(0)).RawData);
            Assert.False(monitors[1].IsActiveService);
            Assert.Equal("Analog Monitor", monitors[1].DeviceDescription);
            Assert.False(monitors[1].IsDigitalInput);
            Assert.Equal(mAnalog, ((EDIDBlock)monitors[1].EDID.EDIDBlock(0)).RawData);
        }

        [Fact]
        public void DeviceDescriptionKeepsTheTextAfterTheLastSplit()
        {
            RegisterTwoMonitors();
            // The EDIDRegistry is created before DeviceDesc is changed, and each new value is
            // seen, so the property reads the registry on every access.
            EDIDRegistry monitor = new EDIDRegistry("ZZZ0002", "2&2");
            string key = EDIDRegistryManager.DISPLAY_REG_SUBKEY + @"\ZZZ0002\2&2";

            // Only the text after the last semicolon is kept; a value with no semicolon is
            // returned whole.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + key, "DeviceDesc", "@oem8.inf,%a.dev%;%b.dev%;Studio LCD");
            Assert.Equal("Studio LCD", monitor.DeviceDescription);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + key, "DeviceDesc", "Plain Monitor");
            Assert.Equal("Plain Monitor", monitor.DeviceDescription);
        }

        [Fact]
        public void LoadFromRegistryShowsTheChosenMonitor()
        {
            RegisterTwoMonitors();
            using (MainForm form = new MainForm())
            {
                form.Show();
                Dialogs.Answer(dialog =>
                {
                    ((ListBox)Dialogs.Find(dialog, c => c is ListBox)).SelectedIndex = 1;
                    Dialogs.Click(dialog, (Button)dialog.AcceptButton);
                });
                form.LoadFromRegistry();
                Assert.Equal(mAnalog, ((EDIDBlock)form.mEDID.EDIDBlock(0)).RawData);
                // One 128-byte block fills 8 grid rows.
                Assert.Equal(8, form.mByteGrid.Rows.Count);

                Registry.LocalMachine.DeleteSubKeyTree(EDIDRegistryManager.DISPLAY_REG_SUBKEY, false);
                // With no monitors registered, an OK message box is answered, and the grid keeps
                // the 8 rows it already showed.
                Dialogs.AnswerButton("OK");
                form.LoadFromRegistry();
                Assert.Equal(8, form.mByteGrid.Rows.Count);
            }
        }
    }
}
