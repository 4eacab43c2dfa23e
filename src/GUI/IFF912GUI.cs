/*
 * IFF912GUI is the contract for showing device-side changes and localized texts in the GUI, and it
 * hands back the control to refresh together with its behavior and origin.
 * ILastValueSynchronizable lets a control reconcile with its last values and report whether it
 * holds unsaved edits.
 */
using System;
using System.Windows.Forms;

using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    /// <summary>
    /// The interface between the GUI and the SDK controller
    /// </summary>
    internal interface IFF912GUI  
    {

        void BitChangedInDevice(Behavior behavior, int bitNumber, int cellIndex, int checkBoxIndex, bool newValue);
        void PriorityChangedInDevice(AlarmCategory alarmCategory, UInt32 newValue);
        void DiagnosticEventChangedInDevice(UInt32 bitNumber, UInt32 newEventNumber);
        void DiagnosticEventListChanged(DiagnosticEvent[] diagnosticEvents, int defaultIndex);
        Control GetControlForRefresh(out Behavior behavior, out Origin origin);
        void SetLocalizedText(StringId id, string text);
    }
    internal interface ILastValueSynchronizable
    {
        void Synchronize(bool restoreLastValues);
        bool IsDirty { get;}
    }
}
