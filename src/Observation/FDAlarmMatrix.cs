using System;
using System.Text;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.SDKBridge;

namespace ZenbeFen.SDKModule.FF912Control.Observation
{
    /// <summary>
    /// Matrix of the diagnostic observers of one alarm category.
    /// </summary>
    internal class FDAlarmMatrix
    {
        /// <summary>
        /// Name part of the Function Check category
        /// </summary>
        private const string FD_CHECK = "FD_CHECK";
        /// <summary>
        /// Name part of the Failure category
        /// </summary>
        private const string FD_FAIL = "FD_FAIL";
        /// <summary>
        /// Name part of the Maintenance category
        /// </summary>
        private const string FD_MAINT = "FD_MAINT";
        /// <summary>
        /// Name part of the Out of Specification category
        /// </summary>
        private const string FD_OFFSPEC = "FD_OFFSPEC";

        /// <summary>
        /// The priority suffix
        /// </summary>
        private const string PrioritySuffix = "_PRI";
        /// <summary>
        /// The active suffix
        /// </summary>
        private const string ActiveSuffix = "_ACTIVE";
        /// <summary>
        /// The map suffix
        /// </summary>
        private const string MapSuffix = "_MAP";
        /// <summary>
        /// The mask suffix
        /// </summary>
        private const string MaskSuffix = "_MASK";

        #region fields

        /// <summary>
        /// The bit enums
        /// </summary>
        private FDBitEnum[] _BitEnums;
        /// <summary>
        /// The priority
        /// </summary>
        private FDPriority _Priority;
        /// <summary>
        /// The first observer index
        /// </summary>
        private int _FirstObserverIndex;
        /// <summary>
        /// The last observer index
        /// </summary>
        private int _LastObserverIndex;
        #endregion


        private static string GetDDName(ParameterMeaning parameterMeaning, AlarmCategory alarmCategory)
        {
            // Name format: block prefix, category, then suffix. Example: Failure with Enable gives
            // "__RESOURCE_BLOCK_2.0.FD_FAIL_MAP".
            StringBuilder result = new StringBuilder(DDNames.S_BlockPrefix);
            switch (alarmCategory)
            {
                case AlarmCategory.FunctionCheck:
                    result.Append(FD_CHECK);
                    break;
                case AlarmCategory.Failure:
                    result.Append(FD_FAIL);
                    break;
                case AlarmCategory.Maintenance:
                    result.Append(FD_MAINT);
                    break;
                case AlarmCategory.OOS:
                    result.Append(FD_OFFSPEC);
                    break;
            }
            switch (parameterMeaning)
            {
                case ParameterMeaning.Priority:
                    result.Append(PrioritySuffix);
                    break;
                case ParameterMeaning.Active:
                    result.Append(ActiveSuffix);
                    break;
                case ParameterMeaning.Broadcast:
                    // Broadcast maps to _MASK and Enable maps to _MAP; the suffixes do not follow
                    // the meaning names.
                    result.Append(MaskSuffix);
                    break;
                case ParameterMeaning.Enable:
                    result.Append(MapSuffix);
                    break;
            }
            return result.ToString();
        }

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FDAlarmMatrix"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="firstObserverIndex">The first observer handle.</param>
        /// <param name="lastObserverIndex">The next free observer handle.</param>
        public FDAlarmMatrix(AlarmCategory category, int firstObserverIndex, out int lastObserverIndex)
        {
            _FirstObserverIndex = firstObserverIndex;
            int observerIndex = _FirstObserverIndex;
            // One slot fewer than the meanings, because Priority is kept separately. Every other
            // meaning's numeric value must be below this length.
            _BitEnums = new FDBitEnum[Enum.GetValues(typeof(ParameterMeaning)).Length - 1];
            foreach (ParameterMeaning val in Enum.GetValues(typeof(ParameterMeaning)))
            {
                if (val == ParameterMeaning.Priority)
                {
                    _Priority = new FDPriority(category, GetDDName(val, category), observerIndex);
                }
                else
                {
                    _BitEnums[(uint)val] = new FDBitEnum(val, category, GetDDName(val, category), observerIndex);
                }
                // Each meaning takes one consecutive handle. The out value is the next free
                // handle, so matrices can be chained without overlap.
                observerIndex++;
            }
            lastObserverIndex = observerIndex;
            // The stored last index is inclusive, one less than the returned next index.
            _LastObserverIndex = lastObserverIndex - 1;
        }
        #endregion
        #region methods

        /// <summary>
        /// Registers the observers.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="callback">The callback.</param>
        public bool RegisterObservers(IFF912Container container, IBridgeCallback callback)
        {
            // Registration stops at the first failure, and items already registered are not
            // undone.
            bool result = _Priority.RegisterObserver(container, callback);
            if (result)
            {
                foreach (FDBitEnum bit in _BitEnums)
                {
                    result = bit.RegisterObserver(container, callback);
                    if (!result)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unregisters the observers.
        /// </summary>
        /// <param name="container">The container.</param>
        public bool UnRegisterObserver(IFF912Container container)
        {
            bool result = _Priority.UnRegisterObserver(container);
            if (result)
            {
                foreach (FDBitEnum bit in _BitEnums)
                {
                    result = bit.UnRegisterObserver(container);
                    if (!result)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        #endregion
        #region props

        /// <summary>
        /// Gets the first observer handle.
        /// </summary>
        /// <value>
        /// The first observer handle.
        /// </value>
        public int FirstObserverIndex
        {
            get
            {
                return _FirstObserverIndex;
            }
        }
        /// <summary>
        /// Gets the last observer handle.
        /// </summary>
        /// <value>
        /// The last observer handle.
        /// </value>
        public int LastObserverIndex
        {
            get
            {
                return _LastObserverIndex;
            }
        }
        /// <summary>
        /// Returns the variable with the given handle.
        /// </summary>
        /// <param name="handle">The handle.</param>
        internal FDVariable GetMatrixVariableByHandle(int handle)
        {
            FDVariable result = null;
            // Priority is checked first; null is returned when no variable owns the handle.
            if ((_Priority != null) && (_Priority.ObserverHandle == handle))
            {
                result = _Priority;
            }
            else
            {
                foreach (FDBitEnum item in _BitEnums)
                {
                    if (item.ObserverHandle == handle)
                    {
                        result = item;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Gets the priority.
        /// </summary>
        internal FDPriority GetPriority()
        {
            return _Priority;
        }
        /// <summary>
        /// Gets the bit enum.
        /// </summary>
        /// <param name="parameterMeaning">The parameter meaning.</param>
        internal FDBitEnum GetBitEnum(ParameterMeaning parameterMeaning)
        {
            // Passing Priority here indexes past the array, because Priority is not stored in
            // _BitEnums.
            return _BitEnums[(uint)parameterMeaning];
        }
        #endregion
    }
}
