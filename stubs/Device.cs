// Stand-in for the fieldbus device: its variables come from a plain text file, one key=value a
// line, split at the first '='. A DD variable name gives its value; <name>#Label, <name>#Handling
// and <name>#EnumLabelList give its other attributes; <StringId>#Label gives a label-module text.
// Lines starting with '#' are comments.
using System;
using System.Collections.Generic;
using System.IO;

namespace CWGenericSDKModule
{
    public sealed class Device
    {
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

        /// <summary>
        /// Raised with the key of a value that changed.
        /// </summary>
        public event Action<string> Changed;

        public static Device Load(string path)
        {
            Device device = new Device();
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0 && !line.StartsWith("#"))
                {
                    device._Values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
            return device;
        }

        public bool TryGetValue(string key, out string value)
        {
            return _Values.TryGetValue(key, out value);
        }

        public bool Holds(string key)
        {
            return _Values.ContainsKey(key);
        }

        /// <summary>
        /// Changes a value as the device itself would, and tells the observers.
        /// </summary>
        public void Set(string key, string value)
        {
            _Values[key] = value;
            if (Changed != null)
            {
                Changed(key);
            }
        }
    }
}
