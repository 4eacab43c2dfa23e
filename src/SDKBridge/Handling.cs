/*
 * Module-side access right of a variable, as produced by ObserverTypeConverter.FromSDKHandling.
 */
namespace ZenbeFen.SDKModule.FF912Control.SDKBridge
{
    public enum Handling
    {
        Read,
        Write,
        ReadWrite
    }
}
