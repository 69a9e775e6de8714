namespace Melmedex.CFX.CFXCore.Data
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Addins.Infrastructure.Interfaces;

    /// <summary>
    /// Stores information needed to persist launch data for System Coupling integration with the current work project.
    /// </summary>
    [DataEntity(
        "PersistedSystemCouplingData",
        ContainerTypes = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer",
        Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Working)]
    public class PersistedSystemCouplingData : DataObject, IResettable
    {
        /// <summary>
        /// Xml string to offload into System Coupling for initalization.
        /// </summary>
        [Spec(Label = "Xml", Default = "")]
        public string Xml;

        /// <summary>
        /// Dummy participant name that defines the participant mask of the generated Launch Arguments, i.e. the Xml file above.
        /// </summary>
        [Spec(Label = "ParticipantName", Default = "")]
        public string ParticipantName;

        /// <summary>
        /// Creates a PersistedSystemCouplingData in the given container.
        /// </summary>
        /// <param name="baseName">A base name for a PersistedSystemCouplingData object.</param>
        /// <param name="container">Container that PersistedSystemCouplingData should be added to.</param>
        public PersistedSystemCouplingData(string baseName, DataObjectContainer container)
            : base(baseName, container)
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PersistedSystemCouplingData()
            : this("System Coupling", null)
        {
        }

        /// <summary>
        /// Resets the persisted data to their initial states so that the users are not carrying data not meant
        /// for the current work project tab.
        /// </summary>
        public void Reset()
        {
            // Both Xml and ParticipantName are cleared back to their default values.
            this.Xml = string.Empty;
            this.ParticipantName = string.Empty;
        }
    }
}
