using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference.Queries;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;


namespace Melmedex.Simulation.Core
{
    #region Melmedex.Simulation.Core.Addin

    // -----------------------------------------------------------------------
    /// <summary>
    /// The class inherits from the Melmedex.Core.Addins.IAddin interface. This is
    /// a required interface for all the Apps in the Workbench.
    /// This is the main class of the addin where endpoints get registered, dockable
    /// windows are added, preferences are set etc.
    /// All actions that needs to be done as the addin gets loaded into memory, such as
    /// viewer registration, schematic registration, context menu registration, should
    /// go through the 0overridden method Load().
    /// Second most important methode of this class is the Save(). Whenever Workbench
    /// persists itself to disk, it will drive this overridden method Save(). Any data that 
    /// the App needs to store across multiple sessions needs to be set in the XmlNode that gets
    /// returned in this method.
    /// </summary>
    // -----------------------------------------------------------------------
    public partial class Addin : PersistableAddinBase
    {
        #region Public Interface

        /// <summary>
        /// The repository objects
        /// </summary>
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            // Delegates to CreateDataContainer, so any type string it does not recognize gets
            // whatever that helper returns for an unknown type.
            return CreateDataContainer(typeToCreate);
        }

        #endregion

        #region Private Helper Functions

        // -----------------------------------------------------------------------
        /// <summary>
        /// Function to register dynamically generated component templates, for
        /// standalone mechanical model
        /// </summary>
        /// <param name="context">The AddinLoadContext instance</param>
        // -----------------------------------------------------------------------
        private void CreateStandAloneComponentTemplates(AddinLoadContext context)
        {
            // Each list is one alternative set of inputs that the template will accept. The number
            // with each type is the count required of that type.
            List<RequiredInput> transferDataRequired = new List<RequiredInput>() { new RequiredInput("EnhancedModelData", 1) };
            List<RequiredInput> transferDataRequired1 = new List<RequiredInput>() { new RequiredInput("MechanicalModel", 1) };
            List<RequiredInput> transferDataRequired2 = new List<RequiredInput>()
            {
                new RequiredInput("EnhancedModelData", 1),
                new RequiredInput("MechanicalModel", 1)
            };
            // This empty set lets the component be created with no upstream input at all.
            List<RequiredInput> transferDataRequired3 = new List<RequiredInput>() { };
            List<string> outputList = new List<string>() { "EnhancedMechanicalModel" };

            // The required-input alternatives are passed in the order both inputs, enhanced data
            // only, mechanical model only, then none. If the order matters to the repository,
            // reordering the array changes which combination is tried first.
            IComponentTemplate standAloneEMCellTemplate = context.TemplateRepository.AddComponentTemplate("SimulationEnhancedModelCellTemplate")
               .SetComponentTypeAbbreviation("Section Data")
               .SetCreatingCommand(typeof(CreateEnhancedModelContainer))
               .SetComponentStatusQuery(typeof(Queries.GetState))
               .SetDataSourceListChangedCommand(typeof(EnhancedModelSourcesChanged))
               .SetOutputTypes(outputList)
               .SetCanUseTransferDataQuery(typeof(EnhancedModelCanUseTransferData))
               .SetUpdateCommand((typeof(UpdateEnhancedModel)))
               .SetRefreshCommand((typeof(RefreshEnhancedModel)))
               .SetIsShareable(true)
               .SetIsReplaceable(false)
               .SetComponentImageName("MultipleLayer")
               .SetDisplayName("Section Data")
               .SetRequiredInputTypes(new[] { transferDataRequired2, transferDataRequired, transferDataRequired1, transferDataRequired3 });
        }

        #endregion

        #region Private Event Handlers

        #region Preference Change Event Handler

