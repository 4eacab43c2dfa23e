namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// The alarms of one category are held as four arrays of bit flags.
    /// </summary>
    internal sealed class Alarm
    {
        #region consts
        /// <summary>
        /// The count of bits
        /// </summary>
        private const int c_CountOfBits = 32;
        #endregion
        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="Alarm"/> class.
        /// </summary>
        public Alarm()
        {
            // Each flag kind has its own 32-element array indexed by bit number, all initially
            // false.
            _Enabled = new bool[c_CountOfBits];
            _Broadcasting = new bool[c_CountOfBits];
            _Active = new bool[c_CountOfBits];
            _Simulation = new bool[c_CountOfBits];
            for (int i = 0; i < c_CountOfBits; i++)
            {
                _Enabled[i] = _Broadcasting[i] = _Active[i] = _Simulation[i] = false;
            }
        }

        #endregion
        #region internal check

        /// <summary>
        /// Checks the range.
        /// </summary>
        /// <param name="bitNumber">The bit number.</param>
        /// <exception cref="System.ArgumentException">Expected bitNumber in range[0,{0}] received {1}.ToFormat(CountOfBits,value)</exception>
        private static void CheckRange(byte bitNumber)
        {
            // A byte is never negative, so only the upper limit matters here: the last array
            // index.
            if ((0 > bitNumber) || (bitNumber >= c_CountOfBits))
            {
                throw new System.ArgumentException(string.Format("Expected bitNumber in range[0,{0}] received {1}", c_CountOfBits - 1, bitNumber));
            }
        }
        #endregion
        #region indexer
        /// <summary>
        /// Gets or sets the <see cref="System.Boolean"/> with the specified parameter meaning.
        /// </summary>
        /// <value>
        /// <c>true</c> if...; otherwise, <c>false</c>.
        /// </value>
        /// <param name="parameterMeaning">The parameter meaning.</param>
        /// <param name="bitNumber">The bit number.</param>
        public bool this[ParameterMeaning parameterMeaning, byte bitNumber]
        {
            get
            {
                CheckRange(bitNumber);
                switch (parameterMeaning)
                {
                    case ParameterMeaning.Enable:
                        return _Enabled[bitNumber];
                    case ParameterMeaning.Broadcast:
                        return _Broadcasting[bitNumber];
                    case ParameterMeaning.Active:
                        return _Active[bitNumber];
                    case ParameterMeaning.Simulation:
                        return _Simulation[bitNumber];
                    default:
                        // Priority and any other meaning with no flag array end up here.
                        throw CreateException(parameterMeaning);
                }
            }
            set
            {
                CheckRange(bitNumber);
                switch (parameterMeaning)
                {
                    case ParameterMeaning.Enable:
                        _Enabled[bitNumber] = value;
                        break;
                    case ParameterMeaning.Broadcast:
                        _Broadcasting[bitNumber] = value;
                        break;
                    case ParameterMeaning.Active:
                        _Active[bitNumber] = value;
                        break;
                    case ParameterMeaning.Simulation:
                        _Simulation[bitNumber] = value;
                        break;
                    default:
                        throw CreateException(parameterMeaning);
                }
            }
        }
        #endregion
        #region creation

        /// <summary>
        /// Creates the exception.
        /// </summary>
        /// <param name="parameterMeaning">The parameter meaning.</param>
        /// <returns></returns>
        private System.ArgumentException CreateException(ParameterMeaning parameterMeaning)
        {
            return new System.ArgumentException(string.Format("Unhandled case. Allowed only values Enable, Broadcast,Active or Simulation. Received value {0}", parameterMeaning), "parameterMeaning");
        }
        #endregion
        #region fields

        /// <summary>
        /// Enable flags, indexed by bit number
        /// </summary>
        private readonly bool[] _Enabled;
        /// <summary>
        /// Broadcast flags, indexed by bit number
        /// </summary>
        private readonly bool[] _Broadcasting;
        /// <summary>
        /// Active flags, indexed by bit number.
        /// </summary>
        private readonly bool[] _Active;
        /// <summary>
        /// Simulation flags, indexed by bit number.
        /// </summary>
        private readonly bool[] _Simulation;
        #endregion
    }
}
