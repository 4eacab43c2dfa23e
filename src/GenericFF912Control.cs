/*
 * Hosts the FF912Main panel as an SDK control and bridges the SDK observer model to the module's
 * IBridgeCallback receivers. OnInitialized passes the init string to OnRestart, which parses
 * InitSettings, starts the GUIController and hands it a new FDObservationBO; the controller's
 * Restart event runs the same path again. Registration creates SDK observers, adds them to the
 * ComponentManager and records receivers in three hashtables plus a handle-to-string-id map. The
 * OnUpdate callbacks look receivers up there, forward the data and repaint at most once per 100
 * ms. Registrations rely on OnRestart having set the job manager and settings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ZenbeFen.JobManager;
using CWGenericSDKModule;

using ZenbeFen.SDKModule.FF912Control.Configuration;
using ZenbeFen.SDKModule.FF912Control.GUI;

using ZenbeFen.SDKModule.FF912Control.Observation;

using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;


using SDKTYPELIB = SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.FF912Control
{
    /// <summary>
    /// The URS for the diagnostic events part of the FF912 status and configuration; depicts a GUI driven by an xml file
    /// </summary>
    public class GenericFF912Control :  CWBaseSDKControl, IFF912Container, IXPObserverCallback,IXPLabelModuleObserverCallback
    {


        /// <summary>
        /// Updates closer together than this share one repaint: with the last forced repaint at 0
        /// ms, updates at 50 and 100 ms skip Invalidate and one at 120 ms triggers it, because the
        /// test is strictly greater than.
        /// </summary>
        private const int           _c_ArtificialRedrawTimeout = 100; // unit is [ms]
        private readonly GUIController _Controller;

        #region private fields
        /// <summary>
        /// Assigned by OnRestart only when the controller starts, so it stays null until a
        /// successful start.
        /// </summary>
        private IFDObservationBO  _ObservationBO;
        private readonly string _ModuleName;
        /// <summary>
        /// Value-observer receivers keyed by the int handle; when a handle is registered twice, the
        /// first receiver is kept.
        /// </summary>
        private readonly Hashtable _RegisteredSubscribers;
        /// <summary>
        /// Label receivers keyed by string id; only the first registration of a string id stores a
        /// receiver.
        /// </summary>
        private readonly Hashtable _RegisteredLabelSubscribers;
        /// <summary>
        /// Enum-list receivers keyed by string id, first registration wins in the same way.
        /// </summary>
        private readonly Hashtable _RegisteredEnumListSubscribers;

        /// <summary>
        /// Maps handle to string id for label and enum-list observers; label-module updates carry
        /// only the handle, so OnUpdate finds its receiver through this map. Hashtable.Add throws
        /// on a handle that is already present.
        /// </summary>
        private readonly Hashtable _HandleToStringId;

        private System.ComponentModel.Container components = null;
        private FF912Main _MainControl;
        
        private clsJobManager _JobManager;
        /// <summary>
        /// Passed into each observer when it is created, and used by WriteValue; changed only
        /// through SetAccess.
        /// </summary>
        private SDKTYPELIB.enumSDKAccessType _AccessType;
        private InitSettings _InitSettings;
        /// <summary>
        /// Time of the last repaint forced by an update; both OnUpdate callbacks read and set this
        /// one timestamp.
        /// </summary>
        private System.DateTime _TimeOfLastArtificialRedraw;
        #endregion

        public GenericFF912Control() : base(true)
        {
            _ModuleName = "FF912";
            // // Required Windows Form Designer support
            components = null;
            InitializeComponent();
             _InitSettings = null;

            // Layout is suspended while the main panel is attached and given its fixed bounds.
            SuspendLayout();

            _MainControl = new FF912Main();
            _Controller = new GUIController(this, _MainControl);
            _MainControl.Parent = this;
            _MainControl.Bounds = Constants.MainControlBounds;
            // When the controller raises Restart, OnRestart runs again with the string the
            // controller passes.
            _Controller.Restart +=new ZenbeFen.SDKModule.FF912Control.GUI.GUIController.OnRestartHandler(OnRestart);

            ResumeLayout(false);
            _RegisteredSubscribers       = new Hashtable();
            _RegisteredLabelSubscribers  = new Hashtable();
            _RegisteredEnumListSubscribers = new Hashtable();
            _HandleToStringId            = new Hashtable();
            _TimeOfLastArtificialRedraw  = System.DateTime.Now;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the local tables are emptied here; components already added to the
            // ComponentManager are not removed by this method.
            if (disposing)
            {
                if (components != null)
                {
                  components.Dispose();
                }
                if (_RegisteredSubscribers != null)
                {
                    _RegisteredSubscribers.Clear();
                }
                if (_RegisteredLabelSubscribers != null)
                {
                   _RegisteredLabelSubscribers.Clear();
                }
                if (_RegisteredEnumListSubscribers != null)
                {
                   _RegisteredEnumListSubscribers.Clear();
                }
                if (_HandleToStringId != null)
                {
                    _HandleToStringId.Clear();
                }

            }
            base.Dispose( disposing );
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // The init string supplied by the host drives the first start, after the base class
            // has finished its own initialization.
            OnRestart(this.InitString);
        }

        protected override void OnLock()
        {
            // The controller is locked before the base class handles the lock.
            _Controller.Lock(true);
            base.OnLock();
        }
        protected override void OnUnlock()
        {
            _Controller.Lock(false);
        }
        protected override void OnRelease()
        {
            // The controller shuts down before the base class releases the control.
            _Controller.ShutDown();
            base.OnRelease();
        }

        #region COM registration
        /// <summary>
        /// Run by the registration tool when the assembly is registered for COM.
        /// </summary>
        [ComRegisterFunction]
        private static void RegisterFunction(Type type)
        {
            ComRegisterHelper.Register(type);
        }

        /// <summary>
        /// Run by the registration tool when the assembly is unregistered.
        /// </summary>
        [ComUnregisterFunction]
        private static void UnregisterFunction(Type type)
        {
            ComRegisterHelper.Unregister(type);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScroll = true;
            this.Name = "GenericFF912Control";
            this.Size = new System.Drawing.Size(696, 528);
        }
        #endregion
        #region Implementation of ISDKControl interface
        
        public void OnRestart(string initString)
        {
            // A fresh job manager is created on every restart, and observers registered afterwards
            // are given the new one.
            _JobManager = new clsJobManager(false, -1, base.GetType(), _ModuleName);
            string dataPath = SDKDDInformation.DataPath;
            _InitSettings = new InitSettings();
            // Settings are parsed from the SDK data path and the init string; the new object
            // replaces the previous one even when parsing fails.
            bool ok = _InitSettings.Analyse(dataPath, initString);
            // On a parse failure the settings' LastError is shown to the user and the controller
            // is not started.
            if (! ok)
            {
                (SDKManager as SDKTYPELIB.ISDKUserInteraction).ErrorMessage(Name, _InitSettings.LastError);
                return;
            }
            // If Start fails, the user sees a generic message and no observation object is
            // created.
            ok = _Controller.Start(_InitSettings);
            if (ok)
            {
                // The observation object receives this control as its container plus the
                // controller, and is then handed to the controller.
                _ObservationBO = new FDObservationBO(_InitSettings, this, _Controller);
                _Controller.SetObservationBO(_ObservationBO);
                _Controller.SetLogVisible(_InitSettings.LogVisible);
                return;
            }
            (SDKManager as SDKTYPELIB.ISDKUserInteraction).ErrorMessage(Name, "Cannot initialize GUI controller");
        }

        void IFF912Container.SetAccess(bool IsOnline)
        {
            // Only observers created after this call get the new access type; existing observers
            // were built with the earlier value.
            _AccessType = (IsOnline) ? SDKTYPELIB.enumSDKAccessType.sdkOnline : SDKTYPELIB.enumSDKAccessType.sdkOffline;
        }

        bool IFF912Container.RegisterObserver(IBridgeCallback callBackReceiver, string name, int handle, ObserverType attribute)
        {
            // Each observer watches exactly one SDK attribute, converted from the module observer
            // type.
            SDKTYPELIB.enumSDKStdAttributeObserver sdkObserver = ObserverTypeConverter.ToSDK(attribute);
            CWSingleObserver observer = new CWSingleObserver(_AccessType,
                name,
                this,
                handle,
                _JobManager,
                new SDKTYPELIB.enumSDKStdAttributeObserver[] { sdkObserver });
            // A repeated handle keeps its first receiver, yet a new observer is still offered to
            // the ComponentManager.
            if (! _RegisteredSubscribers.ContainsKey(handle) )
            {
                _RegisteredSubscribers.Add(handle, callBackReceiver);
            }
            // The component key is the handle in decimal, e.g. handle 42 becomes "42"; the result
            // of AddComponent is returned to the caller.
            return ComponentManager.AddComponent(handle.ToString(), observer);
        }

        bool IFF912Container.RegisterLabelObserver(IBridgeCallback callBackReceiver, string stringId, int handle)
        {
            // Label texts are taken from the localization scope in the init settings and watched
            // as Label.
            CWLabelModuleObserver observer = new CWLabelModuleObserver(_AccessType,
                _InitSettings.LocalizationScope,
                stringId,
                this,
                handle,
                new enumLabelModuleObserverType[] { enumLabelModuleObserverType.Label });
            // Only the first registration of a string id records its receiver and its handle; a
            // later handle for the same id gets no map entry, so its updates are ignored by
            // OnUpdate.
            if (! this._RegisteredLabelSubscribers.ContainsKey(stringId) )
            {
                _RegisteredLabelSubscribers.Add(stringId, callBackReceiver);
                this._HandleToStringId.Add(handle, stringId);
            }
            return ComponentManager.AddComponent(stringId, observer);
        }


        bool IFF912Container.RegisterEnumListObserver(IBridgeCallback callBackReceiver, string stringId, int handle)
        {
            // Enum lists use the fixed scope "GLOBAL" instead of the configured localization
            // scope.
            CWLabelModuleObserver observer = new CWLabelModuleObserver(_AccessType,
                "GLOBAL",
                stringId,
                this,
                handle,
                new enumLabelModuleObserverType[] { enumLabelModuleObserverType.EnumLabelList });
            if (! this._RegisteredEnumListSubscribers.ContainsKey(stringId) )
            {
                _RegisteredEnumListSubscribers.Add(stringId, callBackReceiver);
            }
            // Every handle, also a further one for a known string id, is routed to the enum-list
            // callback.
            this._HandleToStringId.Add(handle, stringId);
            // Label and enum-list components share one key space in the ComponentManager, keyed by
            // string id.
            return ComponentManager.AddComponent(stringId, observer);
        }


        bool IFF912Container.UnRegisterObserver(string name, int handle)
        {
            bool rslt = false;

            // Value observers are matched by handle, label and enum-list observers by name; the
            // checks run in that order and only the first match is removed. A null name throws at
            // the Equals test below.
            bool isSingle = _RegisteredSubscribers.ContainsKey(handle);
            bool isEnum   = _RegisteredEnumListSubscribers.ContainsKey(name);
            bool isSingleLabel = _RegisteredLabelSubscribers.ContainsKey(name);
            // A label or enum-list handle maps to its string id, so a late update or a new
            // registration of the handle finds no stale entry.
            if (name.Equals(_HandleToStringId[handle]))
            {
                _HandleToStringId.Remove(handle);
            }
            if (isSingle)
            {
                if (_RegisteredSubscribers.Contains(handle))
                {
                    _RegisteredSubscribers.Remove(handle);
                    // The component was added under the handle's decimal string, so it is removed
                    // under the same key.
                    rslt = ComponentManager.RemoveComponent(handle.ToString());
                }
                else if (_RegisteredLabelSubscribers.Contains(handle))
                {
                    _RegisteredLabelSubscribers.Remove(handle);
                    rslt = ComponentManager.RemoveComponent(handle.ToString());
                }
            }
            else if (isEnum)
            {
                // Removing by name drops the receiver for every handle sharing this string id,
                // while other handles' entries stay in the handle map.
                _RegisteredEnumListSubscribers.Remove(name);
                rslt = ComponentManager.RemoveComponent(name);
            }
            else if (isSingleLabel)
            {
                _RegisteredLabelSubscribers.Remove(name);
                rslt = ComponentManager.RemoveComponent(name);
            }

            
            // False when nothing matched or when the ComponentManager could not remove the
            // component.
            return rslt; 
        }


        bool IFF912Container.WriteValue(string DDVariableName, object value, int handle)
        {
            // The handle is not used; the variable is written through the base class with the
            // current access type and the entry point from the init settings.
            return WriteValue(_AccessType, _InitSettings.EntryPoint  , DDVariableName, value);
        }


        string IFF912Container.DumpRegisteredSubscribers()
        {
            StringBuilder sb = new StringBuilder();
            // Counts and lists only value-observer handles; label and enum-list subscribers are
            // not included.
            sb.AppendFormat("Known {0} subscribers", _RegisteredSubscribers.Count);
            sb.Append(Environment.NewLine);
            foreach (Object subscriberKey in _RegisteredSubscribers.Keys)
            {
                sb.Append(subscriberKey.ToString() );
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        void IFF912Container.SetDataReceiver(IFDObservationBO dataReceiver)
        {
        }
        #endregion

        #region Implementation of IXPObserverCallback
        void IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIB.enumSDKStdAttributeObserver enObserver, Object newValue)
        {
            // Updates for handles that are no longer registered, or whose entry is not an
            // IBridgeCallback, are dropped without a repaint.
            bool rslt = _RegisteredSubscribers.ContainsKey(iVariable);
            if (! rslt)
            {
                return;
            }
            rslt = _RegisteredSubscribers[iVariable] is IBridgeCallback;
            if (! rslt)
            {
                return;
            }
            IBridgeCallback receiver = _RegisteredSubscribers[iVariable] as IBridgeCallback;
            ObserverType attribute = ObserverTypeConverter.FromSDK(enObserver);
            receiver.OnUpdate(iVariable, attribute, newValue);
            System.DateTime currentTime = System.DateTime.Now;
            // Invalidate(true) also invalidates the child controls, so the whole hosted panel
            // repaints.
            if ((currentTime - _TimeOfLastArtificialRedraw).TotalMilliseconds > _c_ArtificialRedrawTimeout )
            {
                _TimeOfLastArtificialRedraw = currentTime;
                Invalidate(true);
            }
        }

        /// <summary>
        /// Label and enum-list updates are routed by the string id of the handle. The simulation
        /// switch's choice list is delivered as a label even though its observer is an enum list.
        /// </summary>
        public void OnUpdate(int iVariable, enumLabelModuleObserverType enObserver, Object newValue)
        {
            // Handles not in the map, such as a second label handle for an already known string
            // id, are ignored.
            bool rslt = this._HandleToStringId.ContainsKey(iVariable);
            if (! rslt)
            {
                return;
            }
            string stringId = _HandleToStringId[iVariable] as string;
            if (enObserver != enumLabelModuleObserverType.EnumLabelList)
            {
                // Any observer type other than EnumLabelList is treated as a label and goes to the
                // label receiver of the string id.
                IBridgeCallback receiver = _RegisteredLabelSubscribers[stringId] as IBridgeCallback;
                receiver.OnLabelUpdate(iVariable, newValue as string);
            }
            else
            {
                IBridgeCallback receiver = _RegisteredEnumListSubscribers[stringId] as IBridgeCallback;

                if (iVariable == (int)FDSimulation.Handles.ENABLE_DISABLE_EumList)
                {
                    receiver.OnLabelUpdate(iVariable, newValue as string);
                }
                else
                {
                    // Every other enum list is treated as a diagnostic event list.
                    receiver.OnDiagnosticEventListUpdate(iVariable, newValue as string);
                }
            }
            System.DateTime currentTime = System.DateTime.Now;
            // Same throttle and timestamp as the value callback, so a recent label update can
            // suppress the repaint a value update would otherwise cause.
            if ((currentTime - _TimeOfLastArtificialRedraw).TotalMilliseconds > _c_ArtificialRedrawTimeout )
            {
                _TimeOfLastArtificialRedraw = currentTime;
                Invalidate(true);
            }
        }
        #endregion

    }
}