        void prefHandler_PreferencesChanged(object sender, PreferencesChangedEventArgs args)
        {
            // Every simulation model container in the project is visited, including ones whose
            // editor is not running. Only running connections receive the preferences.
            List<DataContainerReference> allSimulationModelContainer = args.Context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel").ToList();
            IEnumerable<DataReference> allSimulationModelConnection = null;
            DataReference mechModelConnection = null;
            SimulationConnection simConnection = null;

            foreach (DataContainerReference dataContainerRef in allSimulationModelContainer)
            {
                allSimulationModelConnection = ProjectSchematicHelper.GetDataReferencesByType(args.Context, dataContainerRef, "SimulationConnection");

                // This takes the first connection reference, or null when the container has no
                // SimulationConnection.
                mechModelConnection = allSimulationModelConnection.TryFirst();

                // The two-argument overload throws InvalidOperationException when the reference is
                // null, so a container without a connection is skipped.
                if (mechModelConnection == null)
                {
                    continue;
                }
                simConnection = GetSimulationConnectionObject(args.Context, mechModelConnection);

                // TryBind may return null, so IsRunning is called only on a bound connection.
                if (simConnection != null && simConnection.IsRunning())
                {
                    // The cast assumes WB1Preferences is a Dictionary<string, object>. Any other
                    // type throws InvalidCastException.
                    PreferenceHelper.UpdatePreferences(args.Context, mechModelConnection, (Dictionary<string, object>)args.WB1Preferences);
                }
            }

            // This runs after the loop, so the beta-options flag is refreshed only if every
            // container was processed without throwing. The cast requires the preference to come
            // back as a boxed bool.
            Addin.StaticHelper.ShowBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait(args.Context, "ShowBetaOptions");
        }

        #endregion Preference Change Event Handler

        #endregion

        #region Private Data Reference Helpers

