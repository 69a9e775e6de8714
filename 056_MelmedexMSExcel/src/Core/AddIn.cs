using System;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference.Commands;
using Melmedex.MSExcel.Commands;
using Melmedex.MSExcel.DataModel;
using Melmedex.MSExcel.Queries;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Events;
using Melmedex.Utilities;

namespace Melmedex.MSExcel.Core
{
    /// <summary>
    /// Excel integration - Addin
    /// </summary>
    public class Addin : PersistableAddinBase
    {
        // The project event observer
        private ProjectEventsObserver _projectObserver;

        /// <summary>
        /// Cached once per process by GetXlsFileTypeRef and shared by every project.
        /// </summary>
        private static DataReference _xlsFileRef;

        public override void Load(AddinLoadContext context)
        {
            // Commands must be registered before LoadPreferencesCommand is invoked below.
            context.CommandManager.RegisterAllFromExecutingAssembly();

            TranslationFile.LoadTranslation("Addins/MSExcel");

            RegisterFileTypes(context);

            // Without Excel installed, the templates are still registered, with fewer commands and
            // a hidden system, so existing projects that use the component still load.
            if (Singleton<ExcelConnection>.Instance.Installed)
            {
                RegisterTemplates(context);
            }
            else
            {
                RegisterTemplatesWithoutExcel(context);
                String errorMessage = Message.Format("Microsoft Office Excel application has not been detected as installed. The Microsoft Office Excel system is not available.");
                // A warning event is published only when a framework event manager exists and the
                // platform is not Unix; otherwise the message only goes to the trace.
                if (EventManager.FrameworkInstance != null && !ApplicationConfiguration.DefaultConfiguration.IsUnix)
                {
                    EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, Constants.ExcelNotInstalledEventName, "AddinLoad", errorMessage, null));
                }
                else
                {
                    TraceWriter.WriteLine(errorMessage);
                }
            }

            OriginalFilePathMigrationHandler migrationHandler = new OriginalFilePathMigrationHandler();
            // This migration takes persisted data to model version 2.0, and the one below takes it
            // to 3.0, the value Version returns.
            migrationHandler.TargetPersistableModelVersion = new Version(2, 0);
            migrationHandler.TargetFrameworkVersion = new Version(14, 0, 91, 0);
            context.MigrationManager.RegisterMigrationHandler(migrationHandler);

            // Drops the persisted ExcelStatus and ExcelVersion properties from MSExcelSetup
            // objects in the analysis containers when older projects are migrated.
            var setupMigration = new Melmedex.Core.Persistence.Migration.EntityPropertyMigrationHandler(Owned.By<Addin>("DeleteExcelStatusAndExcelVersion"),
                   "ExcelStatus and ExcelVersion properties of ExcelSetup objects are not persisted anymore.",
                   Melmedex.Core.Persistence.PersistenceScope.Project,
                   ListOperations.Create(new string[] { "Melmedex.MSExcel.Core.Addin:Analysis" }),
                   "MSExcelSetup");

            setupMigration.AddPropertyToDelete("ExcelStatus");
            setupMigration.AddPropertyToDelete("ExcelVersion");
            setupMigration.TargetPersistableModelVersion = new Version(3, 0);
            setupMigration.TargetFrameworkVersion = new Version(14, 5, 258, 0);
            context.MigrationManager.RegisterMigrationHandler(setupMigration);

