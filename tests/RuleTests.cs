/*
 * Covers the parsing of the device's "number=text|number=text" lists into diagnostic events and
 * simulation choices, the mapping between observer and handling types and their SDK enums, and how
 * a device bit reaches a row. Each fact builds what it needs. The last one creates an FF912Main
 * without a host and reads its private row arrays by name through TestHost.Field, so renaming
 * those fields breaks it.
 */
using System;
using SDKTYPELIBLib;
using Xunit;
using ZenbeFen.SDKModule.FF912Control.GUI;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;

namespace FF912Control.Tests
{
    /// <summary>
    /// The rules the pages rest on: parsing the device's lists, the observer mappings and which row
    /// a device bit reaches.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void DiagnosticEventFromText_ParsesNumberedEvents()
        {
            // Pairs are split on '|' and then on '='. The number becomes EventNumber (0 and 17
            // here) and the text after '=' is what ToString returns.
            DiagnosticEvent[] events = DiagnosticEvent.FromText("0=None|17=Leak");
            Assert.Equal(new uint[] { 0, 17 }, new[] { events[0].EventNumber, events[1].EventNumber });
            Assert.Equal("Leak", events[1].ToString());
            // An empty string gives an empty array, but null throws ArgumentException.
            Assert.Empty(DiagnosticEvent.FromText(""));
            Assert.Throws<ArgumentException>(() => DiagnosticEvent.FromText(null));
            // A fragment without '=' and a non-numeric event number fail with these exact
            // exception types.
            Assert.Throws<IndexOutOfRangeException>(() => DiagnosticEvent.FromText("17"));
            Assert.Throws<FormatException>(() => DiagnosticEvent.FromText("x=Leak"));
        }

        [Fact]
        public void SimulationChoiceItemFromText_ParsesByteValues()
        {
            SimulationChoiceItem[] items = SimulationChoiceItem.FromText("1=Disabled|2=Active");
            // Value is parsed as a byte, so "2=Active" gives 2.
            Assert.Equal(2, items[1].Value);
            Assert.Equal("Active", items[1].ToString());
            // Unlike DiagnosticEvent.FromText, null returns null instead of throwing.
            Assert.Null(SimulationChoiceItem.FromText(null));
            // 256 is one past the byte range of 0 to 255.
            Assert.Throws<OverflowException>(() => SimulationChoiceItem.FromText("256=Too big"));
            Assert.Throws<IndexOutOfRangeException>(() => SimulationChoiceItem.FromText("1"));
        }

        [Fact]
        public void ObserverTypeConverter_MapsBothWaysAndHandling()
        {
            // Every ObserverType member must survive ToSDK followed by FromSDK, so a new member
            // without a mapping both ways fails here.
            foreach (ObserverType type in Enum.GetValues(typeof(ObserverType)))
            {
                Assert.Equal(type, ObserverTypeConverter.FromSDK(ObserverTypeConverter.ToSDK(type)));
            }
            Assert.Equal(enumSDKStdAttributeObserver.sdkAOLabelRefString, ObserverTypeConverter.ToSDK(ObserverType.Label));
            Assert.Equal(enumSDKStdAttributeObserver.sdkAOValidValue, ObserverTypeConverter.ToSDK(ObserverType.ValidValue));
            Assert.Equal(Handling.Read, ObserverTypeConverter.FromSDKHandling(enumSDKHandlingFlags.sdkHandlingFlagsRead));
            Assert.Equal(Handling.Write, ObserverTypeConverter.FromSDKHandling(enumSDKHandlingFlags.sdkHandlingFlagsWrite));
            Assert.Equal(Handling.ReadWrite, ObserverTypeConverter.FromSDKHandling(enumSDKHandlingFlags.sdkHandlingFlagsReadWrite));
            // A zero flag value falls back to Read.
            Assert.Equal(Handling.Read, ObserverTypeConverter.FromSDKHandling((enumSDKHandlingFlags)0));
        }

        [Fact]
        public void BitChangedInDevice_ReachesTheRowOfThatBitAndPage()
        {
            FF912Main main = new FF912Main();
            // BitChangedInDevice is called through the IFF912GUI interface.
            IFF912GUI gui = main;
            SingleRow[] rows = TestHost.Field<SingleRow[]>(main, "_RowsForBits");
            SingleRow[] standardStatus = TestHost.Field<SingleRow[]>(main, "_StandardAreaStatusRows");
            SingleRow[] configurableStatus = TestHost.Field<SingleRow[]>(main, "_ConfigurableAreaStatusRows");

            // The fourth argument picks the cell's checkbox, as the asserts below show: 0 is
            // enabled, 1 is broadcasting and 2 is active.
            gui.BitChangedInDevice(Behavior.Configuration, 20, (int)AlarmCategory.FunctionCheck, 0, true);
            gui.BitChangedInDevice(Behavior.Configuration, 5, (int)AlarmCategory.FunctionCheck, 1, true);
            gui.BitChangedInDevice(Behavior.Status, 20, (int)AlarmCategory.FunctionCheck, 2, true);
            gui.BitChangedInDevice(Behavior.Status, 5, (int)AlarmCategory.FunctionCheck, 2, true);
            // Configuration rows are indexed by the bit itself, so bit 20 lands in rows[20].
            // rows[4] stays unchecked because no call touched bit 4.
            Assert.True(rows[20].GetCellByCategory(AlarmCategory.FunctionCheck).IsEnabledChecked);
            Assert.False(rows[4].GetCellByCategory(AlarmCategory.FunctionCheck).IsEnabledChecked);
            Assert.True(rows[5].GetCellByCategory(AlarmCategory.FunctionCheck).IsBroadcastingChecked);
            // Status bits from 16 up go to the standard array at bit minus 16 (20 gives index 4),
            // and lower bits go to the configurable array at the bit itself.
            Assert.True(TestHost.IsChecked(standardStatus[4].GetCellByCategory(AlarmCategory.FunctionCheck), "_CheckBoxActive"));
            Assert.True(TestHost.IsChecked(configurableStatus[5].GetCellByCategory(AlarmCategory.FunctionCheck), "_CheckBoxActive"));

            // Bit 0 has no row, and a status page takes only the active bit.
            gui.BitChangedInDevice(Behavior.Configuration, 0, 0, 0, true);
            // The enabled flag (0) on status bit 21 would land on standardStatus[5], which stays
            // unchecked.
            gui.BitChangedInDevice(Behavior.Status, 21, (int)AlarmCategory.FunctionCheck, 0, true);
            Assert.False(TestHost.IsChecked(standardStatus[5].GetCellByCategory(AlarmCategory.FunctionCheck), "_CheckBoxActive"));
            main.Dispose();
        }
    }
}
