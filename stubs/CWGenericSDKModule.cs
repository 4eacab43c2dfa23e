// Stand-in for the host SDK's control module (CWGenericSDKModule): the base control a host loads,
// its component manager, and the observers through which device values reach the control. Only
// the members this control uses; the device behind it is the stand-in Device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SDKTYPELIBLib;
using ZenbeFen.JobManager;

namespace CWGenericSDKModule
{
    public interface IXPObserverCallback
    {
        void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue);
    }

    public interface IXPLabelModuleObserverCallback
    {
        void OnUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue);
    }

    public enum enumLabelModuleObserverType
    {
        Label,
        EnumLabelList
    }

    /// <summary>
    /// An observer names the device keys it watches and how an update of each key is delivered.
    /// </summary>
    public abstract class CWObserver
    {
        internal abstract IEnumerable<KeyValuePair<string, Action<string>>> Watches();
    }

    public class CWSingleObserver : CWObserver
    {
        private readonly string _Name;
        private readonly IXPObserverCallback _Callback;
        private readonly int _Handle;
        private readonly enumSDKStdAttributeObserver[] _Attributes;

        public CWSingleObserver(enumSDKAccessType access, string name, IXPObserverCallback callback, int handle,
            clsJobManager jobManager, enumSDKStdAttributeObserver[] attributes)
        {
            _Name = name;
            _Callback = callback;
            _Handle = handle;
            _Attributes = attributes;
        }

        internal override IEnumerable<KeyValuePair<string, Action<string>>> Watches()
        {
            foreach (enumSDKStdAttributeObserver attribute in _Attributes)
            {
                enumSDKStdAttributeObserver current = attribute;
                string key = _Name;
                Action<string> deliver = text => _Callback.OnUpdate(_Handle, current, text);
                switch (attribute)
                {
                    case enumSDKStdAttributeObserver.sdkAOLabelRefString:
                        key = _Name + "#Label";
                        break;
                    case enumSDKStdAttributeObserver.sdkAOEnumLabelList:
                    case enumSDKStdAttributeObserver.sdkAOValidEnumLabelList:
                        key = _Name + "#EnumLabelList";
                        break;
                    case enumSDKStdAttributeObserver.sdkAOHandling:
                        key = _Name + "#Handling";
                        deliver = text => _Callback.OnUpdate(_Handle, current,
                            Enum.Parse(typeof(enumSDKHandlingFlags), "sdkHandlingFlags" + text));
                        break;
                }
                yield return new KeyValuePair<string, Action<string>>(key, deliver);
            }
        }
    }

    public class CWLabelModuleObserver : CWObserver
    {
        private readonly string _StringId;
        private readonly IXPLabelModuleObserverCallback _Callback;
        private readonly int _Handle;
        private readonly enumLabelModuleObserverType[] _Types;

        public CWLabelModuleObserver(enumSDKAccessType access, string scope, string stringId,
            IXPLabelModuleObserverCallback callback, int handle, enumLabelModuleObserverType[] types)
        {
            _StringId = stringId;
            _Callback = callback;
            _Handle = handle;
            _Types = types;
        }

        internal override IEnumerable<KeyValuePair<string, Action<string>>> Watches()
        {
            foreach (enumLabelModuleObserverType type in _Types)
            {
                enumLabelModuleObserverType current = type;
                yield return new KeyValuePair<string, Action<string>>(_StringId + "#" + type,
                    text => _Callback.OnUpdate(_Handle, current, text));
            }
        }
    }

    /// <summary>
    /// Holds the registered observers and delivers device values to them, queued on the UI thread
    /// after the call that caused them has returned.
    /// </summary>
    public sealed class ComponentManager
    {
        private readonly Control _Owner;
        private readonly Dictionary<string, CWObserver> _Components = new Dictionary<string, CWObserver>();
        private Device _Device;

        internal ComponentManager(Control owner)
        {
            _Owner = owner;
        }

        public int Count
        {
            get { return _Components.Count; }
        }

        public Device Device
        {
            get { return _Device; }
            set
            {
                if (_Device != null)
                {
                    _Device.Changed -= OnDeviceChanged;
                }
                _Device = value;
                _Device.Changed += OnDeviceChanged;
            }
        }

        public bool AddComponent(string key, CWObserver observer)
        {
            if (_Components.ContainsKey(key))
            {
                return false;
            }
            _Components.Add(key, observer);
            Deliver(key, observer, null);
            return true;
        }

        public bool RemoveComponent(string key)
        {
            return _Components.Remove(key);
        }

        private void OnDeviceChanged(string changedKey)
        {
            foreach (KeyValuePair<string, CWObserver> component in _Components.ToList())
            {
                Deliver(component.Key, component.Value, changedKey);
            }
        }

        private void Deliver(string key, CWObserver observer, string changedKey)
        {
            foreach (KeyValuePair<string, Action<string>> watch in observer.Watches())
            {
                string text;
                if ((changedKey == null || changedKey == watch.Key) && _Device != null && _Device.TryGetValue(watch.Key, out text))
                {
                    Action<string> deliver = watch.Value;
                    _Owner.BeginInvoke(new MethodInvoker(() =>
                    {
                        CWObserver current;
                        if (_Components.TryGetValue(key, out current) && current == observer)
                        {
                            deliver(text);
                        }
                    }));
                }
            }
        }
    }

    public sealed class SDKDDInformation
    {
        public string DataPath { get; set; }
    }

    /// <summary>
    /// The host's user interaction: messages go to standard error.
    /// </summary>
    internal sealed class ConsoleUserInteraction : ISDKUserInteraction
    {
        public void ErrorMessage(string caption, string text)
        {
            Console.Error.WriteLine("{0}: {1}", caption, text);
        }
    }

    public class CWBaseSDKControl : UserControl
    {
        private readonly ComponentManager _ComponentManager;
        private readonly SDKDDInformation _SDKDDInformation = new SDKDDInformation();
        private readonly ISDKUserInteraction _SDKManager = new ConsoleUserInteraction();

        public CWBaseSDKControl(bool isSDKControl)
        {
            _ComponentManager = new ComponentManager(this);
        }

        public string InitString { get; set; }

        public object SDKManager
        {
            get { return _SDKManager; }
        }

        public SDKDDInformation SDKDDInformation
        {
            get { return _SDKDDInformation; }
        }

        public ComponentManager ComponentManager
        {
            get { return _ComponentManager; }
        }

        /// <summary>
        /// Writes to the device; returns whether the device holds that name.
        /// </summary>
        public bool WriteValue(enumSDKAccessType access, string entryPoint, string ddName, object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            Console.WriteLine("{0} = {1}", ddName, text);
            Device device = _ComponentManager.Device;
            bool held = device != null && device.Holds(ddName);
            if (held)
            {
                device.Set(ddName, text);
            }
            return held;
        }

        public void Initialize()
        {
            OnInitialized();
        }

        public void Lock()
        {
            OnLock();
        }

        public void Unlock()
        {
            OnUnlock();
        }

        public void Release()
        {
            OnRelease();
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnLock()
        {
        }

        protected virtual void OnUnlock()
        {
        }

        protected virtual void OnRelease()
        {
        }
    }
}
