using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
    /// <summary>
    /// Base class of the diagnostic observers.
    /// </summary>
    abstract internal class FDVariable
    {
        protected FDVariable(string ddName, int observerHandle)
        {
            _DDName = ddName;
            _ObserverHandle = observerHandle;
        }
        #region methods
        /// <summary>
        /// Registers the diagnostic observer.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="callback">The callback.</param>

        public bool RegisterObserver(IFF912Container container, IBridgeCallback callback)
        {
            // The handle becomes the id that the container reports back, which is later resolved
            // through GetMatrixVariableByHandle.
            return container.RegisterObserver(callback, _DDName, _ObserverHandle, ObserverType.ValidValue);
        }
        /// <summary>
        /// DeRegistr
        /// </summary>
        /// <param name="container"></param>
        public bool UnRegisterObserver(IFF912Container container)
        {
            // Unregistering uses the same name and handle pair that was registered.
            return container.UnRegisterObserver(_DDName, _ObserverHandle);
        }
        #endregion
        #region fields

        /// <summary>
        /// Observer handle.
        /// </summary>
        private readonly int _ObserverHandle;
        /// <summary>
        /// DD name of the observed variable.
        /// </summary>
        private readonly string _DDName;
        #endregion
        #region props
        /// <summary>
        /// Gets the observer handle used for registration.
        /// </summary>
        /// <value>
        /// The observer handle.
        /// </value>
        public int ObserverHandle
        {
            get
            {
                return _ObserverHandle;
            }
        }
        /// <summary>
        /// Gets the DD name of the observed variable.
        /// </summary>
        /// <value>
        /// The dd name.
        /// </value>
        public string DDName
        {
            get
            {
                return _DDName;
            }
        }
        #endregion
    }

    /// <summary>
    /// Diagnostic variable of type Bit_Enumeration
    /// </summary>
    internal sealed class FDBitEnum : FDVariable
    {
        /// <summary>
        /// The values
        /// </summary>
        public readonly ParameterMeaning ParameterMeaning;
        /// <summary>
        /// The alarm category
        /// </summary>
        public readonly AlarmCategory AlarmCategory;
        /// <summary>
        /// The value
        /// </summary>
        private uint _Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="FDBitEnum"/> class.
        /// </summary>
        /// <param name="parameterMeaning">The parameter meaning.</param>
        /// <param name="alarmCategory">The alarm category.</param>
        /// <param name="ddName">The DD name.</param>
        /// <param name="observerHandle">The observer handle.</param>
        public FDBitEnum(ParameterMeaning parameterMeaning, AlarmCategory alarmCategory, string ddName, int observerHandle)
            : base(ddName, observerHandle)
        {
            ParameterMeaning = parameterMeaning;
            AlarmCategory = alarmCategory;
        }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public uint Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }
    }
}
