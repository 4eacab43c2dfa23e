/*
 * Tells which of the two simulation quantities a device change concerns.
 */
namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    public enum SimulationMeaning
    {
        SimulateValue,
        Value
    }
}
