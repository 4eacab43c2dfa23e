namespace ZenbeFen.SDKModule.FF912Control.ModuleTypes
{
    /// <summary>
    /// Информация о версии
    /// </summary>
    public sealed class VersionIndormation
    {
        /// <summary>
        /// Информация о версии. Использовать для описания в каждой main функции.
        /// </summary>
        public const string VersionNumber = "1.0.12.2";
    }
}
