/*
 * Module-side observer kinds; each member maps one-to-one to an SDK observer in
 * ObserverTypeConverter.
 */
namespace ZenbeFen.SDKModule.FF912Control.SDKBridge
{
    public enum ObserverType
    {
        Label,
        Value,
        ValidValue,
        EnumLabelList,
        ValidEnumLabelList,
        Handling
    }

}
