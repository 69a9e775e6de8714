/*
 * Static helpers for the add-in's Mechanical editor: they find a simulation connection from
 * project containers, read system properties, and format update errors. They also decide whether a
 * batch-mode editor may be shut down or closed, and throw when an editor is busy or holds pending
 * results. Shared state lives in StaticHelper fields: the preference handler, the templates data,
 * the export result, the design point handler and a per-design-point message queue dictionary
 * guarded by its own lock. Messages added with AddMechanicalEditorBatchModeMessage stay queued
 * under the active design point until PublishQueuedMechanicalEditorBatchModeExceptions or
 * ClearQueuedMechanicalEditorBatchModeExceptions runs while the same design point is active.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Commands;
using Melviren.Simulation.RemoteItf;
using Melmedex.Utilities;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Concrete implementation of add-in
    /// </summary>
    public partial class Addin : PersistableAddinBase
    {
        #region Public Properties
        /// <summary>
        /// This property allows public access to the preference handler.
        /// </summary>
        public static PreferenceHandler PreferenceHandler
        {
            // Each read goes straight through to the shared StaticHelper field, so callers see
            // whatever handler was last stored there, including null if none was assigned.
            get { return StaticHelper.prefHandler; }
        }

        /// <summary>
        /// This property allows public access to the system templates data.
        /// </summary>
        public static TemplatesLoader.TemplatesData SystemHandler
        {
            // Reads the shared StaticHelper field on every access; nothing is cached in this
            // class.
            get { return StaticHelper. _systemHandler; }
        }

        #endregion

        #region Implementation
        /// <summary>
        /// Keeps the export result only when it carries at least one create-parameter argument. A
        /// null result, or one with an empty list, clears the shared field to null, so later
        /// readers only need a null test rather than checking the list as well.
        /// </summary>
        internal static void HandleParameterDuplicate(WB2ExportDBResult result)
        {
            if (result != null && result.ListCreateParameterArgs.Count > 0)
            {
                StaticHelper._exportDBResult = result;
            }
            else
            {
                StaticHelper._exportDBResult = null;
            }
        }

        /// <summary>
        /// Looks for the connection of the SimulationModel-typed container; bFromSource picks
        /// whether the map's keys or its values are tested.
        /// </summary>
        internal static SimulationConnection GetConnectionObjectFromModel(IFullContext context, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool bFromSource)
        {
            return GetConnectionObject(context, UpstreamContainerMap, "Melmedex.Simulation.Core.Addin:SimulationModel", bFromSource);
        }
        /// <summary>
        /// Same lookup as the model variant, but it matches the SimulationSetup container type.
        /// </summary>
        internal static SimulationConnection GetConnectionObjectFromSetup(IFullContext context, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool bFromSource)
        {
            return GetConnectionObject(context, UpstreamContainerMap, "Melmedex.Simulation.Core.Addin:SimulationSetup", bFromSource);
        }
        /// <summary>
        /// Walks the upstream map and tests one side of each pair: the key when bFromSource is
        /// true, otherwise the value. The first container whose type string equals containerType
        /// exactly supplies the SimulationConnection entity. If several pairs match, the winner
        /// depends on the dictionary's enumeration order. Returns null when no pair matches.
        /// </summary>
        private static SimulationConnection GetConnectionObject(IFullContext context, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, string containerType, bool bFromSource)
        {
            foreach (KeyValuePair<DataContainerReference, DataContainerReference> item in UpstreamContainerMap)
            {
                DataContainerReference modelContainer = null;
                if (bFromSource == true)
                {
                    modelContainer = item.Key;
                }
                else
                {
                    modelContainer = item.Value;
                }
                // The type string is compared in full, so a container of any other type from the
                // same add-in does not match.
                string strModelContainerType = context.Project.GetContainerType(modelContainer);
                if (containerType == strModelContainerType)
                {
                    DataSourceHelper dsHelper = new DataSourceHelper(context);
                    // The connection entity is taken from the same container that matched the
                    // type, and then turned into a live connection object.
                    DataReference connectionRef = dsHelper.GetEntity(modelContainer, "SimulationConnection");
                    return GetSimulationConnectionObject(context, connectionRef);
                }
            }
            return null;
        }

        /// <summary>
        /// "PhysicsType" takes precedence over "Physics", and only the first list element is used.
        /// For example, {"Physics":["Thermal"]} yields "Thermal", while a key with an empty list
        /// counts as absent. Returns an empty string when neither key has a value.
        /// </summary>
        internal static string GetPhysicsType(Dictionary<string, List<string>> AllSystemProperties)
        {
            if (AllSystemProperties.ContainsKey("PhysicsType") && !ListOperations.IsEmpty<string>(AllSystemProperties["PhysicsType"]))
            {
                return AllSystemProperties["PhysicsType"][0];
            }
            else if (AllSystemProperties.ContainsKey("Physics") && !ListOperations.IsEmpty<string>(AllSystemProperties["Physics"]))
            {
                return AllSystemProperties["Physics"][0];
            }
            else return String.Empty;
        }

        /// <summary>
        /// Reads under the container's read lock; returning from inside the using block still
        /// releases the lock. Only the first MechanicalSystemType reference is bound. An empty
        /// string comes back when the container holds no such reference.
        /// </summary>
        internal static string GetPhysicsType(IFullContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                var refSysProperties = ListOperations.TryFirst(context.Project.GetDataReferencesByType(container, "MechanicalSystemType"));
                if (refSysProperties != null)
                {
                    var coreProp = context.Project.Bind<SystemTypeObject>(refSysProperties);
                    return coreProp.PhysicsType;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns the first "AnalysisType" value, or an empty string when the key is missing or
        /// its list is empty; there is no fallback key.
        /// </summary>
        internal static string GetAnalysisType(Dictionary<string, List<string>> AllSystemProperties)
        {
            if (AllSystemProperties.ContainsKey("AnalysisType") && !ListOperations.IsEmpty<string>(AllSystemProperties["AnalysisType"]))
            {
                return AllSystemProperties["AnalysisType"][0];
            }
            else return String.Empty;
        }

        /// <summary>
        /// Binds the first MechanicalSystemType reference under a read lock and returns its
        /// AnalysisType, or an empty string when the container has none.
        /// </summary>
        internal static string GetAnalysisType(IQueryContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                var refSysProperties = ListOperations.TryFirst(context.Project.GetDataReferencesByType(container, "MechanicalSystemType"));
                if (refSysProperties != null)
                {
                    var coreProp = context.Project.Bind<SystemTypeObject>(refSysProperties);
                    return coreProp.AnalysisType;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// "SolverType" wins over "Solver". Only the first element of the matching list is
        /// returned, and an empty string comes back when neither key has a value.
        /// </summary>
        internal static string GetSolverType(Dictionary<string, List<string>> AllSystemProperties)
        {
            // alternate name for FEA physics systems, check if key exists, and return value.
            if (AllSystemProperties.ContainsKey("SolverType") && !ListOperations.IsEmpty<string>(AllSystemProperties["SolverType"]))
            {
                return AllSystemProperties["SolverType"][0];
            }
            // alternate name for other physics systems, check if key exists, and return value.
            else if (AllSystemProperties.ContainsKey("Solver") && !ListOperations.IsEmpty<string>(AllSystemProperties["Solver"]))
            {
                return AllSystemProperties["Solver"][0];
            }
            else return String.Empty;
        }

        /// <summary>
        /// Same lock-and-bind lookup as the other system-type readers, returning the bound object's
        /// SolverType or an empty string.
        /// </summary>
        internal static string GetSolverType(IQueryContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                var refSysProperties = ListOperations.TryFirst(context.Project.GetDataReferencesByType(container, "MechanicalSystemType"));
                if (refSysProperties != null)
                {
                    var coreProp = context.Project.Bind<SystemTypeObject>(refSysProperties);
                    return coreProp.SolverType;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns the first "UniqueSystemDirectoryName" value, or an empty string when the key is
        /// missing or empty.
        /// </summary>
        internal static string GetUniqueSystemDir(Dictionary<string, List<string>> AllSystemProperties)
        {
            if (AllSystemProperties.ContainsKey("UniqueSystemDirectoryName") && !ListOperations.IsEmpty<string>(AllSystemProperties["UniqueSystemDirectoryName"]))
            {
                return AllSystemProperties["UniqueSystemDirectoryName"][0];
            }
            else return String.Empty;
        }

        /// <summary>
        /// Scans every "System" entry of the project schematic's static container and returns the
        /// first system whose Components list holds an entry equal to cell. Returns null when no
        /// system owns it. The cost grows with systems times components.
        /// </summary>
        public static DataReference GetSystemFromCell(IProtectedContext context, DataReference cell)
        {
            var projSch = context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            var systems = ProjectSchematicHelper.GetDataReferencesByType(context, projSch, "System");
            foreach (var system in systems)
            {
                var components = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, system, "Components");
                foreach (var component in components)
                {
                    if (component.Equals(cell))
                    {
                        return system;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds one working path per SimulationResults container, in the order the project
        /// returns them. Each path is the "MECH" add-in directory for the system ID of that
        /// container. This depends on StaticHelper._context having been set, because every lookup
        /// goes through its root context.
        /// </summary>
        private System.Collections.Generic.List<string> GetAddinWorkingPathAfterBasePath()
        {
            var simulResContainers = StaticHelper._context.CommandManager.RootContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults");
            var workingPaths = new System.Collections.Generic.List<string>();
            foreach (var container in simulResContainers)
            {
                var containerCellID = ProjectHierarchyHelpers.GetSystemIDForContainer(StaticHelper._context.CommandManager.RootContext, container);
                string addinWorkingPath = StaticHelper._context.CommandManager.RootContext.Project.FileManager.GetActiveAddinDirectoryPath(containerCellID, "MECH");
                workingPaths.Add(addinWorkingPath);
            }
            return workingPaths;
        }

        /// <summary>
        /// Finds the MechanicalModel entity, then looks for the connection in that entity's own
        /// container, which may differ from containerRef. If the entity, the connection reference
        /// or the connection object is missing, it returns null and starts nothing. Otherwise it
        /// starts the simulation in batch, hidden, license-required, writable mode and returns the
        /// connection.
        /// </summary>
        internal static SimulationConnection StartTheMechanical(DataContainerReference containerRef, IFullContext context, DataSourceHelper dataSourceHelper)
        {
            DataReference refEntity = dataSourceHelper.GetEntity(containerRef, "MechanicalModel");
            if (refEntity == null)
            {
                return null;
            }
            DataReference refConnection = dataSourceHelper.GetEntity(refEntity.Container, "SimulationConnection");
            if (refConnection == null) return null;
            SimulationConnection simulConn = GetSimulationConnectionObject(context, refConnection);
            if (simulConn == null)
            {
                return null;
            }
            ExternalProcessHandlers.StartAndInitializeSimulation(context, refEntity.Container, bIsBatchMode: true, bRequireLicense: true, isHiddenMode: true, startReadOnly: false);
            return simulConn;
        }

        #region Design Point Handling

        internal static bool IsCurrentDesignPointFirstDesignPoint(IFullContext context)
        {
            // True only when the active design point reference compares equal to the base design
            // point reference.
            return ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context)==ParameterManager.Queries.GetBaseDesignPointQuery.InvokeAndWait(context);
        }

        #region MechanicalEditor Message Handling

        internal static void AddMechanicalEditorBatchModeMessage(IFullContext context, string message, MessageLevel level)
        {
            // Messages are grouped by the design point that is active when they are added, so a
            // later publish only sees entries queued under the same design point.
            DataReference designPoint = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context);

            // The lock guards both the dictionary and its queues, because the containment check,
            // the insert and the enqueue must happen as one step.
            lock (StaticHelper._mechanicalEditorMessageQueueLock)
            {
                if (!StaticHelper._mechanicalEditorMessageQueues.ContainsKey(designPoint))
                {
                    // A queue is created lazily the first time a design point adds a message.
                    StaticHelper._mechanicalEditorMessageQueues.Add(designPoint, new Queue<MechanicalEditorMessageInfo>());
                }

                StaticHelper._mechanicalEditorMessageQueues[designPoint].Enqueue(new MechanicalEditorMessageInfo(message, level));
            }
        }

        internal static void PublishQueuedMechanicalEditorBatchModeExceptions(IFullContext context)
        {
            // Drains the active design point's queue in FIFO order. Each message is published
            // under the category that matches its level.
            DataReference designPoint = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context);

            lock (StaticHelper._mechanicalEditorMessageQueueLock)
            {
                if (StaticHelper._mechanicalEditorMessageQueues.ContainsKey(designPoint))
                {
                    // Publishing happens while the lock is held, so a concurrent add waits until
                    // the queue is empty. The emptied queue stays in the dictionary under its key.
                    while (StaticHelper._mechanicalEditorMessageQueues[designPoint].Count != 0)
                    {
                        MechanicalEditorMessageInfo messageInfo = StaticHelper._mechanicalEditorMessageQueues[designPoint].Dequeue();
                    
                        // A message whose level is not Info, Warning or Error is still dequeued,
                        // but it is not published.
                        if (messageInfo.Level == MessageLevel.Info)
                        {
                            ErrorHelper.PublishInfoMessage(messageInfo.Message, "BatchModeApplicationInformation", "MechanicalEditor");
                        }
                        else if (messageInfo.Level == MessageLevel.Warning)
                        {
                            ErrorHelper.PublishWarningMessage(messageInfo.Message, "BatchModeApplicationWarning", "MechanicalEditor");
                        }
                        else if (messageInfo.Level == MessageLevel.Error)
                        {
                            ErrorHelper.PublishErrorMessage(messageInfo.Message, "BatchModeApplicationError", "MechanicalEditor");
                        }
                    }
                }
            }
        }

        internal static void ClearQueuedMechanicalEditorBatchModeExceptions(IFullContext context)
        {
            // Discards the active design point's queued messages without publishing them; the
            // empty queue stays registered.
            DataReference designPoint = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context);

            lock (StaticHelper._mechanicalEditorMessageQueueLock)
            {
                if (StaticHelper._mechanicalEditorMessageQueues.ContainsKey(designPoint))
                {
                    StaticHelper._mechanicalEditorMessageQueues[designPoint].Clear();
                }
            }
        }

        /// <summary>
        /// Builds the message from whatever is available. The system text comes first, then the
        /// cell text, and the container name is the fallback. A design point suffix is added when
        /// the active design point is not the base one. For example, cell "Setup", system "Static",
        /// and a work directory named like "dp3" on a non-base point give "Error updating cell
        /// Setup in system Static for design point 3."
        /// </summary>
        internal static string FormatUpdateErrorMessage(IFullContext context, DataContainerReference container, bool isMechanicalRunningInUIMode)
        {
            // get the system display text
            string systemDisplayText = null;
            DataReference systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, container);
            if (systemReference != null)
            {
                systemDisplayText = DataModelHelper.GetProperty<string>(context, systemReference, "DisplayText");
            }

            // get the design point number
            string designPointNumber = null;
            // designPointNumber stays null for the base design point. UpdateIsInCurrentDesignPoint
            // relies on that null as its only signal.
            bool isCurrentDesignPoint = (ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context) == ParameterManager.Queries.GetBaseDesignPointQuery.InvokeAndWait(context));
            if (!isCurrentDesignPoint)
            {
                // Requires a directory name of at least two characters, since Substring(2) throws
                // on anything shorter.
                designPointNumber = context.Project.FileManager.DesignPointWorkDirectoryName.Substring(2); // strip the two-character prefix
            }

            // get the cell display text
            string cellDisplayText = ProjectHierarchyHelpers.GetCellDisplayText(context, container);

            // format the error message
            string message = null;

            // both cell and system display texts are available
            if (!String.IsNullOrEmpty(systemDisplayText) && !String.IsNullOrEmpty(cellDisplayText))
            {
                // Both texts are non-empty here. The choice between the two templates depends only
                // on whether a design point number was derived.
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    // error updating cell {0} in system {1}.
                    message = Message.Format("Error updating cell {0} in system {1}.", new object[]{ cellDisplayText, systemDisplayText});
                }
                else
                {
                    // error updating cell {0} in system {1} for design point {2}.
                    message = Message.Format("Error updating cell {0} in system {1} for design point {2}.", new object[]{ cellDisplayText, systemDisplayText, designPointNumber});
                }
            }
            // only the system display text is available
            else if (!String.IsNullOrEmpty(systemDisplayText)) 
            {
                // Only the system text is usable; the cell text is null or empty.
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    // error updating system {0}.
                    message = Message.Format("Error updating system {0}.", new object[]{ systemDisplayText});
                }
                else
                {
                    // error updating system {0} for design point {1}.
                    message = Message.Format("Error updating system {0} for design point {1}.", new object[]{ systemDisplayText, designPointNumber});
                }
            }
            // only the cell display text is available
            else if (!String.IsNullOrEmpty(cellDisplayText)) 
            {
                // Only the cell text is usable; the system text is null or empty.
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    // error updating cell {0}.
                    message = Message.Format("Error updating cell {0}.", new object[]{ cellDisplayText});
                }
                else
                {
                    // error updating cell {0} for design point {1}.
                    message = Message.Format("Error updating cell {0} for design point {1}.", new object[]{ cellDisplayText, designPointNumber});
                }
            }
            else
            {
                // With no usable display text, the container's Name stands in as the subject.
                if (UpdateIsInCurrentDesignPoint(designPointNumber))
                {
                    // error updating {0}.
                    message = Message.Format("Error updating {0}.", new object[]{ container.Name});
                }
                else
                {
                    // error updating {0} for design point {1}.
                    message = Message.Format("Error updating {0} for design point {1}.", new object[]{ container.Name, designPointNumber});
                }
            }

            // attach the message about getting more detail from the Mechanical editor (if mechanical is running and current design point)
            if (isMechanicalRunningInUIMode && UpdateIsInCurrentDesignPoint(designPointNumber))
            {
                // View the messages in the Mechanical editor for more details.
                message = message + " " + Message.Format("View the messages in the Mechanical editor for more details.");
            }

            // For the base design point with the editor in UI mode, the text ends with a pointer
            // to the editor's own messages; otherwise it is only the formatted error.
            return message;
        }

        /// <summary>
        /// A null number means the base design point, because FormatUpdateErrorMessage fills the
        /// number only when the active design point differs from the base.
        /// </summary>
        private static Boolean UpdateIsInCurrentDesignPoint(string designPointNumber)
        {
            return designPointNumber == null;
        }

        #endregion

        #region MechanicalEditor Batch Mode Shutdown

        /// <summary>
        /// Convenience overload that passes false for isPreRsmForegroundUpdate, so the
        /// terminability check uses the Default options.
        /// </summary>
        internal static Boolean CanShutdownBatchModeMechanicalEditor(IFullContext context, DataContainerReference container, ReadOnlyCollection<DataContainerReference> remainingDownstreamContainers)
        {
            return CanShutdownBatchModeMechanicalEditor(context, container, remainingDownstreamContainers, false);
        }

        /// <summary>
        /// First requires a terminable editor, using Always options when isPreRsmForegroundUpdate
        /// is set. A non-Fresh container then returns true at once. For a Fresh model container, it
        /// refuses while any downstream setup is neither Fresh nor UpdateFailed. For other Fresh
        /// containers, it refuses while a non-Fresh downstream add-in container shares this
        /// container's source model.
        /// </summary>
        internal static Boolean CanShutdownBatchModeMechanicalEditor(IFullContext context, DataContainerReference container, ReadOnlyCollection<DataContainerReference> remainingDownstreamContainers, Boolean isPreRsmForegroundUpdate)
        {
            // do we have a terminable batch mode editor associated with the container argument?
            MechanicalTerminableBatchModeOptions options = MechanicalTerminableBatchModeOptions.Default;
            if (isPreRsmForegroundUpdate)
            {
                options = MechanicalTerminableBatchModeOptions.Always;
            }
            Boolean result = IsMechanicalEditorInTerminableBatchMode(context, container, options);
            
            // A null downstream list yields false even when the editor is terminable, so callers
            // must supply a list, possibly an empty one, to allow shutdown.
            if (!result || remainingDownstreamContainers == null) return false;

            // next test if we're downstream of a model, is there a setup run?
            if (StateHelper.GetCellState(context, container) != ProjectSchematic.State.Fresh) return result;
            // Reaching this point means the container is Fresh; a non-Fresh container has already
            // returned result, which is true at that step.
            String strContainerType = context.Project.GetContainerType(container);
            if (strContainerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                // The model branch checks the downstream containers that reference Mechanical, not
                // remainingDownstreamContainers.
                foreach (DataContainerReference childContainer in ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(context, container))
                {
                    ProjectSchematic.State cellState = StateHelper.GetCellState(context, childContainer);
                    String containerType = context.Project.GetContainerType(childContainer);
                    if (containerType == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                    {
                        // Example: a setup in UpdateFailed state still allows shutdown, while a
                        // setup in any state other than Fresh or UpdateFailed keeps the editor
                        // alive.
                        if (cellState != ProjectSchematic.State.Fresh && cellState != ProjectSchematic.State.UpdateFailed)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            foreach (DataContainerReference childContainer in remainingDownstreamContainers)
            {
                // The prefix test matches every container type of this add-in, whether model,
                // setup, solution or results.
                Boolean isWac = context.Project.GetContainerType(childContainer).StartsWith("Melmedex.Simulation.Core.Addin");
                ProjectSchematic.State cellState = StateHelper.GetCellState(context, childContainer);
                if (isWac && cellState != ProjectSchematic.State.Fresh)
                {
                    DataContainerReference sourceModelContainerRef1 = dataSourceHelper.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationModel");
                    DataContainerReference sourceModelContainerRef2 = dataSourceHelper.GetSourceContainer(childContainer, "Melmedex.Simulation.Core.Addin:SimulationModel");
                    // When the unfinished child shares the same source model as this container, it
                    // still needs the running editor, so shutdown is refused.
                    if (sourceModelContainerRef2 == sourceModelContainerRef1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Return whether the Mechanical editor is in terminable batch mode.</summary>
        internal static Boolean IsMechanicalEditorInTerminableBatchMode(IFullContext context, DataContainerReference container, MechanicalTerminableBatchModeOptions options = MechanicalTerminableBatchModeOptions.Default)
        {
            // The three option values decide the result. Always means terminable whenever no UI is
            // running. DesignPointsOnly also requires a design point update to be in progress.
            // Default allows termination outside design point updates, or during one once the
            // shared Reset flag is set. A container with no connection entity is never terminable.
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference refConnection = dataSourceHelper.GetEntity(container, "SimulationConnection");

            if (refConnection != null)
            {
                SimulationConnection simulConn = GetSimulationConnectionObject(context, refConnection);

                if (options == MechanicalTerminableBatchModeOptions.Always)
                {
                    return !simulConn.IsRunningUI();
                }
                else if (options == MechanicalTerminableBatchModeOptions.DesignPointsOnly)
                {
                    return !simulConn.IsRunningUI() && simulConn.IsInDesignPointUpdate;
                }
                else
                {
                    if (simulConn != null && simulConn.IsRunning() && simulConn.IsInDesignPointUpdate)
                    {
                        // The process limit is optional; without a value, the Default check never
                        // sets Reset on its own.
                        if (StaticHelper._designPointEvtHandler.MaximumNumberOfDPsWithSingleMechanicalProcess.HasValue)
                        {
                            //Check if max # of DPs has been exceeded and subsequent DPs must start a new instance of Mechanical
                            if (StaticHelper._designPointEvtHandler.NumberOfDPsSinceLastMechanicalProcessRestart >= StaticHelper._designPointEvtHandler.MaximumNumberOfDPsWithSingleMechanicalProcess)
                            {
                                // Reset is shared state and is not cleared here, so it stays true
                                // for later checks until other code resets it.
                                StaticHelper._designPointEvtHandler.Reset = true;
                            }
                        }
                    }
                    return !simulConn.IsRunningUI() && (!simulConn.IsInDesignPointUpdate || StaticHelper._designPointEvtHandler.Reset);
                }
            }
            return false;
        }

        internal static Boolean CanCloseMechanicalEditorForConversionFailure(IFullContext context, DataContainerReference container, MechanicalTerminableBatchModeOptions options)
        {
            // In UI mode the editor may be closed only when no geometry is attached. Outside UI
            // mode it defers to the terminable batch-mode check with the caller's options. It
            // returns false when the container has no connection entity.
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference refConnection = dataSourceHelper.GetEntity(container, "SimulationConnection");

            if (refConnection != null)
            {
                SimulationConnection simulConn = GetSimulationConnectionObject(context, refConnection);
                if (simulConn.IsRunningUI())
                {
                    if (GeometryCurrentlyAttached(context, container))
                    {
                        return false;
                    }
                    return true;
                }
                return IsMechanicalEditorInTerminableBatchMode(context, container, options);
            }

            return false;
        }

        internal static Boolean GeometryCurrentlyAttached(IFullContext context, DataContainerReference container)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference refEntity = dataSourceHelper.GetEntity(container, "MechanicalModel");
            
            // A PrototypeId of -1 is treated as no geometry; a container without a MechanicalModel
            // entity also counts as not attached.
            Boolean hasAttachedGeometry = (refEntity != null) && DataModelHelper.GetProperty<int>(context, refEntity, "PrototypeId") != -1;
            return hasAttachedGeometry;
        }

        /// <summary>
        /// With a null context it does nothing. Containers without a source model are skipped, and
        /// a model shared by several containers is checked once per container.
        /// </summary>
        internal static void ThrowBusyExceptionIfAnyMechanicalEditorBusy(IProtectedContext context, ReadOnlyCollection<DataContainerReference> containers)
        {
            if (context != null)
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                foreach (DataContainerReference curContainerRef in containers)
                {
                    DataContainerReference curModelContainer = dataSourceHelper.GetSourceContainer(curContainerRef, "Melmedex.Simulation.Core.Addin:SimulationModel");
                    if (curModelContainer != null)
                    {
                        ThrowBusyExceptionIfMechanicalEditorBusy(context, dataSourceHelper, curModelContainer);
                    }
                }
            }
        }

        internal static void ThrowBusyExceptionIfAnyMechanicalEditorBusy(IProtectedContext context)
        {
            if (context != null)
            {
                // Checks every SimulationModel container in the project rather than a
                // caller-supplied set.
                IEnumerable<DataContainerReference> curModelContainers = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel");
                if (curModelContainers != null)
                {
                    DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                    foreach (DataContainerReference curModelContainer in curModelContainers)
                    {
                        ThrowBusyExceptionIfMechanicalEditorBusy(context, dataSourceHelper, curModelContainer);
                    }
                }
            }
        }

        /// <summary>
        /// Single-container form: it resolves the source model and checks it, and does nothing when
        /// the context or the model is null.
        /// </summary>
        internal static void ThrowBusyExceptionIfMechanicalEditorBusy(IProtectedContext context, DataContainerReference container)
        {
            if (context != null)
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                DataContainerReference curModelContainer = dataSourceHelper.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationModel");
                if (curModelContainer != null)
                {
                    ThrowBusyExceptionIfMechanicalEditorBusy(context, dataSourceHelper, curModelContainer);
                }
            }
        }

        /// <summary>
        /// Only a running connection is asked to check itself. A stopped editor, or a model with no
        /// connection entity, never throws here, and any busy exception comes from the editor API.
        /// </summary>
        private static void ThrowBusyExceptionIfMechanicalEditorBusy(IProtectedContext context, DataSourceHelper helper, DataContainerReference curModelContainer)
        {
            DataReference refConnection = helper.GetEntity(curModelContainer, "SimulationConnection", null);
            if (refConnection != null)
            {
                SimulationConnection simulConn = GetSimulationConnectionObject(context, refConnection);
                if (simulConn.IsRunning())
                {
                    simulConn.MechanicalApplicationApi.ThrowBusyExceptionIfMechanicalEditorBusy();
                }
            }
        }

        /// <summary>
        /// Only containers that have a source solution are checked. Their model and setup sources
        /// are passed along as found.
        /// </summary>
        internal static void ThrowExceptionIfMechanicalHasPendingResults(IProtectedContext context, ReadOnlyCollection<DataContainerReference> containers)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            foreach (DataContainerReference curContainerRef in containers)
            {
                DataContainerReference curModelContainer = dataSourceHelper.GetSourceContainer(curContainerRef, "Melmedex.Simulation.Core.Addin:SimulationModel");
                DataContainerReference curSetupContainer = dataSourceHelper.GetSourceContainer(curContainerRef, "Melmedex.Simulation.Core.Addin:SimulationSetup");
                DataContainerReference curSolutionContainer = dataSourceHelper.GetSourceContainer(curContainerRef, "Melmedex.Simulation.Core.Addin:SimulationSolution");
                if (curSolutionContainer != null)
                {
                    ThrowExceptionIfMechanicalHasPendingResults(context, dataSourceHelper, curModelContainer, curSetupContainer, curSolutionContainer);
                }
            }
        }

        /// <summary>
        /// A running editor validates itself for the setup's environment ID. Otherwise the
        /// solution's ResultsDownloadRequired flag decides. It returns quietly when the model has
        /// no connection entity or the solution has no SimulationSolution entity.
        /// </summary>
        private static void ThrowExceptionIfMechanicalHasPendingResults(IQueryContext context, DataSourceHelper helper, DataContainerReference curModelContainer, DataContainerReference curSetupContainer, DataContainerReference curSolutionContainer)
        {
            DataReference refConnection = helper.GetEntity(curModelContainer, "SimulationConnection", null);
            if (refConnection == null) return;
            SimulationConnection simulConn = GetSimulationConnectionObject(context, refConnection);

            if (simulConn.IsRunning())
            {
                // The environment ID is read from the setup container, so the running editor
                // checks the setup's own environment rather than the solution's.
                int environmentId = GetEnvironmentId(context,curSetupContainer);
                simulConn.MechanicalApplicationApi.ValidateMechanicalIsNotCurrentlySolvingAndDoesNotHavePendingResults(environmentId, "");
            }
            else
            {
                // otherwise, use the solution's ResultsDownloadRequired property to determine the presence of pending results
                DataReference refAnalysis = helper.GetEntity(curSolutionContainer, "SimulationSolution", null);
                if (refAnalysis == null) return;
                Boolean resultsDataflowRequired = DataModelHelper.GetProperty<Boolean>(context, refAnalysis, "ResultsDownloadRequired");
                if (resultsDataflowRequired)
                {
                    // Throws InvalidOperationException so the calling operation stops until the
                    // pending results are downloaded.
                    throw new InvalidOperationException("There are pending results in Mechanical. Please download all pending results first.");
                }
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
