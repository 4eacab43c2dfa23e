namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// Version information
    /// </summary>
    public sealed class VersionInformation
    {
        /// <summary>
        /// Version information. Use it for the description in every main function.
        /// </summary>
        public const string VersionNumber = "1.0.12.2";
    }
}
