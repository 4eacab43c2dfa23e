namespace ZenbeFen.SDKModule.FF912Control.Configuration.XmlMapping
{
    /// <summary>
    /// used to transport the namespace for the xml schema.
    /// </summary>
    public struct Declarations
    {
        /// <summary>
        /// Target namespace for the configuration XML; it must match the namespace used in the
        /// configuration files.
        /// </summary>
        public const string SchemaVersion = "http://www.zenbefen.biz/2012/FF912DiagnosticEvents";

    }
}
