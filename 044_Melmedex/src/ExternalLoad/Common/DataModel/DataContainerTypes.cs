namespace Melmedex.ExternalLoad.Common.DataModel
{
    /// <summary>
    /// Provides names of the data container types available in the External Load Addin
    /// </summary>
    public static class DataContainerTypes
    {
        /// <summary>
        /// The base container type for the External Load addin, setups of all formats are added with this as base name
        /// </summary>
        public const string BaseExternalLoadContainerType = "Melmedex.ExternalLoad.Core.Addin";

        /// <summary>
        /// The setup container type when the setups are added to the project
        /// </summary>
        public const string SetupContainerType = BaseExternalLoadContainerType + ":" + "ExternalLoadSetup";
        /// <summary>
        /// The External model container type when added to the project
        /// </summary>
        public const string ExternalModelSetupContainerType = "Melmedex.ExternalLoad.Core.Addin" + ":" + "ExternalModelSetup";
    }
}
