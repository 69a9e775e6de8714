namespace Melmedex.IcePak.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Commands;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Icepak.Queries;
    using Melmedex.IceUtils;
    using Melmedex.IcePak.Core.EventHandlers;
    using Melmedex.IcePak.DataModel;
    using Melmedex.IcePak.Queries;
    using Melmedex.IcePak.Commands;
    using Melmedex.Utilities;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Migration;
    using Melmedex.JobManager.Data;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.ParameterManager.Data;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic.Data;

    /// <summary>
    /// Entry point for the Melmedex.IcePak.Core addin
    /// Handles add-in loading, persistence, new/open/close/save project,
    /// file formats to archive for ArchiveProject, file formats to skip duplicating for DuplicateDesignPoint, etc.
    /// </summary>
    public class Addin : PersistableAddinBase
    {
        #region Class Member Variables

        private static ContainerInfo _containerInfo = null;
        private static string _icepakProjectName = "IcepakProj";
        private static string _icepakApplicationName = @"Icepak";
        private IceEventObserverClass _eventObserver;
        private IProtectedContext _rootContext;
        internal Version _icepakVersion;
        private static DesignPointEventHandler _designPointEventHandler = null;

        /// <summary>
        /// The name of the property which stores the container key.
        /// </summary>
        public static readonly ContainerKey _icepakContainerKey = new ContainerKey();
        #endregion Class Member Variables

        /// <summary>
        /// Constructor to initialize the addin and set its version.
        /// </summary>
        public Addin()
        {
            this._icepakVersion = new Version(18, 1, 0, 0);
        }

        #region AddinBase

        /// <summary>Load the add-in</summary>
        public override void Load(AddinLoadContext context)
        {
            try
            {
                LoadTimeInitializer.RegisterCommandsAndQueries(context);
                LoadTimeInitializer.LoadTranslation();
                this.AddinDirectoryName = _icepakApplicationName;
                Console.WriteLine("Melmedex.IcePak.Core: Load Started");

                // The root context is kept because GetAddinWorkingPath later reads the project
                // through it when building skip lists.
                this._rootContext = context.CommandManager.RootContext;
                // Container info must be set before RegisterTemplates, which reads template and
                // cell names from it.
                InitializeContainerInfo();
                TranslationFile.LoadTranslation("Addins/Icepak");

                // Commands are registered before the templates that name their types.
                context.CommandManager.RegisterAllFromExecutingAssembly();
                // Register addin entity and database file types.
                this.RegisterFileTypes(context);
                this.RegisterTemplates(context);

                this._eventObserver = new IceEventObserverClass();
                _designPointEventHandler = new DesignPointEventHandler();
                EventManager.FrameworkInstance.Subscribe(this._eventObserver, new IceEventFilterClass());

                SolveSettingsEntityMigrationHelper.RegisterMigrationHandlerToRemoveSolveManagerAndQueue(
                context,
                Melmedex.Utilities.Owned.By<Addin>(@"ComponentSolveSettingsForAddinEntity RemoveSolveManagerAndQueue"),
                @"ComponentSolveSettingsForAddin",
                PersistenceScope.Container,
                new string[] { @"Melmedex.IcePak.Core.Addin:SolutionContainer" },
                new Version(18, 1, 0, 0));

                Console.WriteLine("Melmedex.IcePak.Core: Load Finished");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // The exception is rethrown so a failed load is reported to the host; Unload, by
                // contrast, only logs.
                throw;
            }
        }

        /// <summary>Unload the addin</summary>
        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                Console.WriteLine("Melmedex.IcePak.Core: Unload Started");
                // Close all iceinprocess objects.                
                IceLauncher.Close();
                EventManager.FrameworkInstance.Unsubscribe(this._eventObserver);
                // Unregister all command classes with Framework.
                context.CommandManager.UnregisterAllFromExecutingAssembly();
                Console.WriteLine("Melmedex.IcePak.Core: Unload Finished");
            }
            catch (Exception ex)
            {
                // Unload failures are only logged and not rethrown, so a failure in any step skips
                // the steps after it.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>Perform migration when previous version of data file is detected.
        /// This method will be called only if the current file version is different
        /// from the file version of project being loaded.
        /// </summary>        
        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            var setupContainers = context.Project.GetContainersByType(DataContainerTypes.SetupContainerType);
            var iceproContainers = context.CommandContext.Project.GetContainersByType(DataContainerTypes.SolutionContainerType);
            // Output or Reserved parameters are made read-only on adapters in both setup and
            // solution containers.
            var concatenatedContainers = Enumerable.Concat(setupContainers, iceproContainers);
            foreach (var containerRef in concatenatedContainers)
            {
                IEnumerable<DataReference> parameterAdapterReferences;
                // The read lock is held only while the adapter references are gathered; the
                // property queries and spec changes after it run without it.
                using (((IReadLockContainer)context.CommandContext).ContainerReadLock(containerRef))
                {
                    parameterAdapterReferences = context.Project.GetDataReferencesByType(containerRef, "ParameterAdapter");
                }

                foreach (var parameterAdapterReference in parameterAdapterReferences)
                {
                    var parameterReferenceSet = GetParametersForEntityPropertyQuery.InvokeAndWait(context.CommandContext, parameterAdapterReference, "Value");
                    // Only the first parameter bound to the adapter's Value decides its usage, and
                    // adapters with no parameter are left as they are.
                    if (parameterReferenceSet.Count > 0)
                    {
                        var parameterReference = parameterReferenceSet[0];
                        var usage = DataModelHelper.GetProperty<ParameterUsage>(context.CommandContext, parameterReference, "Usage");
                        if (usage == ParameterUsage.Output || usage == ParameterUsage.Reserved)
                        {
                            var parameterAdapterTypeSpec = (DataSpec)parameterAdapterReference.GetTypeSpec(context.CommandContext);
                            parameterAdapterTypeSpec.GetMember("Value").Usage = SpecUsage.ReadOnly;
                        }
                    }
                }
            }

            foreach (var container in iceproContainers)
            {
                var uniqueSolveSettingsDataReferences = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                    context.CommandContext,
                    container,
                    "ComponentSolveSettingsForAddin");
                // A solve-settings entity is created only when the query returns an empty set; a
                // null result is left alone.
                if (uniqueSolveSettingsDataReferences != null &&
                    !uniqueSolveSettingsDataReferences.Any())
                {
                    var entityFactory = new ComponentSolveSettingsEntityFactory();
                    entityFactory.CreateWithDefaultEntityName(context.CommandContext.Project.GetContainerObject(container, Addin.IcepakContainerKey) as DataObjectContainer);
                }
            }

            var icepakSolutionMigrationHandler = new AddExpertPropertiesToContainerMigrationHandler(
                DataContainerTypes.SolutionContainerType);
            icepakSolutionMigrationHandler.Migrate(context, scope, this, Addin.IcepakContainerKey);

            {
                var icepakComponentUpdateSetupMigrationHandler = new AddComponentSettingsForRsmDpUpdateToContainer(DataContainerTypes.SolutionContainerType);
                icepakComponentUpdateSetupMigrationHandler.Migrate(context, scope, this, Addin.IcepakContainerKey);
            }

            // The base migration runs last, after every container has been brought up to date.
            base.Migrate(context, scope);
        }

        #region New/Open Project Methods

        /// <summary>
        /// Returns container information for the Icepak addin
        /// </summary>
        public static ContainerInfo ContainerInfo
        {
            get
            {
                return _containerInfo;
            }
        }

        /// <summary>
        /// Returns the Icepak project name to be used as a subdirectory of file manager directory for output.
        /// </summary>
        public static string IcepakProjectName
        {
            get
            {
                return _icepakProjectName;
            }
        }

        /// <summary>
        /// Returns the application name to be used as the name suffix of the user-visible application path
        /// </summary>
        /// <remarks>
        /// The main user-visible application path is composed of:
        ///   1) AWE installation directory 
        ///   2) Project schematic directory
        ///   3) application name
        /// </remarks>
        public static string IcepakApplicationName
        {
            get
            {
                return _icepakApplicationName;
            }

        }

        /// <summary>
        /// Key for container data object 
        /// </summary>
        public static ContainerKey IcepakContainerKey
        {
            get
            {
                return _icepakContainerKey;
            }
        }
        #endregion New/Open Project Methods

        /// <summary>
        /// Registers the templates to be instansiated in the toolbox
        /// </summary>
        /// <param name="context"></param>
        private void RegisterTemplates(AddinLoadContext context)
        {
            #region Setup Template Info
            // Allow only st_result 
            var setupTemplateInputTypes = new List<RequiredInput> 
                { 
                    new RequiredInput(DataTransferInputTypes.GeometryFile,  1), 
                };
            // Allow only st_heat_loss
            var setupTemplateInputTypes2 = new List<RequiredInput> 
                { 
                    new RequiredInput(DataTransferInputTypes.HeatLossFile,  1), 
                }; 
            // Allow st_result and/or st_heat_loss
            var setupTemplateInputTypes3 = new List<RequiredInput> 
                { 
                    new RequiredInput(DataTransferInputTypes.GeometryFile,  1), 
                    new RequiredInput(DataTransferInputTypes.HeatLossFile,  1), 
                };

            // Allow no inputs
            var setupTemplateInputTypes4 = new List<RequiredInput>();
            #endregion; // Setup Template Info

            #region Solution Template Info
            // Allow only the Setup container
            var solutionTemplateInputTypes = new List<IEnumerable<string>> 
            { 
                new[] {DataTransferOutputTypes.IcePakSetupType} 
            };
            #endregion; // Solution Template Info

            // This code is applied to the setup template only when no license is found through the
            // environment variables or the install folder.
            string code = String.Format("{0}", 10500);

            ComponentTemplateRecord setupComponentTemplate = context.TemplateRepository.AddComponentTemplate(ContainerInfo.SetupCellTemplateName)                 
                .SetCreatingCommand(typeof(CreateSetupContainerCommand))
                .SetUpdateCommand(typeof(UpdateSetupContainerCommand))
                .SetCanUseTransferDataQuery(typeof(CanUseTransferDataForGeometryQuery))
                .SetRefreshCommand(typeof(RefreshSetup)) 
                .SetDuplicateContainerCommand(typeof(DuplicateIcePakContainerCommand))           
                .SetComponentStatusQuery(typeof(GetIcePakCellState))
                .SetDataSourceListChangedCommand(typeof(DataSourcesChangedCommand))
                .SetDeletingCommand(typeof(DeletingSetupCommand))
                .SetComponentPropertyDataQuery(typeof(GetIcepakSetup))
                .SetComponentImageName(@"icepak_setup")
                .SetComponentTypeAbbreviation(ContainerInfo.SetupCellName)
                .SetRequiredInputTypes(new[] {setupTemplateInputTypes3, setupTemplateInputTypes, setupTemplateInputTypes2, setupTemplateInputTypes4 })
                .SetIsShareable(false)
                .SetOutputTypes(new[] { DataTransferOutputTypes.IcePakSetupType });

            if (IsFluentLicenseManagerAvailable() == false)
            {
                setupComponentTemplate.SetValidationCodes(code);
            }

            ComponentTemplateRecord solutionComponentTemplate =
            context.TemplateRepository.AddComponentTemplate(ContainerInfo.SolutionCellTemplateName)
                .SetCreatingCommand(typeof(CreateSolutionContainer))
                .SetUpdateCommand(typeof(UpdateSolutionContainerCommand))
                .SetRefreshCommand(typeof(UpdateSolutionContainerCommand))
                .SetDataSourceListChangedCommand(typeof(DataSourcesChangedCommand))
                .SetDeletingCommand(typeof(DeletingSolutionCommand))
                .SetComponentImageName(@"icepak_results")
                .SetComponentTypeAbbreviation(ContainerInfo.SolutionCellName)
                .SetRequiredInputTypes(solutionTemplateInputTypes);

            ComponentTemplateRecord solutionRecord =
                solutionComponentTemplate.SetOutputTypes(new[] { DataTransferOutputTypes.Results })
                    .SetDefaultTransferName(Message.Format("{0}", new object[] { DataTransferOutputTypes.ResultsUserName }))
                    .SetComponentStatusQuery(typeof(GetIcePakCellState))
                    .SetDuplicateContainerCommand(typeof(DuplicateIcePakSolutionContainerCommand))
                    .SetComponentPropertyDataQuery(typeof(GetSolutionPropertiesQuery))
                    .SetWillBeUpdatedViaRsmQueryName(typeof(WillBeUpdatedViaRsmQuery));

            HelpIdHelper helpIdHelper = HelpIdHelper.Instance(_containerInfo.SystemName);
            SystemTemplateRecord icepakSystemTemplate =
                context.TemplateRepository.AddSystemTemplate(ContainerInfo.SystemTemplateName)
                .SetDefaultSystemName(Message.Format("{0}", new object[] { ContainerInfo.SystemTemplateName }))
                .SetSystemType(ContainerInfo.SystemName)
                .SetToolboxGroup(ContainerInfo.ToolboxGroup);

            SystemTemplateRecord abbrSystemTemplateRecord = 
                icepakSystemTemplate.SetToolboxDisplayText(Message.Format("{0}", new object[] { ContainerInfo.SystemTemplateName }))                
                    .SetCategory(ContainerInfo.Category)
                    .SetSystemTypeAbbreviation(ContainerInfo.Abbreviation)
                    .SetSystemHelpId(helpIdHelper.GetSidebarHelpId(_containerInfo.SystemTemplateName))
                    .SetToolTipText(Message.Format(_containerInfo.SystemTemplateName));

            var userComponentNameArray = new[] { Message.Format("Setup"), Message.Format("Solution") };
            // The display names and template names are paired by position: Setup first, then
            // Solution.
            abbrSystemTemplateRecord.AddComponentGroup(
                userComponentNameArray, 
                new[] { ContainerInfo.SetupCellTemplateName, ContainerInfo.SolutionCellTemplateName })
                .SetImage(ContainerInfo.ImageName);
        }

        /// <summary>
        /// Initializes the data used to identify containers
        /// </summary>
        private void InitializeContainerInfo()
        {
            _containerInfo = new ContainerInfo();
            // These names identify the containers and templates that templates, persistence and
            // migration look up, so changing one can break projects saved with the old value.
            _containerInfo.MagicKey = "IcePakMagicKey";

            _containerInfo.SystemName = @"Icepak";

            _containerInfo.SetupContainerName = @"IcePakSetupContainer";
            _containerInfo.SolutionContainerName = @"IcePakSolutionContainer";

            _containerInfo.NamespaceName = @"Icepak";

            _containerInfo.SetupContainerType = DataContainerTypes.SetupContainerType;
            _containerInfo.SolutionContainerType = DataContainerTypes.SolutionContainerType;

            _containerInfo.SetupCellName = @"Setup";
            _containerInfo.ImageName = @"Icepak";

            _containerInfo.SetupCellTemplateName = @"IcePakSetupCellTemplate";
            _containerInfo.SystemTemplateName = @"Icepak";
            _containerInfo.SolutionCellTemplateName = @"IcePakSolutionCellTemplate";

            _containerInfo.SolutionCellName = @"Solution";

            _containerInfo.ToolboxGroup = @"Component Systems";
            _containerInfo.Category = @"Component Systems";
            _containerInfo.Abbreviation = @"IPK";

            // This runs on every load, after the container names are set.
            Utilities.SetProcessStartInfo();
        }

        /// <summary>
        /// Registers the file types
        /// </summary>
        /// <param name="context">The loading context</param>
        private void RegisterFileTypes(AddinLoadContext context)
        {
            context.FileTypeRepository.RegisterFileTypeTemplate(@"IcePakResultCaseType", null, "Icepak Case Files", null, null, new[] { @"cfd.cas" });
            context.FileTypeRepository.RegisterFileTypeTemplate(@"IcePakResultDataType", null, "Icepak Data Files", null, null, new[] { @"cfd.dat" });
            context.FileTypeRepository.RegisterFileTypeTemplate(@"IcePakResultLoadType", null, "Icepak Load Files", null, null, new[] { @".loads" });
            context.FileTypeRepository.RegisterFileTypeTemplate(@"IcePakResultLoadSummaryType", null, "Icepak Load Summary Files", null, null, new[] { @".loadsummary" });
            context.FileTypeRepository.RegisterFileTypeTemplate(@"IcePakXmlType", null, "Icepak Xml File", null, null, new[] { @".xml" });
        }

        #endregion  AddinBase

        #region Persistable Methods

        /// <summary>Gets the current Add-in version</summary>
        /// /// <returns>An object with the version data</returns>
        public override Version Version
        {
            get
            {
                return this._icepakVersion;
            }
        }


        /// <summary>This function will be called when the persistence infrastructure 
        /// creates a new DataObjectContainer.  This addin will return a DataObjectContainer only
        /// for addin types it supports
        /// </summary>
        /// <param name="typeToCreate">Name of the DataObjectContainer type requested</param>
        /// <returns>A new instance of the DataObjectContainer</returns>
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            DataObjectContainer container = null;

            // Any type other than the solution type gets a setup container, including unknown
            // ones.
            if (typeToCreate == _containerInfo.SolutionContainerType)
            {
                container = new DataObjectContainer(ContainerInfo.SolutionContainerType);
                // Solution containers also receive entity types from the assembly that defines
                // SolverTask so solver data can be stored there.
                container.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(SolverTask)));
            }
            else
            {
                container = new DataObjectContainer(ContainerInfo.SetupContainerType);
            }

            return container;
        }


        /// <summary>
        /// Function to get the persistence scope of the data container.  This is used to determine what data
        /// container types will be persisted based on the persist query type.
        /// </summary>
        /// <param name="containerType">Type of container to determine the persistence scope.</param>
        /// <returns>Persistence scope(s) the container is persisted in.</returns>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            PersistenceScope result;

            // Only the two add-in container types are saved with the project; every other type is
            // given the None scope.
            if ((containerType == _containerInfo.SetupContainerType) ||
                (containerType == _containerInfo.SolutionContainerType))
            {
                result = PersistenceScope.Container;
            }
            else
            {
                result = PersistenceScope.None;
            }
            return result;
        }

        /// <summary>
        /// Returns the files to skip when duplicating a design point folder.
        /// </summary>
        /// <param name="context">Query Context used to perform a query.</param>
        /// <param name="sourceRootDirectory">Source root directory that will be duplicated.</param>
        /// <returns>String list of the directories to skip when duplicating.</returns>
        public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory)
        {
            // Create the file exclusion list.
            List<string> filesToSkip = new List<string>();

            // Get the addin working paths.
            List<string> addinWorkingDirectories = GetAddinWorkingPath();

            // Process all the files and directories below the source root directory and add them to the exclusion
            // list based on the following criteria:
            //   1.  Only files in the addin persistence directory are considered.
            //   2.  Exclude all files that were generated from solving process (e.g. job file, log files, etc.)
            ProcessDirectory(sourceRootDirectory, filesToSkip, addinWorkingDirectories);			

            return (filesToSkip);
        }

        /// <summary>
        /// Returns the files to skip for project archive.
        /// </summary>
        /// <param name="context">Query Context used to perform a query.</param>
        /// <param name="fileKind">File category for the archive.</param>
        /// <param name="sourceRootDirectory">Source root directory that will be duplicated.</param>
        /// <returns>String list of the directories to skip for archiveing.</returns>
        public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind, string sourceRootDirectory)
        {
            // Create the file exclusion list.
            List<string> filesToSkip = new List<string>();

            // Only check for files to skip for the project archive if a full project archive is the fileKind.
            if ((fileKind & FileCategory.Project) == FileCategory.Project)
            {
                // Get the addin working paths.
                List<string> addinWorkingDirectories = GetAddinWorkingPath();

                // Process all the files and directories below the source root directory and add them to the exclusion
                // list based on the following criteria:
                //   1.  Only files in the addin persistence directory are considered.
                //   2.  Exclude all files that were generated from solving process (e.g. job file, log files, etc.)
                ProcessDirectory(sourceRootDirectory, filesToSkip, addinWorkingDirectories);
            }

            return (filesToSkip);
        }


        /// <summary>
        /// Called after AWE Designer is done loading the data container of this component.
        /// </summary>
        /// <param name="container"> Data container just loaded </param>
        /// <param name="reference"> Data container reference just loaded </param>
        /// <param name="context"> Context of the persistence loading operation </param>
        /// <remarks>
        /// Will invoke ReKey every time a containerr is loaded
        /// </remarks>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            // Every loaded container is re-keyed with the add-in key so that lookups using
            // IcepakContainerKey find it.
            context.ReKeyContainer(reference, Addin.IcepakContainerKey);
        }

        /// <summary>Save Icepak data.
        /// Any data file produced by Icepak is remain as it's. 
        /// This method will only be called if the scope persistence scope specified in the add-in editor
        /// is Container or All (Both).
        /// </summary>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
            // If we are persisting out container type information, save that out
            if (scope == PersistenceScope.Container)
            {
                // This is called before any setup is saved, to deal with the application being
                // busy.
                Utilities.ApplicationBusyException(context.CommandContext);
                // Only setup containers are written out here; solution containers are saved by the
                // persistence framework.
                foreach (var containerRef in context.Project.GetContainersByType(ContainerInfo.SetupContainerType))
                {
                    Melmedex.IcePak.Commands.Save.InvokeAndWait(context.CommandContext, containerRef);
                }
            }
        }

        #endregion

        /// <summary>
        /// Iterates the directory structure adding the file to exclude from duplicating.
        /// </summary>
        /// <param name="sourceRootDirectory">Source root directory that will be duplicated.</param>
        /// <param name="filesToSkip">The list of the files to exclude from duplication.</param>
        /// <param name="addinWorkingDirectories">List of the addin working paths.</param>
        private static void ProcessDirectory(string sourceRootDirectory, List<string> filesToSkip, List<string> addinWorkingDirectories)
        {
            // Get the list of directories under the project directory.  Only process those
            // directories which match an Icepak working path.
            DirectoryInfo sourceRootDirectoryInfo = new DirectoryInfo(sourceRootDirectory);
            // Recursion stops at the first directory that matches a working path, so folders
            // nested inside a working path are never examined and none of their files are skipped.
            foreach (DirectoryInfo directory in sourceRootDirectoryInfo.GetDirectories())
            {
                // Only process the directory if it's an Icepak working path.
                if (addinWorkingDirectories.Contains(directory.FullName))
                {
                    // Get the list of files that should be excluded from duplication.
                    DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(directory.FullName);
                    // Only the files directly inside the working path are candidates; each one
                    // goes on the skip list unless it matches a kept name, so a new persistent
                    // file must be added to the kept list or it will be dropped from archives and
                    // duplicates.
                    foreach (FileInfo inputFile in sourceDirectoryInfo.GetFiles())
                    {
                        string fileName = inputFile.Name;
                        // The name checks ignore case, but the extension check uses the default
                        // case-sensitive comparison, so only a lowercase ".bool" is kept.
                        if (String.Compare(fileName, "model", true) != 0 &&
                            String.Compare(fileName, "problem", true) != 0 &&
                            String.Compare(fileName, "job", true) != 0 &&
                            String.Compare(fileName, "materials_from_libraries", true) != 0 &&
                            String.Compare(fileName, "messages.log", true) != 0 &&
                            String.Compare(fileName, "post_objects", true) != 0 &&
                            String.Compare(fileName, "main.ice.xml", true) != 0 &&
                            String.Compare(inputFile.Extension, ".bool") != 0)
                        {
                            filesToSkip.Add(inputFile.FullName);
                        }
                    }
                }
                else
                {
                    // Process the child file
                    ProcessDirectory(directory.FullName, filesToSkip, addinWorkingDirectories);
                }
            }
        }

        /// <summary>
        /// Returns the full path to the running add-in instance.
        /// </summary>
        /// <returns>All the working paths that current Icepak system is using.</returns>
        private List<string> GetAddinWorkingPath()
        {
            // Get all the Icepak container in the project. There may be more than one.  Duplicated container will preserve the
            // unique systems name parameters for the workspace, so they all should have a unique path.
            IEnumerable<DataContainerReference> containerRefs = _rootContext.Project.GetContainersByType(_containerInfo.SetupContainerType);

            // Initialize the working path list.
            List<string> addinWorkingDirectories = new List<string>();
            // The result holds one path per setup container and is empty when the project has no
            // setup container, in which case ProcessDirectory skips nothing.
            foreach (DataContainerReference containerRef in containerRefs)
            {
                // Get the unique system directory name for the container.
                string uniqueSystemDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(_rootContext, containerRef);

                // Get the addin active directory path.
                string addinDirectoryPath = _rootContext.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSystemDirectoryName, _containerInfo.SystemName);

                // Create the addin working path.
                string addinWorkingPath = Path.Combine(addinDirectoryPath, Addin.IcepakProjectName);

                // Add the working path to the collection.
                addinWorkingDirectories.Add(addinWorkingPath);
            }
            return (addinWorkingDirectories);
        }

        /// <summary>
        /// Returns True if Fluent license manager is present.
        /// </summary>
        /// <returns>A bool indicates if Fluent license manager is available.</returns>
        public static bool IsFluentLicenseManagerAvailable()
        {
            string windowsIspFile;

            // Get the advanced install path for the addin.
            string icepakInstallDir = Utilities.GetIcePakInstallDir();

            // When the install directory cannot be found the result is false, whatever the
            // environment variables hold.
            if (String.IsNullOrEmpty(icepakInstallDir))
            {
                return (false);
            }

            // License server variable.
            windowsIspFile = Environment.GetEnvironmentVariable(@"ICEPAK_LICENSE_FILE");
            // An environment variable that is set and non-empty counts as a license without
            // checking that it is valid; the ICEPAK variable is checked before the general one.
            if (!String.IsNullOrEmpty(windowsIspFile))
            {
                return (true);
            }

            // License server variable.
            windowsIspFile = Environment.GetEnvironmentVariable(@"LM_LICENSE_FILE");
            if (!String.IsNullOrEmpty(windowsIspFile))
            {
                return (true);
            }

            // Check to see if there is a license.dat file in the license directory of the installation path.
            StringBuilder licensePath = new StringBuilder();
            licensePath.Append(icepakInstallDir);
            licensePath.Append(Path.DirectorySeparatorChar);
            licensePath.Append(@"license");
            licensePath.Append(Path.DirectorySeparatorChar);
            // The full path is the install directory, then "license", then "license.dat".
            string licenseFile = Path.Combine(licensePath.ToString(), @"license.dat");
            if (File.Exists(licenseFile))
            {
                return (true);
            }

            // Unable to locate a working license.
            return (false);
        }
    }
}
