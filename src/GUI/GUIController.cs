/*
 * Bridges the FF912 main view and the device-side interface: device notifications arriving through
 * IFF912GUIBO are forwarded to the view (the same FF912Main object, also held as IFF912GUI), and
 * the bits grid is redrawn only when the changed data belongs to the behavior or origin it
 * currently shows. User edits on the simulation header are handled by a SimulationLogic built in
 * the constructor, whose change events enable the Apply/Cancel buttons. Apply sends the dirty
 * simulation values to the data receiver, and Cancel does not. Call SetObservationBO or
 * SetObservationBOEmulator before Apply or ShutDown, since both use the receiver without a null
 * check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenbeFen.SDKModule.FF912Control.Configuration;
using ZenbeFen.SDKModule.FF912Control.GUIBO;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    /// <summary>
    /// Ext. FF912GUIBO implementation.
    /// This class mediate all calls and events
    /// 
    /// </summary>
    internal sealed class GUIController
        : IFF912GUIBO
    {
        public delegate void OnRestartHandler(string initString);
        public event OnRestartHandler Restart;



        /// <summary>
        /// header for each column, where prio is located
        /// </summary>
        private static StringFormat s_HeadlineStrFormat;

        private static StringFormat s_InstanceNumberStrFormat;
        /// <summary>
        /// Upper bound for the bit loops below: they visit bit indexes 1 to 31, so bit 0 is never
        /// sent to the view.
        /// </summary>
        internal static byte s_NumberOfBitsInBitEnum = 32;

        private InitSettings _InitSettings;
        private readonly FF912Main _FF912Main;
        /// <summary>
        /// Same instance as _FF912Main, seen through its interface; used for the notifications the
        /// view declares there.
        /// </summary>
        private readonly IFF912GUI _IFGUI;
        private readonly SimulationLogic _SimulationLogic;
        private bool _IsDirty;
        private bool _IsLocked;
        /// <summary>
        /// Target of user changes (Apply) and of ShutDown; replaced by either setter below.
        /// </summary>
        private IFDObservationBO _DataReceiver;

        static GUIController()
        {
            s_HeadlineStrFormat = new StringFormat(StringFormatFlags.NoWrap);
            s_HeadlineStrFormat.Trimming = StringTrimming.EllipsisCharacter;
            s_HeadlineStrFormat.LineAlignment = StringAlignment.Center;

            s_InstanceNumberStrFormat = new StringFormat(StringFormatFlags.NoWrap);
            s_InstanceNumberStrFormat.Trimming = StringTrimming.EllipsisCharacter;
            s_InstanceNumberStrFormat.LineAlignment = StringAlignment.Center;
            s_InstanceNumberStrFormat.Alignment = StringAlignment.Center;
        }

        /// <summary>
        /// Binds the simulation logic to the header's label, choice box and dirty picture plus the
        /// view's simulation rows, then subscribes to the view's key and button events and to the
        /// logic's change events.
        /// </summary>
        public GUIController(
            IFF912Container container,
            FF912Main mainControl)
        {
            Container = container;
            _FF912Main = mainControl;
            _IFGUI = mainControl; 

            var headerSimulation = mainControl.HeaderSimulation;
            _SimulationLogic =
                new SimulationLogic(
                    headerSimulation.SimulationLabel, 
                    headerSimulation.SimulationChoice,
                    headerSimulation.PictureDirty,
                    _FF912Main.SimulationRows);

         
            _InitSettings = null;

            // Initial values

            _IsDirty = false;
            
            
            _IsLocked = false;

            _FF912Main.KeyDown += OnKeyDown;
            _FF912Main.ButtonApply.Click += ButtonApply_Click;
            _FF912Main.ButtonCancel.Click += ButtonCancel_Click;



            _SimulationLogic.OnModeChanged += _SimulationLogic_OnModeChanged;
            _SimulationLogic.OnBitsChanged += _SimulationLogic_OnBitsChanged;
        }



        /// <summary>
        /// Hands the receiver to the main view as well, unlike the emulator setter, which replaces
        /// only the controller's own reference.
        /// </summary>
        public void SetObservationBO(IFDObservationBO observationBO)
        {
            _FF912Main.SetDataReceiver(observationBO);
            _DataReceiver = observationBO;
        }
        /// <summary>
        /// Eternal emulator is allowed to read/write instance's data directly 
        /// and with the same properties that user can use when pressing GUI's controls.
        /// </summary>
        public void SetObservationBOEmulator(IFDObservationBO observationBO)
        {
            // The main view keeps whatever receiver it was given before; only Apply and ShutDown
            // use this one.
            _DataReceiver = observationBO;
        }

        public void SetLogVisible(bool logVisible)
        {
            _FF912Main.LogVisible = logVisible;
        }
        /// <summary>
        /// Goes straight to the view with an already parsed array, while the interface overload
        /// below parses text first and also refreshes the grid.
        /// </summary>
        public void SetDiagnosticEventList(ModuleTypes.DiagnosticEvent[] diagnosticEvents, int defaultIndex)
        {
            _IFGUI.DiagnosticEventListChanged(diagnosticEvents, defaultIndex);
        }

        public void SetDiagnosticEvent(uint bitNumber, uint newEventNumber)
        {
            _IFGUI.DiagnosticEventChangedInDevice(bitNumber, newEventNumber);
        }

        /// <summary>
        /// Copy alarm's data structure to GUI
        /// </summary>
        public void SetBitsForCategory(Alarm[] alarm)
        {
            // For each diagnostic event
            for (Byte eventIdx = 1; eventIdx < s_NumberOfBitsInBitEnum; eventIdx++)
            {
                Behavior behavior;
                ParameterMeaning parameterMeaning;
                // Configuration Bits
                behavior = Behavior.Configuration;
                // Alarm category
                for (Int32 categoryIdx = 0; categoryIdx < Constants.AlarmCategoriesCount; categoryIdx++)
                {
                    parameterMeaning = ParameterMeaning.Enable;
                    _IFGUI.BitChangedInDevice(
                        behavior, eventIdx, categoryIdx, (int)parameterMeaning,
                        alarm[categoryIdx][parameterMeaning, eventIdx]);

                    parameterMeaning = ParameterMeaning.Broadcast;
                    _IFGUI.BitChangedInDevice(
                        behavior, eventIdx, categoryIdx, (int)parameterMeaning,
                        alarm[categoryIdx][parameterMeaning, eventIdx]);

                    parameterMeaning = ParameterMeaning.Active;
                    _IFGUI.BitChangedInDevice(
                        behavior, eventIdx, categoryIdx, (int)parameterMeaning,
                        alarm[categoryIdx][parameterMeaning, eventIdx]);
                }


                // Status Bits
                behavior = Behavior.Status;
                for (Int32 categoryIdx = 0; categoryIdx < Constants.AlarmCategoriesCount; categoryIdx++)
                {
                    parameterMeaning = ParameterMeaning.Enable;
                    _IFGUI.BitChangedInDevice(
                        behavior, eventIdx, categoryIdx, (int)parameterMeaning,
                        alarm[categoryIdx][parameterMeaning, eventIdx]);

                    parameterMeaning = ParameterMeaning.Broadcast;
                    _IFGUI.BitChangedInDevice(
                        behavior, eventIdx, categoryIdx, (int)parameterMeaning,
                        alarm[categoryIdx][parameterMeaning, eventIdx]);

                    parameterMeaning = ParameterMeaning.Active;
                    _IFGUI.BitChangedInDevice(
                        behavior, eventIdx, categoryIdx, (int)parameterMeaning,
                        alarm[categoryIdx][parameterMeaning, eventIdx]);
                }
            }
        }

        public void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Read control's state and changes them into view
        /// </summary>
        public bool Start(InitSettings initSettings)
        {
            _InitSettings = initSettings;
            if (_InitSettings != null)
            {
                Container.SetAccess(_InitSettings.IsAccessOnline);
            }
            return true;
        }

        public readonly IFF912Container Container;

        public void Lock(bool isLock)
        {
            _IsLocked = isLock;
            // Disabling the whole main control makes every child read-only at once.
            ConditionallyEnableControls();
        }

        #region Internals

        /// <summary>
        /// Enables or disables the main view GUI control.
        /// By setting _IsLocked to true GUI becomes view-only.
        /// </summary>
        private void ConditionallyEnableControls()
        {
            _FF912Main.Enabled = !_IsLocked;
        }

        /// <summary>
        /// Send the new init string back to the container.
        /// </summary>
        private void OnInitStringChanged(string newInitString)
        {
            // Raised only when there are subscribers, so with none the new string is dropped.
            if (Restart != null)
            {
                Restart.Invoke(newInitString);
            }
        }

        /// <summary>
        /// Splits a 32-bit enum value into per-bit updates for bits 31 down to 1. A bit counts as
        /// set when newValue contains every bit of the table entry for that index. Enable and
        /// Broadcast land in the Configuration view, and Active lands in the Status view. Other
        /// meanings send nothing and cause no redraw.
        /// </summary>
        void IFF912GUIBO.BitEnumChangedInDevice( ParameterMeaning parameterMeaning, AlarmCategory category, uint newValue)
        {
            for (byte bit = Convert.ToByte(s_NumberOfBitsInBitEnum - 1); bit > 0; bit--)
            {
                var isBitSet =
                    (newValue & Constants.Uint32ValuesForSingleBits[bit]) == Constants.Uint32ValuesForSingleBits[bit];

                switch (parameterMeaning)
                {
                    case ParameterMeaning.Enable:
                    case ParameterMeaning.Broadcast:
                        _IFGUI.BitChangedInDevice(
                            Behavior.Configuration, bit, (int)category, (int)parameterMeaning, isBitSet);
                        break;

                    case ParameterMeaning.Active:
                        _IFGUI.BitChangedInDevice(
                            Behavior.Status, bit, (int)category, (int)parameterMeaning, isBitSet);
                        break;
                }
            }
            Behavior currentBehavior;
            Origin currentOrigin;
            // Asks the view which grid is shown and in which behavior and origin, so only a
            // visible change triggers a repaint.
            Control bitsgrid = _IFGUI.GetControlForRefresh(out currentBehavior, out currentOrigin);
            switch (parameterMeaning)
            {
                case ParameterMeaning.Enable:
                case ParameterMeaning.Broadcast:
                    if (currentBehavior == Behavior.Configuration)
                    {
                        bitsgrid.Invalidate();
                    }
                    break;

                case ParameterMeaning.Active:
                    if (currentBehavior == Behavior.Status)
                    {
                        bitsgrid.Invalidate();
                    }
                    break;
            }
        }

        void IFF912GUIBO.PriorityChangedInDevice( AlarmCategory category, uint newValue)
        {
            _IFGUI.PriorityChangedInDevice(category, newValue);
            Behavior currentBehavior;
            Origin currentOrigin;
            Control bitsgrid = _IFGUI.GetControlForRefresh(out currentBehavior, out currentOrigin);
            if (currentBehavior == Behavior.Configuration)
            {
                // Invalidate(true) repaints the child controls too, where the priority controls
                // are placed.
                bitsgrid.Invalidate(true);
            }
        }

        void IFF912GUIBO.DiagnosticEventChangedInDevice(uint bitNumber, uint diagnosticEventNumber)
        {
            _IFGUI.DiagnosticEventChangedInDevice(bitNumber, diagnosticEventNumber);
            Behavior currentBehavior;
            Origin currentOrigin;
            Control bitsgrid = _IFGUI.GetControlForRefresh(out currentBehavior, out currentOrigin);
            // Event assignments only appear in the configurable origin, so other origins skip the
            // redraw.
            if (currentOrigin == Origin.Configurable)
            {
                bitsgrid.Invalidate(true);
            }
        }

        void IFF912GUIBO.DiagnosticEventListChanged(string list, int defaultIndex)
        {
            var diagnosticEvents = DiagnosticEvent.FromText(list);
            _IFGUI.DiagnosticEventListChanged(diagnosticEvents, defaultIndex);
            Behavior currentBehavior;
            Origin currentOrigin;
            Control bitsgrid = _IFGUI.GetControlForRefresh(out currentBehavior, out currentOrigin);
            if (currentOrigin == Origin.Configurable)
            {
                bitsgrid.Invalidate(true);
            }
        }

        void IFF912GUIBO.SimulationChangedInDevice(
            SimulationMeaning meaning,
            uint value)
        {
            _SimulationLogic.UpdateCheckBoxes(meaning, value);
        }

        void IFF912GUIBO.SimulationEnableChangedInDevice(byte value)
        {
            _SimulationLogic.UpdateChoiceSelectedItem(value);
        }

        void IFF912GUIBO.SimulationListChangedInDevice(
            SimulationChoiceItem[] choices)
        {
            _SimulationLogic.UpdateChoice(choices);
        }

        void IFF912GUIBO.SimulationEnableHandlingChangedInDevice(Handling handling)
        {
            // Passes false only for Handling.Read and true for every other handling value.
            _SimulationLogic.UpdateChoiceHandling(!(handling == Handling.Read));
        }

        void IFF912GUIBO.SimulationEnableLabelChangedInDevice(string value)
        {
            _SimulationLogic.SetLabel(value);
        }

        void IFF912GUIBO.LabelChanged(StringId id, string text)
        {
            _IFGUI.SetLocalizedText(id, text);
        }

        void IFF912GUIBO.HardwareLock(bool isLocked)
        {
            _FF912Main.lockGui(isLocked);
        }

        public void ShutDown()
        {
            // Throws NullReferenceException if no receiver has been set yet.
            _DataReceiver.ShutDown();
        }

        /// <summary>
        /// The mode is sent only once the logic is initialized and the mode is dirty. The bit mask
        /// is sent independently when the bits are dirty. Both are then synchronized with false,
        /// whereas Cancel passes true, and the buttons are turned off again.
        /// </summary>
        private void ButtonApply_Click(object sender, System.EventArgs e)
        {
            ILastValueSynchronizable simulationMode = _SimulationLogic;
            if (_SimulationLogic.Initialized && simulationMode.IsDirty)
            {
                var newSimulationMode = _SimulationLogic.CurrentModeValue;
                _DataReceiver.SimulationModeChangedByUser(newSimulationMode);
            } 
            
            if (_SimulationLogic.IsBitsDirty())
            {
                var newSimulationMask = _SimulationLogic.CurrentBitsValue();
                _DataReceiver.SimulationChangedByUser(newSimulationMask);
            }
            simulationMode.Synchronize(false);

            _FF912Main.SetButtonsState(false);
            _FF912Main.RestoreEditMode();
        }

        private void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            ((ILastValueSynchronizable)_SimulationLogic).Synchronize(true);

            _FF912Main.SetButtonsState(false);
            _FF912Main.RestoreEditMode();
        }

        /// <summary>
        /// Both change handlers only enable Apply/Cancel; the buttons stay on until Apply or Cancel
        /// turns them off.
        /// </summary>
        private void _SimulationLogic_OnModeChanged(object sender, System.EventArgs e)
        {
            _FF912Main.SetButtonsState(true);
        }

        private void _SimulationLogic_OnBitsChanged(
            object sender, System.EventArgs e)
        {
            _FF912Main.SetButtonsState(true);
        }
        #endregion
    }
}
