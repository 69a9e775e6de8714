namespace Melmedex.MSExcel.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Units.Commands;

    using Melmedex.Utilities.Collections;

    /// <summary>
    /// Represents a DataObject in the setups Grid that refers to an Excel file.
    /// </summary>
    [DataEntity(
        "MSExcelSetup",
        ContainerTypes = "Melmedex.MSExcel.Core.Addin:Analysis",
        JournalVariableName = "setup",
        Label = "Setup",
        Exposure = ExposureLevel.Public)]
    public class MSExcelSetupDataObject : DataObject
    {
        public const string EntityType = "MSExcelSetup";

        /// <summary>
        /// MSExcelFileDataObject listens for changes to this field by its literal name,
        /// NamedRangeKey. The older name ParameterKey is still accepted as an alias.
        /// </summary>
        [Spec(
            Label = "Named Range Key",
            Default = "",
            Group = "Setup",
            DeprecatedAlias = "ParameterKey")]
        public string NamedRangeKey;

        /// <summary>
        /// Not persisted, so the version and the status below are not saved with the setup.
        /// </summary>
        [Spec(Label = "Excel Version", Access = SpecAccess.ReadOnlyExclusive, Group = "Setup", Usage = SpecUsage.Link, IsPersistent = false)]
        public string ExcelVersion;

        [Spec(OptionLabels = new[] { "Not connected", "Connection alive", "Connection lost" },
            DeprecatedAlias = "enumExcelStatus")]
        public enum ExcelConnectionState
        {
            /// <summary>
            /// There is no connection opened (yet).
            /// </summary>
            NotConnected = 0,

            /// <summary>
            /// The connection is opened, steady.
            /// </summary>
            ConnectionAlive = 1,

            /// <summary>
            /// The connection was lost.
            /// </summary>
            ConnectionLost = 2
        }

        [Spec(Label = "Excel Status", Access = SpecAccess.ReadOnlyExclusive, Group = "Setup", Usage = SpecUsage.Link, IsPersistent = false)]
        public ExcelConnectionState ExcelStatus;

        /// <summary>
        /// With the empty default, no unit system is registered for the container until a name is
        /// set.
        /// </summary>
        [Spec(Label = "Unit System Name", Default = "", Group = "Setup")]
        public string UnitSystemName;

        /// <summary>
        /// Initializes a new instance of the <see cref="MSExcelSetupDataObject"/> class.
        /// </summary>
        /// <param name="name">The name of the DataObject.</param>
        /// <param name="owningContainer">The container for the setup which should be this analysis's setup group.</param>
        public MSExcelSetupDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Only UnitSystemName changes act here. A null or empty name unregisters the
            // container's unit system, and any other value registers that name. Both commands are
            // invoked and awaited before this returns.
            if (propertyChanges.ContainsKey("UnitSystemName"))
            {
                if (string.IsNullOrEmpty(this.UnitSystemName))
                {
                    UnregisterContainerUnitSystemCommand.InvokeAndWait(
                        CurrentContext.AsCommandContext,
                        this.Container.ContainerReference);
                }
                else
                {
                    RegisterContainerUnitSystemCommand.InvokeAndWait(
                        CurrentContext.AsCommandContext,
                        this.Container.ContainerReference,
                        this.UnitSystemName);
                }
            }
        }
    }
}
