/*
 * Describes how a Fluent cell starts its solver as a data entity, RunSettings, registered under
 * the name FluentLauncherSettings. Alongside it are the enums its choices use and string constants
 * that name its properties for code that looks them up by name. The constructor fills in a
 * single-precision, three-dimensional, one-process launch with the launcher shown. The Spec-marked
 * properties carry the values, and CopyFrom moves the launch choices from one settings object to
 * another.
 */
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Fluent.Data
{
    /// <summary>
    /// The launcher settings of a Fluent cell (entity FluentLauncherSettings): how the solver is
    /// started (precision, dimension, serial or parallel and on how many processes, where it runs).
    /// The constants name its properties, as the applicability evaluators and the copy commands read them.
    /// </summary>
    /// <summary>The dimension the solver starts in.</summary>
    public enum CaseDimension
    {
        /// <summary>
        /// Both members are spelled in capitals, and parsing an enum by name in .NET is
        /// case-sensitive unless asked otherwise, so a stored or compared name must match this
        /// spelling exactly.
        /// </summary>
        TWOD,
        THREED
    }

    /// <summary>The data type (entity name) of a cell's launcher settings.</summary>
    public static class FluentLauncherSettings
    {
        /// <summary>
        /// This const is built from another const, so it always equals RunSettings.EntityName and
        /// gives code that knows only this static class the entity's data type.
        /// </summary>
        public const string DataType = RunSettings.EntityName;
    }

    /// <summary>
    /// The DataEntity attribute registers the class under EntityName, so changing that string
    /// changes the registered name and FluentLauncherSettings.DataType with it.
    /// </summary>
    [DataEntity(EntityName)]
    public class RunSettings : DataObject
    {
        public const string EntityName = "FluentLauncherSettings";

        public enum MachineSpecification
        {
            Network,
            MachineList
        }

        public enum SchedulerSpecification
        {
            LSF,
            SGE
        }

        public enum RshSpecification
        {
            other,
            /// <summary>
            /// Other is declared equal to other, so both names stand for the value 0. Parsing
            /// either spelling gives the same value, and a switch cannot list both as separate
            /// cases.
            /// </summary>
            Other = other
        }

        /// <summary>The names of the launcher settings' properties, as the specs of the entity name them.</summary>
        public static class RunSettingsData
        {
            /// <summary>
            /// The text of each constant equals its own name, and these are the same strings as the
            /// matching PropertyName constants below; for example, Precision and
            /// PrecisionPropertyName are both "Precision". A property renamed in the specs needs
            /// both sets changed.
            /// </summary>
            public const string Dimension = "Dimension";
            public const string DisplayMesh = "DisplayMesh";
            public const string EnvPath = "EnvPath";
            public const string LoadACTStartPage = "LoadACTStartPage";
            public const string MachineFileName = "MachineFileName";
            public const string MachineList = "MachineList";
            public const string MachineSpec = "MachineSpec";
            public const string NumberOfProcessors = "NumberOfProcessors";
            public const string Precision = "Precision";
            public const string RemoteFluentRootPath = "RemoteFluentRootPath";
            public const string RemoteHostName = "RemoteHostName";
            public const string RemoteRshCommand = "RemoteRshCommand";
            public const string RemoteRshOtherCommand = "RemoteRshOtherCommand";
            public const string RemoteRunOnLinux = "RemoteRunOnLinux";
            public const string RemoteUseHost = "RemoteUseHost";
            public const string RemoteUseWorkingDirectory = "RemoteUseWorkingDirectory";
            public const string RemoteWorkingDirectory = "RemoteWorkingDirectory";
            public const string RunParallel = "RunParallel";
            public const string SetupCompilationEnvironment = "SetupCompilationEnvironment";
            public const string UDFPath = "UDFPath";
            public const string UseSharedMemory = "UseSharedMemory";
            public const string WorkbenchColorScheme = "WorkbenchColorScheme";
        }

        /// <summary>The keys of the launcher settings' state that the applicability evaluators read (the properties' names).</summary>
        public static class RunSettingsApplicabilityStateKeys
        {
            /// <summary>
            /// These keys into the applicability state are spelled like the properties they stand
            /// for. UseTGridLauncherSettings is the only one of these nine keys with no counterpart
            /// in RunSettingsData.
            /// </summary>
            public const string MachineSpec = "MachineSpec";
            public const string RemoteRshCommand = "RemoteRshCommand";
            public const string RemoteRunOnLinux = "RemoteRunOnLinux";
            public const string RemoteUseHost = "RemoteUseHost";
            public const string RemoteUseWorkingDirectory = "RemoteUseWorkingDirectory";
            public const string RunParallel = "RunParallel";
            public const string SetupCompilationEnvironment = "SetupCompilationEnvironment";
            public const string UseSharedMemory = "UseSharedMemory";
            public const string UseTGridLauncherSettings = "UseTGridLauncherSettings";
        }

        /// <summary>
        /// These are property names addressed by string. The ones naming properties of this class
        /// (Dimension, DisplayMesh, Initialization, NumberOfProcessors, Precision,
        /// RemoteRunOnLinux, RunParallel, ShowLauncher and UseUpstreamLauncherSettings) must keep
        /// matching those property names.
        /// </summary>
        public const string ClusterHeadNodePropertyName = "ClusterHeadNode";
        public const string ClusterJobTemplatePropertyName = "ClusterJobTemplate";
        public const string ClusterNodeGroupPropertyName = "ClusterNodeGroup";
        public const string ClusterProcessorUnitPropertyName = "ClusterProcessorUnit";
        public const string CreateJobSubmissionXMLPropertyName = "CreateJobSubmissionXML";
        public const string DimensionPropertyName = "Dimension";
        public const string DisplayMeshPropertyName = "DisplayMesh";
        /// <summary>
        /// The constants ending in Property rather than PropertyName, such as this one, are
        /// property names as well; only the suffix differs.
        /// </summary>
        public const string EmbedGraphicsWindowsProperty = "EmbedGraphicsWindows";
        public const string EnvPathPropertyName = "EnvPath";
        public const string InitializationPropertyName = "Initialization";
        public const string InterconnectPropertyName = "Interconnect";
        public const string JobSchedulerPropertyName = "JobScheduler";
        public const string JobSubmissionXmlFilePropertyName = "JobSubmissionXmlFile";
        public const string LSFCheckpointPeriodPropertyName = "LSFCheckpointPeriod";
        public const string LSFQueuePropertyName = "LSFQueue";
        public const string LSFUseAutomaticCheckpointingPropertyName = "LSFUseAutomaticCheckpointing";
        public const string LinuxSchedulerProperty = "LinuxScheduler";
        public const string LoadACTStartPageProperty = "LoadACTStartPage";
        public const string MachineFileNamePropertyName = "MachineFileName";
        public const string MachineListPropertyName = "MachineList";
        public const string MachineSpecPropertyName = "MachineSpec";
        public const string MpiTypePropertyName = "MpiType";
        public const string NumberOfProcessorsPropertyName = "NumberOfProcessors";
        public const string PrecisionPropertyName = "Precision";
        public const string RemoteFluentRootPathPropertyName = "RemoteFluentRootPath";
        public const string RemoteHostNamePropertyName = "RemoteHostName";
        public const string RemoteRshCommandPropertyName = "RemoteRshCommand";
        public const string RemoteRshOtherCommandPropertyName = "RemoteRshOtherCommand";
        public const string RemoteRunOnLinuxPropertyName = "RemoteRunOnLinux";
        public const string RemoteUseHostPropertyName = "RemoteUseHost";
        public const string RemoteUseWorkingDirectoryPropertyName = "RemoteUseWorkingDirectory";
        public const string RemoteWorkingDirectoryPropertyName = "RemoteWorkingDirectory";
        public const string RunParallelPropertyName = "RunParallel";
        public const string SGEPEPropertyName = "SGEPE";
        public const string SGEQMasterPropertyName = "SGEQMaster";
        public const string SGEQueuePropertyName = "SGEQueue";
        public const string SGESettingsPropertyName = "SGESettings";
        public const string SGEUseSettingsPropertyName = "SGEUseSettings";
        public const string SetupCompilationEnvironmentPropertyName = "SetupCompilationEnvironment";
        public const string ShowLauncherPropertyName = "ShowLauncher";
        public const string StartWhenResourcesAvailablePropertyName = "StartWhenResourcesAvailable";
        public const string UDFPathPropertyName = "UDFPath";
        public const string UseJobSchedulerPropertyName = "UseJobScheduler";
        public const string UseLSFCheckpointPropertyName = "UseLSFCheckpoint";
        public const string UseLSFQueuePropertyName = "UseLSFQueue";
        public const string UseSharedMemoryPropertyName = "UseSharedMemory";
        public const string UseUpstreamLauncherSettingsPropertyName = "UseUpstreamLauncherSettings";
        public const string WindowsOnlyProperty = "WindowsOnly";
        public const string WindowsSchedulerProperty = "WindowsScheduler";
        public const string WorkbenchColorSchemeProperty = "WorkbenchColorScheme";

        /// <summary>
        /// Sets the defaults a new settings object launches with. Every property not named here
        /// keeps its type's default, so DisplayMesh, RunParallel, UseUpstreamLauncherSettings and
        /// RemoteRunOnLinux start false, and Initialization starts null.
        /// </summary>
        public RunSettings(DataObjectContainer container) : base(EntityName, container)
        {
            // Precision is free text rather than an enum, so this exact string is the default, and
            // any comparison against it has to use the same spelling and casing.
            Precision = "Single Precision";
            Dimension = CaseDimension.THREED;
            // One process is set both for the solution run and for the meshing-mode run.
            NumberOfProcessors = 1;
            NumberOfProcessorsMeshing = 1;
            ShowLauncher = true;
        }

        [Spec(Usage = SpecUsage.Local)]
        public string Precision { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public CaseDimension Dimension { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool DisplayMesh { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool RunParallel { get; set; }

        /// <summary>
        /// The setter accepts any int, including zero or a negative number; the constructor's
        /// default of 1 is the only value set here.
        /// </summary>
        [Spec(Usage = SpecUsage.Local)]
        public int NumberOfProcessors { get; set; }

        /// <summary>The processes of a meshing-mode run.</summary>
        [Spec(Usage = SpecUsage.Local)]
        public int NumberOfProcessorsMeshing { get; set; }

        /// <summary>
        /// This starts true, so a new settings object shows the launcher until the flag is cleared.
        /// </summary>
        [Spec(Usage = SpecUsage.Local)]
        public bool ShowLauncher { get; set; }

        /// <summary>A solution cell's settings follow its setup's while this is set.</summary>
        [Spec(Usage = SpecUsage.Local)]
        public bool UseUpstreamLauncherSettings { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool RemoteRunOnLinux { get; set; }

        /// <summary>How the solution is initialized (the IC Engine add-in sets it on its systems' setup).</summary>
        [Spec(Usage = SpecUsage.Local)]
        public string Initialization { get; set; }

        /// <summary>Copies the launch settings of another cell.</summary>
        public void CopyFrom(RunSettings other)
        {
            // CopyFrom copies eight settings one by one from other: precision, dimension, mesh
            // display, the parallel flag, both process counts, launcher display and the
            // remote-Linux flag. UseUpstreamLauncherSettings and Initialization keep their values
            // on this object. A null other throws NullReferenceException on this first line.
            Precision = other.Precision;
            Dimension = other.Dimension;
            DisplayMesh = other.DisplayMesh;
            RunParallel = other.RunParallel;
            NumberOfProcessors = other.NumberOfProcessors;
            NumberOfProcessorsMeshing = other.NumberOfProcessorsMeshing;
            ShowLauncher = other.ShowLauncher;
            RemoteRunOnLinux = other.RemoteRunOnLinux;
        }
    }
}
