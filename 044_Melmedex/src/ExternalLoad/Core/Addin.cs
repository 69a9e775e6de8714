/*
 * Extends the persistable add-in base to set up the external data add-in and to expose static
 * helpers that other code in the add-in calls. Load runs the setup in order: it loads translations
 * and features, registers commands, queries and migration handlers, loads the system templates
 * into a static field, adds transfer components, registers file types, and finally wires framework
 * events and a design-point file remap observer. Unload unsubscribes that observer and unregisters
 * the commands. The static helpers find data references in a container, read component state,
 * build working-directory paths and translate between quantity units and unit systems through the
 * current project context. The migrator instance is used both when registering handlers at load
 * time and when migrating project data.
 */
using System;
using System.IO;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalModel.Core.DataModel.Migration;
using System.Reflection;

namespace Melmedex.ExternalLoad.Core
{
    public class Addin : PersistableAddinBase
    {
        /// <summary>
        /// Reads the project's unit system through the current context on every access and returns
        /// its "UnitSystemName" property as a string.
        /// </summary>
        public static string GetProjectUnitSystem
        {
            get
            {
                var unitSystem = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext);
                var unitSystemName = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, unitSystem, "UnitSystemName");
                return unitSystemName;
            }
        }

        public override Version Version
        {
            // The data model version reported for this add-in's persisted data is the shared
            // constant, not the assembly version.
            get { return ExternalLoadConstants.DataModelVersion; }
        }

        public static Melmedex.Core.DataModel.DataReference GetExternalLoadDataReferenceFromContainerByType(string type, IQueryContext context, DataContainerReference container)
        {
            // The read lock is held only while the references are listed and the first one is
            // picked; the using block releases it on either return path.
            using (context.ContainerReadLock(container))
            {
                var externalDataDataReferences = context.Project.GetDataReferencesByType(container, type);
                // Returns null when the container holds no data of the requested type; otherwise
                // the first match wins, so any other references of the same type are ignored.
                if (externalDataDataReferences.IsEmpty()) return null;
                return externalDataDataReferences.First();
            }
        }

        public static Melmedex.Core.DataModel.DataReference GetExternalLoadDataReferenceFromContainer(IQueryContext context, DataContainerReference container)
        {
            return GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, container);            
        }

        public static Melmedex.Core.DataModel.DataReference GetExternalModelDataReferenceFromContainer(IQueryContext context, DataContainerReference container)
        {
            // Uses the same by-type lookup as the external load variant, only with the
            // "ExternalModelData" type name.
            return GetExternalLoadDataReferenceFromContainerByType("ExternalModelData", context, container);
        }

        public static string GetUniqueSystemDir(SystemPropertyDictionary allSystemProperties)
        {
            // The key must exist and its value list must be non-empty before index 0 is read, so a
            // key mapped to an empty list also gives an empty string.
            var uniqueSystemPropertyExist = allSystemProperties.ContainsKey("UniqueSystemDirectoryName");
            if (uniqueSystemPropertyExist && !allSystemProperties["UniqueSystemDirectoryName"].IsEmpty<string>())
            {
                return allSystemProperties["UniqueSystemDirectoryName"][0];
            }

            return string.Empty;
        }

        public static State GetCellState(IQueryContext context, DataContainerReference container)
        {
            // Inactive components are excluded, so a container whose only components are inactive
            // ends with the Error state.
            var components = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, container, includeInactiveComponents: false);
            if (components != null)
            {
                // Only the first active component decides the cell state.
                var componentReference = components.TryFirst();
                if (componentReference != null)
                {
                    var componentState = Melmedex.ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(context,
                        componentReference);
                    if (componentState != null)
                        return componentState.State;
                }
            }

            // Error is the fallback for each miss: no component list, no first component, or no
            // state for that component.
            return State.Error;
        }

        public static string GetAddinWorkingDirectory(IQueryContext context, DataContainerReference container)
        {
            // The container's unique system directory name is combined with the "ELD" tag to get
            // the active add-in directory for this container.
            var dirName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            var workingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(dirName, "ELD");
            return workingDir;
        }

        public static Melmedex.Core.DataModel.DataReference GetOutputFileTypeReference(IQueryContext context)
        {
            // Looks up the file type registered under this name in RegisterFileTypes, so the
            // result depends on Load having run first.
            var so = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, "ExternalLoadOuputXmlFileType");
            return so;
        }


        public static string GetUnitForUnitSystem(string quantityType, string unitSystem = null)
        {
            
            // Null, empty and "Dimensionless" quantity types have no unit, so they give an empty
            // string before any unit-system query is made.
            if (String.IsNullOrEmpty(quantityType) || quantityType == "Dimensionless")
            {
                return string.Empty;
            }

            // The project unit system is queried even when the caller passes a unit system name,
            // although its name is only used when that argument is null.
            var unitSystemRef = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext);
            var usName = unitSystem ?? Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, unitSystemRef, "UnitSystemName");

            var projectUnit = String.Empty;
            try
            {
                // If the lookup throws, for example because the named unit system does not exist
                // yet, the catch block creates that unit system and tries once more; an exception
                // from the second attempt is not caught and reaches the caller.
                projectUnit = Melmedex.Units.Queries.GetQuantityUnitForUnitSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext, usName, quantityType);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);

                // Creating the unit system runs as a command in the current context, so a failed
                // lookup can change the project as a side effect.
                Melmedex.Units.Commands.CreateUnitSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext, usName);
                projectUnit = Melmedex.Units.Queries.GetQuantityUnitForUnitSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext, usName, quantityType);
            }
            return projectUnit;
        }

        public static string GetUnitSystemForUnit(string quantityType, string unit)
        {
            if (String.IsNullOrEmpty(quantityType) || quantityType == "Dimensionless")
            {
                return string.Empty;
            }

            // An empty output holder is passed to the names query, which returns the collection
            // that is looped over.
            var outputs = new Output<System.Collections.ObjectModel.ReadOnlyCollection<string>>();
            var unitSystems = Melmedex.Units.Queries.GetUnitSystemsNamesQuery.InvokeAndWait(CurrentContext.AsQueryContext, outputs);
            // Unit systems are tried in the order the query returns them, and the first whose unit
            // matches the given one wins. For example, if two systems both give "m" for a length
            // quantity, the one listed first is returned.
            foreach (var usName in unitSystems)
            {
                // Each probe goes through GetUnitForUnitSystem, so a unit system whose lookup
                // fails may be created during this search.
                var unitlocal = GetUnitForUnitSystem(quantityType, usName);
                // The == comparison of strings is ordinal and case-sensitive, so "mm" and "MM" do
                // not match.
                if (unitlocal == unit)
                    return usName;
            }

            // An empty string means no unit system gives this unit, or the quantity type is null,
            // empty or dimensionless.
            return string.Empty;
        }

        /// <summary>
        /// One migrator per add-in instance: Load registers its handlers, and Migrate later asks it
        /// for post-step migration with the same key.
        /// </summary>
        AddinMigrator migrator = new AddinMigrator();

        public override void Load(AddinLoadContext context)
        {
            try
            {
                // Any exception during loading is written to the console with its full text and
                // then rethrown unchanged, so the host still sees the failure.
                Console.WriteLine("Melmedex.ExternalLoad.Core: Load Started");

                TranslationFile.LoadTranslation("Addins/ExternalLoad");
                
                Melmedex.Utilities.Features.Current.LoadFeaturesFromAssembly(Assembly.GetExecutingAssembly(), "Melmedex.ExternalLoad.Core.ExternalLoad.features.xml");

                context.CommandManager.RegisterAllFromExecutingAssembly(); // must be at the beginning
                Melmedex.Core.Addins.LoadTimeInitializer.RegisterCommandsAndQueries(context);
                Melmedex.Core.Addins.LoadTimeInitializer.LoadTranslation();

                // Migration handlers are registered after the commands and queries they may depend
                // on.
                migrator.RegisterMigrationHandlers(context);

                // The templates file is looked for under this add-in's module root with the
                // platform's directory separator.
                string templateFile = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/ExternalLoad") + Path.DirectorySeparatorChar + "SystemTemplates.xml";
                // Stored in the static field so GetQuickHelpId can answer later; the templates
                // must be registered before AddTransferSpecificData walks the component templates.
                templatesData = TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context, templateFile);

                AddTransferSpecificData(context);
                RegisterFileTypes(context);


                // must be at the very end
                frameworkEventHandler = new FrameworkEventHandler();
                // Event handlers are hooked up only after all commands, templates and file types
                // exist, so events cannot reach a half-initialised add-in.
                frameworkEventHandler.SetupEvents();
                // The observer is created with the add-in's type name and the same key used for
                // re-keying containers and for design-point migration.
                obs = new DesignPointFileRemapObserver("Melmedex.ExternalLoad.Core.Addin", ExternalLoadConstants.MagicKey);

                Console.WriteLine("Melmedex.ExternalLoad.Core: Load Finished");
            }
            catch (Exception e)
            {
                Console.WriteLine("Melmedex.ExternalLoad.Core: Load threw an exception \n" + e.ToString());
                throw;
            }
        }

        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                // The remap observer is unsubscribed before the commands are unregistered; like
                // Load, failures are logged to the console and rethrown.
                obs.Unsubscribe();
                Console.WriteLine("Melmedex.ExternalLoad.Core: Unload Started");
                context.CommandManager.UnregisterAllFromExecutingAssembly();
                Console.WriteLine("Melmedex.ExternalLoad.Core: Unload Finished");
            }
            catch (Exception e)
            {
                Console.WriteLine("Melmedex.ExternalLoad.Core: Unload threw an exception \n" + e.ToString());
                throw;
            }
        }

        public override IDataContainer CreateContainer(string containerType)
        {
            // Container creation is delegated to the shared helper, which decides what to build
            // from the container type string.
            return CommonHelper.CreateDataContainer(containerType);
        }

        public override void Migrate(PersistenceContext context, PersistenceScope scope)
        {
            // Design-point post-step migration runs only when the scope includes design points.
            if (scope.Includes(PersistenceScope.DesignPoint))
            {
                migrator.PostStepMigration(context, scope, this, ExternalLoadConstants.MagicKey);
            }

            // The migrators below run on every call, whatever the scope, in this fixed order, each
            // given the context and this add-in.
            StateOptimizer.Migrate(context, this);
            CdbOutputMigrator.Migrate(context, this);
            ExternalLoadOutputFileDataMigrator.Migrate(context, this);
            MaterialFieldDataOutputMigrator.Migrate(context, this);
            UnitSystemMigrator.Migrate(context, this);
            IdForFileDataPropertyMigrator.Migrate(context, this);
            ApplicationSourceMigrator.Migrate(context, this);
            ProcessModelDataPropertyMigrator.Migrate(context, this);
            ProcessComponentsPropertyMigrator.Migrate(context, this);
            ProcessFaceComponentsPropertyMigrator.Migrate(context, this);
            Melmedex.ExternalModel.Core.DataModel.ExternalModelOutputFileDataMigrator.Migrate(context, this);
        }

        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            // Each loaded container is re-keyed with the add-in's key so that later lookups under
            // that key find it.
            context.ReKeyContainer(reference, ExternalLoadConstants.MagicKey);
        }

        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // The prefix test ignores case, so any container type starting with the add-in's type
            // name is kept per design point and all others are stored with the file.
            if(containerType.StartsWith("Melmedex.ExternalLoad.Core.Addin", StringComparison.OrdinalIgnoreCase))
            {
                return PersistenceScope.DesignPoint;
            }
            else
            {
                return PersistenceScope.File;
            }
        }

        /// <summary>
        /// This add-in writes nothing of its own to the storage object when loading or saving; its
        /// data lives in containers.
        /// </summary>
        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
        {
            
        }

        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
            
        }

        /// <summary>
        /// Static, so it is shared by all instances and stays null until Load has processed the
        /// templates file.
        /// </summary>
        private static TemplatesData templatesData;
        FrameworkEventHandler frameworkEventHandler;
        DesignPointFileRemapObserver obs;

        internal static string GetQuickHelpId(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, Melmedex.ProjectSchematic.State state)
        {
            // Before Load has set the templates, or if loading them gave null, there is no quick
            // help id and an empty string is returned.
            if (templatesData != null)
            {
                // The help id is chosen by the container's base name together with the cell state.
                return templatesData.GetQuickHelpId(container.BaseName, state);
            }

            return string.Empty;
        }

        internal static string GetExternalLoadDataFile(IFullContext context, DataContainerReference container, string fileName)
        {
            var dir = GetAddinWorkingDirectory(context, container);
            

            // Joins the container's working directory and the file name with the platform
            // separator; for a directory "work" and the name "out.xml" on Windows the result is
            // "work\out.xml".
            var directoryFile = dir + Path.DirectorySeparatorChar + fileName;
            
            return directoryFile;
        }
        
        internal static void RegisterFileTypes(AddinLoadContext context)
        {
           
            // Each registration gives a template name, a localised display name and the file
            // extensions that map to it, with the other arguments left null.
            context.FileTypeRepository.RegisterFileTypeTemplate("TextFileType", null, Melmedex.Core.Locale.Message.Format("Text File"), null, null,
                new[] { "txt" });
            context.FileTypeRepository.RegisterFileTypeTemplate("CSVFileType", null, Melmedex.Core.Locale.Message.Format("CSV File"), null, null,
                new[] { "csv" });

            context.FileTypeRepository.RegisterFileTypeTemplate("CDBFileType", null, Melmedex.Core.Locale.Message.Format("MAPDL CDB File"), null, null,
                new[] { "cdb" });
            context.FileTypeRepository.RegisterFileTypeTemplate("AXDTFileType", null, Melmedex.Core.Locale.Message.Format("AXDT File"), null, null,
                new[] { "axdt" });
            
            context.FileTypeRepository.RegisterFileTypeTemplate("ANFFileType", null, Melmedex.Core.Locale.Message.Format("PRIREZA ANF File"), null, null,
                new[] { "anf" });

            context.FileTypeRepository.RegisterFileTypeTemplate("BRDFileType", null, Melmedex.Core.Locale.Message.Format("Cadence BRD File"), null, null,
                new[] { "brd" });

            context.FileTypeRepository.RegisterFileTypeTemplate("MCMFileType", null, Melmedex.Core.Locale.Message.Format("Cadence MCM File"), null, null,
                new[] { "mcm" });

            context.FileTypeRepository.RegisterFileTypeTemplate("SIPFileType", null, Melmedex.Core.Locale.Message.Format("Cadence SIP File"), null, null,
                new[] { "sip" });

            // The extension is registered in upper case as written here.
            context.FileTypeRepository.RegisterFileTypeTemplate("TGZFileType", null, Melmedex.Core.Locale.Message.Format("ODB++ TGZ File"), null, null,
                new[] { "TGZ" });


            context.FileTypeRepository.RegisterFileTypeTemplate("BOOLFileType", null, Melmedex.Core.Locale.Message.Format("Icepak BOOL File"), null, null,
                new[] { "bool" });
            context.FileTypeRepository.RegisterFileTypeTemplate("CONDFileType", null, Melmedex.Core.Locale.Message.Format("Icepak COND File"), null, null,
                new[] { "cond" });

            context.FileTypeRepository.RegisterFileTypeTemplate("ICEMCFDMeshFileType", null, Melmedex.Core.Locale.Message.Format("ICEM CFD Mesh File"), null, null,
                new[] { "uns" });

            context.FileTypeRepository.RegisterFileTypeTemplate("FluentMeshFileType", null, Melmedex.Core.Locale.Message.Format("Fluent Mesh File"), null, null, new[] { "msh" });
            context.FileTypeRepository.RegisterFileTypeTemplate("FluentCaseFileType", null, Melmedex.Core.Locale.Message.Format("Fluent Case File"), null, null,
                new[] { "cas" });

            context.FileTypeRepository.RegisterFileTypeTemplate("NastranBulkDataFileType", null, Melmedex.Core.Locale.Message.Format("Nastran Bulk Data File"), null, null,
                new[] { "bdf" });
            context.FileTypeRepository.RegisterFileTypeTemplate("NastranDataFileType", null, Melmedex.Core.Locale.Message.Format("Nastran Data File"), null, null,
                new[] { "dat" });
            context.FileTypeRepository.RegisterFileTypeTemplate("NastranFileType", null, Melmedex.Core.Locale.Message.Format("Nastran File"), null, null,
                new[] { "nas" });

            context.FileTypeRepository.RegisterFileTypeTemplate("AbaqusInputFileType", null, Melmedex.Core.Locale.Message.Format("Abaqus Input File"), null, null, new[] { "inp" });
            context.FileTypeRepository.RegisterFileTypeTemplate("AbaqusIncludeFileType", null, Melmedex.Core.Locale.Message.Format("Abaqus Include File"), null, null,
                new[] { "inc" });
            context.FileTypeRepository.RegisterFileTypeTemplate("InfoFileType", null, Melmedex.Core.Locale.Message.Format("INFO File"), null, null, new[] { "info" });

            context.FileTypeRepository.RegisterFileTypeTemplate("LSDYNAInputFileType", null, Melmedex.Core.Locale.Message.Format("LS-DYNA Input File"), null, null, new[] { "k" });
            
            context.FileTypeRepository.RegisterFileTypeTemplate("FECDBType", null, Melmedex.Core.Locale.Message.Format("FE Output File"), null, null, new[] { "fecdb" });
            
            // Registered with no extensions, so no file name suffix maps to this type.
            context.FileTypeRepository.RegisterFileTypeTemplate("ExternalLoadFileType", null, Melmedex.Core.Locale.Message.Format("External Data File"), null, null, new string[0]);
            // This is the type name that GetOutputFileTypeReference looks up, and it maps to the
            // "xml" extension.
            context.FileTypeRepository.RegisterFileTypeTemplate("ExternalLoadOuputXmlFileType", null, Melmedex.Core.Locale.Message.Format("External Data output File"), null, null, new[]{"xml"});    
        }

        private static void AddTransferSpecificData(AddinLoadContext context)
        {
            // Each branch moves on to the next template once it matches, so both setup templates
            // are given a transfer in the same pass.
            foreach (var template in context.TemplateRepository.ComponentTemplates)
            {
                if (template.Name == "ExternalLoadSetupCellTemplate")
                {
                    // The transfer lists "ExternalDataCdbOutputProvider" as its provider and is
                    // then made the template's default transfer under the same localised name.
                    template.AddTransferComponent(ExternalLoadConstants.ExternalDataToModelForCdbTransfer,
                        Melmedex.Core.Locale.Message.Format("Data Mapping Data"), new[]
                        {
                            "ExternalDataCdbOutputProvider"
                        }, null);
                    template.SetDefaultTransferName(Melmedex.Core.Locale.Message.Format("Data Mapping Data"));

                    continue;
                }
                    
                if (template.Name == "ExternalModelSetupCellTemplate")
                {
                    // The model setup template gets its own transfer id and the
                    // "ExternalModelOutputProvider" provider, again set as the default transfer.
                    template.AddTransferComponent(ExternalLoadConstants.ExternalModelToModelCdbTransfer,
                        Melmedex.Core.Locale.Message.Format("Model Creation Data"), new[] { "ExternalModelOutputProvider" }, 
                        null);
                    template.SetDefaultTransferName(Melmedex.Core.Locale.Message.Format("Model Creation Data"));
                    continue;
                }
            }
        }
    }
}
