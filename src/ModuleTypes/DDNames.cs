namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// DD names of the device variables
    /// </summary>
    public sealed class DDNames
    {
        /// <summary>
        /// Prefix of the resource block
        /// </summary>
        public readonly static string S_BlockPrefix = "__RESOURCE_BLOCK_2.0.";

        #region parameters

        /// <summary>
        /// Global parameters
        /// </summary>
        public struct GlobalParam
        {
            /// <summary>
            /// Defaults instance.
            /// </summary>
            public static readonly GlobalParam Default;
            /// <summary>
            /// Name of the hardware write lock
            /// </summary>
            public readonly string HardwareLock;
            /// <summary>
            /// Initializes the structure <see cref="GlobalParam"/>.
            /// </summary>
            /// <param name="Lock">The lock.</param>
            public GlobalParam(string Lock)
            {
                HardwareLock = Lock;
            }
        }
        /// <summary>
        /// DS-89 simulation structure.
        /// Controls the simulation of the diagnostic events.
        /// </summary>
        public struct DS89
        {
            /// <summary>
            /// Defaults instance.
            /// </summary>
            public static readonly DS89 Default;
            /// <summary>
            /// Simulated diagnostic bits.
            /// </summary>
            public readonly string DiagnosticSimulateValue;
            /// <summary>
            /// Diagnostic bits of the device.
            /// </summary>
            public readonly string DiagnosticValue;
            /// <summary>
            /// Simulation switch.
            /// </summary>
            public readonly string Enable;
            /// <summary>
            /// Initializes the structure <see cref="DS89"/>.
            /// </summary>
            /// <param name="diagnosticSimulateValue">The simulated diagnostic value.</param>
            /// <param name="diagnosticValue">The device diagnostic value.</param>
            /// <param name="enable">The simulation switch.</param>
            public DS89(string diagnosticSimulateValue, string diagnosticValue, string enable)
            {
                DiagnosticSimulateValue = diagnosticSimulateValue;
                DiagnosticValue = diagnosticValue;
                Enable = enable;
            }
        }
        #endregion  
    }
}
