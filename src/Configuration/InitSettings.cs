using System;
using System.IO;
using ZenbeFen.SDKModule.FF912Control.Configuration.XmlMapping;
using static ZenbeFen.SDKModule.FF912Control.ModuleTypes.DDNames;
using ZenbeFen.SDKModule.FF912Control;


namespace ZenbeFen.SDKModule.FF912Control.Configuration
{
    /// <summary>
    /// class that holds InitString configuration
    /// </summary>
    internal sealed class InitSettings
    {
        /// <summary>
        /// class the describes all possible attributes in InitString
        /// </summary>
        public sealed class Attributes
        {
            /// <summary>
            /// Pathname to configuration file
            /// </summary>
            public static readonly string Configuration = "Configuration";
            /// <summary>
            /// Pathname to schema description file
            /// </summary>
            public static readonly string ConfigurationSchema = "ConfigurationSchema";
            /// <summary>
            /// Say whether communication runs in terms of online processing or not
            /// </summary>
            public static readonly string Access = "Access";
            /// <summary>
            /// Whether log window is shown or not
            /// </summary>
            public static readonly string LogVisible = "LogVisible";
            /// <summary>
            /// Starting (initial) embedded CFF page in a syntax NameOfRootCFF.index.NameOfCFF.page.
            /// </summary>
            public static readonly string EntryPoint = "EntryPoint";
        }

        /// <summary>
        /// holds all possbile values of the attributes
        /// </summary>
        public sealed class PredefinedValues
        {
            /// <summary>
            /// Parser accepts Access only when its value equals one of these strings exactly, with
            /// case-sensitive comparison, so "online" is rejected.
            /// </summary>
            public sealed class Access
            {
                private Access() { } // lets hide the constructor, since a lot of anonymous instances must not be created
                /// <summary>
                /// Control communicates with a CFF file, accessed by CFFDoc interface
                /// </summary>
                public static readonly string Offline ="Offline";
                /// <summary>
                /// Control communicates with a running CFF, accessed by SDK online interface
                /// </summary>
                public static readonly string Online ="Online";
            }

            /// <summary>
            /// Parser adds this value when the init string has no EntryPoint, so every successful
            /// parse carries an entry point.
            /// </summary>
            public sealed class EntryPoint
            {
                private EntryPoint() { } // lets hide the constructor, since a lot of anonymous instances must not be created
                /// <summary>
                /// Default value of the attribute "EntryPoint"
                /// </summary>
                public static readonly string Default = "DTMOBJECTS.0.__SDK__BLOCKMODEMENU";
            }

            public sealed class LogVisible
            {
                private LogVisible() { } // lets hide the constructor, since a lot of anonymous instances must not be created
                /// <summary>
                /// Log window will be shown after startup of the SDK module
                /// </summary>
                public static readonly string True = "True";
                /// <summary>
                /// Log window will be hidden after startup of the SDK module
                /// </summary>
                public static readonly string False = "False";
            }
        }

        /// <summary>
        /// Non observable name
        /// Holds all parameters as string
        /// equals to variable headed "initstring" in former one.
        /// </summary>
        private string _InitString;
        /// <summary>
        /// Started with the module all contained parameters of the localisation dll
        /// </summary>
        private string _DataPath;
        /// <summary>
        /// Equals to variable hieded "m_ConfigurationFile"
        /// </summary>
        private string _ConfigurationFile;
        /// <summary>
        /// Name and path to Localization File ( where the dossier file is located ).
        /// This file is used to get details of the localization file
        /// </summary>
        private string _SchemaFile;
        /// <summary>
        /// shows at this variable that we work in online or offline mode. If it is false (=offline) we are using the cff file on disk
        /// The value is transfered to the Localization File (by LclRegisterOfflineMode).
        /// </summary>
        private bool _IsAccessOnline;
        /// <summary>
        /// Value is transfered to the Localization File.
        /// </summary>
        private bool _LogVisible;
        /// <summary>
        /// Value is transfered to the Localization File.
        /// </summary>
        private string _EntryPoint;
        private string _LastError;

