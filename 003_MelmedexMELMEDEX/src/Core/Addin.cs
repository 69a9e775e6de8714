namespace Melmedex.MELMEDEX.Core
{
    using System.Linq;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.Core.Locale;
    using Melmedex.MELMEDEX.Commands;
    using Melmedex.MELMEDEX.DataModel;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic.Data;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// Entry point of the MELMEDEX core add-in: registers its commands, file types, the setup cell
    /// and APDL system templates and its migration handlers, and holds the helpers its commands share
    /// to find the setup of a container and the container of a system.
    /// </summary>
    public class Addin : AddinBase
    {
        /// <summary>
        /// Key under which the setup containers of this add-in are added to the project.
        /// </summary>
        public static readonly ContainerKey MelmedexMagicKey = new ContainerKey();

        /// <summary>
        /// Upstream transfer types that become input files of a setup (InputDataTransferDataObject).
        /// </summary>
        public static readonly string[] DataTransferInputTypes =
            { "MechanicalSetup", "SimulationGeneratedMesh", "FEMSetup", "Geometry", "SolidSectionData" };

        /// <summary>
        /// Upstream transfer types that become reference files of a setup (ReferenceDataTransferDataObject).
        /// </summary>
        public static readonly string[] DataTransferReferenceTypes =
            { "MechanicalSolution", "MAPDLSolution", "MAPDLDatabase", "MAPDLResults", "MAPDLCdb" };

        /// <summary>
        /// Callback context stored by the InitializeAddin command.
        /// </summary>
        public static IFullContext CommandContext { get; set; }

        /// <summary>
        /// Remembers the solver session of each setup, to close it when the design point changes.
        /// </summary>
        internal static DesignPointChangedEventHandler DesignPointChangedEventHandler { get; } = new DesignPointChangedEventHandler();

        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromExecutingAssembly();
            context.FileTypeRepository.RegisterFileTypeTemplate(MelmedexFileTypes.MelmedexInputFiles, null,
                Message.Format("MELMEDEX Input File"), null, null, new[] { "inp" });
            context.FileTypeRepository.RegisterFileTypeTemplate(MelmedexFileTypes.MELMEDEXFileType, null,
                Message.Format("MELMEDEX File"), null, null, new string[0]);
            context.TemplateRepository.AddComponentTemplate("MELMEDEXSetupCellTemplate")
                .SetCreatingCommand(typeof(CreateSetupContainerCommand))
                .SetUpdateCommand(typeof(UpdateSetupContainerCommand))
                .SetRefreshCommand(typeof(RefreshSetupCommand))
                .SetCleanCommand(typeof(CleanSetupCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateSetupCommand))
                .SetDeletingCommand(typeof(DeletingSetupCommand))
                .SetDataSourceListChangedCommand(typeof(DataSourcesChangedCommand))
                .SetCanUseTransferDataQuery(typeof(Melmedex.MELMEDEX.Queries.CanUseTransferData))
                .SetComponentStatusQuery(typeof(Melmedex.MELMEDEX.Queries.GetSetupState))
                .SetComponentPropertyDataQuery(typeof(Melmedex.MELMEDEX.Queries.GetSetupPropertiesQuery));
            // The GUI add-in knows the system by its name "APDL".
            context.TemplateRepository.AddSystemTemplate("APDL").SetSystemType("MELMEDEX")
                .AddComponentGroup(new[] { Message.Format("Setup") }, new[] { "MELMEDEXSetupCellTemplate" });
            new Migration.QuaveVelMigrator().RegisterMigrationHandlers(context);
            InitializeAddinCommand.InvokeAndWait(context.CommandManager.RootContext);
            FrameworkEvents.Instance.DesignPointChanged += DesignPointChangedEventHandler.DesignPointChanged;
        }

        public override void Unload(AddinUnloadContext context)
        {
            FrameworkEvents.Instance.DesignPointChanged -= DesignPointChangedEventHandler.DesignPointChanged;
            Connection.TerminateAllConnections();
            context.CommandManager.UnregisterAllFromExecutingAssembly();
        }

        /// <summary>
        /// The first data entity of the type in the container, or null.
        /// </summary>
        public static DataReference GetMelmedexDataReferenceFromContainerByType(string type, DataContainerReference container)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, type).FirstOrDefault();
            }
        }

        /// <summary>
        /// The container of the given type among the containers of a system, or null.
        /// </summary>
        public static DataContainerReference GetMelmedexDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            SystemEntity systemEntity = context.Project.Bind<SystemEntity>(system);
            return systemEntity.ContainsContainers.FirstOrDefault(c => context.Project.GetContainerType(c) == type);
        }

        /// <summary>
        /// The system that holds the container, through the container's master component.
        /// </summary>
        public static DataReference GetSystemReferenceFromMelmedexContainerReference(DataContainerReference container)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            DataReference component = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
            return component == null ? null : GetSystemForComponentQuery.InvokeAndWait(context, component);
        }

        /// <summary>
        /// Sets the title of the solver window open for the setup, if any.
        /// </summary>
        public static void UpdateTitle(IQueryContext context, DataReference setupReference, string title)
        {
            SetupDataObject setup;
            using (context.ContainerReadLock(setupReference.Container))
            {
                setup = context.Project.Bind<SetupDataObject>(setupReference);
            }
            Connection connection = Connection.GetConnection(setup.ConnectionGuid);
            if (connection != null)
            {
                connection.UpdateTitle(title);
            }
        }

        /// <summary>
        /// Removes the parameters bound to the named properties of the container's setup.
        /// </summary>
        public static void DeleteParameters(IFullContext context, DataContainerReference container, params string[] propertyNames)
        {
            DataReference setupReference = GetMelmedexDataReferenceFromContainerByType(SetupDataObject.Type, container);
            foreach (string propertyName in propertyNames)
            {
                foreach (DataReference parameter in GetParametersForEntityPropertyQuery.InvokeAndWait(context, setupReference, propertyName))
                {
                    DisassociateParameterCommand.InvokeAndWait(context, parameter, setupReference, propertyName);
                    DeleteParameterCommand.InvokeAndWait(context, parameter);
                }
            }
        }

        public static DataReference GetInputFileRef(IQueryContext context)
        {
            return GetFileTypeQuery.InvokeAndWait(context, MelmedexFileTypes.MelmedexInputFiles);
        }

        public static DataReference GetMelmedexFileRef(IQueryContext context)
        {
            return GetFileTypeQuery.InvokeAndWait(context, MelmedexFileTypes.MELMEDEXFileType);
        }
    }
}