        // -----------------------------------------------------------------------
        /// <summary>
        /// Retrieves the simulation file data reference
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <returns>The simulation file's data reference</returns>
        // -----------------------------------------------------------------------
        public static Melmedex.Core.DataModel.DataReference GetSimFileRef(IProtectedContext context)
        {
            // The file type reference is looked up once and cached in a static field for the life
            // of the process. Later calls ignore the context that is passed in.
            if (StaticHelper._dsdbRef == null)
            {
                // If the query returns null, the cache stays empty and the lookup is repeated on
                // the next call.
                StaticHelper._dsdbRef = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(
                    context, "MechanicalFileType");
            }

            return StaticHelper._dsdbRef;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Retrieves the simulation mesh file data reference
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <returns>The simulation mesh file data reference</returns>
        // -----------------------------------------------------------------------
        public static Melmedex.Core.DataModel.DataReference GetSimMeshFileRef(IProtectedContext context)
        {
            // Unlike the sibling getters, this one is not cached and queries the repository on
            // every call.
            return Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(
                    context, "StandardMeshFileType");
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Retrieves the external load file data reference
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <returns>The external load file data reference</returns>
        // -----------------------------------------------------------------------
        public static Melmedex.Core.DataModel.DataReference GetExternalLoadFileRef(IProtectedContext context)
        {
            // This is the same lazy static cache pattern as GetSimFileRef. A null result is not
            // cached.
            if (StaticHelper._externalLoadRef == null)
            {
                StaticHelper._externalLoadRef = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(
                    context, "ExternalLoadFileType");
            }

            return StaticHelper._externalLoadRef;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Retrieves the design assessment definition file data reference
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <returns>The design assessment definition file's data reference</returns>
        // -----------------------------------------------------------------------
        public static Melmedex.Core.DataModel.DataReference GetDesignAssessmentFileRef(IProtectedContext context)
        {
            // The file type key spelling "Defintion" must match the name registered in
            // RegisterFileTypes exactly, or the lookup finds nothing.
            if (StaticHelper._designAssessmentFileRef == null)
            {
                StaticHelper._designAssessmentFileRef = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(
                    context, "DesignAssessmentDefintionFileType");
            }

            return StaticHelper._designAssessmentFileRef;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Retrieves the cad file data reference
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <returns>The cad file's data reference</returns>
        // -----------------------------------------------------------------------
        public static Melmedex.Core.DataModel.DataReference GetCadFileRef(IFullContext context)
        {
            // This getter takes a full context rather than a protected one, but it caches into the
            // same kind of static field.
            if (StaticHelper._cadFileRef == null)
            {
                StaticHelper._cadFileRef = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(
                    context, "GeometryFileType");
            }

            return StaticHelper._cadFileRef;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// The method returns the Simulation Connection object for the specified arguments.
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <param name="systemRef">System data reference to the system in the project that uses the Mechanical Model container.</param>
        /// <param name="container">The Mechanical Model system container</param>
        /// <returns>The SimulationConnection Object, if found.</returns>
        // -----------------------------------------------------------------------
        public static SimulationConnection GetSimulationConnectionObject(IQueryContext context, DataReference systemRef, DataContainerReference container)
        {
            // Returns null rather than throwing when no connection reference exists. This differs
            // from the two-argument overload, which throws on a null reference.
            DataReference connectionRef = GetSimulationConnectionReference(context, systemRef, container);

            if (connectionRef != null)
            {
                return GetSimulationConnectionObject(context, connectionRef);
            }

            return null;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// The method returns the simulation connection object for the specified data reference.
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <param name="connectionRef">Connection data reference in the project.</param>
        /// <returns>The SimulationConnection Object, if found.</returns>
        // -----------------------------------------------------------------------
        public static SimulationConnection GetSimulationConnectionObject(IQueryContext context, DataReference connectionRef)
        {
            // A null reference is treated as a caller error and throws. Callers that may lack a
            // connection should check first, as the overloads above and below do.
            if (null == connectionRef)
            {
                throw new InvalidOperationException(Message.Format("Invalid addin collections manager data reference."));
            }

            // TryBind may yield null when the reference does not bind to a SimulationConnection,
            // so callers must still null-check the result.
            SimulationConnection connectionObject = DataModelHelper.TryBind<SimulationConnection>(context, connectionRef);

            return connectionObject;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// The method returns the Simulation Connection object for the specified arguments.
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <param name="container">The Mechanical Model system container</param>
        /// <returns>The SimulationConnection Object, if found.</returns>
        // -----------------------------------------------------------------------
        public static SimulationConnection GetSimulationConnectionObject(IProtectedContext context, DataContainerReference container)
        {
            // The simulation model container is found by walking the data sources of the given
            // container. A container with no such upstream source yields null.
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

            DataContainerReference simModelContainer = dataSourceHelper.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationModel");
            if (simModelContainer != null)
            {
                // Only the first entity of type SimulationConnection is used.
                DataReference connectionRef = dataSourceHelper.GetEntity(simModelContainer, "SimulationConnection");

                if (connectionRef != null)
                {
                    return GetSimulationConnectionObject(context, connectionRef);
                }
            }

            return null;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// The method returns the Simulation Connection reference for the specified arguments.
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <param name="systemRef">The data reference of the system that references the mechanical model container. Could also be the mechanical model data reference.</param>
        /// <param name="container">The Mechanical Model system container</param>
        /// <returns>The Reference to the Simulation Connection Data Model Object, if found.</returns>
        // -----------------------------------------------------------------------
        public static DataReference GetSimulationConnectionReference(IQueryContext context, DataReference systemRef, DataContainerReference container)
        {
            DataContainerReference mechanicalModelContainer = null;
            // If the container is itself a simulation model, it is used directly. Otherwise the
            // project hierarchy is searched starting from systemRef, so systemRef must then be
            // non-null and meaningful.
            if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                mechanicalModelContainer = container;
            }
            else
            {
                mechanicalModelContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, systemRef);
            }

            if (mechanicalModelContainer != null)
            {
                IEnumerable<DataReference> dataReferences = null;
                // Data references are read under the container's read lock. The lock is released
                // before the enumerable is consumed, so a lazily evaluated sequence would be
                // enumerated outside the lock.
                using (context.ContainerReadLock(mechanicalModelContainer))
                {
                    dataReferences = context.Project.GetDataReferencesByType(mechanicalModelContainer, "SimulationConnection");
                }

                if (null != dataReferences)
                {
                    // Yields the first connection, or null when there are none.
                    return dataReferences.TryFirst();
                }
            }

            return null;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Gets the Simulation Event Handlers based on the container reference.
        /// </summary>
        /// <param name="modelContainer">Mechanical Model system container</param>
        /// <returns>Simulation event handlers for the MechanicalModel container. Returns null if no running connection is found.</returns>
        // -----------------------------------------------------------------------
        public static SimulationEventHandlers GetSimulationEventHandlers(DataContainerReference modelContainer)
        {
            // Uses the ambient command context, so this must be called where CurrentContext is
            // available as a command context.
            SimulationConnection simulationConnection = GetSimulationConnectionObject(Melmedex.Core.Commands.CurrentContext.AsCommandContext, modelContainer);

            // Event handlers are returned only for a connection whose editor process is running. A
            // stopped connection is reported the same as a missing one.
            if (null != simulationConnection && simulationConnection.IsRunning())
            {
                return simulationConnection.ApplicationToAddinEventHandlers;
            }

            return null;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified data container reference is
        /// a mechanical model container.
        /// </summary>
        /// <param name="context">The execution context</param>
        /// <param name="dcRef">The data container reference</param>
        /// <returns>true if the container is a mechanical model</returns>
        // -----------------------------------------------------------------------
        public static bool IsMechanicalModel(IProtectedContext context, DataContainerReference dcRef)
        {
            // Returns false rather than throwing when the container has no system-type object
            // under the key, or holds something other than a DataObjectContainer.
            DataObjectContainer systemTypeContainer = context.Project.GetContainerObject(dcRef, SimulationStringConstants.szMagicKey) as DataObjectContainer;
            if (null == systemTypeContainer)
            {
                return false;
            }
            SystemTypeObject systemTypeObject = GetDataObject<SystemTypeObject>(systemTypeContainer);
            if (null == systemTypeObject)
            {
                return false;
            }

            return IsMechanicalModel(systemTypeObject);
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified system type object is
        /// a mechanical model.
        /// </summary>
        /// <param name="systemTypeObject">The system type object of a System</param>
        /// <returns>true if the system is a mechanical model</returns>
        // -----------------------------------------------------------------------
        public static bool IsMechanicalModel(SystemTypeObject systemTypeObject)
        {
            bool isMechanicalModel = false;

            // The analysis type must be registered as a simulation analysis type and must also
            // equal "Mechanical" exactly. For example, AnalysisType "Mechanical" with PhysicsType
            // "Any" and SolverType "Any" returns true, but a SolverType of "ACP" returns false.
            if (!string.IsNullOrEmpty(systemTypeObject.AnalysisType) && Melmedex.Simulation.Core.Addin.IsSimulationAnalysisType(systemTypeObject.AnalysisType))
            {
                // All comparisons are ordinal and case-sensitive string equality.
                if (systemTypeObject.AnalysisType == "Mechanical" && systemTypeObject.PhysicsType == "Any"
                    && systemTypeObject.SolverType == "Any")
                {
                        isMechanicalModel = true;
                }
            }
            return isMechanicalModel;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified system type properties dictionary is
        /// a mechanical model.
        /// </summary>
        /// <param name="AllSystemProperties">The system type properties of a System</param>
        /// <returns>true if the system is a mechanical model</returns>
        // -----------------------------------------------------------------------
        public static bool IsMechanicalModel(Dictionary<string, List<string>> AllSystemProperties)
        {
            bool isMechanicalModel = false;

            string analysisType = GetAnalysisType(AllSystemProperties);
            string physicsType = GetPhysicsType(AllSystemProperties);
            string solverType = GetSolverType(AllSystemProperties);

            // This overload uses the same rule as the SystemTypeObject overload, with the three
            // values read from the property dictionary instead.
            if (!string.IsNullOrEmpty(analysisType) && Melmedex.Simulation.Core.Addin.IsSimulationAnalysisType(analysisType))
            {
                if (analysisType == "Mechanical" 
                    && physicsType == "Any"
                    && solverType == "Any")

                {
                    isMechanicalModel = true;
                }
            }
            return isMechanicalModel;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified system type properties dictionary is
        /// an ACP model.
        /// </summary>
        /// <param name="AllSystemProperties">The system type properties of a System</param>
        /// <returns>true if the system is an ACP model</returns>
        // -----------------------------------------------------------------------
        public static bool IsACPSystem(Dictionary<string, List<string>> AllSystemProperties)
        {
            bool isMechanicalModel = false;

            string analysisType = GetAnalysisType(AllSystemProperties);
            string physicsType = GetPhysicsType(AllSystemProperties);
            string solverType = GetSolverType(AllSystemProperties);

            // This differs from IsMechanicalModel only in the physics and solver values it
            // expects, "AnyACP" and "ACP".
            if (!string.IsNullOrEmpty(analysisType) && Melmedex.Simulation.Core.Addin.IsSimulationAnalysisType(analysisType))
            {
                if (analysisType == "Mechanical"
                    && physicsType == "AnyACP"
                    && solverType == "ACP")

                {
                    isMechanicalModel = true;
                }
            }
            return isMechanicalModel;
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified analysis type belongs to a registered
        /// analysis system or to the Mechanical Model component system.
        /// </summary>
        /// <param name="type">The analysis type</param>
        /// <returns>true if the type is a simulation analysis type</returns>
        // -----------------------------------------------------------------------
        public static bool IsSimulationAnalysisType(string type)
        {
            // "Any" is a wildcard and is never treated as a concrete analysis type. An empty or
            // null type is also rejected.
            if (String.IsNullOrEmpty(type) || type == "Any")
            {
                return false;
            }
            // Reads the static system list filled at load time. Calling this before that list is
            // populated, or after it is cleared, would fail or return false.
            foreach (TemplatesLoader.SystemClass system in Addin.StaticHelper._systemHandler.Systems)
            {
                if (system.ToolboxGroup.Equals("Analysis Systems") && system.AnalysisTypeString.Equals(type))
                {
                    return true;
                }
                // Component systems count only when the caption is exactly "Mechanical Model", so
                // other component systems with the same analysis type are excluded.
                if (system.ToolboxGroup.Equals("Component Systems") && system.Caption.Equals("Mechanical Model") && system.AnalysisTypeString.Equals(type))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Private Static Methods

        // -----------------------------------------------------------------------
        /// <summary>
        /// This method uses the app Context to close all of the app Task windows.
        /// </summary>
        /// <param name="context">The Protected Context.</param>
        // -----------------------------------------------------------------------
        static internal void CloseAllSimulationWindows(IProtectedContext context)
        {
            // Any exception is traced and swallowed, so one failing editor close stops the
            // remaining closes without propagating the failure to the caller.
            try
            {
                if (context != null)
                {
                    foreach (var container in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
                    {
                        var dataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalModel");
                        foreach (var dataReference in dataReferences)
                        {
                            // The editor is closed by data container, once for each
                            // MechanicalModel reference found in each simulation model container.
                            ExternalProcessHandlers.CloseSimulationEditor(context, dataReference.Container);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        // -----------------------------------------------------------------------
        /// <summary>
        /// This method returns true if the simulation connection object is to be started in the read only mode.
        /// Is used in the New and Open scenarios, in which read only mode is enabled.
        /// Additional conditions can be required for the edit read only scenarios, in which read only mode is enabled.
        /// </summary>
        /// <param name="simulationStartMode">The Invocation mode.</param>
        /// <param name="startAsReadOnly">The boolean indicating if the locking is to be bypassed.</param>
        /// <param name="isHidden">Indicates if the solver is to be displayed.</param>
        /// <returns>True if the simulationconnection is to be started in read only mode.</returns>
        // -----------------------------------------------------------------------
        public static bool IsReadOnlyMode(SimulationStartMode simulationStartMode, bool startAsReadOnly, bool isHidden)
        {
            // Read-only mode needs all three conditions: READONLY start mode, startAsReadOnly set,
            // and not hidden. A hidden read-only start returns false.
            if (simulationStartMode == SimulationStartMode.READONLY)
            {
                // Once a session is opened show it, unless explicitly hidden.
                if (startAsReadOnly && !isHidden)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the Does'nt have valid license error message.
        /// </summary>
        /// <returns></returns>
        internal static string GetDoesntHaveValidLicenseErrorMessage()
        {
            StringBuilder builder = new StringBuilder(Message.Format("The Mechanical editor does not have a valid license."));
            builder.Append(" ");
            // The message includes the validator's log directory path so the user can find the
            // license details.
            builder.Append(Message.Format("Please refer the following directory for more information: {0}.", Melmedex.Core.Components.Validation.Validator.GetLogDirectoryPath()));
            return builder.ToString();
        }

        /// <summary>
        /// Gets the Does'nt have valid license error message simplified for WBBase.
        /// </summary>
        /// <returns></returns>
        internal static string GetDoesntHaveValidLicenseErrorMessageSimple()
        {
            // This is the same first sentence as the full message, without the log directory.
            StringBuilder builder = new StringBuilder(Message.Format("The Mechanical editor does not have a valid license."));
            return builder.ToString();
        }

        #endregion

        #region Private Methods

        // -----------------------------------------------------------------------
        /// <summary>
        /// Function to register file types supported by simulation
        /// </summary>
        /// <param name="context">The AddinLoadContext instance</param>
        // -----------------------------------------------------------------------
        private static void RegisterFileTypes(AddinLoadContext context)
        {
            // Only this type supplies "mechanical" in the fourth argument, the slot where the
            // others pass null.
            context.FileTypeRepository.RegisterFileTypeTemplate("MechanicalFileType",
                                null, Message.Format("Mechanical Database File"),
                                "mechanical", null,
                                new string[] { "mechdb" });

            // Only this type has an import command, so files with these extensions can be imported
            // through ImportLegacyDatabase.
            context.FileTypeRepository.RegisterFileTypeTemplate("LegacyMechanicalFileType",
                null, Message.Format("Importable Mechanical File"), null, typeof(ImportLegacyDatabase),
                new string[] { "dsdb", "mechdat" });

            // No import command is supplied, so this type cannot be imported from the project file
            // table.
            context.FileTypeRepository.RegisterFileTypeTemplate(
                "MechanicalTransferFileType",
                null, Message.Format("Mechanical Data Transfer File"), null,
                null, // No User command to Import from Project File Table UI
                new string[] { "mtf" });

            context.FileTypeRepository.RegisterFileTypeTemplate("ExternalLoadFileType",
                null, Message.Format("External Load File"), null, null,
                new string[] { "res" });

            // "cdb" and "anf" are also registered under MelmedexMeshFileType and ANFFileType
            // below. Several types share extensions, and "xml" is used by four of them.
            context.FileTypeRepository.RegisterFileTypeTemplate("MELMEDEXFileType",
                null, Message.Format("MELMEDEX Input File"),
                null, null,
                new string[] { "inp", "dat", "cdb", "mac", "anf", "inc" });

            context.FileTypeRepository.RegisterFileTypeTemplate("MelmedexResultFileType",
                null, Message.Format("MELMEDEX Result File"),
                null, null,
                new string[] { "rst" });

            context.FileTypeRepository.RegisterFileTypeTemplate("StandardMeshFileType",
                null, Message.Format("ACMO Mesh File"),
                null, null,
                new string[] { "acmo" });

            context.FileTypeRepository.RegisterFileTypeTemplate("StandardPartManagerFileType",
                null, Message.Format("PM Database File"),
                null, null,
                new string[] { "pmdb" });

            context.FileTypeRepository.RegisterFileTypeTemplate("FluentMeshFileType",
                null, Message.Format("Fluent Mesh File"),
                null, null,
                new string[] { "msh" });

            context.FileTypeRepository.RegisterFileTypeTemplate("IcemMeshFileType",
                    null, Message.Format("ICEM CFD Mesh File"),
                    null, null,
                    new string[] { "uns" });

            context.FileTypeRepository.RegisterFileTypeTemplate("MelmedexMeshFileType",
                null, Message.Format("MELMEDEX Mesh File"),
                null, null,
                new string[] { "cdb" });

            context.FileTypeRepository.RegisterFileTypeTemplate("CAERepresentationFileType",
                null, Message.Format("CAERep File"),
                null, null,
                new string[] { "xml" });

            context.FileTypeRepository.RegisterFileTypeTemplate("CMDBMeshFileType",
                null, Message.Format("CFX Mesh File"),
                null, null,
                new string[] { "cmdb" });

            context.FileTypeRepository.RegisterFileTypeTemplate("POLYFLOWMeshFileType",
                null, Message.Format("POLYFLOW Mesh File"),
                null, null,
                new string[] { "poly" });

            // This key spelling must stay identical to the one used in GetDesignAssessmentFileRef.
            context.FileTypeRepository.RegisterFileTypeTemplate("DesignAssessmentDefintionFileType",
                    null, Message.Format("Design Assessment Attribute Definition File"),
                    null, null,
                    new string[] { "xml" });

            context.FileTypeRepository.RegisterFileTypeTemplate("RBDInputFileType",
                null, Message.Format("RBD Input File"),
                null, null,
                new string[] { "mbd" });

            context.FileTypeRepository.RegisterFileTypeTemplate("ANSYSHDF5ModelFileType",
                null, Message.Format("HDF5 Mesh File"),
                null, null,
                new string[] { "h5" });

            context.FileTypeRepository.RegisterFileTypeTemplate("LayeredSectionData",
                null, Message.Format("External Layered Section Data"),
                null, null,
                new string[] { "def" });

            context.FileTypeRepository.RegisterFileTypeTemplate("AXDTFileType",
                null, Message.Format("AXDT File"),
                null, null,
                new string[] { "axdt" });

            context.FileTypeRepository.RegisterFileTypeTemplate("MappingFileType",
                null, Message.Format("ACP Mapping File"),
                null, null,
                new string[] { "mapping" });

            context.FileTypeRepository.RegisterFileTypeTemplate("MelmedexMeshMetaDataFileType",
                null, Message.Format("MELMEDEX Mesh Metadata File"),
                null, null,
                new string[] { "xml" });

            context.FileTypeRepository.RegisterFileTypeTemplate("TextFileType",
                null, Message.Format("Text File"),
                null, null,
                new string[] { "txt" });

            // Unlike the other keys, this one contains spaces. Lookups must use the exact same
            // string.
            context.FileTypeRepository.RegisterFileTypeTemplate("External Model output File Type",
                 null, Message.Format("External Data output File"),
                 null, null,
                 new string[] { "xml" });

            context.FileTypeRepository.RegisterFileTypeTemplate("ANFFileType",
                null, Message.Format("PRIREZA ANF File"),
                null, null,
                new string[] { "anf" });

            context.FileTypeRepository.RegisterFileTypeTemplate("BRDFileType",
                null, Message.Format("Cadence BRD File"),
                null, null,
                new string[] { "brd" });

            context.FileTypeRepository.RegisterFileTypeTemplate("MCMFileType",
                null, Message.Format("Cadence MCM File"),
                null, null,
                new string[] { "mcm" });

            context.FileTypeRepository.RegisterFileTypeTemplate("SIPFileType",
                null, Message.Format("Cadence SIP File"),
                null, null,
                new string[] { "sip" });

            // This extension is registered in upper case, unlike every other extension here.
            context.FileTypeRepository.RegisterFileTypeTemplate("TGZFileType",
                null, Message.Format("ODB++ TGZ File"),
                null, null,
                new string[] { "TGZ" });

            // The key is spelled "BOOLFieType". Lookups must use this exact spelling.
            context.FileTypeRepository.RegisterFileTypeTemplate("BOOLFieType",
                null, Message.Format("BOOL File"),
                null, null,
                new string[] { "bool" });

            context.FileTypeRepository.RegisterFileTypeTemplate("CONDFileType",
                null, Message.Format("Icepack COND File"),
                null, null,
                new string[] { "cond" });

            context.FileTypeRepository.RegisterFileTypeTemplate("InfoFileType",
                null, Message.Format("INFO File"),
                null, null,
                new string[] { "info" });
        }

        #endregion

        #region IAddin Interface

        // -----------------------------------------------------------------------
        /// <summary>
        /// Method is called when an App gets unloaded from the Workbench.
        /// The only way an App could get unloaded from the Workbench is when
        /// user shuts down the Workbench application or these Apps are unloaded 
        /// from the Settings->Special->AddInLoader sub menu.
        /// This will give the App a chance to unregister itself with registries
        /// from App's Load(~).
        /// </summary>
        /// <param name="context">AddinUnloadContext</param>
        // -----------------------------------------------------------------------
        public override void Unload(AddinUnloadContext context)
        {
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Simulation.Core.Commands: Unload Started");

            try
            {
                // Dropping the observers releases this add-in's references to them. Any
                // unsubscription they need is not done here.
                _systemRenameEventObserver = null;
                _systemReplaceEventObserver = null;

                // The handler is removed with a new delegate instance built from the same static
                // method. Delegate equality makes this match the instance added at load.
                SourceChangedEvent.Instance().ModelAssemblySourceModified -= new SourceChangedEvent.ModelAssemblySourceChangedEventHandler(ModelSourceHelper.ModelAssemblySourceModifiedHandler);

                // If anything before this line throws, the catch skips command unregistration, so
                // commands from this assembly stay registered.
                context.CommandManager.UnregisterAllFromExecutingAssembly();

            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }

            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Simulation.Core.Commands: Unload Finished");
        }

        #endregion IAddin Interface
    }
    #endregion Melmedex.Simulation.Core.Addin
}