        private string[] _DD_DiagnosticEventConfig;
        private string _LocalizationScope;
        private DS89 _DD_Simulation;
        private GlobalParam _Global_Param;

        /// <summary>
        /// Parses the init string and reads the configuration file it names from dataPath,
        /// validated against the schema when one is named. On failure LastError holds the reason.
        /// </summary>
        public bool Analyse(string dataPath, string initString)
        {
            Parser parser = new Parser(initString);
            if (!parser.IsSuccessful)
            {
                _LastError = parser.ParsingError;
                return false;
            }
            _InitString = initString;
            _DataPath = dataPath;
            _IsAccessOnline = parser[Attributes.Access] == PredefinedValues.Access.Online;
            _LogVisible = parser[Attributes.LogVisible] == PredefinedValues.LogVisible.True;
            _EntryPoint = parser[Attributes.EntryPoint];
            // The init string names no localization scope; the entry point is the page the module
            // sits on.
            _LocalizationScope = _EntryPoint;
            _ConfigurationFile = Path.Combine(dataPath, parser[Attributes.Configuration] ?? string.Empty);
            string schemaName = parser[Attributes.ConfigurationSchema];
            _SchemaFile = (schemaName == null) ? null : Path.Combine(dataPath, schemaName);

            FF912Config config = ReadConfigfile.ReadFF912DiagnosticEvents(_ConfigurationFile, _SchemaFile, _SchemaFile != null);
            if (config == null)
            {
                // The serializer's message gives the position; the inner one gives the reason.
                Exception error = ReadConfigfile.LastError;
                _LastError = (error.InnerException == null) ? error.Message : error.Message + " " + error.InnerException.Message;
                return false;
            }
            ConfigParams p = config.ConfigParams;
            _DD_DiagnosticEventConfig = new string[] {
                p.DDParam01, p.DDParam02, p.DDParam03, p.DDParam04, p.DDParam05,
                p.DDParam06, p.DDParam07, p.DDParam08, p.DDParam09, p.DDParam10,
                p.DDParam11, p.DDParam12, p.DDParam13, p.DDParam14, p.DDParam15 };
            ParametersOnPageSimualtion simulation = config.ParametersOnPageSimualtion;
            _DD_Simulation = new DS89(simulation.DiagnosticSimulateValue, simulation.DiagnosticValue, simulation.Enable);
            _Global_Param = new GlobalParam(config.GlobalParams.HardwareLock);
            return true;
        }

        public string InitString
        {
            get { return _InitString; }
        }

        public bool IsAccessOnline
        {
            get { return _IsAccessOnline; }
        }

        public bool LogVisible
        {
            get { return _LogVisible; }
        }

        public string EntryPoint
        {
            get { return _EntryPoint; }
        }

        public string LastError
        {
            get { return _LastError; }
        }

        public string[] DD_DiagnosticEventConfigs
        {
            get
            {
                // Callers get exactly 15 entries or an exception, never a partial array.
                if (_DD_DiagnosticEventConfig == null) throw new Exception("not initialized");
                if (_DD_DiagnosticEventConfig.Length != 15) throw new Exception("not 15 Elements");
                // Clone gives a fresh array, so a caller changing its elements does not alter the
                // stored configuration.
                return (string[])_DD_DiagnosticEventConfig.Clone();
            }
        }

        /// <summary>
        /// Unlike the diagnostic and simulation getters, there is no initialization check here, so
        /// this returns null until a value is assigned.
        /// </summary>
        public string LocalizationScope
        {
            get
            {
                return _LocalizationScope;
            }
        }

        public DS89 DD_Simulation
        {
            get
            {
                // A null Enable is taken as "not initialized", so the getter throws rather than
                // hand out an unset simulation block.
                if (_DD_Simulation.Enable == null) throw new Exception("Not initialized");
                return _DD_Simulation;
            }
        }

        /// <summary>
        /// No initialization check here either; callers get whatever the field holds.
        /// </summary>
        public GlobalParam Global_Param
        {
            get
            {
                return _Global_Param;
            }
        }



    }
}
