/*
 * Connects the coupling add-in to the host framework. Load registers commands, queries,
 * translations, migration handlers, system templates, file types and event subscriptions, and
 * Unload removes those subscriptions and registrations again. Between the two, the framework asks
 * for container persistence scope, new containers and archive skip lists. It also calls
 * OnContainerLoad, which gives each Setup or Solution container a coupling component from
 * CouplingComponentsFactory, rebuilt charts and refreshed solution information. A nested observer
 * handles entity create, modify and delete events by revalidating setup state and propagating
 * system display text and chart variable names, while static helpers resolve the systems,
 * components and schematic states tied to a container.
 */
namespace Melmedex.MultiphysicsCoupling.Core
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Reflection;

    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.Addins.Infrastructure.DesignPoints;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.Addins.Infrastructure.Migration;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.Core;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.MultiphysicsCoupling.Core.Chart;
    using Melmedex.MultiphysicsCoupling.Core.Commands;
    using Melmedex.MultiphysicsCoupling.Core.Core;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.MultiphysicsCoupling.Core.Migration;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;

    /// <summary>
    ///     Class for MultiphysicsCoupling addin administrative functions.
    /// </summary>
    public class Addin : PersistableAddinBase
    {
        /// <summary>
        /// Guards the double-checked initialization of both chart switches below; the two
        /// properties share this one lock.
        /// </summary>
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Set once ChartsDisabled has read the environment, so the value is computed at most once
        /// per process.
        /// </summary>
        private static bool chartsDisabledInitialized;
        private static bool chartsDisabled;
        /// <summary>
        /// Set once RuntimeChartsDisabled has read the environment, so later reads return the
        /// stored value directly.
        /// </summary>
        private static bool runtimeChartsDisabledInitialized;
        private static bool runtimeChartsDisabled;
        /// <summary>
        /// Holds the templates registered by Load; GetQuickHelperId returns an empty string while
        /// this is still null.
        /// </summary>
        private static Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.TemplatesData templatesData = null;
        /// <summary>
        /// Created in Load and unsubscribed in Unload; being static, it is shared by every instance
        /// of the class.
        /// </summary>
        private static DataModelEventsObserver observer = null;
        /// <summary>
        /// Filled on the first read of GraphicsFactory through InitGraphics and returned as is
        /// afterwards.
        /// </summary>
        private static SceneGraphicsFactory graphicsFactory = null;
        /// <summary>
        /// Per-instance observer created near the end of Load; Unload calls Unsubscribe on it
        /// first.
        /// </summary>
        private DesignPointFileRemapObserver fileRemapObserver;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Addin" /> class.
        /// </summary>
        public Addin()
        {
        }

        /// <summary>
        ///     Gets the SceneGraphicsFactory instance.
        ///     There can be only one instance of the SceneGraphicsFactory at a time.
        /// </summary>
        /// <value>The current SceneGraphicsFactory instance.</value>
        public static SceneGraphicsFactory GraphicsFactory
        {
            get
            {
                // On the first read InitGraphics creates the chart model before caching the
                // factory; later reads return the cached instance without building the model
                // again.
                return graphicsFactory ?? InitGraphics();
            }
        }

        /// <summary>
        ///     Gets the version of the reader.
        /// </summary>
        /// <value>The version of the reader.</value>
        public override System.Version Version
        {
            get
            {
                // Reports the add-in's data model version from SCConstants rather than an assembly
                // version.
                return SCConstants.DataModelVersion;
            }
        }

        /// <summary>
        /// Lazily decides, once per process, whether charts are turned off entirely. Only a Mono
        /// runtime consults the environment, and there the variable must parse as the integer 1:
        /// "1" or "01" disables charts, while "true", "2" or an unset variable leave them on. On
        /// other runtimes the result is always false.
        /// </summary>
        private static bool ChartsDisabled
        {
            get
            {
                // The outer test skips the lock after the first computation, and the inner test
                // stops a thread that waited on the lock from computing the value a second time.
                if (!chartsDisabledInitialized)
                {
                    lock (syncRoot)
                    {
                        if (!chartsDisabledInitialized)
                        {
                            chartsDisabled = false;
                            if (ApplicationConfiguration.DefaultConfiguration.IsRuntimeMono)
                            {
                                string chartsDisabledEnv = Environment.GetEnvironmentVariable("MELMEDEX_SC_DISABLE_CHARTS");
                                int val = 0;
                                if (!string.IsNullOrEmpty(chartsDisabledEnv) && int.TryParse(chartsDisabledEnv, out val) && val == 1)
                                {
                                    chartsDisabled = true;
                                }
                            }

                            // Marks the value as computed only after chartsDisabled has been
                            // assigned, so later callers return it without locking.
                            chartsDisabledInitialized = true;
                        }
                    }
                }

                return chartsDisabled;
            }
        }

        /// <summary>
        /// Decides once per process whether charts are hidden while a solution is running. On Mono,
        /// the thread-init disable variable set to 1 turns this on, and the show-runtime-charts
        /// variable set to 1 turns it back off. For example, thread-init 1 with the show variable
        /// unset gives true, and with show set to 1 gives false. Off Mono the result is always
        /// false.
        /// </summary>
        private static bool RuntimeChartsDisabled
        {
            get
            {
                if (!runtimeChartsDisabledInitialized)
                {
                    lock (syncRoot)
                    {
                        if (!runtimeChartsDisabledInitialized)
                        {
                            runtimeChartsDisabled = false;
                            if (ApplicationConfiguration.DefaultConfiguration.IsRuntimeMono)
                            {
                                string threadInitDisabledEnv = Environment.GetEnvironmentVariable("MELMEDEX_DISABLE_X11_THREADINIT");
                                int val = 0;
                                if (!string.IsNullOrEmpty(threadInitDisabledEnv) && int.TryParse(threadInitDisabledEnv, out val) && val == 1)
                                {
                                    runtimeChartsDisabled = true;
                                }

                                // The override variable is read only when thread init is disabled;
                                // val is reused from the first parse and overwritten by the
                                // second.
                                if (runtimeChartsDisabled)
                                {
                                    string showRuntimeChartsEnv = Environment.GetEnvironmentVariable("MELMEDEX_SC_SHOW_RUNTIME_CHARTS");
                                    if (!string.IsNullOrEmpty(showRuntimeChartsEnv) && int.TryParse(showRuntimeChartsEnv, out val) && val == 1)
                                    {
                                        runtimeChartsDisabled = false;
                                    }
                                    else
                                    {
                                        runtimeChartsDisabled = true;
                                    }
                                }
                            }

                            runtimeChartsDisabledInitialized = true;
                        }
                    }
                }

                return runtimeChartsDisabled;
            }
        }

        /// <summary>
        /// Gets a collection of files that control fileKind for this addin should not add to their project archive
        /// </summary>
        /// <param name="context">The QueryContext</param>
        /// <param name="fileKind">The kind of file being asked about</param>
        /// <param name="sourceRootDirectory">The directory to search</param>
        /// <returns>The collection of files to skip from the project archive process</returns>
        public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind, string sourceRootDirectory)
        {
            // Only requests whose kind includes the Cache flag add anything, and the bitwise test
            // also accepts combined flag values; any other kind yields an empty list.
            List<string> files = new List<string>();
            if ((fileKind & FileCategory.Cache) == FileCategory.Cache)
            {
                // Lists every Solution container in the current project and looks up the coupling
                // component registered for it.
                IEnumerable<DataContainerReference> refs = CurrentContext.AsQueryContext.AsExecutionContext().Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution");
                foreach (DataContainerReference containerRef in refs)
                {
                    // The cast expects the factory to hold a CouplingSolutionComponent for each
                    // Solution container, as OnContainerLoad creates one for every loaded
                    // container.
                    var component = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(containerRef);
                    var handler = component.FilesHandler;
                    // The information file may be absent, so both it and its path are checked; for
                    // the result file only the path is tested for emptiness.
                    if (handler.InformationFile != null && !string.IsNullOrEmpty(handler.InformationFile.FilePath))
                    {
                        files.Add(handler.InformationFile.FilePath);
                    }

                    if (!string.IsNullOrEmpty(handler.ResultFile.Path))
                    {
                        files.Add(handler.ResultFile.Path);
                    }
                }
            }

            return files;
        }

        /// <summary>
        ///     Migrates addin data in the specified <see cref="PersistenceContext" />
        /// </summary>
        /// <param name="context">The <see cref="PersistenceContext" /> holding the addin data</param>
        /// <param name="scope"><see cref="PersistenceScope" /> of the migration</param>
        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            // Hands the persisted data version to PostLoadMigrationHelper, which uses it when
            // deciding which migrations apply.
            PostLoadMigrationHelper migrationHelper = new PostLoadMigrationHelper(context, scope, this.PersistedVersion);
            migrationHelper.Migrate();
        }

        /// <summary>
        ///     Tells the addin to load.
        /// </summary>
        /// <param name="context">This is the loading context.</param>
        public override void Load(AddinLoadContext context)
        {
            try
            {
                // Loads this add-in's translation file before the command, query and message
                // registrations below.
                TranslationFile.LoadTranslation("Addins/MultiphysicsCoupling");

                // This is necessary so that all command & query implementations get registered with the manager.
                context.CommandManager.RegisterAllFromExecutingAssembly();
                
                // Adds further command and query registrations and a second translation load
                // through LoadTimeInitializer, after the assembly-wide registration above.
                LoadTimeInitializer.RegisterCommandsAndQueries(context);
                LoadTimeInitializer.LoadTranslation();

                // Registers the object-removal migration handlers for Setup containers, passing
                // model version 1.0.1.0.
                SystemCouplingObjectMigrationHandlers.RegisterObjectRemovalMigrationHandlers(context.MigrationManager, Owned.By<Addin>(string.Empty), "Melmedex.MultiphysicsCoupling.Core.Addin:Setup", new Version(1, 0, 1, 0));

                // Remove the old Setup or Solution entity objects so that the old projects that had coupling setup
                // or solution can be restored and rerun.
                MigrationHelper versionOneOhOneZero = new MigrationHelper(context, PersistenceScope.File, new Version(14, 0, 1, 0), new Version(1, 0, 1, 0));
                versionOneOhOneZero.CreateEntityDeletionHandler("RemoveCouplingSetupObject", string.Empty, ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Setup"), "CouplingSetupDataObject");
                versionOneOhOneZero.CreateEntityDeletionHandler("RemoveCouplingSolutionObject", string.Empty, ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Solution"), "CouplingSolutionDataObject");

                // Remove the old analysis information so that the old projects can be restored and re-run.
                versionOneOhOneZero.TargetPersistableModelVersion = new Version(1, 0, 4, 0);
                versionOneOhOneZero.CreateEntityDeletionHandler("RemoveAnalysisInformationObject", string.Empty, ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Setup"), "AnalysisInformationType");

                // Remove the Solution Control property to allow reducing the size of the CouplingSetupDataObject XML in the project file.
                versionOneOhOneZero.TargetPersistableModelVersion = new Version(1, 0, 5, 0);
                versionOneOhOneZero.CreateEntityDeletionHandler("RemoveSolutionControlProperty", string.Empty, ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Setup"), "SolutionControlType");

                // These are going to set the earliest build that had these fixes.
                versionOneOhOneZero.TargetFrameworkVersion = new Version(14, 0, 160, 0);
                versionOneOhOneZero.TargetPersistableModelVersion = new Version(1, 0, 9, 0);
                versionOneOhOneZero.CreateEntityTypeRenameHandler("RenameAnalysisSettings", ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Setup"), "AnalysisSettingsType", "AnalysisSettings");
                versionOneOhOneZero.CreateEntityTypeRenameHandler("RenameSolutionComponentProperties", ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Solution"), "SolutionComponentPropertiesType", "SolutionComponentProperties");
                versionOneOhOneZero.CreateEntityTypeRenameHandler("RenameSequenceControl", ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Setup"), "SequenceControlType", "SequenceControl");

                // This handler will update the QuantityName to QualifiedName within ChartVariable EntityProperty because the
                // Chart Variable objects should now be constructed using the QualifiedName to ensure that the chart variables
                // are unique.
                MigrationHelper versionOneOhOneFour = new MigrationHelper(context, PersistenceScope.File, new Version(14, 5, 358, 0), new Version(14, 5, 3, 0));
                var renameChartVariable = versionOneOhOneFour.CreateEntityPropertyMigrationHandler(
                    "RenameChartVariableEntityProperty",
                    "Rename ChartVariableEntityProperty QuantityName to QualifiedName",
                    ListOperations.Create("Melmedex.MultiphysicsCoupling.Core.Addin:Solution"),
                    "ChartVariable");
                renameChartVariable.AddPropertyToRename("QuantityName", "QualifiedName");

                // Register migrations so that addin can load projects created with previous releases
                SystemCouplingObjectMigrationHandlers.RegisterEntityTypeMigrationsHandlers(context.MigrationManager, Owned.By<Addin>(string.Empty), "Melmedex.MultiphysicsCoupling.Core.Addin:Setup", new Version(1, 0, 9, 0));
                SystemCouplingObjectMigrationHandlers.RegisterTopologyTypeAndNumberOfComponentsMigrationHandlers(context.MigrationManager, Owned.By<Addin>(string.Empty), "Melmedex.MultiphysicsCoupling.Core.Addin:Setup", new Version(1, 0, 2, 0));

                // Looks for the templates under the module root first. When they are missing
                // there, it falls back to xml/SystemTemplates.xml three levels above the current
                // working directory, and the fallback's existence is not checked before loading.
                string templateFile = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/MultiphysicsCoupling") + "/SystemTemplates.xml";
                if (!File.Exists(templateFile))
                {
                    templateFile = Path.Combine(Directory.GetCurrentDirectory(), @"../../../xml/SystemTemplates.xml");
                }

                // Keeps the loaded templates so GetQuickHelperId can look up quick help ids later;
                // the file is loaded without schema validation.
                templatesData = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context, templateFile);
                RegisterFileTypes(context);

                // The observer is passed as both receiver and filter, so its IsMatch decides which
                // framework events reach its Receive.
                observer = new DataModelEventsObserver();

                EventManager.FrameworkInstance.Subscribe(observer, observer);

                // Uses the add-in name and SCConstants.MagicKey, the same key this class passes
                // when rekeying and opening its containers.
                fileRemapObserver = new DesignPointFileRemapObserver("Melmedex.MultiphysicsCoupling.Core.Addin", SCConstants.MagicKey);
                // Both handlers are instance methods, so Unload must detach them using this same
                // instance.
                FrameworkEvents.Instance.ProjectReplaced += this.Instance_ProjectReplaced;
                FrameworkEvents.Instance.AboutToReplaceSystem += this.Instance_AboutToReplaceSystem;
            }
            catch (Exception e)
            {
                // Writes the full exception text to the console, then rethrows with a bare throw
                // so the framework still sees the original failure and stack trace.
                Console.WriteLine("Melmedex.MultiphysicsCoupling.Core: Load threw an exception \n" + e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs after the project is replaced. It first clears cached solution information so it is
        /// reread, then drops factory components whose containers are no longer alive.
        /// </summary>
        private void Instance_ProjectReplaced(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Clear the currently loaded solution information on a project load so that the
            // solution information is reread and up to date.
            SolutionInformationModel.ClearAllInstances();

            // Dead containers are collected first and removed in a second loop, so the key
            // collection is not modified while it is being enumerated.
            IList<DataContainerReference> componentsToRemove = new List<DataContainerReference>();
            foreach (DataContainerReference container in CouplingComponentsFactory.Instance.CouplingContainerComponents.Keys)
            {
                if (!container.IsAlive)
                {
                    componentsToRemove.Add(container);
                }
            }

            foreach (DataContainerReference container in componentsToRemove)
            {
                CouplingComponentsFactory.Instance.RemoveComponent(container);
            }
        }

        /// <summary>
        /// Blocks replacing a system whose coupling server recorded a shutdown code. It walks from
        /// the system to its Solution component, then to that component's container, then to the
        /// coupled server container and the first SolutionConnectionsDataObject there, and reads
        /// ShutdownCode. The value -1 means no code was read; any other value, for example 0,
        /// throws a user-readable failure with the restart-issues message.
        /// </summary>
        private void Instance_AboutToReplaceSystem(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            var shutdownCode = -1;
            try
            {
                // The event carries the system under the key System, and the cast expects a
                // DataReference there.
                DataReference dataReference = (DataReference)e.EventInformation.GetData("System");
                DataReference componentRef = GetComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, dataReference, "Solution");
                if (componentRef != null)
                {
                    DataContainerReference componentContainerRef = GetContainerForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, componentRef);
                    if (componentContainerRef != null)
                    {
                        DataContainerReference couplingContainerRef = GetCoupledServerContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, componentContainerRef);

                        if (couplingContainerRef != null)
                        {
                            ReadOnlyCollection<DataReference> connectionsDataReferences;
                            // The read lock is held only while collecting the references; the
                            // property query afterwards runs outside it.
                            using (CurrentContext.AsQueryContext.ContainerReadLock(couplingContainerRef))
                            {
                                connectionsDataReferences = CurrentContext.AsCommandContext.Project.GetDataReferencesByType(couplingContainerRef, "SolutionConnectionsDataObject");
                            }

                            if (connectionsDataReferences != null && connectionsDataReferences.Count > 0)
                            {
                                // Only the first connections object is consulted, and the unboxing
                                // cast needs an int value; anything else throws and is absorbed by
                                // the catch below.
                                shutdownCode = (int)GetEntityPropertyQuery.InvokeAndWait(connectionsDataReferences[0], "ShutdownCode");
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure while resolving the chain ends the handler without throwing, so the
                // replacement goes ahead.
                return;
            }

            if (shutdownCode != -1)
            {
                throw new UserReadableFailureException(Utilities.AvoidRestartIssuesMessage());
            }
        }

        /// <summary>
        ///     Tells the addin to unload.
        /// </summary>
        /// <param name="context">This is the unloading context.</param>
        public override void Unload(AddinUnloadContext context)
        {
            // Reverses Load's subscriptions and registrations; any exception is logged to the
            // console and rethrown, as in Load.
            try
            {
                fileRemapObserver.Unsubscribe();
                // This is necessary to unregister commands and queries on unload.
                context.CommandManager.UnregisterAllFromExecutingAssembly();

                // Unregister our data model events observer
                EventManager.FrameworkInstance.Unsubscribe(observer);
                // Each detach must name the same instance method that Load attached, so the
                // delegate matches and is removed.
                FrameworkEvents.Instance.ProjectReplaced -= Instance_ProjectReplaced;
                FrameworkEvents.Instance.AboutToReplaceSystem -= this.Instance_AboutToReplaceSystem;
            }
            catch (Exception e)
            {
                Console.WriteLine("Melmedex.MultiphysicsCoupling.Core: Unload threw an exception \n" + e.ToString());
                throw;
            }
        }

        /// <summary>
        ///     Gets the persistence scope for the container of the given type.
        /// </summary>
        /// <param name="containerType">The type of the container (e.g. the container registration ID)</param>
        /// <returns>
        ///     The persistence scope for the given container type.
        /// </returns>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // Only the Solution and Setup containers persist at file scope; any other type,
            // including null, gets None.
            if (containerType == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution" ||
                containerType == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
            {
                return PersistenceScope.File;
            }

            return PersistenceScope.None;
        }

        /// <summary>
        ///     Creates a new container of a particular type.
        /// </summary>
        /// <param name="containerType">The type of container to create.</param>
        /// <returns>
        ///     A new, unloaded data container.
        /// </returns>
        public override IDataContainer CreateContainer(string containerType)
        {
            // Uses the same static helper as internal callers, so framework-created containers
            // receive identical entity type registration.
            return CreateDataObjectContainer(containerType);
        }

        /// <summary>
        ///     Triggered when a container of any type is being loaded.
        /// </summary>
        /// <param name="container">DataContainer provided by framework</param>
        /// <param name="reference">DataContainerReference somehow related to the container</param>
        /// <param name="context">The execution context used to load the container</param>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, Melmedex.Core.Persistence.PersistenceContext context)
        {
            // After the base load, this rekeys the container and creates its coupling component.
            // Solution containers get their result file repointed, charts regenerated and the
            // result file closed, and each solution information entity is refreshed. Setup
            // containers are checked for beta features when beta options are off. A null reference
            // skips all of this.
            base.OnContainerLoad(container, reference, context);

            if (reference != null)
            {
                CouplingComponent component;
                // Defaults to false when the preference does not exist, so only an existing
                // ShowBetaOptions preference set to true suppresses the beta feature check below.
                bool allowCouplingSetupLoadtimeValidation = false;
                if (DoesPreferenceExistQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions"))
                {
                    allowCouplingSetupLoadtimeValidation = (bool)GetPreferenceValueQuery.InvokeAndWait(
                    CurrentContext.AsQueryContext,
                    "ShowBetaOptions");
                }

                // Rekeyed with the same key that the GetContainerObject calls elsewhere in this
                // class pass when opening the container.
                context.ReKeyContainer(reference, SCConstants.MagicKey);
                // The factory decides the component subtype and the branches below test it; a
                // component that is neither Solution nor Setup gets no further work.
                component = CouplingComponentsFactory.Instance.CreateComponent(reference);
                if (component is CouplingSolutionComponent)
                {
                    var solutionComponent = component as CouplingSolutionComponent;
                    using (var lockObject = context.CommandContext.ContainerReadLock(reference))
                    {
                        // Points the result file at the SCR path from the files handler before
                        // chart regeneration runs.
                        solutionComponent.FilesHandler.ResultFile.Path = solutionComponent.FilesHandler.SCRFilePath;

                        DataObjectContainer dataContainer = (DataObjectContainer)container;
                        ChartGenerator.RegenerateCharts(context.CommandContext, dataContainer.ContainerReference);

                        // The Scr file is not kept open because only one process can access the file at any given time.  Each time we need to access the file,
                        // open it and close it when done.
                        solutionComponent.FilesHandler.ResultFile.CloseResultFile();

                        foreach (SolutionInformationEntity entity in dataContainer.GetDataObjectsByType<SolutionInformationEntity>())
                        {
                            // Locks on the entity object itself, so other code that also locks the
                            // entity waits while it is refreshed.
                            lock (entity)
                            {
                                // Reparse the solution information file on load.
                                entity.Refresh(true);
                            }

                            // If several entities are marked default, the last one enumerated
                            // wins; if none is, InformationFile keeps whatever value it already
                            // had.
                            if (entity.IsDefault)
                            {
                                solutionComponent.FilesHandler.InformationFile = entity;
                            }
                        }

                        // Update the solution information path so that even if the user renamed the SCL file, the path is kept up
                        // updated. This path is used by the progress monitoring to identify the progress file.
                        if (solutionComponent.FilesHandler.InformationFile != null)
                        {
                           // Only the first connections object in the container is read, and its
                           // FinalSCLFile becomes the information file's relative path.
                           var connections = ListOperations.First(dataContainer.GetDataObjectsByType<SolutionConnectionsDataObject>());
                           solutionComponent.FilesHandler.InformationFile.RelativePath = connections.FinalSCLFile;
                        }
                    }

                    // Runs after the read lock has been released, using the command context and
                    // the container reference.
                    GrahpicsSettings.SetSceneGraphSetting(context.CommandContext, reference);
                }
                else if (component is CouplingSetupComponent && !allowCouplingSetupLoadtimeValidation)
                {
                    // Detect if project was created using unreleased features and notify the user. This is a best effort report.
                    using (var lockObject = context.CommandContext.ContainerWriteLock(reference))
                    {
                        DataObjectContainer dataContainer = (DataObjectContainer)container;
                        // Returns the names of beta features the setup uses; an empty result skips
                        // the warning entirely.
                        var usedFeatures = Utilities.CheckForBetaFeatures(dataContainer);
                        if (usedFeatures.Count > 0)
                        {
                            // Adds one line per feature. For example, features A and B give the
                            // header line followed by "- A" and "- B", each ending in a newline.
                            var textToDisplay = Message.Format("Project was created using Beta features. To avoid problems, please turn ON Tool->Options->Appearance->Beta Options. Beta features being used are listed below.") + "\n";
                            foreach (var text in usedFeatures)
                            {
                                textToDisplay += "- " + text + "\n";
                            }

                            // Removes the trailing newline left after the last feature, so in the
                            // A and B example the text ends with "- B"; the header's newline
                            // guarantees that one is found.
                            textToDisplay = textToDisplay.Remove(textToDisplay.LastIndexOf("\n", StringComparison.Ordinal));
                            // The same text is published as a warning message and also shown in a
                            // message box on the main window.
                            ErrorHelper.PublishWarningMessage(textToDisplay);
                            Melmedex.UI.Toolkit.MessageBox.Show(((Melmedex.UI.FrameWindow)Melmedex.UI.UIManager.Instance.MainWindow).Window, textToDisplay, Message.Format("Beta Features"), Melmedex.UI.Toolkit.MessageBoxType.Warning, Melmedex.UI.Toolkit.MessageBoxButtons.OK);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Charts are hidden when the new coupling engine runs, when the charts-disable switch is
        /// on, or when runtime charts are disabled and this solution is running; otherwise they are
        /// shown. For example, on Mono with thread init disabled and no override, a running
        /// solution returns false and a stopped one returns true.
        /// </summary>
        internal static bool ShowCharts(DataContainerReference solutionContainer)
        {
            if (InternalUtilities.RunNewPhysicsCouplingEngine())
            {
                return false;
            }

            if (ChartsDisabled)
            {
                return false;
            }

            if (RuntimeChartsDisabled)
            {
                // The component is looked up only in the runtime case, and the cast expects a
                // Solution container.
                CouplingSolutionComponent component = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(solutionContainer);
                if (component.SolutionIsRunning)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a directory-style identifier: the system's UniqueSystemDirectoryName when the
        /// container's master component belongs to a system, otherwise the container's own unique
        /// system directory name.
        /// </summary>
        internal static string GetSystemIdForContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            var queryContext = CurrentContext.AsQueryContext;
            DataReference componentRef = Melmedex.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(queryContext, container);
            DataReference systemRef = Melmedex.ProjectSchematic.Queries.GetSystemForComponentQuery.InvokeAndWait(queryContext, componentRef);
            if (systemRef == null)
            {
                // This is an Orphanned Cell[ Cell is not connected to any System ], in which case we use its Unique Name
                return Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(queryContext, container);
            }
            else
            {
                var systemName = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(queryContext, systemRef, "UniqueSystemDirectoryName");
                return systemName;
            }
        }

        /// <summary>
        /// Registers four file types by extension; the SCL and SCR types also accept the extension
        /// with a trailing underscore, so a file named run.scl_ counts as a log file.
        /// </summary>
        internal static void RegisterFileTypes(AddinLoadContext context)
        {
            context.FileTypeRepository.RegisterFileTypeTemplate("SCIFileType", null, "System Coupling Input File", extensions: new string[] { "sci" });
            context.FileTypeRepository.RegisterFileTypeTemplate("SCLFileType", null, "System Coupling Log File", extensions: new string[] { "scl", "scl_" });
            context.FileTypeRepository.RegisterFileTypeTemplate("SCRFileType", null, "System Coupling Results File", extensions: new string[] { "scr", "scr_" });
            context.FileTypeRepository.RegisterFileTypeTemplate("SCAFileType", null, "System Coupling Progress File", extensions: new string[] { "sca" });
        }

        /// <summary>
        /// Delegates to the templates loaded by Load, keyed by container base name and state.
        /// </summary>
        internal static string GetQuickHelperId(string containerBaseName, State state)
        {
            if (templatesData != null)
            {
                return templatesData.GetQuickHelpId(containerBaseName, state);
            }

            return string.Empty;
        }

        internal static DataObjectContainer CreateDataObjectContainer(string containerType)
        {
            // Every type gets a container, but only Solution and Setup containers receive the
            // entity types from the assembly holding DataTransferProvider; other types come back
            // without those types added.
            DataObjectContainer container = new DataObjectContainer(containerType);
            if (containerType == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution" ||
                containerType == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
            {
                container.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(DataTransferProvider)));
            }

            return container;
        }

        internal static Melmedex.ProjectSchematic.State GetComponentState(DataContainerReference container)
        {
            // Reads the component's internal schematic state rather than the state shown to the
            // user; GetComponentDisplayState below asks for the latter.
            return GetComponentInternalOrDisplayState(container, false);
        }

        internal static Melmedex.ProjectSchematic.State GetComponentDisplayState(DataContainerReference container)
        {
            return GetComponentInternalOrDisplayState(container, true);
        }

        internal static DataReference GetFirstSystemForContainer(DataContainerReference container)
        {
            // Takes the first entry from GetSystemsForContainer, which scans every system in the
            // schematic.
            return ListOperations.TryFirst(GetSystemsForContainer(container));
        }

        internal static DataReference GetFirstComponentForContainer(DataContainerReference container)
        {
            try
            {
                // Passes false as the last argument. A CommandFailedException from the query is
                // swallowed and, like a null result, makes the method return null.
                ReadOnlyCollection<DataReference> cellRefs = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, false);
                if (cellRefs != null)
                {
                    return ListOperations.TryFirst(cellRefs);
                }
            }
            catch (CommandFailedException)
            {
            }

            return null;
        }

        internal static ReadOnlyCollection<string> GetDisplayTextOfSystemsForContainer(DataContainerReference container)
        {
            List<string> displayText = new List<string>();
            foreach (DataReference systemRef in GetSystemsForContainer(container))
            {
                string text = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, systemRef, "DisplayText");
                if (text != null)
                {
                    displayText.Add(text);
                }
                else
                {
                    displayText.Add(Message.Format("Unknown system name"));
                }
            }

            return new ReadOnlyCollection<string>(displayText);
        }

        /// <summary>
        /// Shares one lookup between internal and display state. A null container, a missing
        /// component, a null state or a failed query all give State.Invalid.
        /// </summary>
        private static Melmedex.ProjectSchematic.State GetComponentInternalOrDisplayState(DataContainerReference container, bool getDisplayState)
        {
            if (container != null)
            {
                DataReference componentRef = GetFirstComponentForContainer(container);
                if (componentRef != null)
                {
                    try
                    {
                        if (getDisplayState)
                        {
                            Melmedex.ProjectSchematic.Queries.ComponentState state = Melmedex.ProjectSchematic.Queries.GetComponentDisplayStateQuery.InvokeAndWait(CurrentContext.AsQueryContext, componentRef);
                            if (state != null)
                            {
                                return state.State;
                            }
                        }
                        else
                        {
                            Melmedex.ProjectSchematic.Queries.ComponentState state = Melmedex.ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(CurrentContext.AsQueryContext, componentRef);
                            if (state != null)
                            {
                                return state.State;
                            }
                        }
                    }
                    catch (CommandFailedException)
                    {
                        return Melmedex.ProjectSchematic.State.Invalid;
                    }
                }
            }

            return Melmedex.ProjectSchematic.State.Invalid;
        }

        /// <summary>
        /// Matches by container Name, not by reference. It walks every System in the schematic and
        /// each of its Components, adding the system whenever a component's DataContainer has the
        /// same name, so a system with two matching components appears twice.
        /// </summary>
        private static IEnumerable<DataReference> GetSystemsForContainer(DataContainerReference container)
        {
            List<DataReference> systemRefs = new List<DataReference>();
            // Without a schematic container the result is an empty collection.
            DataContainerReference schematicContainer = CurrentContext.AsQueryContext.AsExecutionContext().Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            if (schematicContainer != null)
            {
                IEnumerable<DataReference> systemReferences = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsQueryContext, schematicContainer, "System");
                if (systemReferences != null)
                {
                    foreach (DataReference systemRef in systemReferences)
                    {
                        List<DataReference> componentReferences = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(CurrentContext.AsQueryContext, systemRef, "Components");
                        if (componentReferences != null)
                        {
                            foreach (DataReference cellRef in componentReferences)
                            {
                                DataContainerReference cellContainer = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<DataContainerReference>(CurrentContext.AsQueryContext, cellRef, "DataContainer");
                                if (cellContainer != null && cellContainer.Name == container.Name)
                                {
                                    systemRefs.Add(systemRef);
                                }
                            }
                        }
                    }
                }
            }

            // Wrapped read-only, so callers cannot change the returned list.
            return new ReadOnlyCollection<DataReference>(systemRefs);
        }

        private static SceneGraphicsFactory InitGraphics()
        {
            // Builds the chart model on the singleton before it is cached and returned.
            SceneGraphicsFactory.Instance.CreateChartModel();
            graphicsFactory = SceneGraphicsFactory.Instance;
            return graphicsFactory;
        }

        /// <summary>
        /// Subscribed in Load. It accepts only Data events about created, modified or deleted
        /// entities and revalidates Setup containers for all three. Modifications additionally sync
        /// system display text into participant records and refresh chart variable names.
        /// </summary>
        private class DataModelEventsObserver : IEventObserver, IEventFilter
        {
            public void Receive(IEvent eventInformation)
            {
                // Non-standard events pass the name test but are then ignored, because dataEvent
                // stays null.
                StandardDataEvent dataEvent = eventInformation as StandardDataEvent;

                if ("EntitiesDeleted" == eventInformation.Name ||
                    "EntitiesCreated" == eventInformation.Name)
                {
                    if (dataEvent != null)
                    {
                        IDataReferenceSet affectedEntities = dataEvent.GetDataEntities();

                        if (affectedEntities != null)
                        {
                            UpdateContainerState(affectedEntities);
                        }
                    }
                }
                else if ("EntityModified" == eventInformation.Name)
                {
                    if (dataEvent != null)
                    {
                        IDataReferenceSet affectedEntities = dataEvent.GetDataEntities();

                        if (affectedEntities != null)
                        {
                            // All three updates receive the same entity set in this order: setup
                            // state first, then display text, then chart names.
                            UpdateContainerState(affectedEntities);
                            UpdateSystemCouplingParticipantInformation(dataEvent, affectedEntities);
                            UpdateChartVariableName(dataEvent, affectedEntities);
                        }
                    }
                }
            }

            public bool IsMatch(IEvent eventInformation)
            {
                // Only "Data" events about created, modified or deleted entities are of interest.
                if ("Data" == eventInformation.Topic)
                {
                    if ("EntitiesDeleted" == eventInformation.Name ||
                        "EntityModified" == eventInformation.Name ||
                        "EntitiesCreated" == eventInformation.Name)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Collects System entities whose DisplayText changed, then for each Setup container
            /// copies the new text onto the key of any SystemRecords entry whose value is such a
            /// system. The command runs only when the texts differ; after renaming a system from A
            /// to B, keys still showing A are updated and keys already showing B are left alone.
            /// </summary>
            private static void UpdateSystemCouplingParticipantInformation(StandardDataEvent dataEvent, IEnumerable<DataReference> entities)
            {
                Set<DataReference> systemReferences = new Set<DataReference>();
                foreach (DataReference entity in entities)
                {
                    if (entity.Type == "System")
                    {
                        // The Properties list belongs to the event, not to the entity, so the same
                        // list is tested for every System entity.
                        IEnumerable<string> properties = dataEvent.GetData("Properties") as IEnumerable<string>;
                        if (properties != null && ListOperations.Contains("DisplayText", properties))
                        {
                            systemReferences.Add(entity);
                        }
                    }
                }

                // Returns early, so modifications that change no system display text do not scan
                // every Setup container.
                if (systemReferences.Count == 0)
                {
                    return;
                }

                IQueryContext queryContext = CurrentContext.AsQueryContext;

                IEnumerable<DataContainerReference> containerReferences = queryContext.AsExecutionContext().Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup");
                foreach (DataContainerReference container in containerReferences)
                {
                    // Opens the native container with SCConstants.MagicKey, the key used when
                    // rekeying in OnContainerLoad.
                    DataObjectContainer docontainer = (DataObjectContainer)queryContext.AsExecutionContext().Project.GetContainerObject(container, SCConstants.MagicKey);
                    ParticipantConnectionsDataObject participantConnectionsDataObject = ListOperations.TryFirst(docontainer.GetDataObjectsByType<ParticipantConnectionsDataObject>());
                    if (participantConnectionsDataObject != null && participantConnectionsDataObject.SystemRecords != null)
                    {
                        foreach (KeyValuePair<DataReference, DataReference> record in participantConnectionsDataObject.SystemRecords)
                        {
                            var systemRef = record.Value;
                            if (systemRef != null && systemReferences.Contains(systemRef))
                            {
                                var newDisplayText = GetEntityPropertyQuery.InvokeAndWait(queryContext, systemRef, "DisplayText") as string;
                                var oldDisplayText = GetEntityPropertyQuery.InvokeAndWait(queryContext, record.Key, "DisplayText") as string;
                                if (newDisplayText != oldDisplayText)
                                {
                                    SetEntityDisplayTextCommand.InvokeAndWait(CurrentContext.AsCommandContext, record.Key, newDisplayText);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Only the first entity found in a Setup container is used, so an event touching two
            /// Setup containers revalidates just the first one.
            /// </summary>
            private static void UpdateContainerState(IEnumerable<DataReference> entities)
            {
                DataContainerReference couplingSetupContainer = null;

                foreach (DataReference entity in entities)
                {
                    if (entity.Container.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
                    {
                        couplingSetupContainer = entity.Container;
                        break;
                    }
                }

                // Check the setup and mark it as not-run if appropriate.
                if (couplingSetupContainer != null)
                {
                    // The setup state is only checked for the states below. The State.Dirty check is important
                    // due to the code below that signals a change.
                    State oldState = GetComponentState(couplingSetupContainer);
                    // States outside these four, such as Invalid, are left untouched and no
                    // validation runs.
                    if (oldState == State.Modified || oldState == State.Valid || oldState == State.Warning || oldState == State.Dirty)
                    {
                        using (CurrentContext.AsQueryContext.ContainerReadLock(couplingSetupContainer))
                        {
                            // Because this is read-only, it does not mean anything if the setup is still invalid.
                            State newState = Utilities.ValidateSetup(couplingSetupContainer);
                            // For example, going from Modified to Valid signals, while staying
                            // Valid does not.
                            if (newState == State.Valid && oldState != State.Valid)
                            {
                                DataObjectContainer nativeContainer = CurrentContext.AsQueryContext.AsExecutionContext().Project.GetContainerObject(couplingSetupContainer, SCConstants.MagicKey) as DataObjectContainer;
                                if (nativeContainer != null)
                                {
                                    // Only signal if the setup is now valid and was not valid before
                                    nativeContainer.SignalOutputsGenerated();
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For DataTransfer entities whose DisplayText changed, finds the paired Solution
            /// container through GetOtherCouplingContainer and refreshes chart variable names
            /// there. It uses the command context carried by the event rather than CurrentContext.
            /// The set removes duplicates, so each Solution container is updated once even when
            /// several transfers change.
            /// </summary>
            private static void UpdateChartVariableName(StandardDataEvent dataEvent, IDataReferenceSet entities)
            {
                // The cast expects the event to carry an IProtectedContext under the key
                // CommandContext.
                var context = (IProtectedContext)dataEvent.GetData("CommandContext");
                Set<DataContainerReference> solutionContainers = new Set<DataContainerReference>();

                foreach (DataReference entity in entities)
                {
                    if (entity.Type == "DataTransfer")
                    {
                        IEnumerable<string> properties = dataEvent.GetData("Properties") as IEnumerable<string>;
                        if (properties != null && ListOperations.Contains("DisplayText", properties))
                        {
                            solutionContainers.Add(CommandUtilities.GetOtherCouplingContainer(entity.Container, "Solution"));
                        }
                    }
                }

                // Update ChartVariable instance based on the properties saved from data transfer.
                foreach (DataContainerReference container in solutionContainers)
                {
                    using (var lockObject = context.ContainerReadLock(container))
                    {
                        DataObjectContainer docontainer = (DataObjectContainer)context.Project.GetContainerObject(container, SCConstants.MagicKey);
                        SolutionConnectionsDataObject solutionConnectionsDataObject = ListOperations.TryFirst(docontainer.GetDataObjectsByType<SolutionConnectionsDataObject>());
                        solutionConnectionsDataObject.UpdateChartVariableNames(context);
                    }
                }
            }
        }
    }
}
