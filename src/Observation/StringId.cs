/*
 * These members identify localized texts in SetLocalizedText and LabelChanged; their values are
 * implicit and count up from 0 in declaration order, so inserting or reordering members changes
 * every later number.
 */
using SDKTYPELIB = SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
    /// <summary>
    /// For better readability the text id's of the DD module (defined locally in this DD module)
    /// are represented in the control as enum constants.
    /// </summary>
    public enum StringId
    {
        PageStandardArea,
        PageConfigurableArea,
        PageStandardAreaStatus,
        PageConfigurableAreaStatus,
        PageSimulation,
        AlarmCategory_Failure,
        AlarmCategory_FunctionCheck ,
        AlarmCategory_OutOfSpecification,
        AlarmCategory_MaintenanceRequired,
        AlarmCategory_Priority,
        AlarmCategory_Enable,
        AlarmCategory_Broadcast,
        AlarmCategory_Active,
        AlarmCategory_Priority_Tooltip,
        AlarmCategory_Enable_Tooltip,
        AlarmCategory_Broadcast_Tooltip,
        DiagnosticEvent,
        /// <summary>
        /// The sixteen bit entries run from 31 down to 16: DiagnosticEvent_Bit_31 has value 17 and
        /// each following entry is one more, so DiagnosticEvent_Bit_16 is 32.
        /// </summary>
        DiagnosticEvent_Bit_31,
        DiagnosticEvent_Bit_30,
        DiagnosticEvent_Bit_29,
        DiagnosticEvent_Bit_28,
        DiagnosticEvent_Bit_27,
        DiagnosticEvent_Bit_26,
        DiagnosticEvent_Bit_25,
        DiagnosticEvent_Bit_24,
        DiagnosticEvent_Bit_23,
        DiagnosticEvent_Bit_22,
        DiagnosticEvent_Bit_21,
        DiagnosticEvent_Bit_20,
        DiagnosticEvent_Bit_19,
        DiagnosticEvent_Bit_18,
        DiagnosticEvent_Bit_17,
        DiagnosticEvent_Bit_16,
        Simulation,
        SimulationActive,
        Apply,
        Cancel
    }
}
