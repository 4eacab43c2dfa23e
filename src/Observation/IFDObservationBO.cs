/*
 * Calls from the GUI state machine into the observation layer when the user edits alarm bit enums,
 * priorities, diagnostic event numbers or simulation settings, plus ShutDown to end observation;
 * only SimulationModeChangedByUser returns a result.
 */
using System;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
    public interface IFDObservationBO
    {
        #region public methods called by the GUI state machine.

        void BitEnumChangedByUser(ParameterMeaning parameterMeaning, AlarmCategory category, UInt32 newValue);
        void PriorityChangedByUser(AlarmCategory category, UInt32 newValue);
        void DiagnosticEventChangedByUser(byte bitNumber, UInt32 diagnosticEventNumber);
        void SimulationChangedByUser(UInt32 value);
        bool SimulationModeChangedByUser(byte value);
        void ShutDown();
        #endregion

    }
}
