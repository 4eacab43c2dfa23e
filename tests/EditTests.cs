/*
 * Drives the control through TestHost, edits checkboxes, priority boxes and event lists as a user
 * would, presses Apply or Cancel, and compares the lines that WriteValue prints with what the
 * edits must produce. Apply is followed by Pump because device updates come back queued through
 * BeginInvoke. The last three tests build single parts without a host and check when they count as
 * dirty and which value Synchronize(true), Synchronize(false) and ResetValue leave behind.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenbeFen.SDKModule.FF912Control.GUI;
using ZenbeFen.SDKModule.FF912Control.GUIBO;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;

namespace FF912Control.Tests
{
    /// <summary>
    /// User edits reach the device through Apply, and Cancel brings back the device's values
    /// (jobs 8-10), and the dirty rules they rest on.
    /// </summary>
    public class EditTests
    {
        /// <summary>
        /// Prefix of every block parameter name, so expected writes read as Block plus the
        /// parameter.
        /// </summary>
        private static readonly string Block = DDNames.S_BlockPrefix;

        /// <summary>
        /// Splits the captured console text into trimmed, non-empty lines: one per WriteValue call,
        /// in the form "name = value", in the order the writes happened.
        /// </summary>
        private static string[] Writes(TestHost host)
        {
            return host.Out.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        /// <summary>
        /// Toggles the box as a user would; setting Checked raises its change events, which the
        /// device path through SetCellValue or UpdateCheckBoxes does not.
        /// </summary>
        private static void Click(SingleCell cell, string checkBox)
        {
            CheckBox box = TestHost.Field<CheckBox>(cell, checkBox);
            box.Checked = !box.Checked;
        }

        [Fact]
        public void ApplyOnConfigurationPages_WritesEditedBitsPriorityAndEvent()
        {
            using (TestHost host = new TestHost())
            {
                // The expected values assume the device starts with FD_FAIL_MAP 0xF0F0001E and
                // FD_FAIL_MASK 0x30F00006; bit 16 and bit 3 are clear there, so each click sets
                // one bit.
                Click(host.Cell(16, AlarmCategory.Failure), "_CheckBoxEnabled");
                Click(host.Cell(3, AlarmCategory.Failure), "_CheckBoxBroadcast");
                // Priority box 1 is the one written as FD_CHECK_PRI.
                TestHost.Field<NumericUpDown>(TestHost.Field<PriorityBox[]>(host.Main, "_PriorityBox")[1], "_NumericUpDown").Value = 9;
                // Entry 2 of row 4's list is the event numbered 11.
                TestHost.Field<ComboBox>(host.Row(4), "_DiagnosticEvents").SelectedIndex = 2;
                host.Main.ButtonApply.PerformClick();
                TestHost.Pump();

                // The whole write list is compared, so only edited parameters may be written, and
                // in this order: both bit words, then the priority, then the event.
                Assert.Equal(new[] {
                    Block + "FD_FAIL_MAP = " + (0xF0F0001Eu | (1u << 16)),
                    Block + "FD_FAIL_MASK = " + (0x30F00006u | (1u << 3)),
                    Block + "FD_CHECK_PRI = 9",
                    Block + "FD_EVENT_04 = 11" }, Writes(host));
                // The change mark hides, Apply disables and the status page shows the text of
                // event 11, because the write changed the device and its update was delivered by
                // Pump.
                Assert.False(TestHost.Field<PictureBox>(host.Row(16), "_PbAnyModifications").Visible);
                Assert.False(host.Main.ButtonApply.Enabled);
                Assert.Equal("Sensor short circuit", TestHost.Field<Label>(host.StatusRow(4), "labelDiagnosticEvent").Text);
            }
        }

        [Fact]
        public void Cancel_BringsBackTheLastDeviceValues()
        {
            using (TestHost host = new TestHost())
            {
                // Priority box 0 is the failure category; after this Apply the device holds 9, so
                // 9 is what Cancel must restore rather than the later 11.
                NumericUpDown priority = TestHost.Field<NumericUpDown>(TestHost.Field<PriorityBox[]>(host.Main, "_PriorityBox")[0], "_NumericUpDown");
                priority.Value = 9;
                host.Main.ButtonApply.PerformClick();
                TestHost.Pump();

                priority.Value = 11;
                // Bit 31 is set in the starting map, so this click clears it and Cancel must set
                // it again.
                Click(host.Cell(31, AlarmCategory.Failure), "_CheckBoxEnabled");
                Click(host.Cell(2, AlarmCategory.Maintenance), "_CheckBoxBroadcast");
                TestHost.Field<ComboBox>(host.Row(5), "_DiagnosticEvents").SelectedIndex = 0;
                // No Pump follows: Cancel restores the kept device values at once, without a round
                // trip through the device.
                host.Main.ButtonCancel.PerformClick();

                Assert.Equal(9, priority.Value);
                Assert.True(host.Cell(31, AlarmCategory.Failure).IsEnabledChecked);
                Assert.False(host.Cell(2, AlarmCategory.Maintenance).IsBroadcastingChecked);
                Assert.Equal(30u, host.Row(5).CurrentDiagnosticEvent.EventNumber);
                Assert.Equal("Configuration invalid", TestHost.Field<Label>(host.Main.SimulationRows[5], "labelDiagnosticEventRight").Text);
                Assert.False(host.Main.ButtonCancel.Enabled);
                // Only the earlier Apply wrote anything; Cancel writes nothing.
                Assert.Equal(new[] { Block + "FD_FAIL_PRI = 9" }, Writes(host));
            }
        }

        [Fact]
        public void ApplyOnSimulationPage_WritesEditedBitsAndANewSwitchChoice()
        {
            using (TestHost host = new TestHost())
            {
                // Tab 4 is the simulation page; with it selected, Apply writes only the simulation
                // word edited there.
                TestHost.Field<TabControl>(host.Main, "tabControl").SelectedIndex = 4;
                SimulationRow row = host.Main.SimulationRows[5];
                // The configurable cell of row 5 is bit 5; from the starting 0x30006 (bits 1, 2,
                // 16, 17) the click adds it, giving 0x30026.
                Click(row[Origin.Configurable], "_CheckBoxSimulateValue");
                host.Main.ButtonApply.PerformClick();
                TestHost.Pump();
                Assert.Equal(new[] { Block + "FD_SIMULATE.DIAGNOSTIC_SIMULATE_VALUE = " + (0x30006u | (1u << 5)) }, Writes(host));

                ComboBox choice = host.Main.HeaderSimulation.SimulationChoice;
                // Choosing the item labelled Active makes Apply write its value 2 to
                // FD_SIMULATE.ENABLE; Last is used because the earlier write is still in the
                // captured output.
                choice.SelectedItem = choice.Items.Cast<SimulationChoiceItem>().Single(c => c.Label == "Active");
                host.Main.ButtonApply.PerformClick();
                TestHost.Pump();
                Assert.Equal(Block + "FD_SIMULATE.ENABLE = 2", Writes(host).Last());
                Assert.Equal("Active", choice.SelectedItem.ToString());
            }
        }

        [Fact]
        public void SingleCell_DirtyUntilSynchronized()
        {
            // Built without a host, so only direct calls and clicks change the cell.
            SingleCell cell = new SingleCell(Behavior.Configuration, AlarmCategory.OOS, 7);
            int userChanges = 0;
            cell.OnCheckedChanged += delegate { userChanges++; };
            ILastValueSynchronizable synchronizable = cell;

            // A device value given through SetCellValue becomes the kept value and neither marks
            // the cell dirty nor raises OnCheckedChanged.
            cell.SetCellValue((int)SingleCell.CheckBoxIndex.Enable, true);
            Assert.False(cell.IsDirty(ParameterMeaning.Enable));
            Assert.Equal(0, userChanges);

            Click(cell, "_CheckBoxEnabled");
            Assert.True(cell.IsDirty(ParameterMeaning.Enable));
            Assert.False(cell.IsDirty(ParameterMeaning.Broadcast));
            // Clicking back clears the flag for Enable, since the box again equals the kept value,
            // but IsAnyDirty stays true until a Synchronize.
            Click(cell, "_CheckBoxEnabled");
            Assert.False(cell.IsDirty(ParameterMeaning.Enable));
            Assert.True(cell.IsAnyDirty);
            Assert.Equal(2, userChanges);

            Click(cell, "_CheckBoxBroadcast");
            // Synchronize(true) throws the edit away: the box goes back to the kept value and the
            // cell is clean.
            synchronizable.Synchronize(true);
            Assert.False(cell.IsBroadcastingChecked);
            Assert.False(synchronizable.IsDirty);

            Click(cell, "_CheckBoxBroadcast");
            // Synchronize(false) keeps the edit and makes it the new kept value, so the later
            // Synchronize(true) leaves the box checked.
            synchronizable.Synchronize(false);
            Assert.False(cell.IsDirty(ParameterMeaning.Broadcast));
            synchronizable.Synchronize(true);
            Assert.True(cell.IsBroadcastingChecked);
        }

        [Fact]
        public void PriorityBox_DirtyUntilSynchronized()
        {
            PriorityBox box = new PriorityBox(AlarmCategory.Maintenance);
            NumericUpDown numeric = TestHost.Field<NumericUpDown>(box, "_NumericUpDown");
            int userChanges = 0;
            box.PriorityChanged += delegate { userChanges++; };
            ILastValueSynchronizable synchronizable = box;

            // SetValue is the device path: it stores 5 as the value to return to and raises no
            // PriorityChanged.
            box.SetValue(5);
            Assert.False(synchronizable.IsDirty);
            numeric.Value = 9;
            Assert.True(synchronizable.IsDirty);
            Assert.Equal(1, userChanges);

            // Going back to 5 raises no PriorityChanged, so the count stays 1.
            synchronizable.Synchronize(true);
            Assert.Equal(5u, box.Value);
            Assert.False(synchronizable.IsDirty);
            Assert.Equal(1, userChanges);

            numeric.Value = 12;
            // Synchronize(false) keeps 12 and clears the dirty state.
            synchronizable.Synchronize(false);
            Assert.Equal(12u, box.Value);
            Assert.False(synchronizable.IsDirty);

            numeric.Value = 3;
            // ResetValue returns to 5, the value last given by SetValue, not to the 12 kept by
            // Synchronize(false).
            box.ResetValue();
            Assert.Equal(5u, box.Value);
            Assert.False(synchronizable.IsDirty);
        }

        [Fact]
        public void SimulationLogicCurrentBitsValue_DeviceBitsPlusEdits()
        {
            FF912Main main = new FF912Main();
            SimulationLogic logic = new SimulationLogic(main.HeaderSimulation.SimulationLabel, main.HeaderSimulation.SimulationChoice,
                main.HeaderSimulation.PictureDirty, main.SimulationRows);
            // Bit 0 has no visible cell, but the device's bit 0 is written back as it is.
            logic.UpdateCheckBoxes(SimulationMeaning.SimulateValue, (1u << 17) | (1u << 2) | 1u);
            // Only the SimulateValue bits make up CurrentBitsValue; the Value word with bit 9 does
            // not appear in it.
            logic.UpdateCheckBoxes(SimulationMeaning.Value, 1u << 9);
            Assert.Equal((1u << 17) | (1u << 2) | 1u, logic.CurrentBitsValue());

            // Row 5's configurable cell is bit 5 and row 1's standard cell is bit 17, so one click
            // adds bit 5 and the other clears bit 17.
            Click(main.SimulationRows[5][Origin.Configurable], "_CheckBoxSimulateValue");
            Click(main.SimulationRows[1][Origin.Standard], "_CheckBoxSimulateValue");
            Assert.Equal((1u << 5) | (1u << 2) | 1u, logic.CurrentBitsValue());

            // An edit taken back and cancelled leaves the device's bits.
            Click(main.SimulationRows[4][Origin.Standard], "_CheckBoxSimulateValue");
            Click(main.SimulationRows[4][Origin.Standard], "_CheckBoxSimulateValue");
            ((ILastValueSynchronizable)logic).Synchronize(true);
            // Synchronize(true) drops every pending edit, including the earlier bit 5 and bit 17
            // changes, not only the one taken back.
            Assert.Equal((1u << 17) | (1u << 2) | 1u, logic.CurrentBitsValue());
            Click(main.SimulationRows[7][Origin.Configurable], "_CheckBoxSimulateValue");
            // Row 7's configurable cell adds bit 7 on top of the device bits.
            Assert.Equal((1u << 17) | (1u << 7) | (1u << 2) | 1u, logic.CurrentBitsValue());
            // FF912Main is not in a using block, so it is disposed here.
            main.Dispose();
        }
    }
}
