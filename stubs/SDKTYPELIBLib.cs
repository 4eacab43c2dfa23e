// Stand-in for the host SDK's type library (SDKTYPELIBLib): only the members this control uses.
using System;

namespace SDKTYPELIBLib
{
    public enum enumSDKAccessType
    {
        sdkOnline,
        sdkOffline
    }

    /// <summary>
    /// The attribute of a device variable that an observer watches.
    /// </summary>
    public enum enumSDKStdAttributeObserver
    {
        sdkAOValue,
        sdkAOValidValue,
        sdkAOLabelRefString,
        sdkAOEnumLabelList,
        sdkAOValidEnumLabelList,
        sdkAOHandling
    }

    [Flags]
    public enum enumSDKHandlingFlags
    {
        sdkHandlingFlagsRead = 1,
        sdkHandlingFlagsWrite = 2,
        sdkHandlingFlagsReadWrite = sdkHandlingFlagsRead | sdkHandlingFlagsWrite
    }

    public interface ISDKUserInteraction
    {
        void ErrorMessage(string caption, string text);
    }
}