            // We need to load the preferences because we are interested in querying a value set by the End User
            LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "MSExcelPreferences");

            _projectObserver = new ProjectEventsObserver();

            DesignPointEventSource eventSource = DesignPointEventSource.GetEventSource();
            // Unload detaches this handler; without that, the event source would keep calling into
            // an unloaded add-in.
            eventSource.DesignPointChanged += eventSource_DesignPointChanged;
        }

        /// <summary>
        /// Handler for the Design Point Changed event
        /// We handle this event in order to push the design point parameters into the Excel file associated with the current worksheet
        /// </summary>
        private void eventSource_DesignPointChanged(object sender, DesignPointChangedEventArgs e)
        {
            // Acts only on a base design point change, and only in the performing phase of that
            // action.
            if (e.ChangeBaseDesignPoint && e.ActionState == Melmedex.ProjectSchematic.Events.ActionState.PerformingAction)
            {
                IFullContext context = e.Context;

                try
                {
                    DataReference baseDesignPoint = null;
                    bool isBaseDPUpToDate = false;
                    foreach (var container in context.Project.GetContainersByType(Constants.szMSExcelAnalysisContainerType))
                    {
                        // The base design point is queried lazily, once, and only if at least one
                        // Excel analysis container exists.
                        if (baseDesignPoint == null)
                        {
                            baseDesignPoint = GetBaseDesignPointQuery.InvokeAndWait(context);
                            isBaseDPUpToDate = (bool)GetEntityPropertyQuery.InvokeAndWait(context, baseDesignPoint, "IsUpToDate");
                        }
                        ExcelUpdater excelUpdater = new ExcelUpdater();
                        excelUpdater.Init(context, container);

                        Singleton<ExcelUserControlLockerDuringUADPCommand>.Instance.Setup(container, context);

                        using (context.ContainerWriteLock(container))
                        {
                            var data = (DataObjectContainer)context.Project.GetContainerObject(container, Constants.szMagicKey);
                            foreach (MSExcelRangeDataObject rangeDO in data.GetDataObjectsByType<MSExcelRangeDataObject>())
                            {
                                // Only published input ranges are pushed; outputs and unpublished
                                // ranges are left untouched.
                                if (rangeDO.IsPublished && !rangeDO.IsOutput)
                                {
                                    // The container lock is suspended around each push so the
                                    // updater's own calls are not blocked by the write lock held
                                    // here.
                                    using (data.SuspendLock())
                                    {
                                        excelUpdater.PushInputValueFromRange(context, rangeDO.GetDataReference());
                                    }
                                }
                            }

                            MSExcelFileDataObject xlsFile = data.GetDataObjectsByType<MSExcelFileDataObject>().FirstOrDefault();
                            if (xlsFile != null)
                            {
                                xlsFile.Save();
                            }
                        }
                        // Recalculation happens only when the base design point was already up to
                        // date; otherwise only the inputs are written and the file is saved.
                        if (isBaseDPUpToDate)
                        {
                            excelUpdater.UpdateExcel();
                        }
                    }
                }
                finally
                {
                    // Locker state is released even when a push or save throws, so later updates
                    // do not reuse stale queued values.
                    Singleton<ExcelUserControlLockerDuringUADPCommand>.Instance.Dispose();
                }
            }
        }

        public override void Unload(AddinUnloadContext context)
        {
            DesignPointEventSource eventSource = DesignPointEventSource.GetEventSource();
            eventSource.DesignPointChanged -= eventSource_DesignPointChanged;

            if (Singleton<ExcelConnection>.Instance.Installed)
            {
                Singleton<ExcelConnection>.Instance.Dispose();
            }

            context.CommandManager.UnregisterAllFromExecutingAssembly();

            _projectObserver.Disconnect();
            _projectObserver = null;
        }

        /// <summary>
        /// Returns the current version of data model for this addin.
        /// Whenever the data model is changed in any way, the implementor should update the version and register migration handlers
        /// from the old version(s) to the current version.
        /// </summary>
        public override Version Version
        {
            get
            {
                // Must match the highest target model version among the registered migration
                // handlers, currently 3.0.
                return new Version("3.0");
            }

        }


        /// <summary>
        /// Specifies the scope of persistence for containers of the given type. If this addin defines new types of containers
        /// that need to be persisted in project or user locations, this should specify that scope.
        /// </summary>
        /// <param name="containerType">The type of container the persistence scope needs to be queried for.</param>
        /// <returns>The persistence scope for containers of the given type.</returns>
        public override Melmedex.Core.Persistence.PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // Only the analysis container type is persisted with the project; every other type has
            // no persistence scope.
            if (Constants.szMSExcelAnalysisContainerType == containerType)
            {
                return Melmedex.Core.Persistence.PersistenceScope.Project;
            }
            else
            {
                return Melmedex.Core.Persistence.PersistenceScope.None;
            }
        }

        /// <summary>
        /// Creates an empty data container of the specified type. This can be used to create, for example, an empty user or project container when
        /// a persistent store is empty.
        /// </summary>
        /// <param name="containerType">The type of container to be created. This needs to be a container type that is defined by this addin.</param>
        /// <returns>The newly created data container.</returns>
        public override IDataContainer CreateContainer(string containerType)
        {
            if (containerType == Constants.szMSExcelAnalysisContainerType)
            {
                return CreateMSExcelContainer();
            }
            // Only the analysis container type can be created here; any other type throws.
            throw new ArgumentException("Can't create container of this type", "containerType");
        }


        /// <summary>
        /// Gets called right before a call to PostLoad() on the specified container as part of the loading
        /// process of a persistence context. If the container is used to signal the change of some aspect of its type,
        /// this method allows for conversion to another instance.
        /// </summary>
        /// <param name="container">The data container instance that holds the data being loaded. The container can be replaced by
        ///      the implementation of the method if needed.</param>
        /// <param name="reference">The data container reference that describes the container instance being loaded.</param>
        /// <param name="context">The context of the loading operation.</param>
        public override void OnContainerLoad(IDataContainer container,
                                             DataContainerReference reference,
                                             Melmedex.Core.Persistence.PersistenceContext context)
        {
            // Loaded containers are re-keyed to szMagicKey, which is the key later used to fetch
            // the container object.
            context.ReKeyContainer(reference, Constants.szMagicKey);
        }

        //-------------------------------------------------------------------------------------------
        // Helper functions for component templates
        //-------------------------------------------------------------------------------------------

        private static void RegisterTemplates(AddinLoadContext context)
        {
            string componentDisplayName = Message.Format("Analysis");

            context.TemplateRepository.AddComponentTemplate("MSExcelComponentTemplate")
                .SetComponentTypeAbbreviation("Analysis")
                .SetDisplayName(componentDisplayName)
                .SetComponentImageName("excelapp")
                .SetCreatingCommand(typeof(CreateComponentCommand))
                .SetUpdateCommand(typeof(UpdateComponentCommand))
                .SetDuplicateContainerCommand(typeof(DuplicateComponentCommand))
                .SetComponentStatusQuery(typeof(GetComponentStatusQuery))
                .SetRequiredInputTypes(new string[] { })
                .SetOutputTypes(new string[] { "MSExcelSetup" })
                .SetIsShareable(false)
                .SetRefreshCommand(typeof(RefreshComponentCommand))
                .SetResetCommand(typeof(ResetComponentCommand))
                .SetDeletingCommand(typeof(DeleteComponentCommand))
                .SetComponentPropertyDataQuery(typeof(GetComponentPropertyDataQuery))
                ;

            string systemDisplayName = Message.Format("Microsoft Office Excel");
            context.TemplateRepository.AddSystemTemplate("Microsoft Office Excel")
                .SetDefaultSystemName(systemDisplayName)
                .SetToolboxDisplayText(systemDisplayName)
                .SetImage("excelapp")
                .AddComponentGroup(new string[] { componentDisplayName }, new string[] { "MSExcelComponentTemplate" })
                .SetToolboxGroup("Component Systems")
                .SetCategory("Component Systems")
                .SetIsParametric(false)
                .SetSystemTypeAbbreviation("XLS")
                .SetSystemHelpId("wb2sb_ExcelCalc")
                .SetToolTipText(Message.Format("Use Excel with MELMEDEX Workbench Projects"));
        }

        /// <summary>
        /// Registers the same component and system names as RegisterTemplates, with fewer commands
        /// and the system hidden, so projects can still resolve the types while Excel is absent.
        /// </summary>
        private static void RegisterTemplatesWithoutExcel(AddinLoadContext context)
        {
            string componentDisplayName = Message.Format("Analysis");

            context.TemplateRepository.AddComponentTemplate("MSExcelComponentTemplate")
                .SetComponentTypeAbbreviation("Analysis")
                .SetDisplayName(componentDisplayName)
                .SetComponentImageName("excelapp")
                .SetCreatingCommand(typeof(CreateComponentCommand))
                .SetUpdateCommand(typeof(UpdateComponentCommand))
                .SetDeletingCommand(typeof(DeleteComponentCommand))
                .SetComponentStatusQuery(typeof(GetComponentStatusQuery))
                ;

            string systemDisplayName = Message.Format("Microsoft Office Excel");
            context.TemplateRepository.AddSystemTemplate("Microsoft Office Excel")
                .SetDefaultSystemName(systemDisplayName)
                .SetToolboxDisplayText(systemDisplayName)
                .SetImage("excelapp")
               .AddComponentGroup(new string[] { componentDisplayName }, new string[] { "MSExcelComponentTemplate" })
                .SetToolboxGroup("Component Systems")
                .SetCategory("Component Systems")
                .SetIsParametric(false)
                .SetSystemTypeAbbreviation("XLS")
                .SetSystemHelpId("wb2sb_ExcelCalc")
                .SetToolTipText(Message.Format("Use Excel with MELMEDEX Workbench Projects"))
                .Visible = false;
        }

        //-------------------------------------------------------------------------------------------
        // Helper functions for FileType registration
        //-------------------------------------------------------------------------------------------

        private static void RegisterFileTypes(AddinLoadContext context)
        {
            context.FileTypeRepository.RegisterFileTypeTemplate("MicrosoftExcelFileType",
                                                                  null,
                                                                 Message.Format("Microsoft Excel Workbook File"),
                                                                  "excelfile.png",
                                                                  null,
                                                                  new string[] { "xls", "xlsx", "xlsm" });
        }

        public static DataObjectContainer CreateMSExcelContainer()
        {
            return new DataObjectContainer(Constants.szMSExcelAnalysisContainerType);
        }


        internal static DataReference GetXlsFileTypeRef(IProtectedContext context)
        {
            // The cast to object forces a reference comparison with null, avoiding any overloaded
            // equality operator on DataReference.
            if ((object)_xlsFileRef == null)
                _xlsFileRef = GetFileTypeQuery.InvokeAndWait(context, Constants.szMSExcelFileType);

            return _xlsFileRef;
        }

        public static int CompareDataReferencesByTheirNames(DataReference r1, DataReference r2)
        {
            // Ordinal rules are not forced; CompareTo uses culture-sensitive comparison, and a
            // null Name on r1 throws.
            return r1.Name.CompareTo(r2.Name);
        }


    }
}
