namespace Melmedex.ExternalConnectionAddin
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// User created external connection containers provide an Entity containing Defined Properties.
    /// <seealso cref="Melmedex.Core.DataModel.ProjectSystem.IDataContainer">IDataContainer</seealso>
    /// <seealso cref="Melmedex.Core.DataModel.ProjectSystem.IEntity">IEntity</seealso>
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ExternalConnectionPropertiesEntityProperties
    {
        /// <summary>
        /// Use this property to set the configuration file.
        /// </summary>
        public const string ConfigFile = "ConfigFile";

        public const string showEditConfiguration = "showEditConfiguration";

        /// <summary>
        /// Get the last reported error file location.
        /// </summary>
        public const string ErrorFile = "ErrorFile";

        /// <summary>
        /// Get the configured container working directory.
        /// </summary>
        public const string WorkingDirectory = "WorkingDirectory";
    }
}
