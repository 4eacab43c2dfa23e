/*
 * Enumerations shared across the control: the four alarm categories, the GUI behaviors, a
 * control's standard or configurable origin, and what a per-category parameter means.
 */
namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    public enum AlarmCategory
    {
        Failure,
        FunctionCheck,
        OOS,
        Maintenance
    }
    public enum Behavior
    {
       Configuration,
       Status,
       Simulation
    }

    internal enum Origin
    {
        Standard,
        Configurable
    }
    public enum ParameterMeaning
    {
        Enable,
        Broadcast,
        Active,
        Simulation,
        Priority
    }
}
