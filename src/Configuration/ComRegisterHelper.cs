using System;
using System.Security;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace ZenbeFen.SDKModule.FF912Control.Configuration
{
    /// <summary>
    /// Class that adds functions for COM registration to the registry.
    /// </summary>
    public sealed class ComRegisterHelper
    {
        private ComRegisterHelper()
        {
        }

        /// <summary>
        /// Registers the class.
        /// </summary>
        /// <param name="type">TYpe of the class to register.</param>
        public static void Register(Type type)
        {
            // Format "B" puts the GUID in braces, which is the form COM uses for key names under
            // CLSID.
            string subKeyName = @"CLSID\" + type.GUID.ToString("B");
            // Expects the CLSID key to exist already. Only subkeys are added beneath it.
            using (RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(subKeyName, true))
            {
                // The Control subkey lets containers list the class as an embeddable control.
                regKey.CreateSubKey("Control").Close();

                using (RegistryKey miscStatusKey = regKey.CreateSubKey("MiscStatus"))
                {
                    miscStatusKey.SetValue("", "131457");
                }

                using (RegistryKey typeLibKey = regKey.CreateSubKey("TypeLib"))
                {
                    Guid id = Marshal.GetTypeLibGuidForAssembly(type.Assembly);
                    typeLibKey.SetValue("", id.ToString("B"));
                }

                using (RegistryKey versionKey = regKey.CreateSubKey("Version"))
                {
                    Version version = type.Assembly.GetName().Version;
                    string versionString = string.Format("{0}.{1}", version.Major, version.Minor);
                    // if version hasn't been set yet, write a dummy one
                    // to prevent our .reg files to depend on the version number
                    if (versionString == "0.0")
                        versionString = "1.0";
                    versionKey.SetValue("", versionString);
                }
            }
        }

        /// <summary>
        /// Unregisters the class.
        /// </summary>
        /// <param name="type">TYpe of the class to unregister.</param>
        public static void Unregister(Type type)
        {
            string subKeyName = @"CLSID\" + type.GUID.ToString("B");
            // Removes the whole CLSID key, including entries not written by Register. Throws if
            // the key does not exist.
            Registry.ClassesRoot.DeleteSubKeyTree(subKeyName);
        }
    }
}
