using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DSCLSID = Melviren.Simulation.RemoteItf.DSCLSID;
using kDispId_BodyGroup = Melmedex.Common.Interop.DSObjectsAuto.kDispId_BodyGroup;
using kDispId_ProtoType = Melmedex.Common.Interop.DSObjectsAuto.kDispId_ProtoType;
using kDispId_ContactRegion = Melmedex.Common.Interop.DSObjectsAuto.kDispId_ContactRegion;
using kDispId_Component = Melmedex.Common.Interop.DSObjectsAuto.kDispId_Component;

/// Signaling certain states needs to be done with great care to not confuse the grandstate.  This class provides a consistent implementation of when to
/// signal states of SimulationModels, Resume, and SimulationSetups.  For example, ModificationZeroOnlyDataChange is an important class that sets properties
/// behind the scenes later web code picks up on and understands to signal specific states.
namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Static entry points that set schematic states on simulation cells (Model, Setup, Solution,
    /// Results) in a fixed order, so that Refreshed, Modified, AttentionRequired and
    /// OutputsGenerated are signaled together.
    /// </summary>
    public static class StateHelper
    {
        /// <summary>
        /// Helper class which triggers invoking events with Modified state to listeners of Simulation Connector Model Cell.
        /// </summary>
        public class SetEventSynchronousStateEventsHelper : IDisposable
        {
            /// <summary>
            /// Set once in the constructor and read again in Dispose, so the same container that
            /// was switched to synchronous events is switched back.
            /// </summary>
            DataContainerReference modelContainer;

            /// <summary>
            /// Switches state events to synchronous for the life of this object. Dispose restores
            /// asynchronous events, so callers should wrap the work in a using block.
            /// </summary>
            public SetEventSynchronousStateEventsHelper(DataContainerReference modelContainer)
            {
                this.modelContainer = modelContainer;
                // If the container has no SimulationConnection, or its connection is not running,
                // this does nothing and Dispose does nothing as well.
                SetAllStateEventsSynchronous(this.modelContainer, true);
            }

            #region IDisposable Members
            /// <summary>
            /// <see cref="IDisposable.Dispose"/>
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                // No finalizer is declared, so this call only keeps the usual dispose pattern.
                // Events are restored only when Dispose is called explicitly.
                GC.SuppressFinalize(this);
            }
            /// <summary>Clean up any resources being used.</summary>
            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    this.SetAllStateEventsSynchronous(this.modelContainer, false);
                }
            }
            #endregion

            /// <summary>
            /// Sets all State Events as Synchronous instead of Asynchronous.
            /// </summary>
            /// <param name="modelContainer">DataContainerReference whose State Events are to be changed</param>
            /// <param name="eventsSynchronous">Boolean indicating whether state events should be synchronous or not</param>
            private void SetAllStateEventsSynchronous(DataContainerReference modelContainer, Boolean eventsSynchronous)
            {
                // Builds a new helper from the current command context on every call, not from a
                // context held by this object.
                DataSourceHelper dataSourceHelper = new DataSourceHelper(CurrentContext.AsCommandContext);

                // find the SimulationModel to Mechanical connection
                DataReference ds = dataSourceHelper.GetEntity(modelContainer, "SimulationConnection", null);
                if (ds != null)
                {
                    // The result is used without a null check, so a connection entity that cannot
                    // be resolved to an object throws here.
                    SimulationConnection con = Addin.GetSimulationConnectionObject(CurrentContext.AsQueryContext, ds);
                    // The remote API is called only while Mechanical is running. Otherwise the
                    // call is skipped without an error, in both directions.
                    if (con.IsRunning())
                    {
                        con.MechanicalApplicationApi.SetAllStateEventsSynchronous(eventsSynchronous);
                    }
                }
            }

        }

        /// <summary>
        /// Helper class which triggers invoking events with Modified state to listeners of Simulation Connector Model Cell.
        /// </summary>
        public class ModificationDueToDesignPointZeroOnlyDataChange : IDisposable
        {
            /// <summary>
            /// Stays null when the constructor received null. Dispose checks this field to decide
            /// whether there is anything to undo.
            /// </summary>
            private DataReference startingComponentDataObjectReference;
            /// <summary>
            /// Created only together with the field above, so Dispose disposes it only when that
            /// field is set.
            /// </summary>
            private SetEventSynchronousStateEventsHelper stateEventsSynchronousHelper;

            /// <summary>
            /// Marks the component and every downstream Mechanical cell with
            /// IsModifiedDueToDesignPointZeroOnlyDataChange for the life of this object.
            /// SetCellModified and SetCellAttentionRequired read this flag and then signal Modified
            /// as Optional instead of required.
            /// </summary>
            public ModificationDueToDesignPointZeroOnlyDataChange(DataReference componentDataObjectReference)
            {
                if (componentDataObjectReference != null)
                {
                    DataSourceHelper dataSourceHelper = new DataSourceHelper(CurrentContext.AsCommandContext);
                    // Finds the SimulationModel container upstream of the component, because state
                    // events are made synchronous there.
                    DataContainerReference modelContainer = dataSourceHelper.GetSourceContainer(componentDataObjectReference.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                    // Events become synchronous before the flag is set, so the state changes
                    // caused by the flag are delivered while the flag is still true.
                    this.stateEventsSynchronousHelper = new SetEventSynchronousStateEventsHelper(modelContainer);
                    this.startingComponentDataObjectReference = componentDataObjectReference;
                    DataModelHelper.SetProperty(CurrentContext.AsWriteContext, this.startingComponentDataObjectReference, "IsModifiedDueToDesignPointZeroOnlyDataChange", true);
                    // The flag is set on the component's own cell above; the downstream walk below
                    // skips the starting container.
                    this.SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(this.startingComponentDataObjectReference.Container, true);
                }
            }

            #region IDisposable Members
            /// <summary>
            /// <see cref="IDisposable.Dispose"/>
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            /// <summary>Clean up any resources being used.</summary>
            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Reverses the constructor in the opposite order: the flags are cleared first,
                    // then events go back to asynchronous.
                    if (this.startingComponentDataObjectReference != null)
                    {
                        DataModelHelper.SetProperty(CurrentContext.AsWriteContext, this.startingComponentDataObjectReference, "IsModifiedDueToDesignPointZeroOnlyDataChange", false);
                        this.SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(this.startingComponentDataObjectReference.Container, false);
                        // Disposed last, so the events raised by clearing the flags are still
                        // delivered synchronously.
                        this.stateEventsSynchronousHelper.Dispose();
                    }
                }
            }
            #endregion

            /// <summary>
            /// Recursive depth-first walk over downstream Mechanical containers. A container
            /// reached through more than one path is visited once per path.
            /// </summary>
            private void SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(DataContainerReference startingContainer, Boolean value)
            {
                // The returned list may include the starting container itself; the ReferenceEquals
                // check below skips that entry.
                List<DataContainerReference> containers = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(CurrentContext.AsCommandContext, startingContainer);
                foreach (DataContainerReference dc in containers)
                {
                    // This is a reference comparison, not value equality. If a different instance
                    // refers to the same container, it is processed and the recursion continues
                    // from it.
                    if (!object.ReferenceEquals(dc, startingContainer))
                    {
                        // A container with no cell is not marked, but the recursion still
                        // continues through it.
                        DataReference cellToMark = ProjectHierarchyHelpers.GetCellReference(CurrentContext.AsQueryContext, dc, null);
                        if (cellToMark != null)
                        {
                            DataModelHelper.SetProperty(CurrentContext.AsWriteContext, cellToMark, "IsModifiedDueToDesignPointZeroOnlyDataChange", value);
                        }

                        //also set on downstreams of this cell
                        SetIsModifiedDueToDesignPointZeroOnlyDataChangeOnDownstreamMechanicalContainers(dc, value);
                    }

                }
            }
        }

        /// <summary>
        /// Set the state of the component to Modified.  The state of the component should be Modified when either the launch action has changed, a component
        /// definition property of the specified component has changed or is connected to by a component definition that has been changed, or a child of the
        /// specified component has changed.  This function handles setting that state using the specified component.  It manages the case where certain future
        /// properties can be verified to not exist and avoids a costly call to generate those properties.</summary>
        /// <param name="context">the context, used to grab another context for MethodContainerHelper.GetCCMethodType below.</param>
        /// <param name="dr">data reference for the cell being set modified</param>
        /// <param name="changeEventArgs">null if not applicable. Necessary for determining setup rerun</param>
        /// <param name="isParameterValueChange">true if change is a redimensionalization</param>
        /// <param name="containersWhereChangedParametersLive">all containers whose streams contain at least one changed parameter value. Used for determining whether to set any downstream model containers to modified</param>
        public static void SetCellModified(IFullContext context, DataReference dr, CellStateChangeEventArgs changeEventArgs = null, bool isParameterValueChange = false, Set<DataContainerReference> containersWhereChangedParametersLive = null)
        {
            // Every later branch reads fields of changeEventArgs, so a default instance is used to
            // avoid null checks.
            if (changeEventArgs == null)
            {
                // if null, initialize it to a default ChangeEventArgs
                changeEventArgs = new CellStateChangeEventArgs();
            }

            if (dr != null)
            {
                // The type is looked up once here, while some branches below look it up again with
                // the same call.
                string containerType = context.Project.GetContainerType(dr.Container);
                if (containerType == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    // A Solution that is modified no longer has pending remote results, so the
                    // download flag is cleared.
                    DataModelHelper.SetProperty(context, dr, "ResultsDownloadRequired", false);
                }

                // Runs before any relevance check, so transfer data is marked out of date even
                // when the change later turns out to be irrelevant. This throws for a Model,
                // Results, Setup or Solution container that has no data object.
                MarkAllTransferDataOutOfDate(context, dr.Container);

                // Any change other than a data-transfer-only change always counts as relevant.
                bool isRelevantChange = true;
                if (changeEventArgs.IsDataTransferOnlyChange)
                {
                    //data transfer settings change that occurs only in setup, such as material analysis chance setting and manifold usage setting,
                    // may not dirty the model unless we need to generate new outputs which downstream mechanical is using
                    isRelevantChange = containerType == "Melmedex.Simulation.Core.Addin:SimulationModel"
                        ? ModelNeedsToGenerateNewOutputs(context, dr.Container, changeEventArgs.ObjectCLSIDs, changeEventArgs.PropertyDISPIDs)
                        : ContainerHasTransferData(context, dr.Container);
                }

                if (isRelevantChange)
                {
                    // Modified replaces AttentionRequired, so the flag is cleared before the state
                    // is signaled.
                    DataModelHelper.SetProperty(context, dr, "AttentionRequired", false);
                    //Skip refreshed if there is a pending equation since it will propagate
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, dr.Container)
                        && !HasPendingChangeDueToMechanicalBusy(context, dr))
                    {
                        // Refreshed is signaled before Modified so that the final state ends up as
                        // Modified.
                        StateSignaling.SignalRefreshed(context, dr.Container);
                    }

                    //Sometimes a Setup object will want to go back to Modified rather than Attention Required like other cells. This happens when a parameter
                    //value such as temperature is changed such that we are not returning to showing the design point 0 geometry in Mechanical. In that case,
                    //we want to show the dirty check mark on the Setup (among other id's) to show that re-run is necessary including the explanation that the
                    //the design point selection has changed.
                    if (context.Project.GetContainerType(dr.Container).Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                    {
                        // Set on every relevant Setup change, so a later change that is not
                        // transfer-only clears the flag again.
                        DataModelHelper.SetProperty(context, dr, "IsModifiedDueToDataTransferOnlyChange", changeEventArgs.IsDataTransferOnlyChange);
                    }

                    if (!isParameterValueChange)
                    {
                        // The flag is set only while a
                        // ModificationDueToDesignPointZeroOnlyDataChange is alive.
                        if (DataModelHelper.GetProperty<bool>(context, dr, "IsModifiedDueToDesignPointZeroOnlyDataChange"))
                        {
                            //IsModifiedDueToDesignPointZeroOnlyDataChange means the design point was changed while the data was changed at design point 0,
                            //thus the data is still fresh for design point 0
                            StateSignaling.SignalModified(context, dr.Container, SpecUsage.Optional);
                        }
                        else
                        {
                            StateSignaling.SignalModified(context, dr.Container);
                        }
                    }
                    else
                    {
                        // For a parameter value change, a container named in the set is left to
                        // the parameter update path. A container not in the set gets only an
                        // Optional modification. When the set is null, nothing is signaled.
                        if (containersWhereChangedParametersLive != null && !containersWhereChangedParametersLive.Contains(dr.Container))
                        {
                            StateSignaling.SignalModified(context, dr.Container, SpecUsage.Optional);
                        }
                    }

                    // only set downstream models to modified if there is a regen in the setup, meaning parameter value of the geometry
                    //parameter change will affect the downstream output, such as temperature parameter
                    if (containersWhereChangedParametersLive != null)
                    {
                        // The property is set on the Setup once for each Model container in the
                        // set. Because the value is always true, setting it more than once has the
                        // same effect.
                        foreach (DataContainerReference container in containersWhereChangedParametersLive)
                        {
                            if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationModel"
                                && context.Project.GetContainerType(dr.Container) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                            {
                                // if design point 0 only, we have nothing to do in regards to the model cell's state except track the information
                                DataModelHelper.SetProperty(context, dr, "ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified", true);
                            }
                        }
                    }
                }
            }

            // A transfer-only change on a Model is also passed to every Setup whose source Model
            // is this container. Each Setup goes through this same method again; the recursion
            // stops there because the container is then a Setup and not a Model.
            if (dr != null && changeEventArgs.IsDataTransferOnlyChange && context.Project.GetContainerType(dr.Container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                IEnumerable<DataContainerReference> allSimulationSetupContainers = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSetup");
                foreach (DataContainerReference candidate in allSimulationSetupContainers)
                {
                    // Every Setup in the project is scanned and matched by its source Model
                    // container, so the cost grows with the project size.
                    if (dataSourceHelper.GetSourceContainer(candidate, "Melmedex.Simulation.Core.Addin:SimulationModel", false) == dr.Container)
                    {
                        DataReference setupDataObject = ProjectHierarchyHelpers.GetSetupObjectDataReference(context, candidate);
                        // The Setup receives the same args and parameter set, so its relevance
                        // check uses the same changed CLSIDs.
                        StateHelper.SetCellModified(context, setupDataObject, changeEventArgs, isParameterValueChange, containersWhereChangedParametersLive);
                    }
                }
            }
            // Raised even when the change was judged irrelevant above, so dependent cells still
            // hear about every change.
            if (dr != null)
            {
                // need to also make sure that any cell that depends on this one knows that it has been disrupted
                SimulationModelAssemblyChangedArgs args = new SimulationModelAssemblyChangedArgs()
                {
                    Context = context,
                    File = null,
                    ObjectCLSIDs = changeEventArgs.ObjectCLSIDs,
                    ObjectIDs = changeEventArgs.ObjectIDs,
                    PropertyDISPIDs = changeEventArgs.PropertyDISPIDs,
                    ObjectSuppressed = changeEventArgs.ObjectSuppressed,
                    TransferType = "SimulationModelGeneratedMesh"
                };

                SourceChangedEvent.Instance().TriggerEvent(dr.Container, args);
            }
        }

        /// <summary>
        /// Determines the state of mechanical cell by peeking into the addin property that is set
        /// by SimulationConnection component during refresh operation
        /// </summary>
        public static Boolean ContainerHasPendingChangeDueToMechanicalBusy(IFullContext context, DataContainerReference container)
        {
            // Returns false when the container has no cell.
            DataReference dr = ProjectHierarchyHelpers.GetCellReference(context, container, null);
            if(dr != null)
            {
                return HasPendingChangeDueToMechanicalBusy(context, dr);
            }
            return false;
        }

        /// <summary>
        /// Writes the flag to the Setup entity of the container. A null container, or one with no
        /// such entity, is ignored.
        /// </summary>
        public static void SetMechanicalBusyPendingChange(IFullContext context, DataContainerReference container, Boolean value)
        {
            if (container != null)
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                DataReference setupObject = dataSourceHelper.GetEntity(container, dataSourceHelper.GetSimulationSetupEntityType(container), null);
                if (setupObject != null)
                {
                    DataModelHelper.SetProperty(context, setupObject, "MechanicalBusyPendingChange", value);
                }
            }
        }

        /// <summary>
        /// Only Setup containers keep MechanicalBusyPendingChange, so false is returned for every
        /// other type.
        /// </summary>
        private static Boolean HasPendingChangeDueToMechanicalBusy(IFullContext context, DataReference dr)
        {
            // Currently only applicable at Setup level
            if (context.Project.GetContainerType(dr.Container).Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                return DataModelHelper.GetProperty <Boolean>(context, dr, "MechanicalBusyPendingChange");
            }
            return false;
        }

        /// <summary>
        /// Set the state of the component to OutputsGenerated if possible.  The outputs of a component generate outputs state when the component returns from
        /// its processing with no errors otherwise the component will remain in its current state, typically generating outputs or modified.  This
        /// function handles this logic for the specified component given the specified component's none error based return value and the level of component.</summary>
        /// <param name="context">the context, used to grab another context for MethodContainerHelper.GetCCMethodType below.</param>
        /// <param name="dr">data reference for the cell being set modified</param>
        /// <param name="changeEventArgs">null if not applicable. Necessary for determining setup rerun</param>
        /// <param name="containersWhereChangedParametersLive">all containers whose streams contain at least one changed parameter value. Used for determining whether to set any downstream model containers to modified</param>
        public static void SetCellOutputsGenerated(IFullContext context, DataReference dr, CellStateChangeEventArgs changeEventArgs = null, bool isParameterValueChange = false, Set<DataContainerReference> containersWhereChangedParametersLive = null)
        {
            if (changeEventArgs == null)
            {
                // if null, initialize it to a default ChangeEventArgs
                changeEventArgs = new CellStateChangeEventArgs();
            }

            if (dr != null)
            {
                // Computed for every container type and used by the two branches below.
                bool dataTransferOnlySuggestsNewOutputs = StateHelper.ContainerHasTransferData(context, dr.Container);
                // For Model cells, we can't rely on the Model having new outputs because when pushing proto
                //      outputs to the Model, the Context property on the MT_Model will not reflect new outputs
                //      being there (that is because the push comes from Mechanical).  So when Model cells are
                //      turned green because of those new outputs, we have to explicitly set the Solution state.
                string type = context.Project.GetContainerType(dr.Container);
                if (type == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    DataModelHelper.SetProperty(context, dr, "ResultsDownloadRequired", false);
                    // Outputs are generated here only for a Solution with transfer data and no
                    // downstream ACP results container or SimulationModel; those consumers are
                    // left to handle their own generation.
                    if (dataTransferOnlySuggestsNewOutputs && ProjectHierarchyHelpers.GetDownstreamContainerOfType(context, dr.Container, "ACP.Addin:ResultsContainer").Count == 0 &&
                        ProjectHierarchyHelpers.GetDownstreamContainerOfType(context, dr.Container, "Melmedex.Simulation.Core.Addin:SimulationModel").Count == 0)
                    {
                        DataTransferHelper.GenerateTransferData(context, dr.Container);
                        StateSignaling.SignalOutputsGenerated(context, dr.Container);
                    }
                }

                //If data transfer only changes have occurred, but the container has no transfer data, we need to update for cosmetic reasons only
                //If data transfer data has changed, but data transfer type is not required, this call is a no-op
                if ((changeEventArgs.IsDataTransferOnlyChange && dataTransferOnlySuggestsNewOutputs) || (!changeEventArgs.IsDataTransferOnlyChange && !dataTransferOnlySuggestsNewOutputs))
                {
                    //If we block refreshed from being set by HasRegenerableOutputs in Addin, which we used to do
                    //then you have a case in the user defined named selections who are relying on attribute flags.
                    // When you dirty the model by changing an upstream geometry, the selection goes away (fixed bug).
                    // Upon refresh, one downstream selection will set the selection, but another will fail.
                    DataModelHelper.SetProperty(context, dr, "AttentionRequired", false);
                    // Downstream states are recorded before this cell signals, so the loop below
                    // sees the states as they were before this update.
                    var downstreamMechanicalContainerStates = FindDownstreamMechanicalContainerStates(context, dr);

                    SystemPropertyDictionary engineeringData = GetSystemPropertiesForContainerQuery.InvokeAndWait(context, dr.Container, null);
                    // Both the results type and the exact system type name must match before the
                    // early return can happen.
                    if (dr.Type == "SimulationResults"
                        && engineeringData["SystemType"].FirstOrDefault() == "Topology Optimization (MELMEDEX)")
                    {
                        // The TopoOpt System approach is to end its analysis pretending there is no results in the PTO Template. Results come
                        // afterwards in a connected ACP[PTO] System. We don't want to gray out and prevent downstream mechanical from synchronizing with the DOC
                        bool hasGeometryDownstream = ProjectHierarchyHelpers.GetDownstreamContainerOfType(context, dr.Container, "Melmedex.DesignModeler.Core.Addin:Geometry").Any();

                        // Returns early before any state is signaled. AttentionRequired has
                        // already been cleared at this point.
                        if (hasGeometryDownstream)
                        {
                            // Exit prematurely because we don't want to set states per normal because we don't want the downstream to gray out
                            return;
                        }
                    }

                    //Skip refreshed if there is a pending equation since it will propagate
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, dr.Container))
                    {
                        // Refreshed is signaled before OutputsGenerated, as in the duplication
                        // hook.
                        StateSignaling.SignalRefreshed(context, dr.Container);
                    }
                    StateSignaling.SignalOutputsGenerated(context, dr.Container);

                    foreach (Pair<DataContainerReference, Melmedex.ProjectSchematic.State> containerState in downstreamMechanicalContainerStates)
                    {
                        //Don't need to worry about leaving the UpToDate flag dirty until setup finishes.
                        //This is because we can be sure that rerunning setup will put the container in the same Needs Refresh state
                        if (containerState.Second != Melmedex.ProjectSchematic.State.OutputsGenerated
                            && containerState.Second != Melmedex.ProjectSchematic.State.UpToDate
                            || (changeEventArgs.IsDataTransferOnlyChange || changeEventArgs.IsContactToolOnlyChange))
                        {
                            SignalRefreshedOnContainerIfNecessary(context, containerState.First);
                        }
                    }
                }
                else if (dataTransferOnlySuggestsNewOutputs && DataModelHelper.GetProperty<bool>(context, dr, "AttentionRequired"))
                {
                    // A cell with transfer data that still needs attention, after an ordinary
                    // change, is turned into Modified instead of being marked as generated.
                    StateHelper.SetCellModified(context, dr, changeEventArgs, isParameterValueChange, containersWhereChangedParametersLive);
                }
            }
        }

        /// <summary>Set the state of the component to AttentionRequired. AttentionRequired means that outputs were generated but outputs are out of date, and they
        /// can be updated cheaply.</summary>
        /// <param name="context">the context</param>
        /// <param name="dr">data reference for the cell being set modified</param>
        /// <param name="changeEventArgs">null if not applicable. Necessary for determining setup rerun</param>
        /// <param name="isParameterValueChange">true if change is a redimensionalization</param>
        /// <param name="containersWhereChangedParametersLive">all containers whose streams contain at least one changed parameter value. Used for determining whether to set any downstream model containers to modified</param>
        public static void SetCellAttentionRequired(IFullContext context, DataReference dr, CellStateChangeEventArgs changeEventArgs = null, bool isParameterValueChange = false, Set<DataContainerReference> containersWhereChangedParametersLive = null)
        {
            // A default instance is used so that the later reads of changeEventArgs need no null
            // checks.
            if (changeEventArgs == null)
            {
                // if null, initialize it to a default ChangeEventArgs
                changeEventArgs = new CellStateChangeEventArgs();
            }

            if (dr != null)
            {
                // Unlike SetCellModified, the transfer data is not marked out of date here, and no
                // Setup cascade happens for a Model.
                if (!changeEventArgs.IsDataTransferOnlyChange || StateHelper.ContainerHasTransferData(context, dr.Container))
                // data transfer only changes are relevant if container has transfer data, any other state change is relevant
                {
                    // The flag is set before Refreshed and Modified are signaled; the signaling
                    // code may read it.
                    DataModelHelper.SetProperty(context, dr, "AttentionRequired", true);
                    //Skip refreshed if there is a pending equation since it will propagate
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, dr.Container))
                    {
                        StateSignaling.SignalRefreshed(context, dr.Container);
                    }

                    if (!isParameterValueChange)
                    {
                        if (DataModelHelper.GetProperty<bool>(context, dr, "IsModifiedDueToDesignPointZeroOnlyDataChange"))
                        {
                            //IsModifiedDueToDesignPointZeroOnlyDataChange means the design point was changed while the data was changed at design point 0,
                            //thus the data is still fresh for design point 0
                            StateSignaling.SignalModified(context, dr.Container, SpecUsage.Optional);
                        }
                        else
                        {
                            StateSignaling.SignalModified(context, dr.Container);
                        }
                    }
                    else
                    {
                        if (containersWhereChangedParametersLive != null && !containersWhereChangedParametersLive.Contains(dr.Container))
                        {
                            StateSignaling.SignalModified(context, dr.Container, SpecUsage.Optional);
                        }
                        // otherwise routing someParameterValueChanged through CreateSimulationSetupObjectsStep is going to do the 
                        //setting state stuff, so nothing to do here
                    }
                }
            }

            // The change is sent to dependent cells even when the relevance check above skipped
            // the state change.
            if (dr != null)
            {
                // need to also make sure that any cell that depends on this one knows that it has been disrupted
                SimulationModelAssemblyChangedArgs args = new SimulationModelAssemblyChangedArgs()
                {
                    Context = context,
                    File = null,
                    ObjectCLSIDs = changeEventArgs.ObjectCLSIDs,
                    ObjectIDs = changeEventArgs.ObjectIDs,
                    PropertyDISPIDs = changeEventArgs.PropertyDISPIDs,
                    ObjectSuppressed = changeEventArgs.ObjectSuppressed,
                    TransferType = "SimulationModelGeneratedMesh"
                };

                SourceChangedEvent.Instance().TriggerEvent(dr.Container, args);
            }
        }

        /// <summary>
        /// Set the state of the cell to SolvedRemotelyAwaitingDownload.  Once remote solve has completed, there will remain the task of retrieving the results from
        /// the child container of this type.  This method being called represents that remote solve has finished but outputs are not yet generated.  </summary>
        /// <param name="context">the context</param>
        /// <param name="dr">data reference for the cell being set modified</param>
        /// <param name="changeEventArgs">null if not applicable. Necessary for determining setup rerun</param>
        /// <param name="isParameterValueChange">true if change is a redimensionalization</param>
        public static void SetCellSolvedRemotelyAwaitingDownload(IFullContext context, DataReference dr, CellStateChangeEventArgs changeEventArgs = null, bool isParameterValueChange = false, Set<DataContainerReference> containersWhereChangedParametersLive = null)
        {
            if (changeEventArgs == null)
            {
                // if null, initialize it to a default ChangeEventArgs
                changeEventArgs = new CellStateChangeEventArgs();
            }

            // Unlike the other setters, dr is used without a null check, so a null dr throws here.
            // Only the Solution flag changes; changeEventArgs and the other parameters have no
            // effect.
            string type = context.Project.GetContainerType(dr.Container);
            if (type == "Melmedex.Simulation.Core.Addin:SimulationSolution")
            {
                DataModelHelper.SetProperty(context, dr, "ResultsDownloadRequired", true);
            }
        }

        #region Copy-with-Results hooks


        /// <summary>
        /// Copies the source cell's state to the copy, judged from the first component of the
        /// source container. Nothing is done when the source has no components.
        /// </summary>
        public static void SetStateWhenDuplicatedWithResults(IFullContext context, DataContainerReference srcContainer, DataContainerReference dstContainer)
        {
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, srcContainer, false);
            if(components != null)
            {
                DataReference c1 = components.TryFirst();
                if(c1 != null)
                {
                    //Signal state Refreshed before OutputsGenerated in the case where it was Refreshed before the duplication (VAWB-55213)
                    if (!Addin.UnconsumedUpstreamExternalDataExists(context, srcContainer))
                    {
                        // Refreshed is signaled first, so that a copy of an OutputsGenerated cell
                        // goes through the same sequence of states.
                        StateSignaling.SignalRefreshed(context, dstContainer);
                    }

                    // The state is used without a null check, unlike GetCellState, so a null
                    // ComponentState throws here.
                    ComponentState state = GetComponentStateQuery.InvokeAndWait(context, c1);
                    if (state.State == Melmedex.ProjectSchematic.State.OutputsGenerated)
                    {
                        StateSignaling.SignalOutputsGenerated(context, dstContainer);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the state of the container's first component, or Unknown when there are no
        /// components or no state.
        /// </summary>
        public static Melmedex.ProjectSchematic.State GetCellState(IProtectedContext context, DataContainerReference container)
        {
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait((IQueryContext)context, container, false);
            if (components != null)
            {
                DataReference c1 = components.TryFirst();
                if (c1 != null)
                {
                    ComponentState cellState = GetComponentStateQuery.InvokeAndWait((IQueryContext)context, c1);
                    if (cellState != null)
                    {
                        return cellState.State;
                    }
                }
            }
            return Melmedex.ProjectSchematic.State.Unknown;
        }

        /// <summary>
        /// Same as the overload above, but for a query context, so no cast is needed.
        /// </summary>
        public static Melmedex.ProjectSchematic.State GetCellState(IQueryContext context, DataContainerReference container)
        {
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);
            if (components != null)
            {
                DataReference c1 = components.TryFirst();
                if (c1 != null)
                {
                    ComponentState cellState = GetComponentStateQuery.InvokeAndWait(context, c1);
                    if (cellState != null)
                    {
                        return cellState.State;
                    }
                }
            }
            return Melmedex.ProjectSchematic.State.Unknown;
        }

        /// <summary>
        /// Asks the running Mechanical application directly instead of the schematic. This throws
        /// when there is no connection or it is not running.
        /// </summary>
        public static Melmedex.ProjectSchematic.State GetCellStateFromMechanical(IProtectedContext context, DataContainerReference container)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference connection = dataSourceHelper.GetEntity(container, "SimulationConnection");
            if (connection != null)
            {
                SimulationConnection con = Addin.GetSimulationConnectionObject((IQueryContext)context, connection);
                if (con != null && con.IsRunning())
                {
                    // Mechanical identifies the cell by its type together with the id property
                    // that GetDSIdForContainer reads for that type.
                    WB2CellState cellState = con.MechanicalApplicationApi.GetCellState(GetCellTypeForContainer(context, container), GetDSIdForContainer(context, container));
                    return GetSchematicCellStateFromRemotingCellState(cellState);
                }
            }
            throw new InvalidOperationException("Unable to get cell state from Mechanical if Mechanical is not running.");
        }

        private static Melmedex.ProjectSchematic.State GetSchematicCellStateFromRemotingCellState(WB2CellState cellState)
        {
            switch (cellState)
            {
                case WB2CellState.CellState_NeedsRefresh_OutputsGenerated:
                    return Melmedex.ProjectSchematic.State.AttentionRequired;
                case WB2CellState.CellState_OutputsGenerated:
                    return Melmedex.ProjectSchematic.State.OutputsGenerated;
                // Errors and warnings both map to UpToDateWithEngineeringData, not to an error
                // state.
                case WB2CellState.CellState_ErrorInValue: // Errors and Warnings
                case WB2CellState.CellState_Warning:
                    return Melmedex.ProjectSchematic.State.UpToDateWithEngineeringData;
                // Other remote states, including needs-refresh states without outputs, map to
                // Unknown.
                default:
                    return Melmedex.ProjectSchematic.State.Unknown;
            }
        }

        /// <summary>
        /// Returns true as soon as the container, or a source reached while walking upstream, is in
        /// the Refreshed state.
        /// </summary>
        internal static bool IsAnyUpstreamContainerRefreshRequired(IProtectedContext context, List<DataContainerReference> mechanicalContainers, DataContainerReference container)
        {
            if (GetCellState(context, container) == Melmedex.ProjectSchematic.State.Refreshed)
            {
                return true;
            }

            SourceContainerDictionary sd = Melmedex.Simulation.Core.ProjectHierarchyHelpers.GetSourcesForContainer(context, container);
            if (sd == null)
            {
                return false;
            }

            foreach (var src in sd)
            {
                foreach (var src2 in src.Value)
                {
                    // Only sources that are in the Mechanical container list are checked and
                    // walked upstream; other sources are skipped.
                    if (mechanicalContainers.Contains(src2))
                    {
                        if (GetCellState(context, src2) == Melmedex.ProjectSchematic.State.Refreshed)
                        {
                            return true;
                        }
                        // Returns only when this source's upstream needs a refresh, so the
                        // remaining sources are still checked otherwise.
                        if (IsAnyUpstreamContainerRefreshRequired(context, mechanicalContainers, src2))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool IsAnyContainerRefreshRequired(IProtectedContext context, List<DataContainerReference> containers)
        {
            // One coupled container is enough to treat the whole list as a coupling system.
            bool isSimulationCoupling = false;
            foreach (DataContainerReference dc in containers)
            {
                if (GetCoupledServerContainerQuery.InvokeAndWait((IQueryContext)context, dc) != null)
                {
                    isSimulationCoupling = true;
                    break;
                }
            }
            if (isSimulationCoupling)
            {
                foreach (DataContainerReference dc in containers)
                {
                    // This conditional is to fix VAWB-29402 MELMEDEX Coupled System analysis stuck in Refreshed after first run
                    // It had to do the information beign prematurely cached
                    if (GetCellState(context, dc) == Melmedex.ProjectSchematic.State.Refreshed && dc.Type != "Melmedex.Simulation.Core.Addin:SimulationResults")
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (DataContainerReference dc in containers)
                {
                    if (GetCellState(context, dc) == Melmedex.ProjectSchematic.State.Refreshed)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An empty list returns true.
        /// </summary>
        public static bool AreAllContainersUnfulfilled(IProtectedContext context, List<DataContainerReference> containers)
        {
            foreach (DataContainerReference dc in containers)
            {
                if (GetCellState(context, dc) != Melmedex.ProjectSchematic.State.Unfulfilled)
                {
                    return false;
                }
            }
            return true;
        }

        public static void SignalOutputsGeneratedOnInternalTypes(IFullContext context, DataContainerReference dcr)
        {
            if (context.Project.GetContainerType(dcr).Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                // Model outputs are split between the MechanicalModel and MechanicalMesh data
                // types, so both are signaled.
                List<string> types = new List<string>(new string[] { "MechanicalModel", "MechanicalMesh" });
                StateSignaling.SignalOutputsGenerated(context, dcr, types);
            }
            else if (context.Project.GetContainerType(dcr).Equals("Melmedex.Simulation.Core.Addin:SimulationResults"))
            {
                StateSignaling.SignalOutputsGenerated(context, dcr, "SimulationResults");
            }
            else if (context.Project.GetContainerType(dcr).Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                StateSignaling.SignalOutputsGenerated(context, dcr, "SimulationSetup");
            }
            else if (context.Project.GetContainerType(dcr).Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                List<string> types = new List<string>(new string[] { "SimulationSolution", "SimulationSolutionDataInternal" });
                StateSignaling.SignalOutputsGenerated(context, dcr, types);
            }
        }

        /// <summary>
        /// Recursive, so a container reached through several paths is signaled more than once, and
        /// the graph must have no cycles.
        /// </summary>
        public static void SignalRefreshedOnAllDownstreamMechanicalContainers(IFullContext context, DataContainerReference startingContainer)
        {
            List<DataContainerReference> rdmcs = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(context, startingContainer);
            foreach (DataContainerReference rdmc in rdmcs)
            {
                StateSignaling.SignalRefreshed(context, rdmc);
                SignalRefreshedOnAllDownstreamMechanicalContainers(context, rdmc);
            }
        }

        /// <summary>
        /// Determines if the Container has TransferData by looking at PropertyAttributes on any DataTransferProvider in the upstream hierarchy
        /// and the SimulationModel and SimulationResults CellDataObjects
        /// </summary>
        /// <param name="context">IQueryContext : Data Context</param>
        /// <param name="container">The Container being checked</param>
        /// <returns>True if at least one provider has useful data</returns>
        public static bool ContainerHasTransferData(IQueryContext context, DataContainerReference container)
        {

            // Counts the outputs of the first data object found, checked in this order: setup
            // level, generated mesh, then solution level.
            int outputCount = 0;
            DynamicSetupData setupDataObject = DataTransferHelper.FindSetupLevelDataObject(context, container);
            if (setupDataObject != null && setupDataObject.transferDataMap != null)
            {
                outputCount = setupDataObject.transferDataMap.Count;
            }
            else
            {
                GeneratedMeshDataObject generatedMeshDataObject = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
                if (generatedMeshDataObject != null && generatedMeshDataObject.transferDataMap != null)
                {
                    outputCount = generatedMeshDataObject.transferDataMap.Count;
                }
                else
                {
                    DynamicSolutionData solutionDataObject = DataTransferHelper.FindSolutionLevelDataObject(context, container);
                    if (solutionDataObject != null && solutionDataObject.transferDataMap != null)
                    {
                        foreach (string key in solutionDataObject.transferDataMap.Keys)
                        {
                            // The Solution's own internal data entries are not counted as transfer
                            // outputs.
                            if (key != "SimulationSolutionDataInternal" && key != "SimulationSolutionData")
                            {
                                outputCount++;
                            }
                        }
                    }

                    // A Solution linked to a Model counts as having one more output, even when its
                    // data map is empty.
                    if(container.Type == "Melmedex.Simulation.Core.Addin:SimulationSolution" && SimulationSolutionOutputProviderHelper.HasSolutionToModelLinkConnection(context, container))
                    {
                        outputCount++;
                    }
                }
            }

            // Providers are consulted only when the cell data objects gave nothing.
            if (outputCount == 0)
            {
                foreach (DataReference dr in ProjectSchematicHelper.GetDataReferencesByType(context, container, "DataTransferProviderType"))
                {
                    // A provider with zero data connections adds nothing to the count.
                    DataTransferProvider dtp = ((Melmedex.Core.IExecutionContext)context).Project.Bind<DataTransferProvider>(dr);
                    outputCount = outputCount + dtp.DataConnections.Count;
                }
            }
            return outputCount != 0;
        }

        /// <summary>
        /// Determines If the Container has a given TransferType by looking at DataTransferProvider in the upstream hierarchy
        /// and the SimulationModel and SimulationResults CellDataObjects
        /// </summary>
        /// <param name="context">IQueryContext : Data Context</param>
        /// <param name="container">The Container being checked</param>
        /// <returns>True if at least one provider's dataConnections contain TransferData type </returns>
        public static bool ContainerHasTransferData(IQueryContext context, DataContainerReference container, string transferType)
        {
            /** Initialize the transfer output names to Null **/
            IEnumerable<string> dataTransferOutputName = null;

            /** Set the transferDataName basedon the container **/
            DynamicSetupData setupDataObject = DataTransferHelper.FindSetupLevelDataObject(context, container);
            if (setupDataObject != null && setupDataObject.transferDataMap != null)
            {
                dataTransferOutputName = setupDataObject.transferDataMap.Keys;
            }
            else
            {
                GeneratedMeshDataObject generatedMeshDataObject = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
                if (generatedMeshDataObject != null && generatedMeshDataObject.transferDataMap != null)
                {
                            dataTransferOutputName = generatedMeshDataObject.transferDataMap.Keys;
                }
                else
                {
                    DynamicSolutionData solutionDataObject = DataTransferHelper.FindSolutionLevelDataObject(context, container);
                    if (solutionDataObject != null && solutionDataObject.transferDataMap != null)
                    {
                        dataTransferOutputName = solutionDataObject.transferDataMap.Keys;
                    }
                }
            }
            int outputCount = 0;

            if (dataTransferOutputName != null)
            {
                foreach (string dName in dataTransferOutputName)
                {
                    // Finding the name once is enough, so the loop stops at the first match.
                    if (dName == transferType)
                    {
                        outputCount++;
                        break;
                    }
                }
            }

            if (outputCount == 0)
            {
                foreach (DataReference dr in ProjectSchematicHelper.GetDataReferencesByType(context, container, "DataTransferProviderType"))
                {
                    // Here the provider's data reference type is compared with the transfer type
                    // name, not with a key from a data map.
                    if (dr.Type == transferType)
                    {
                        DataTransferProvider dtp = ((Melmedex.Core.IExecutionContext)context).Project.Bind<DataTransferProvider>(dr);
                        outputCount = outputCount + dtp.DataConnections.Count;
                    }
                }
            }
            return outputCount != 0;
        }

        /// <summary>
        /// Decides whether a transfer-only change on a Model cell makes any required output type
        /// stale, so that the cell has to become Modified.
        /// </summary>
        private static bool ModelNeedsToGenerateNewOutputs(IFullContext context, DataContainerReference container, List<uint> objectClsiDs, List<uint> propertyDispiDs)
        {
            if (!ContainerHasTransferData(context, container))
            {
                return false; //no reason to regenerate output, because no valid output type exists
            }
            Set<string> outputTypes = DataTransferHelper.GetRequiredOutputTypes(context, container);  // Method returns null if no transfer type found
            if ((outputTypes == null) || (outputTypes.Count == 0))
            {
                return false; //no reason to regenerate outputs whose type is not wanted
            }

            if ((objectClsiDs == null) || (objectClsiDs.Count == 0))
            {
                // When the changed objects are unknown, the change is assumed not to matter.
                return false; //no info on object/property that changed; assume it doesn't matter
            }

            foreach (string outputType in outputTypes)
            {
                // Goal is to find the very first instance in the list
                string type = outputType;
                for (int i = 0; i < objectClsiDs.Count; i++)
                {
                    // When dispids are missing, 0 is passed. Otherwise the lists are read at the
                    // same index, so propertyDispiDs must be at least as long as objectClsiDs.
                    if (IsOutputModifiedOnChange((string)type, objectClsiDs[i], (propertyDispiDs == null) || (propertyDispiDs.Count == 0) ? 0 : propertyDispiDs[i]))
                    {
                        // This relies on the numeric order of the State enum: only cells at or
                        // below UpToDateWithEngineeringData count. A cell further along returns
                        // false.
                        if (GetCellState((IProtectedContext)context, container) <= Melmedex.ProjectSchematic.State.UpToDateWithEngineeringData)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns whether a change to the given object class and property makes the named mesh or
        /// model output stale. Unknown output types return false.
        /// </summary>
        private static bool IsOutputModifiedOnChange(string meshType, uint clsid, uint dispid)
        {
            switch (meshType)
            {
                // A standard mesh never becomes stale from these changes.
                case "StandardMesh":
                    break;
                case "FluentMesh":
                case "AssemblyFluentMesh":
                case "POLYFLOWMesh":
                case "CGNSMesh":
                case "CMDBMesh":
                    switch ((DSCLSID)clsid)
                    {
                        case DSCLSID.BODYGROUP:
                            switch ((kDispId_BodyGroup)dispid)
                            {
                                case kDispId_BodyGroup.kDispId_BodyGroupNumberOfChildren:
                                case kDispId_BodyGroup.kDispId_CellZoneType:
                                    return true;
                            }
                            break;
                        case DSCLSID.PROTOTYPE:
                            switch ((kDispId_ProtoType)dispid)
                            {
                                case kDispId_ProtoType.kDispId_ProtoTypeTopologyId:
                                case kDispId_ProtoType.kDispId_ProtoTypeTopologyMode:
                                case kDispId_ProtoType.kDispId_ProtoTypeMaterial:
                                case kDispId_ProtoType.kDispId_ProtoTypeStructuralThickness:
                                    return true;
                            }
                            break;
                        case DSCLSID.CONTACT_REGION:
                            switch ((kDispId_ContactRegion)dispid)
                            {
                                case kDispId_ContactRegion.kDispId_ContactRegion_ContactOffset:
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetOffset:
                                case kDispId_ContactRegion.kDispId_ContactRegion_Enabled:
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetRegion:
                                case kDispId_ContactRegion.kDispId_ContactRegion_ContactRegion:
                                case kDispId_ContactRegion.kDispId_ContactRegion_FadingContacts:
                                case kDispId_ContactRegion.kDispId_ContactRegion_AllowAutoPinball:
                                case kDispId_ContactRegion.kDispId_ContactRegion_ContactBodies:
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetBodies:
                                case kDispId_ContactRegion.kDispId_ContactRegion_ContactShellFace:
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetShellFace:
                                case kDispId_ContactRegion.kDispId_ContactRegion_ContactGeometryCorrection:
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetGeometryCorrection:
                                    return true;

                                case kDispId_ContactRegion.kDispId_ContactRegion_ContactFaceScopeMode:
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetFaceScopeMode:
                                case kDispId_ContactRegion.kDispId_ContactRegion_ContactEdgeScopeMode:
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetEdgeScopeMode:
                                case kDispId_ContactRegion.kDispId_ContactRegion_ScopingMethod:
                                    break;

                                // These two correspond to ContactFace and TargetFace. CoreDataStore does change TargetInitiated depending on what is selected back/forth.
                                // Thus only use the second item below to differentiate.
                                case kDispId_ContactRegion.kDispId_ContactRegion_AutoDetected:
                                    break;

                                // Only dispid 1 counts for TargetInitiated and for any other
                                // contact region property not listed above.
                                case kDispId_ContactRegion.kDispId_ContactRegion_TargetInitiated:
                                default:
                                    if (dispid == 1)
                                    {
                                        return true;
                                    }
                                    break;
                            }
                            break;
                        case DSCLSID.COMPONENT:
                        case DSCLSID.COORD_SYSTEM:
                            return true;
                    }
                    break;
                case "MelmedexMesh":
                case "MelmedexMeshAsCDB":
                case "CAERepresentation":
                    // These output types become stale on any change.
                    return true;
                case "ANSYSHDF5Model":
                    switch ((DSCLSID)clsid)
                    {
                        case DSCLSID.BODYGROUP:
                            switch ((kDispId_BodyGroup)dispid)
                            {
                                case kDispId_BodyGroup.kDispId_BodyGroupSelectedFace:
                                    return true;
                            }
                            break;
                        case DSCLSID.PROTOTYPE:
                            switch ((kDispId_ProtoType)dispid)
                            {
                                case kDispId_ProtoType.kDispId_ProtoTypeTopologyMode:
                                    return true;
                            }
                            break;
                        case DSCLSID.COMPONENT:
                            switch ((kDispId_Component)dispid)
                            {
                                case kDispId_Component.kDispId_ComponentCADSummaryAttibutesIndex:
                                    // The CAD summary attributes index is the only Component
                                    // property that does not make this output stale.
                                    return false;
                            }
                            return true;
                        case DSCLSID.COORD_SYSTEM:
                            return true;
                    }
                    break;
                case "SimulationModelGeneratedMesh":
                    switch ((DSCLSID)clsid)
                    {
                        case DSCLSID.NAMED_SEL_GROUP:
                        case DSCLSID.PROTOTYPE:
                        case DSCLSID.BODYGROUP:
                        case DSCLSID.FACEGROUP:
                        case DSCLSID.EDGEGROUP:
                        case DSCLSID.VERTEXGROUP:
                        case DSCLSID.CON_MODELING_TOOL:
                        case DSCLSID.COORD_SYS_GROUP:
                        case DSCLSID.CONTACT_REGION:
                        case DSCLSID.REFERENCE_FEATURE:
                        case DSCLSID.ANALYSIS_SWITCH:
                        case DSCLSID.COORD_SYSTEM:
                        case DSCLSID.PART:
                        case DSCLSID.ROOT:
                        case DSCLSID.NAMED_SUPPRESS_GROUP:
                        case DSCLSID.MESH_CONNECTION_GROUP:
                        case DSCLSID.MESH_CONNECTION:
                        case DSCLSID.CONTACT_MATCH_GROUP:
                        case DSCLSID.CONTACT_MATCH:
                        case DSCLSID.NODE_MERGE_GROUP:
                        case DSCLSID.NODE_MERGE:
                        case DSCLSID.SYMMETRY:
                        case DSCLSID.SYMMETRY_REGION:
                        case DSCLSID.PERIODIC_REGION:
                        case DSCLSID.CYCLIC_REGION:
                            return true;

                        case DSCLSID.COMPONENT:
                            switch ((kDispId_Component)dispid)
                            {
                                case kDispId_Component.kDispId_ComponentCADSummaryAttibutesIndex:
                                    return false;
                            }
                            return true;
                    }
                    break;
            }
            return false;
        }


        /// <summary>
        /// Determines if the output depends on simulation variables
        /// </summary>
        internal static bool DoesProvideOutputDependsOnMaterialOrThickness(IFullContext context, DataContainerReference container)
        {


            // True when the container has either a generated mesh or a CMDBMesh transfer type.
            bool containsNewOutputSignal = ContainerHasTransferData(context, container, "SimulationModelGeneratedMesh");
            bool containsMaterialThicknessSignal = ContainerHasTransferData(context, container, "CMDBMesh");

            bool transferDataHasOutputImplicationsAndMightBecomeStale = containsNewOutputSignal;
            transferDataHasOutputImplicationsAndMightBecomeStale = transferDataHasOutputImplicationsAndMightBecomeStale || containsMaterialThicknessSignal;

            return transferDataHasOutputImplicationsAndMightBecomeStale;
        }

        /// <summary>
        /// Determines if the the TransferData is only for Enhanced Model Coupling
        /// </summary>
        private static bool TransferDataIsOnlyForEnhancedModelCoupling(IFullContext context, DataContainerReference container)
        {
            GeneratedMeshDataObject generatedMeshDataObject = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
            // True only when the generated mesh map has exactly one entry and the container has at
            // least one coupling client.
            if ((generatedMeshDataObject != null) && (generatedMeshDataObject.transferDataMap != null) 
                && (generatedMeshDataObject.transferDataMap.Count == 1) && ProjectHierarchyHelpers.ContainerHasOneOrMoreCouplingClients(context, container))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the Container which right now has the current container as the DataTransfer Upstream Container
        /// </summary>
        private static DataContainerReference GetDownstreamInternalConsumer(IFullContext context, DataContainerReference upstreamContainer)
        {
            // Maps each stage to the next one: Model to Setup, Setup to Solution, Solution to
            // Results. Results and other types have no next stage and return null.
            string rui = context.Project.GetContainerType(upstreamContainer);

            string dsType = null;
            if (rui == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                dsType = "Melmedex.Simulation.Core.Addin:SimulationSetup";
            }
            else if (rui == "Melmedex.Simulation.Core.Addin:SimulationSetup")
            {
                dsType = "Melmedex.Simulation.Core.Addin:SimulationSolution";
            }
            else if (rui == "Melmedex.Simulation.Core.Addin:SimulationSolution")
            {
                dsType = "Melmedex.Simulation.Core.Addin:SimulationResults";
            }
            else
            {
                return null;
            }


            DataReference systemDataReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference((IProtectedContext)context, upstreamContainer);

            if (systemDataReference != null)
            {
                DataContainerReference downstreamContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType(dsType, context, systemDataReference);
                return downstreamContainer;
            }
            else
            {
                return null;
            }
        }

        /// <summary>Set the state of the component to Refreshed.  Before setting this state, this function checks if running a design update.  If
        /// running a design update, we do not want to set the Refreshed state which would allow the subsequent step to immediately execute.  Instead,
        /// we do not set Refreshed state and wait until the external data has been updated at the end of the design update cycle.</summary>
        private static void SignalRefreshedOnContainerIfNecessary(IFullContext context, DataContainerReference container)
        {
            // Refreshed is held back only when both are true: a design point update is running,
            // and the process runs as an RSM job.
            if (Addin.IsRunningDesignPointUpdate(context, container) && Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsRunningAsRSMJob)
            {
                return;
            }

            // Pending upstream external data will change the state again, so Refreshed is not
            // signaled yet.
            if (Addin.UnconsumedUpstreamExternalDataExists(context, container))
            {
                return;
            }

            StateSignaling.SignalRefreshed(context, container);
        }

        //this was a hack for bug under investigation on possibly double-transferring after M1 change
        private static void MarkAllTransferDataOutOfDate(IFullContext context, DataContainerReference container)
        {
            // Stays null for other container types, and then only the providers are marked out of
            // date.
            Dictionary<string, TransferData> transferDataMap = null;
            string containerType = context.Project.GetContainerType(container);
            switch (containerType)
            {
                case "Melmedex.Simulation.Core.Addin:SimulationModel":
                    GeneratedMeshDataObject gmdo = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
                    // The data object is used without a null check, so a Model, Results, Setup or
                    // Solution container without one throws here.
                    transferDataMap = gmdo.transferDataMap;
                    break;
                case "Melmedex.Simulation.Core.Addin:SimulationResults":
                    DynamicResultData rdo = DataTransferHelper.FindResultsLevelDataObject(context, container);
                    transferDataMap = rdo.transferDataMap;
                    break;
                case "Melmedex.Simulation.Core.Addin:SimulationSetup":
                    DynamicSetupData ddo = DataTransferHelper.FindSetupLevelDataObject(context, container);
                    transferDataMap = ddo.transferDataMap;
                    break;
                case "Melmedex.Simulation.Core.Addin:SimulationSolution":
                    DynamicSolutionData dsd = DataTransferHelper.FindSolutionLevelDataObject(context, container);
                    transferDataMap = dsd.transferDataMap;
                    break;
                default:
                    break;
            }

            if (transferDataMap != null)
            {
                MarkTransferDataOutOfDate(transferDataMap);
            }

            foreach (DataReference dataTransfer in ProjectSchematicHelper.GetDataReferencesByType(context, container, "DataTransferProviderType"))
            {
                // The flag is written only when it is true, so providers that are already out of
                // date are not written again.
                bool transfermarkedUpToDate = DataModelHelper.GetProperty<bool>(context, dataTransfer, "UptoDate");
                if (transfermarkedUpToDate)
                {
                    DataModelHelper.SetProperty<bool>(context, dataTransfer, "UptoDate", false);
                }
            }
        }

        internal static void MarkTransferDataOutOfDate(Dictionary<string, TransferData> transferDataMap)
        {
            // Only the flags on the existing entries change; the dictionary itself is not
            // modified.
            foreach(var kvp in transferDataMap)
            {
                kvp.Value.UpToDate = false;
            }
        }

        /// <summary>
        /// Returns the Mechanical-side id of the cell, read from a different property for each
        /// container type. Returns -1 when there is no cell or the type is not known.
        /// </summary>
        internal static Int32 GetDSIdForContainer(IProtectedContext context, DataContainerReference container)
        {
            DataReference cell = ProjectHierarchyHelpers.GetCellReference(context, container, null);
            if(cell != null)
            {
                string type = context.Project.GetContainerType(container);
                if (type == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    return DataModelHelper.GetProperty<Int32>((IQueryContext)context, cell, "ModelId");
                }
                else if (type == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    return DataModelHelper.GetProperty<Int32>((IQueryContext)context, cell, "EnvironmentId");
                }
                else if (type == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    return DataModelHelper.GetProperty<Int32>((IQueryContext)context, cell, "ResultId");
                }
                else if (type == "Melmedex.Simulation.Core.Addin:SimulationResults")
                {
                    return DataModelHelper.GetProperty<Int32>((IQueryContext)context, cell, "AnswerSetId");
                }
            }
            return -1;
        }

        private static WB2CellType GetCellTypeForContainer(IProtectedContext context, DataContainerReference container)
        {
            string type = context.Project.GetContainerType(container);
            if (type == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                return WB2CellType.CellType_Model;
            }
            else if (type == "Melmedex.Simulation.Core.Addin:SimulationSetup")
            {
                return WB2CellType.CellType_Setup;
            }
            else if (type == "Melmedex.Simulation.Core.Addin:SimulationSolution")
            {
                return WB2CellType.CellType_Solution;
            }
            else if (type == "Melmedex.Simulation.Core.Addin:SimulationResults")
            {
                return WB2CellType.CellType_Results;
            }
            else
            {
                return WB2CellType.CellType_Unknown;
            }
        }

        /// <summary>
        /// Captures each downstream Mechanical container together with its current state. The
        /// result is a snapshot taken at call time.
        /// </summary>
        private static List<Pair<DataContainerReference, Melmedex.ProjectSchematic.State>> FindDownstreamMechanicalContainerStates(IFullContext context, DataReference dr)
        {
            List<Pair<DataContainerReference, Melmedex.ProjectSchematic.State>> stateList = new List<Pair<DataContainerReference, Melmedex.ProjectSchematic.State>>();
            List<DataContainerReference> dmccCollector = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(context, dr.Container);
            foreach (DataContainerReference dc in dmccCollector)
            {
                stateList.Add(new Pair<DataContainerReference, Melmedex.ProjectSchematic.State>(dc, GetCellState((IProtectedContext)context, dc)));
            }
            return stateList;
        }
    }
}
