/*
 * Device-side notifications into the GUI business object: alarm bit enums, priorities, diagnostic
 * event numbers, and the simulation value, enable state, choice list, handling and label, plus
 * label texts and the hardware lock. The diagnostic event list arrives as one string with a
 * default index, while IFF912GUI receives parsed DiagnosticEvent objects.
 */
using System;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;

namespace ZenbeFen.SDKModule.FF912Control.GUIBO
{
    public interface IFF912GUIBO
    {
        void BitEnumChangedInDevice(ParameterMeaning parameterMeaning, AlarmCategory category, UInt32 newValue);
        void SimulationChangedInDevice(SimulationMeaning meaning, UInt32 value);
        void SimulationEnableChangedInDevice(byte value);
        void SimulationListChangedInDevice(SimulationChoiceItem[] simulationChoiceItems);
        void SimulationEnableHandlingChangedInDevice(Handling handling);
        void SimulationEnableLabelChangedInDevice(string value);
        void PriorityChangedInDevice(AlarmCategory category, UInt32 newValue);
        void DiagnosticEventChangedInDevice(UInt32 bitNumber, UInt32 diagnosticEventNumber);
        void DiagnosticEventListChanged(string list, int defaultIndex); 
        void LabelChanged(StringId id, string text);
        void HardwareLock(bool isLocked);
    }
}
