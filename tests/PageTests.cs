/*
 * Starts TestHost with extra device lines in the device file's key=value form and checks what each
 * page shows from them: enable and broadcast bits and priorities on the configuration pages,
 * active bits on the status pages, diagnostic event lists and texts, label texts that replace
 * default captions, and the simulation bits and switch. No Pump is called here, so the values are
 * in place once the TestHost constructor returns.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenbeFen.SDKModule.FF912Control.GUI;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;

namespace FF912Control.Tests
{
    /// <summary>
    /// Device values on the five pages (jobs 3-7).
    /// </summary>
    public class PageTests
    {
        private static readonly string Block = DDNames.S_BlockPrefix;

        [Fact]
        public void ConfigurationPages_ShowEnableBroadcastBitsAndPriority()
        {
            // FD_OFFSPEC is the OOS category: map bits 25 and 3 enable those rows, and mask bit 3
            // also broadcasts row 3.
            using (TestHost host = new TestHost(TestHost.ValidInitString, null,
                Block + "FD_OFFSPEC_MAP=" + ((1u << 25) | (1u << 3)), Block + "FD_OFFSPEC_MASK=" + (1u << 3), Block + "FD_OFFSPEC_PRI=7"))
            {
                Assert.True(host.Cell(25, AlarmCategory.OOS).IsEnabledChecked);
                Assert.False(host.Cell(25, AlarmCategory.OOS).IsBroadcastingChecked);
                Assert.True(host.Cell(3, AlarmCategory.OOS).IsEnabledChecked);
                Assert.True(host.Cell(3, AlarmCategory.OOS).IsBroadcastingChecked);
                // Row 24 has no map bit, so it stays unchecked.
                Assert.False(host.Cell(24, AlarmCategory.OOS).IsEnabledChecked);
                // Priority boxes are indexed by the AlarmCategory value.
                Assert.Equal(7u, TestHost.Field<PriorityBox[]>(host.Main, "_PriorityBox")[(int)AlarmCategory.OOS].Value);

                // Each category's header column stands above its cells.
                foreach (AlarmCategory category in Constants.AlarmCategories)
                {
                    Control column = TestHost.Field<Control[]>(TestHost.Field<Header[]>(host.Main, "_Headers")[0], "_Columns")[(int)category];
                    Control cell = host.Cell(16, category);
                    // A header column and its cells may be up to 2 pixels apart on screen.
                    Assert.InRange(column.PointToScreen(Point.Empty).X - cell.PointToScreen(Point.Empty).X, -2, 2);
                }
            }
        }

        [Fact]
        public void StatusPages_ShowActiveBits()
        {
            // Bits 30 and 2 of FD_MAINT_ACTIVE check only those rows of the maintenance column;
            // the failure column reads its own word.
            using (TestHost host = new TestHost(TestHost.ValidInitString, null,
                Block + "FD_MAINT_ACTIVE=" + ((1u << 30) | (1u << 2))))
            {
                Assert.True(TestHost.IsChecked(host.StatusRow(30).GetCellByCategory(AlarmCategory.Maintenance), "_CheckBoxActive"));
                Assert.True(TestHost.IsChecked(host.StatusRow(2).GetCellByCategory(AlarmCategory.Maintenance), "_CheckBoxActive"));
                Assert.False(TestHost.IsChecked(host.StatusRow(29).GetCellByCategory(AlarmCategory.Maintenance), "_CheckBoxActive"));
                Assert.False(TestHost.IsChecked(host.StatusRow(30).GetCellByCategory(AlarmCategory.Failure), "_CheckBoxActive"));
            }
        }

        [Fact]
        public void DiagnosticEvents_ShowListAndAssignedEventOnEveryPage()
        {
            // Device.Load splits at the first '=', so the key is FD_EVENT_03#EnumLabelList and the
            // value is the whole list: '|' separates entries, each number=text.
            using (TestHost host = new TestHost(TestHost.ValidInitString, null,
                Block + "FD_EVENT_03#EnumLabelList=0=None|7=Valve stuck|9=Leak", Block + "FD_EVENT_03=9"))
            {
                ComboBox events = TestHost.Field<ComboBox>(host.Row(3), "_DiagnosticEvents");
                Assert.Equal(new[] { "None", "Valve stuck", "Leak" }, events.Items.Cast<DiagnosticEvent>().Select(e => e.Text));
                // Event 9 picks Leak by its number, not by its list position 2.
                Assert.Equal(9u, host.Row(3).CurrentDiagnosticEvent.EventNumber);
                Assert.Equal("Leak", TestHost.Field<Label>(host.StatusRow(3), "labelDiagnosticEvent").Text);
                // The right label of simulation row n shows the event of bit n.
                Assert.Equal("Leak", TestHost.Field<Label>(host.Main.SimulationRows[3], "labelDiagnosticEventRight").Text);
            }
        }

        [Fact]
        public void LocalizedTexts_ReplaceCaptionsTooltipsAndButtonTexts()
        {
            // Keys of the form StringId#Label are label texts, each replacing a default caption or
            // text.
            using (TestHost host = new TestHost(TestHost.ValidInitString, null,
                "PageSimulation#Label=Simulieren", "AlarmCategory_Failure#Label=Ausfall", "AlarmCategory_Priority#Label=Prio.",
                "AlarmCategory_Enable_Tooltip#Label=Erkennung FD_{0}_MAP", "DiagnosticEvent_Bit_17#Label=Elektronik", "Cancel#Label=Abbrechen"))
            {
                Assert.Equal("Simulieren", TestHost.Field<TabControl>(host.Main, "tabControl").TabPages[4].Text);
                HeaderColumn failure = TestHost.Field<HeaderColumn[]>(TestHost.Field<Header[]>(host.Main, "_Headers")[2], "_Columns")[0];
                // Header 2, column 0 is the failure caption; the text is set with one space on
                // each side.
                Assert.Equal(" Ausfall ", TestHost.Field<Label>(failure, "labelCaption").Text);
                // The {0} in the tooltip text is filled with the category's parameter part, FAIL
                // for failure.
                Assert.Equal("Erkennung FD_FAIL_MAP", TestHost.Field<ToolTip>(host.Main, "toolTip1").GetToolTip(TestHost.Field<Label>(failure, "labelEnable")));
                Assert.Equal("Prio.", TestHost.Field<PriorityBox[]>(host.Main, "_PriorityBox")[0].Text);
                Assert.Equal("Elektronik", TestHost.Field<Label>(host.Row(17), "labelDiagnosticEvent").Text);
                Assert.Equal("Elektronik", TestHost.Field<Label>(host.StatusRow(17), "labelDiagnosticEvent").Text);
                // Bit 17's text goes to configuration and status rows 17 and to the left label of
                // simulation row 1, so simulation row n holds bit n on the right and bit 16 + n on
                // the left.
                Assert.Equal("Elektronik", TestHost.Field<Label>(host.Main.SimulationRows[1], "labelDiagnosticEventLeft").Text);
                Assert.Equal("Abbrechen", host.Main.ButtonCancel.Text);
            }
        }

        [Fact]
        public void SimulationPage_ShowsBitsAndTheSwitch()
        {
            // SIMULATE_VALUE bits 18 and 5 are row 2's standard cell and row 5's configurable
            // cell; DIAGNOSTIC_VALUE bit 5 checks only row 5's status box.
            using (TestHost host = new TestHost(TestHost.ValidInitString, null,
                Block + "FD_SIMULATE.DIAGNOSTIC_SIMULATE_VALUE=" + ((1u << 18) | (1u << 5)),
                Block + "FD_SIMULATE.DIAGNOSTIC_VALUE=" + (1u << 5),
                Block + "FD_SIMULATE.ENABLE#EnumLabelList=1=Off|2=On", Block + "FD_SIMULATE.ENABLE=2",
                Block + "FD_SIMULATE.ENABLE#Handling=Read"))
            {
                SimulationRow row2 = host.Main.SimulationRows[2], row5 = host.Main.SimulationRows[5];
                Assert.True(row2[Origin.Standard].IsSimulateValueChecked);
                Assert.False(row2[Origin.Configurable].IsSimulateValueChecked);
                Assert.True(row5[Origin.Configurable].IsSimulateValueChecked);
                Assert.True(TestHost.IsChecked(row5[Origin.Configurable], "_CheckBoxSimulateStatus"));
                Assert.False(TestHost.IsChecked(row2[Origin.Standard], "_CheckBoxSimulateStatus"));

                ComboBox choice = host.Main.HeaderSimulation.SimulationChoice;
                // No label text is given for the switch, so its default caption stays.
                Assert.Equal("Diagnostic simulation:", host.Main.HeaderSimulation.SimulationLabel.Text);
                Assert.Equal(new[] { "Off", "On" }, choice.Items.Cast<SimulationChoiceItem>().Select(c => c.Label));
                // ENABLE 2 selects the item with value 2, labelled On.
                Assert.Equal("On", choice.SelectedItem.ToString());
                // Handling=Read is parsed to sdkHandlingFlagsRead; without the write flag the
                // switch is shown disabled.
                Assert.False(choice.Enabled);

                // The row's change mark lies right of its cells, not under the left half.
                Assert.True(TestHost.Field<Panel>(row5, "_PanelDirty").Left >= row5[Origin.Configurable].Right);
            }
        }
    }
}
