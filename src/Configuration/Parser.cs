using System;
using System.Collections.Specialized;

namespace ZenbeFen.SDKModule.FF912Control.Configuration
{
    /// <summary>
    /// Class to parse an InitString
    /// </summary>
    internal sealed class Parser
    {
        private static readonly char[] _DelimiterItems     = new char[] { ';' };
        private static readonly char[] _DelimiterNameValue = new char[] { '=' };
        private readonly StringDictionary _Settings = new StringDictionary();
        /// <summary>
        /// Readonly, so it is assigned only inside the constructor.
        /// </summary>
        public readonly string ParsingError;
        public readonly bool IsSuccessful;

        /// <summary>
        /// If attribute is set return its value, otherwise null
        /// </summary>
        public string this[string name]
        {
            // StringDictionary lowercases keys, so "access" and "Access" find the same entry.
            get { return _Settings.ContainsKey(name) ? _Settings[name] : null; }
        }

        /// <summary>
        /// Parsing InitString in the form
        /// NAME1=VALUE1;NAME2=VALUE2;NAME3=VALUE3...;NAMEn=VALUEn,
        /// where category separator is ';',
        /// and name/value pair separator is '='.
        /// Fills a dictionary of recognized predefined attributes with their values.
        /// If the attribute "EntryPoint" is not set in InitString, its default value is set.
        /// </summary>
        public Parser(string initString)
        {
            // parser the InitString
            IsSuccessful = true;
            _Settings   = new StringDictionary();
            // A null init string leaves the settings empty, and parsing then fails later because
            // Access is missing.
            if (initString != null)
            {
                // Empty fragments are kept, so a trailing ';' as in "Access=Online;" leaves an
                // empty fragment that fails the pair check.
                string[] parsedInitString = initString.Split(_DelimiterItems);
                for (int i=0; i < parsedInitString.Length; i++)
                {
                    // A value that itself contains '=' splits into three parts, so "A=b=c" is
                    // rejected.
                    string[] keyValue = parsedInitString[i].Split(_DelimiterNameValue);
                    if (keyValue.Length != 2)
                    {
                        ParsingError = string.Format("Cannot find name/value pair in fragment \"{0}\"", parsedInitString[i]);
                        IsSuccessful  = false;
                        break;
                    }
                    string name  = keyValue[0];
                    string value = keyValue[1];
                    // Keys compare case-insensitively, so "access=Online;Access=Offline" counts as
                    // a duplicate.
                    if (_Settings.ContainsKey(name))
                    {
                        ParsingError = string.Format("Multiple declaration of attribute \"{0}\"", name);
                        IsSuccessful  = false;
                        break;
                    }
                    _Settings.Add(name, value);
                }
            }

            if (IsSuccessful)
            {
                ParsingError = EnsureAbsenceOfObsoleteAttributes();
                IsSuccessful  = ParsingError == null;
            }
            if (!IsSuccessful) return;

            // Defaults are added only after the loop, so a default can never trigger the duplicate
            // check. Access has no default and must be given.
            FillDefaultValues();

            string accessAttribute = InitSettings.Attributes.Access;
            IsSuccessful = _Settings.ContainsKey(accessAttribute);
            if (!IsSuccessful)
            {
                ParsingError = string.Format("Mandatory attribute \"{0}\" is missing", accessAttribute);
                return;
            }
            string accessValue = _Settings[accessAttribute];
            IsSuccessful = accessValue == InitSettings.PredefinedValues.Access.Online || accessValue == InitSettings.PredefinedValues.Access.Offline;
            if (!IsSuccessful)
            {
                ParsingError = string.Format(
                    "Mandatory attribute \"{0}\" contains not allowed value \"{1}\"! Allowed only one of following: \"{2}\" or \"{3}\".",
                    accessAttribute,
                    accessValue,
                    InitSettings.PredefinedValues.Access.Online,
                    InitSettings.PredefinedValues.Access.Offline);
                return;
            }
        }

        /// <summary>
        /// Check absence of obsolete atttributes in InitString
        /// return null if ok, otherwise return error string
        /// </summary>
        private string EnsureAbsenceOfObsoleteAttributes()
        {
            string errorString = null;

            return errorString;
        }

        /// <summary>
        /// Supply default values for non-specified attributes in InitString
        /// </summary>
        private void FillDefaultValues()
        {
            // An EntryPoint given explicitly is kept as it is.
            if (! _Settings.ContainsKey(InitSettings.Attributes.EntryPoint))
            {
                _Settings.Add(InitSettings.Attributes.EntryPoint, InitSettings.PredefinedValues.EntryPoint.Default);
            }
        }
    }
}
